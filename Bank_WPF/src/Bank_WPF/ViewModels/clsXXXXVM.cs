/*
 * View model for a maintenance screen over clsXXXXM items. It holds a list loaded from
 * clsXXXXDataService, one selected item that is edited in place, and commands for new, edit, save,
 * cancel and close. Two flags drive the CanExecute results: NewStatus for a new unsaved item, and
 * the inherited StatusReadOnly for browsing versus editing. Execute_cmdLoaded is the common reset:
 * it reloads the list, reselects the current item by XXXXID and returns to read-only. Saving ends
 * by calling it. The item's MijnVisibility is Hidden while editing and set back to Visible on
 * cancel.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Bank_Common;
using Bank_Models;

namespace Bank_WPF.ViewModels;

public partial class clsXXXXVM : clsCommonModelPropertiesBase
{
    private readonly clsXXXXDataService MijnService = new();
    /// <summary>
    /// True from Execute_NewCommand until the next Execute_cmdLoaded. It makes Save insert instead
    /// of update, and it disables both New and Edit.
    /// </summary>
    private bool NewStatus = false;
    public clsXXXXVM()
    {
        cmdCancel = new clsCustomCommand(Execute_CancelCommand, CanExecute_CancelCommand);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        cmdEdit = new clsCustomCommand(Execute_EditCommand, CanExecute_EditCommand);
        cmdNew = new clsCustomCommand(Execute_NewCommand, CanExecute_NewCommand);
        cmdSave = new clsCustomCommand(Execute_SaveCommand, CanExecute_SaveCommand);
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cboDropDownClosed = new clsCustomCommand(Execute_cboDropDownClosed, CanExecute_cboDropDownClosed);
        // The single open MainWindow, or null if none is open. SingleOrDefault throws if more than
        // one is open.
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdCancel { get; set; }
    public ICommand cmdClose { get; set; }
    public ICommand cmdNew { get; set; }
    public ICommand cmdSave { get; set; }
    public ICommand cmdEdit { get; set; }
    public ICommand cmdLoaded { get; set; }
    public ICommand cboDropDownClosed { get; set; }
    private ObservableCollection<clsXXXXM> _MijnCollectie;
    public ObservableCollection<clsXXXXM> MijnCollectie
    {
        get
        { return _MijnCollectie; }
        set
        {
            _MijnCollectie = value;
            OnPropertyChanged();
        }
    }
    /// <summary>Property MijnSelectedItem</summary>
    private clsXXXXM? _MijnSelectedItem;
    public clsXXXXM? MijnSelectedItem
    {
        get
        { return _MijnSelectedItem; }
        set
        {
            _MijnSelectedItem = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Holds the selected item while Execute_cmdLoaded reloads the list; the combo-box handler also
    /// sets it.
    /// </summary>
    private clsXXXXM? _Item;
    public clsXXXXM? Item
    {
        get
        { return _Item; }
        set
        {
            _Item = value;
            OnPropertyChanged();
        }
    }
    private MainWindow? _instMW;
    public MainWindow? instMW
    {
        get { return _instMW; }
        set
        {
            _instMW = value;
        }
    }
    private void LoadData()
    {
        // Replaces the whole collection rather than refilling it, so bindings get one change
        // notification for MijnCollectie.
        MijnCollectie = new ObservableCollection<clsXXXXM>(MijnService.GetAll());
    }
    #region cmdCancel
    private bool CanExecute_CancelCommand(object? obj)
    {
        if (MijnSelectedItem != null)
            return true;
        else
            return false;
    }
    private void Execute_CancelCommand(object? obj)
    {
        // CanExecute_CancelCommand only enables this command when MijnSelectedItem is set.
        if (MijnSelectedItem.IsDirty)
        {
            MessageBoxResult result = MessageBox.Show("Ben je zeker dat je wil annuleren?", "Annuleren", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                if (MijnSelectedItem != null) MijnSelectedItem.MijnVisibility = Visibility.Visible;
                if (MijnSelectedItem != null) MijnSelectedItem.IsDirty = false;
                LoadData();
            }
        }
        else
        {
            MijnSelectedItem.MijnVisibility = Visibility.Visible;
            // A clean cancel of a new item, or in read-only mode, clears the selection. A clean
            // cancel during an edit keeps it.
            if (NewStatus || StatusReadOnly)
            {
                MijnSelectedItem = null;
            }
        }
        // Restores the index recorded in Geselecteerd by the last load or drop-down close.
        if (MijnSelectedItem != null) MijnSelectedItem.MijnSelectedIndex = Geselecteerd;
    }
    #endregion
    #region cmdClose
    private bool CanExecute_CloseCommand(object? obj)
    {
        // Close is enabled only while StatusReadOnly is true, so it stays disabled after Edit or
        // New have cleared that flag.
        return StatusReadOnly;
    }
    /// <summary>
    /// Takes the screen out of the main window's user-control area.
    /// </summary>
    private void Execute_CloseCommand(object? obj)
    {
        MijnSelectedItem = null;
        instMW?.grdUserControls.Children.Clear();
    }
    #endregion
    #region cmdEdit
    private bool CanExecute_EditCommand(object? obj)
    {
        if (MijnSelectedItem != null && NewStatus == false)
            return true;
        else
            return false;
    }
    private void Execute_EditCommand(object? obj)
    {
        // The command parameter may be the text box to edit. It gets focus with the caret after
        // its last character; a 5-character text gets CaretIndex 5.
        TextBox? txt = obj as TextBox;
        if (txt != null)
        {
            txt.Focus();
            txt.CaretIndex = txt.Text.Length;
        }
        StatusReadOnly = false;
        MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    #endregion
    #region cmdNew
    private bool CanExecute_NewCommand(object? obj)
    {
        // New is enabled when no new item is pending and the current selection, if any, has no
        // unsaved changes.
        if (NewStatus == false)
        {
            if (MijnSelectedItem != null)
            {
                if (MijnSelectedItem.IsDirty == false)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        else
            return false;
    }
    private void Execute_NewCommand(object? obj)
    {
        NewStatus = true;
        StatusReadOnly = false;
        // Description and comment start as empty strings rather than null.
        MijnSelectedItem = new clsXXXXM { XXXXOmschr = "", XXXXCommentaar = "" };
        MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    #endregion
    #region cmdSave
    private bool CanExecute_SaveCommand(object? obj)
    {
        // Save stays disabled until the item is marked dirty, and for as long as Error reports
        // anything.
        if (MijnSelectedItem != null && MijnSelectedItem.IsDirty == true && MijnSelectedItem.Error == null)
            return true;
        else
            return false;
    }
    /// <summary>
    /// A new item is inserted, an existing one updated; then the list is read again with the saved
    /// item selected, or the procedure's message is shown.
    /// </summary>
    private void Execute_SaveCommand(object? obj)
    {
        // NewStatus chooses between insert and update. On false, the item's ErrorMessage is shown
        // and the screen stays in edit mode, because the reload below is skipped.
        bool OK = NewStatus ? MijnService.Insert(MijnSelectedItem) : MijnService.Update(MijnSelectedItem);
        if (!OK)
        {
            MessageBox.Show(MijnSelectedItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }
        // Reloading through Execute_cmdLoaded reselects the saved item, clears IsDirty and
        // NewStatus, and returns to read-only.
        Execute_cmdLoaded(obj);
    }
    #endregion
    #region cboDropDownClosed
    private bool CanExecute_cboDropDownClosed(object? obj)
    {
        return true;
    }
    private void Execute_cboDropDownClosed(object? obj)
    {
        ComboBox? cbo = obj as ComboBox;
        if (MijnSelectedItem != null)
        {
            // Records the selection's position in the combo box's own view for later use as
            // MijnSelectedIndex. The parameter must be the ComboBox whenever an item is selected.
            Geselecteerd = ((CollectionView)cbo.Items).IndexOf(MijnSelectedItem);
            Item = MijnSelectedItem;
        }
    }
    #endregion
    #region cmdLoaded
    private bool CanExecute_cmdLoaded(object? obj)
    {
        return true;
    }
    private void Execute_cmdLoaded(object? obj)
    {
        if (MijnSelectedItem != null)
        {
            // The selection is kept in Item across LoadData so it can be put back and then matched
            // by XXXXID in the new list.
            Item = MijnSelectedItem;
            LoadData();
            MijnSelectedItem = Item;
            foreach (clsXXXXM item in MijnCollectie)
            {

                // Matching is by XXXXID, not by reference: an item with ID 7 at position 3 of the
                // reloaded list sets Geselecteerd to 3. If no ID matches, Geselecteerd keeps its
                // old value.
                if (item.XXXXID == MijnSelectedItem.XXXXID)
                {
                    Geselecteerd = MijnCollectie.IndexOf(item);
                    break;
                }
            }
            MijnSelectedItem.MijnSelectedIndex = Geselecteerd;
            MijnSelectedItem.IsDirty = false;
        }
        else
            LoadData();
        // Both branches end in browse mode with no new item pending.
        NewStatus = false;
        StatusReadOnly = true;
    }
    #endregion
}
