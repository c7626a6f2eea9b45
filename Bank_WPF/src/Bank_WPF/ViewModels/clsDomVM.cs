using System.Collections.Generic;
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
/// The standing orders (DomV in tabDom), copied from the template clsXXXXVM, with the lists each
/// field is chosen from.
/// </summary>
public partial class clsDomVM : clsCommonModelPropertiesBase
{
    private readonly clsDomDataService MijnService = new();
    private readonly clsRekDataService MijnRekService = new();
    private readonly clsVerrichtingTypeDataService MijnVerrichtingTypeService = new();
    private readonly clsCatDataService MijnCatService = new();
    private readonly clsSubCatDataService MijnSubCatService = new();
    private readonly clsLinkCatSubCatDataService MijnLinkService = new();
    private readonly clsPeriodeDataService MijnPeriodeService = new();
    private bool NewStatus = false;
    public clsDomVM()
    {
        cmdCancel = new clsCustomCommand(Execute_CancelCommand, CanExecute_CancelCommand);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        cmdEdit = new clsCustomCommand(Execute_EditCommand, CanExecute_EditCommand);
        cmdNew = new clsCustomCommand(Execute_NewCommand, CanExecute_NewCommand);
        cmdSave = new clsCustomCommand(Execute_SaveCommand, CanExecute_SaveCommand);
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cboDropDownClosed = new clsCustomCommand(Execute_cboDropDownClosed, CanExecute_cboDropDownClosed);
        cboCatSelectionChanged = new clsCustomCommand(Execute_cboCatSelectionChanged, CanExecute_cboCatSelectionChanged);
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdCancel { get; set; }
    public ICommand cmdClose { get; set; }
    public ICommand cmdNew { get; set; }
    public ICommand cmdSave { get; set; }
    public ICommand cmdEdit { get; set; }
    public ICommand cmdLoaded { get; set; }
    public ICommand cboDropDownClosed { get; set; }
    public ICommand cboCatSelectionChanged { get; set; }
    private ObservableCollection<clsDomM> _MijnCollectie;
    public ObservableCollection<clsDomM> MijnCollectie
    {
        get
        { return _MijnCollectie; }
        set
        {
            _MijnCollectie = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsRekM> _MijnRekCollectie;
    public ObservableCollection<clsRekM> MijnRekCollectie
    {
        get
        { return _MijnRekCollectie; }
        set
        {
            _MijnRekCollectie = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsVerrichtingTypeM> _MijnVerrichtingTypeCollectie;
    public ObservableCollection<clsVerrichtingTypeM> MijnVerrichtingTypeCollectie
    {
        get
        { return _MijnVerrichtingTypeCollectie; }
        set
        {
            _MijnVerrichtingTypeCollectie = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsCatM> _MijnCatCollectie;
    public ObservableCollection<clsCatM> MijnCatCollectie
    {
        get
        { return _MijnCatCollectie; }
        set
        {
            _MijnCatCollectie = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsSubCatM> _MijnSubCatCollectie;
    public ObservableCollection<clsSubCatM> MijnSubCatCollectie
    {
        get
        { return _MijnSubCatCollectie; }
        set
        {
            _MijnSubCatCollectie = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsLinkCatSubCatM> _MijnLinkCollectie;
    public ObservableCollection<clsLinkCatSubCatM> MijnLinkCollectie
    {
        get
        { return _MijnLinkCollectie; }
        set
        {
            _MijnLinkCollectie = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsSubCatM> _MijnFilterdSubCatCollectieSorted;
    public ObservableCollection<clsSubCatM> MijnFilterdSubCatCollectieSorted
    {
        get
        { return _MijnFilterdSubCatCollectieSorted; }
        set
        {
            _MijnFilterdSubCatCollectieSorted = value;
            OnPropertyChanged();
        }
    }
    private ObservableCollection<clsPeriodeM> _MijnPeriodeCollectie;
    public ObservableCollection<clsPeriodeM> MijnPeriodeCollectie
    {
        get
        { return _MijnPeriodeCollectie; }
        set
        {
            _MijnPeriodeCollectie = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// The start month, as clsDomM and DomCalculatorHelper read it: the placeholder, then the months.
    /// </summary>
    public List<string> MijnMaandCollectie { get; } = new List<string> { "Maak keuze" }.Concat(clsDomDataService.Maanden).ToList();
    /// <summary>
    /// A date in the weekend moves to the Friday before (1) or the Monday after (2).
    /// </summary>
    public Dictionary<int, string> MijnWeekendCollectie { get; } = new() { [1] = "Vrijdag", [2] = "Maandag" };
    /// <summary>Property MijnSelectedItem</summary>
    private clsDomM _MijnSelectedItem;
    public clsDomM MijnSelectedItem
    {
        get
        { return _MijnSelectedItem; }
        set
        {
            _MijnSelectedItem = value;
            // The subcategories of its category must be there before cboSubCat looks for its own.
            if (_MijnSelectedItem != null)
                LoadSubCatByCatData(_MijnSelectedItem.CatID);
            OnPropertyChanged();
            // De status bij het object op False anders wordt de opslaan knop geactiveerd.
            if (_MijnSelectedItem != null)
                _MijnSelectedItem.IsDirty = false;
        }
    }
    private clsDomM _Item;
    public clsDomM Item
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
        MijnRekCollectie = new ObservableCollection<clsRekM>(MijnRekService.GetAll());
        MijnVerrichtingTypeCollectie = new ObservableCollection<clsVerrichtingTypeM>(MijnVerrichtingTypeService.GetAll());
        MijnCatCollectie = new ObservableCollection<clsCatM>(MijnCatService.GetAll());
        MijnSubCatCollectie = new ObservableCollection<clsSubCatM>(MijnSubCatService.GetAll());
        MijnLinkCollectie = new ObservableCollection<clsLinkCatSubCatM>(MijnLinkService.GetAll());
        MijnPeriodeCollectie = new ObservableCollection<clsPeriodeM>(MijnPeriodeService.GetAll());
        MijnCollectie = new ObservableCollection<clsDomM>(MijnService.GetAll());
    }
    /// <summary>
    /// The subcategories linked to the category, inactive ones too: an older order may use one.
    /// </summary>
    private void LoadSubCatByCatData(int CatID)
    {
        MijnFilterdSubCatCollectieSorted = new ObservableCollection<clsSubCatM>(
            clsLinkCatSubCatDataService.SubCatsVanCat(MijnLinkCollectie, MijnSubCatCollectie, CatID));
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
        if (MijnSelectedItem.IsDirty)
        {
            MessageBoxResult result = MessageBox.Show("Ben je zeker dat je wil annuleren?", "Annuleren", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes)
                return;
        }
        if (NewStatus || StatusReadOnly)
            MijnSelectedItem = null;
        Execute_cmdLoaded(obj);
    }
    #endregion
    #region cmdClose
    private bool CanExecute_CloseCommand(object obj)
    {
        return StatusReadOnly;
    }
    /// <summary>
    /// Closes the tab; the main window shows the next open tab or the transactions.
    /// </summary>
    private void Execute_CloseCommand(object obj)
    {
        MijnSelectedItem = null;
        instMW?.SluitTab(instMW.tabDom);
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
            txt.CaretIndex = txt.Text.Length;
        }
        StatusReadOnly = false;
        MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    #endregion
    #region cmdNew
    private bool CanExecute_NewCommand(object obj)
    {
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
        MijnSelectedItem = new clsDomM { DomOmschr = "", DomCommentaar = "", Begunstigde = "", StartMaand = "Maak keuze", Actief = true };
        MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    #endregion
    #region cmdSave
    private bool CanExecute_SaveCommand(object obj)
    {
        if (MijnSelectedItem != null && MijnSelectedItem.IsDirty == true && MijnSelectedItem.Error == null)
            return true;
        else
            return false;
    }
    /// <summary>
    /// A new order is inserted (which gives it its DomID), an existing one updated; then the list is
    /// read again with the saved order selected, or the procedure's message is shown.
    /// </summary>
    private void Execute_SaveCommand(object obj)
    {
        bool OK = NewStatus ? MijnService.Insert(MijnSelectedItem) : MijnService.Update(MijnSelectedItem);
        if (!OK)
        {
            MessageBox.Show(MijnSelectedItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }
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
            Geselecteerd = ((CollectionView)cbo.Items).IndexOf(MijnSelectedItem);
            Item = MijnSelectedItem;
        }
    }
    #endregion
    #region cboCatSelectionChanged
    private bool CanExecute_cboCatSelectionChanged(object obj)
    {
        return MijnSelectedItem != null;
    }
    /// <summary>
    /// Another category offers its own subcategories; while editing, a subcategory that does not
    /// belong to it is cleared, so that one has to be chosen.
    /// </summary>
    private void Execute_cboCatSelectionChanged(object obj)
    {
        if ((obj as ComboBox)?.SelectedValue is not int CatID)
            return;
        LoadSubCatByCatData(CatID);
        if (!StatusReadOnly && MijnFilterdSubCatCollectieSorted.All(s => s.SubCatID != MijnSelectedItem.SubCatID))
            MijnSelectedItem.SubCatID = 0;
    }
    #endregion
    #region cmdLoaded
    /// <summary>
    /// Not while editing: the view is loaded again on every switch to its tab.
    /// </summary>
    private bool CanExecute_cmdLoaded(object obj)
    {
        return StatusReadOnly || MijnSelectedItem == null;
    }
    /// <summary>
    /// Reads the lists and selects the order that was selected again, by its DomID.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        Item = MijnSelectedItem;
        LoadData();
        if (Item != null)
        {
            MijnSelectedItem = MijnCollectie.FirstOrDefault(d => d.DomID == Item.DomID);
            Geselecteerd = MijnSelectedItem == null ? -1 : MijnCollectie.IndexOf(MijnSelectedItem);
        }
        NewStatus = false;
        StatusReadOnly = true;
    }
    #endregion
}
