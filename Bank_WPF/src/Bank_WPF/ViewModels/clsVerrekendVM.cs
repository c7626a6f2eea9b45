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
/// The settled transactions (VerrekendV in tabVerrekend), after the template clsXXXXVM: a settled
/// transaction is looked up, optionally among one account's, and its payee, comment, category and
/// subcategory can be changed. Settled transactions are neither added nor deleted here.
/// </summary>
public partial class clsVerrekendVM : clsCommonModelPropertiesBase
{
    private readonly clsVerrekendDataService MijnService = new();
    private readonly clsRekDataService MijnRekService = new();
    private readonly clsCatDataService MijnCatService = new();
    private readonly clsSubCatDataService MijnSubCatService = new();
    private readonly clsLinkCatSubCatDataService MijnLinkService = new();
    public clsVerrekendVM()
    {
        cmdCancel = new clsCustomCommand(Execute_CancelCommand, CanExecute_CancelCommand);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        cmdEdit = new clsCustomCommand(Execute_EditCommand, CanExecute_EditCommand);
        cmdSave = new clsCustomCommand(Execute_SaveCommand, CanExecute_SaveCommand);
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cboDropDownClosed = new clsCustomCommand(Execute_cboDropDownClosed, CanExecute_cboDropDownClosed);
        cboCatSelectionChanged = new clsCustomCommand(Execute_cboCatSelectionChanged, CanExecute_cboCatSelectionChanged);
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdCancel { get; set; }
    public ICommand cmdClose { get; set; }
    public ICommand cmdSave { get; set; }
    public ICommand cmdEdit { get; set; }
    public ICommand cmdLoaded { get; set; }
    public ICommand cboDropDownClosed { get; set; }
    public ICommand cboCatSelectionChanged { get; set; }
    private ObservableCollection<clsVerrichtingM> _MijnCollectie;
    public ObservableCollection<clsVerrichtingM> MijnCollectie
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
    /// <summary>
    /// The account whose settled transactions cboVerrekend lists; null lists them all.
    /// </summary>
    private clsRekM _MijnSelectedRek;
    public clsRekM MijnSelectedRek
    {
        get
        { return _MijnSelectedRek; }
        set
        {
            _MijnSelectedRek = value;
            OnPropertyChanged();
            LoadData();
        }
    }
    /// <summary>Property MijnSelectedItem</summary>
    private clsVerrichtingM _MijnSelectedItem;
    public clsVerrichtingM MijnSelectedItem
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
            OnPropertyChanged(nameof(OpdrachtRek));
            // De status bij het object op False anders wordt de opslaan knop geactiveerd: the ID
            // setters mark a freshly read transaction dirty.
            if (_MijnSelectedItem != null)
                _MijnSelectedItem.IsDirty = false;
        }
    }
    /// <summary>
    /// The account of the selected transaction, for txtOpdrachtRek.
    /// </summary>
    public string OpdrachtRek => MijnRekCollectie?.FirstOrDefault(r => r.RekeningID == MijnSelectedItem?.RekeningID)?.RekeningOmschr;
    private clsVerrichtingM _Item;
    public clsVerrichtingM Item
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
        MijnCollectie = new ObservableCollection<clsVerrichtingM>(MijnService.GetAll()
            .Where(v => MijnSelectedRek == null || v.RekeningID == MijnSelectedRek.RekeningID));
    }
    private void LoadKeuzes()
    {
        MijnRekCollectie = new ObservableCollection<clsRekM>(MijnRekService.GetAll());
        MijnCatCollectie = new ObservableCollection<clsCatM>(MijnCatService.GetAll());
        MijnSubCatCollectie = new ObservableCollection<clsSubCatM>(MijnSubCatService.GetAll());
        MijnLinkCollectie = new ObservableCollection<clsLinkCatSubCatM>(MijnLinkService.GetAll());
    }
    /// <summary>
    /// The subcategories linked to the category, inactive ones too: an older transaction may use one.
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
    /// Changes are dropped after a yes, by reading the list again; while browsing the selection is
    /// let go.
    /// </summary>
    private void Execute_CancelCommand(object obj)
    {
        if (MijnSelectedItem.IsDirty)
        {
            MessageBoxResult result = MessageBox.Show("Ben je zeker dat je wil annuleren?", "Annuleren", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes)
                return;
        }
        if (StatusReadOnly)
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
    /// Closes the tab; the main window shows the next open tab or the transactions. The account
    /// chosen is forgotten, so the tab opens again on all settled transactions.
    /// </summary>
    private void Execute_CloseCommand(object obj)
    {
        MijnSelectedItem = null;
        _MijnSelectedRek = null;
        instMW?.SluitTab(instMW.tabVerrekend);
    }
    #endregion
    #region cmdEdit
    private bool CanExecute_EditCommand(object obj)
    {
        return MijnSelectedItem != null && StatusReadOnly;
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
    #region cmdSave
    private bool CanExecute_SaveCommand(object obj)
    {
        if (MijnSelectedItem != null && MijnSelectedItem.IsDirty == true && MijnSelectedItem.Error == null)
            return true;
        else
            return false;
    }
    /// <summary>
    /// The changed transaction is saved through U_Verrichting; then the list is read again with it
    /// selected, or the procedure's message is shown.
    /// </summary>
    private void Execute_SaveCommand(object obj)
    {
        if (!MijnService.Update(MijnSelectedItem))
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
    /// Reads the lists and selects the transaction that was selected again, in the account chosen;
    /// or else the one the query window chose (Common.VerrichtingID), among all accounts.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        Item = MijnSelectedItem;
        int id = Item?.VerrichtingID ?? Common.VerrichtingID;
        int RekeningID = Item == null && id > 0 ? 0 : MijnSelectedRek?.RekeningID ?? 0;
        LoadKeuzes();
        _MijnSelectedRek = MijnRekCollectie.FirstOrDefault(r => r.RekeningID == RekeningID);
        OnPropertyChanged(nameof(MijnSelectedRek));
        LoadData();
        MijnSelectedItem = MijnCollectie.FirstOrDefault(v => v.VerrichtingID == id);
        StatusReadOnly = true;
    }
    #endregion
}
