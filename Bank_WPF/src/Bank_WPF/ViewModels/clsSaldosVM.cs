using System.Linq;
using System.Windows;
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.Views;

namespace Bank_WPF.ViewModels;

/// <summary>
/// The balance sheet: SaldosV in tabSaldos at the end of the chosen day, or, with PerMaand,
/// SaldosMaV in tabSaldosMa at the end of the chosen day's month. The numbers come from
/// clsSaldoDataService; the buttons open the securities windows and the difference window.
/// </summary>
public partial class clsSaldosVM : clsCommonModelPropertiesBase
{
    private readonly clsSaldoDataService MijnService = new();
    public clsSaldosVM()
    {
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        btnEffecten_Click = new clsCustomCommand(Execute_btnEffecten_Click, CanExecute_btnEffecten_Click);
        btnEffecten2_Click = new clsCustomCommand(Execute_btnEffecten2_Click, CanExecute_btnEffecten_Click);
        btnTweedeScherm_Click = new clsCustomCommand(Execute_btnTweedeScherm_Click, CanExecute_btnTweedeScherm_Click);
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdLoaded { get; set; }
    public ICommand cmdClose { get; set; }
    public ICommand btnEffecten_Click { get; set; }
    public ICommand btnEffecten2_Click { get; set; }
    public ICommand btnTweedeScherm_Click { get; set; }
    /// <summary>
    /// SaldosMaV: the balances at the end of the month.
    /// </summary>
    public bool PerMaand { get; set; }
    private clsVerschilM _Saldos;
    public clsVerschilM Saldos
    {
        get
        { return _Saldos; }
        set
        {
            _Saldos = value;
            OnPropertyChanged();
        }
    }
    private decimal _Ping;
    public decimal Ping
    {
        get
        { return _Ping; }
        set
        {
            _Ping = value;
            OnPropertyChanged();
        }
    }
    private decimal _PayPal;
    public decimal PayPal
    {
        get
        { return _PayPal; }
        set
        {
            _PayPal = value;
            OnPropertyChanged();
        }
    }
    private string _Titel;
    public string Titel
    {
        get
        { return _Titel; }
        set
        {
            _Titel = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// dtpSaldoDatum; a new date computes the balances again.
    /// </summary>
    private DateTime? _SaldoDatum;
    public DateTime? SaldoDatum
    {
        get
        { return _SaldoDatum; }
        set
        {
            _SaldoDatum = value;
            OnPropertyChanged();
            Berekenen();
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
        if (SaldoDatum == null)
            return;
        DateTime dag = SaldoDatum.Value.Date;
        if (PerMaand)
            dag = new DateTime(dag.Year, dag.Month, 1).AddMonths(1).AddDays(-1);
        DateTime datum = dag.AddDays(1).AddSeconds(-1);
        Saldos = MijnService.Saldos(datum);
        Ping = MijnService.SaldoVanRekening("Ping", datum);
        PayPal = MijnService.SaldoVanRekening("PayPal", datum);
        Titel = PerMaand ? $"Saldo's einde {dag:MMMM yyyy}" : $"Saldo's op {dag:d}";
    }
    #region cmdLoaded
    private bool CanExecute_cmdLoaded(object obj)
    {
        return true;
    }
    /// <summary>
    /// Today at first; afterwards the chosen date, computed again with what changed meanwhile.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        if (SaldoDatum == null)
            SaldoDatum = DateTime.Today;
        else
            Berekenen();
    }
    #endregion
    #region cmdClose
    private bool CanExecute_CloseCommand(object obj)
    {
        return true;
    }
    private void Execute_CloseCommand(object obj)
    {
        instMW?.SluitTab(PerMaand ? instMW.tabSaldosMa : instMW.tabSaldos);
    }
    #endregion
    #region btnEffecten
    private bool CanExecute_btnEffecten_Click(object obj)
    {
        return true;
    }
    /// <summary>
    /// The securities of EFF1 (12, 13, 14) and of EFF2 (17, 16, 15), each in its own window.
    /// </summary>
    private void Execute_btnEffecten_Click(object obj)
    {
        (Application.Current.Windows.OfType<winGescheidenEffecten>().SingleOrDefault() ?? new winGescheidenEffecten()).Show();
    }
    private void Execute_btnEffecten2_Click(object obj)
    {
        (Application.Current.Windows.OfType<winGescheidenEffecten2>().SingleOrDefault() ?? new winGescheidenEffecten2()).Show();
    }
    #endregion
    #region btnTweedeScherm
    private bool CanExecute_btnTweedeScherm_Click(object obj)
    {
        return Saldos != null;
    }
    /// <summary>
    /// The difference window: the balances at its own date (winVerschilSchermMa: today) less the
    /// ones shown here.
    /// </summary>
    private void Execute_btnTweedeScherm_Click(object obj)
    {
        Window scherm = PerMaand ? new winVerschilSchermMa() : new winVerschilScherm();
        scherm.DataContext = new clsVerschilSchermVM(Saldos, Ping);
        scherm.Show();
    }
    #endregion
}
