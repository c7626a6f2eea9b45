using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.CommonUI;

namespace Bank_WPF.ViewModels;

/// <summary>
/// One transaction in one of the five entry views (GeldOpnameV, StortingV, SparenV, OverschrDerdeV,
/// OverschrEigenV) in the main window's transaction area. A new one is entered in the editors; a
/// stored one, pending or cancelled, shows read-only. Verrekenen settles it and Annuleren drops a
/// new one or cancels a stored one, both through clsVerrichtingDataService.
/// </summary>
public partial class clsVerrichtingVM : clsCommonModelPropertiesBase
{
    private readonly clsVerrichtingDataService MijnService = new();
    private readonly clsRekDataService MijnRekService = new();
    private readonly clsCatDataService MijnCatService = new();
    private readonly clsSubCatDataService MijnSubCatService = new();
    private readonly clsLinkCatSubCatDataService MijnLinkService = new();
    /// <summary>
    /// chkAlle: inactive subcategories too.
    /// </summary>
    private bool Alle = false;
    public clsVerrichtingVM(clsVerrichtingM verrichting)
    {
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cboCatSelectionChanged = new clsCustomCommand(Execute_cboCatSelectionChanged, CanExecute_cboCatSelectionChanged);
        cboRekSelectionChanged = new clsCustomCommand(Execute_cboRekSelectionChanged, CanExecute_cboRekSelectionChanged);
        chkAlle_Click = new clsCustomCommand(Execute_chkAlle_Click, CanExecute_chkAlle_Click);
        cmdVerrekenen = new clsCustomCommand(Execute_cmdVerrekenen, CanExecute_cmdVerrekenen);
        cmdAnnuleren = new clsCustomCommand(Execute_cmdAnnuleren, CanExecute_cmdAnnuleren);
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
        MijnSelectedItem = verrichting;
        StatusReadOnly = verrichting.VerrichtingID > 0;
        if (!StatusReadOnly)
            MijnSelectedItem.MijnVisibility = Visibility.Hidden;
    }
    public ICommand cmdLoaded { get; set; }
    public ICommand cboCatSelectionChanged { get; set; }
    public ICommand cboRekSelectionChanged { get; set; }
    public ICommand chkAlle_Click { get; set; }
    public ICommand cmdVerrekenen { get; set; }
    public ICommand cmdAnnuleren { get; set; }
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
    private clsVerrichtingM _MijnSelectedItem;
    public clsVerrichtingM MijnSelectedItem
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
    /// The balance of the account the transaction is on (txbDebetSaldo).
    /// </summary>
    private string _DebetSaldo;
    public string DebetSaldo
    {
        get
        { return _DebetSaldo; }
        set
        {
            _DebetSaldo = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// The balance of the receiving own account (txbStortingSaldo).
    /// </summary>
    private string _StortingSaldo;
    public string StortingSaldo
    {
        get
        { return _StortingSaldo; }
        set
        {
            _StortingSaldo = value;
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
        MijnCatCollectie = new ObservableCollection<clsCatM>(MijnCatService.GetAll());
        MijnSubCatCollectie = new ObservableCollection<clsSubCatM>(MijnSubCatService.GetAll());
        MijnLinkCollectie = new ObservableCollection<clsLinkCatSubCatM>(MijnLinkService.GetAll());
    }
    /// <summary>
    /// The subcategories linked to the category: a new transaction offers the active ones (all with
    /// chkAlle), a stored one shows its own whatever its state.
    /// </summary>
    private void LoadSubCatByCatData(int CatID)
    {
        MijnFilterdSubCatCollectieSorted = new ObservableCollection<clsSubCatM>(
            clsLinkCatSubCatDataService.SubCatsVanCat(MijnLinkCollectie, MijnSubCatCollectie, CatID).Where(s => s.Actief || Alle || StatusReadOnly));
    }
    private void SaldosBepalen()
    {
        DebetSaldo = CommonUIHelpers.BedragOmvormen(MijnService.SaldoOpDatum(MijnSelectedItem.RekeningID, DateTime.Now));
        StortingSaldo = CommonUIHelpers.BedragOmvormen(MijnService.SaldoOpDatum(MijnSelectedItem.BegunstigdeID, DateTime.Now));
    }
    #region cmdLoaded
    private bool CanExecute_cmdLoaded(object obj)
    {
        return true;
    }
    private void Execute_cmdLoaded(object obj)
    {
        LoadData();
        LoadSubCatByCatData(MijnSelectedItem.CatID);
        SaldosBepalen();
        // De status bij het object op False: the ID setters mark a freshly read transaction dirty.
        MijnSelectedItem.IsDirty = false;
    }
    #endregion
    #region cboCatSelectionChanged
    private bool CanExecute_cboCatSelectionChanged(object obj)
    {
        return MijnLinkCollectie != null;
    }
    /// <summary>
    /// Another category offers its own subcategories; one that does not belong to it is cleared.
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
    #region cboRekSelectionChanged
    private bool CanExecute_cboRekSelectionChanged(object obj)
    {
        return true;
    }
    /// <summary>
    /// cboOpdrachtRek and cboRekBegunstigde: the balances follow the chosen accounts.
    /// </summary>
    private void Execute_cboRekSelectionChanged(object obj)
    {
        SaldosBepalen();
    }
    #endregion
    #region chkAlle_Click
    private bool CanExecute_chkAlle_Click(object obj)
    {
        return MijnLinkCollectie != null;
    }
    private void Execute_chkAlle_Click(object obj)
    {
        Alle = (obj as CheckBox)?.IsChecked == true;
        LoadSubCatByCatData(MijnSelectedItem.CatID);
    }
    #endregion
    #region cmdVerrekenen
    private bool CanExecute_cmdVerrekenen(object obj)
    {
        return !MijnSelectedItem.Geannuleerd && MijnSelectedItem.Error == null;
    }
    /// <summary>
    /// Settles the transaction (or keeps it pending when its MemoDatum lies ahead); the main window
    /// then takes the entry away or reads the pending list again.
    /// </summary>
    private void Execute_cmdVerrekenen(object obj)
    {
        if (!MijnService.Verrekenen(MijnSelectedItem))
        {
            MessageBox.Show(MijnSelectedItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }
        Common.StatusDatabaseGewijzigd = true;
        instMW?.VerrichtingVerwerkt();
    }
    #endregion
    #region cmdAnnuleren
    private bool CanExecute_cmdAnnuleren(object obj)
    {
        return !MijnSelectedItem.Geannuleerd;
    }
    /// <summary>
    /// A new transaction is dropped; a stored one is cancelled after a yes.
    /// </summary>
    private void Execute_cmdAnnuleren(object obj)
    {
        if (MijnSelectedItem.VerrichtingID > 0)
        {
            if (MessageBox.Show("Ben je zeker dat je deze verrichting wil annuleren?", "Annuleren", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            if (!MijnService.Annuleren(MijnSelectedItem))
            {
                MessageBox.Show(MijnSelectedItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            Common.StatusDatabaseGewijzigd = true;
        }
        instMW?.VerrichtingVerwerkt();
    }
    #endregion
}
