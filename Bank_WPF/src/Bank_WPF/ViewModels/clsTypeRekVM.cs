/*
 * Runs the account-types screen as one editable list with a browse state and an edit state.
 * Execute_cmdLoaded reads every type through the data service, selects the previously selected
 * type again by its description and returns to browsing. New and Edit leave browsing; Save and
 * Cancel end the edit by calling Execute_cmdLoaded again. NewStatus and StatusReadOnly together
 * decide which commands are enabled and whether Save inserts or updates.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;
using Bank_Models;

namespace Bank_WPF.ViewModels;

/// <summary>
/// The account-types screen (TypeRekV in tabTypeRek), copied from the template clsXXXXVM.
/// </summary>
public partial class clsTypeRekVM : clsCommonModelPropertiesBase
{
    private readonly clsTypeRekDataService MijnService = new();
    /// <summary>
    /// True only from Execute_NewCommand until the next Execute_cmdLoaded; while true, Save inserts
    /// and both New and Edit are disabled.
    /// </summary>
    private bool NewStatus = false;
    public clsTypeRekVM()
    {
        cmdCancel = new clsCustomCommand(Execute_CancelCommand, CanExecute_CancelCommand);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        cmdEdit = new clsCustomCommand(Execute_EditCommand, CanExecute_EditCommand);
        cmdNew = new clsCustomCommand(Execute_NewCommand, CanExecute_NewCommand);
        cmdSave = new clsCustomCommand(Execute_SaveCommand, CanExecute_SaveCommand);
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cboDropDownClosed = new clsCustomCommand(Execute_cboDropDownClosed, CanExecute_cboDropDownClosed);
        // SingleOrDefault gives null when no MainWindow is open, which is why Execute_CloseCommand
        // uses the null-conditional call.
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdCancel { get; set; }
    public ICommand cmdClose { get; set; }
    public ICommand cmdNew { get; set; }
    public ICommand cmdSave { get; set; }
    public ICommand cmdEdit { get; set; }
    public ICommand cmdLoaded { get; set; }
    public ICommand cboDropDownClosed { get; set; }
    private ObservableCollection<clsTypeRekM> _MijnCollectie;
    public ObservableCollection<clsTypeRekM> MijnCollectie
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
    private clsTypeRekM _MijnSelectedItem;
    public clsTypeRekM MijnSelectedItem
    {
        get
        { return _MijnSelectedItem; }
        set
        {
            _MijnSelectedItem = value;
            OnPropertyChanged();
        }
    }
    private clsTypeRekM _Item;
    /// <summary>
    /// Keeps the selected object across LoadData: the fresh collection holds new objects, so the
    /// selection has to be matched again.
    /// </summary>
    public clsTypeRekM Item
    {
        get
        { return _Item; }
        set
        {
            _Item = value;
            OnPropertyChanged();
        }
    }
    private MainWindow _instMW;
    public MainWindow instMW
    {
        get { return _instMW; }
        set
        {
            _instMW = value;
        }
    }
    private void LoadData()
    {
        // Replaces the whole collection rather than refilling it, so the bound list raises one
        // property change.
        MijnCollectie = new ObservableCollection<clsTypeRekM>(MijnService.GetAll());
    }
    #region cmdCancel
    private bool CanExecute_CancelCommand(object obj)
    {
        if (MijnSelectedItem != null)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Changes are dropped after a yes, by reading the list again; a new item, or the selection
    /// while browsing, is let go.
    /// </summary>
    private void Execute_CancelCommand(object obj)
    {
        // CanExecute_CancelCommand ensures a selection here; the question is only asked when there
        // are unsaved changes.
        if (MijnSelectedItem.IsDirty)
        {
            MessageBoxResult result = MessageBox.Show("Ben je zeker dat je wil annuleren?", "Annuleren", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes)
                return;
        }
        // A new item has no saved row, and a browsing cancel just deselects; editing an existing
        // item keeps it, so the reload tries to select it again.
        if (NewStatus || StatusReadOnly)
            MijnSelectedItem = null;
        Execute_cmdLoaded(obj);
    }
    #endregion
    #region cmdClose
    private bool CanExecute_CloseCommand(object obj)
    {
        // Closing is allowed only while browsing, so an edit or a new item is never left behind.
        return StatusReadOnly;
    }
    /// <summary>
    /// Closes the tab; the main window shows the next open tab or the transactions.
    /// </summary>
    private void Execute_CloseCommand(object obj)
    {
        MijnSelectedItem = null;
        instMW?.SluitTab(instMW.tabTypeRek);
    }
    #endregion
    #region cmdEdit
    private bool CanExecute_EditCommand(object obj)
    {
        if (MijnSelectedItem != null && NewStatus == false)
            return true;
        else
            return false;
    }
    private void Execute_EditCommand(object obj)
    {
        TextBox txt = obj as TextBox;
        if (txt != null)
        {
            txt.Focus();
            // Puts the caret after the text, for example at index 5 for "Zicht".
            txt.CaretIndex = txt.Text.Length;
        }
        StatusReadOnly = false;
        // The same object stays selected; only a reload replaces it.
        MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    #endregion
    #region cmdNew
    private bool CanExecute_NewCommand(object obj)
    {
        // Only one new item at a time, and never while the current item has unsaved changes.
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
    private void Execute_NewCommand(object obj)
    {
        NewStatus = true;
        StatusReadOnly = false;
        MijnSelectedItem = new clsTypeRekM { TypeRekOmschr = "" };
        MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    #endregion
    #region cmdSave
    private bool CanExecute_SaveCommand(object obj)
    {
        // Needs a change and a null Error, so the model's validation blocks saving.
        if (MijnSelectedItem != null && MijnSelectedItem.IsDirty == true && MijnSelectedItem.Error == null)
            return true;
        else
            return false;
    }
    /// <summary>
    /// A new item is inserted, an existing one updated; then the list is read again with the saved
    /// item selected (by its description: I_TypeRek gives no key), or the procedure's message is shown.
    /// </summary>
    private void Execute_SaveCommand(object obj)
    {
        bool OK = NewStatus ? MijnService.Insert(MijnSelectedItem) : MijnService.Update(MijnSelectedItem);
        if (!OK)
        {
            // Returns without reloading, so the screen stays in edit mode with the user's input
            // for correction.
            MessageBox.Show(MijnSelectedItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }
        // Shared flag that records a change to the database for the rest of the program.
        Common.StatusDatabaseGewijzigd = true;
        Execute_cmdLoaded(obj);
    }
    #endregion
    #region cboDropDownClosed
    private bool CanExecute_cboDropDownClosed(object obj)
    {
        return true;
    }
    private void Execute_cboDropDownClosed(object obj)
    {
        ComboBox cbo = obj as ComboBox;
        if (MijnSelectedItem != null)
        {
            // The index is taken from the combo box's own view, which can order items differently
            // from MijnCollectie.
            Geselecteerd = ((CollectionView)cbo.Items).IndexOf(MijnSelectedItem);
            Item = MijnSelectedItem;
        }
    }
    #endregion
    #region cmdLoaded
    /// <summary>
    /// Not while editing: the view is loaded again on every switch to its tab.
    /// </summary>
    private bool CanExecute_cmdLoaded(object obj)
    {
        // Also true when nothing is selected, so a new item can only be reached through New.
        return StatusReadOnly || MijnSelectedItem == null;
    }
    /// <summary>
    /// Reads the list and selects the item that was selected again, by its TypeRekOmschr.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        Item = MijnSelectedItem;
        LoadData();
        if (Item != null)
        {
            // Matches by description; with duplicates the first one wins, and a saved new type
            // "Spaar" is found by that same text.
            MijnSelectedItem = MijnCollectie.FirstOrDefault(t => t.TypeRekOmschr == Item.TypeRekOmschr);
            // -1 when no row matches, as after a cancel that cleared the selection.
            Geselecteerd = MijnSelectedItem == null ? -1 : MijnCollectie.IndexOf(MijnSelectedItem);
        }
        // Both flags go back to browsing here, after a load, a save or a cancel.
        NewStatus = false;
        StatusReadOnly = true;
    }
    #endregion
}
