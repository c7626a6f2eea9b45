/*
 * Lists every account's balance at load time and, for the selected account, shows in Toekomst the
 * balance expected at the chosen date. Both MijnSelectedItem and Datum call Berekenen from their
 * setters, so changing either one recomputes Toekomst at once. Execute_cmdLoaded rebuilds the list
 * and reselects by RekID, which triggers the same recomputation.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.CommonUI;

namespace Bank_WPF.ViewModels;

/// <summary>
/// SaldosAlgemeenV in tabSaldosAlgemeen: every account with its balance now, and for the chosen one
/// the balance expected at dtpDatum (pending transactions and standing orders up to then).
/// </summary>
public partial class clsSaldosAlgemeenVM : clsCommonModelPropertiesBase
{
    private readonly clsSaldoDataService MijnService = new();
    public clsSaldosAlgemeenVM()
    {
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdLoaded { get; set; }
    public ICommand cmdClose { get; set; }
    private ObservableCollection<clsMijnSaldosM> _MijnSaldoCollectie;
    public ObservableCollection<clsMijnSaldosM> MijnSaldoCollectie
    {
        get
        { return _MijnSaldoCollectie; }
        set
        {
            _MijnSaldoCollectie = value;
            OnPropertyChanged();
        }
    }
    private clsMijnSaldosM _MijnSelectedItem;
    public clsMijnSaldosM MijnSelectedItem
    {
        get
        { return _MijnSelectedItem; }
        set
        {
            _MijnSelectedItem = value;
            OnPropertyChanged();
            Berekenen();
        }
    }
    /// <summary>
    /// dtpDatum: the day the expected balance is asked for.
    /// </summary>
    private DateTime? _Datum;
    public DateTime? Datum
    {
        get
        { return _Datum; }
        set
        {
            _Datum = value;
            OnPropertyChanged();
            Berekenen();
        }
    }
    private string _Toekomst;
    public string Toekomst
    {
        get
        { return _Toekomst; }
        set
        {
            _Toekomst = value;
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
    private void Berekenen()
    {
        // Toekomst is empty text unless both an account and a date are set. The date is turned
        // into the last second of its day: a Datum of the 5th at 14:30 becomes the 5th at
        // 23:59:59, so the whole chosen day counts. BedragOmvormen formats the amount.
        Toekomst = MijnSelectedItem == null || Datum == null ? ""
            : CommonUIHelpers.BedragOmvormen(MijnService.ToekomstigSaldo(MijnSelectedItem.RekID, Datum.Value.Date.AddDays(1).AddSeconds(-1)));
    }
    #region cmdLoaded
    private bool CanExecute_cmdLoaded(object obj)
    {
        return true;
    }
    /// <summary>
    /// Reads the balances and selects the account that was selected again.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        // The RekID is saved before the list is replaced; with no selection it is 0. When no
        // account in the new list has that RekID, the selection becomes null and Toekomst becomes
        // empty.
        int RekID = MijnSelectedItem?.RekID ?? 0;
        MijnSaldoCollectie = new ObservableCollection<clsMijnSaldosM>(MijnService.MijnSaldos(DateTime.Now));
        MijnSelectedItem = MijnSaldoCollectie.FirstOrDefault(s => s.RekID == RekID);
    }
    #endregion
    #region cmdClose
    private bool CanExecute_CloseCommand(object obj)
    {
        return true;
    }
    private void Execute_CloseCommand(object obj)
    {
        // Clearing the selection also empties Toekomst through Berekenen.
        MijnSelectedItem = null;
        instMW?.SluitTab(instMW.tabSaldosAlgemeen);
    }
    #endregion
}
