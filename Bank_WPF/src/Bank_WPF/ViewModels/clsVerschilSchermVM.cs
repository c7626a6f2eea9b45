/*
 * Computes, for a chosen date, how every balance differs from a baseline clsVerschilM and a
 * baseline amount passed in, together with a heading. Setting SaldoDatum runs Berekenen, which
 * fills Verschil, Ping and Titel. The constructor does this once for today, and the button command
 * does it again.
 */
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;
using Bank_Models;

namespace Bank_WPF.ViewModels;

/// <summary>
/// winVerschilScherm and winVerschilSchermMa: the balances at the window's own date (the Ma window
/// has none: today) less the ones the opening screen showed, handed on in a clsVerschilM.
/// </summary>
public partial class clsVerschilSchermVM : clsCommonModelPropertiesBase
{
    private readonly clsSaldoDataService MijnService = new();
    private readonly clsVerschilM Basis;
    private readonly decimal BasisPing;
    public clsVerschilSchermVM(clsVerschilM basis, decimal basisPing)
    {
        // Basis and BasisPing are assigned before SaldoDatum is set, because that setter runs
        // Berekenen, which reads both.
        Basis = basis;
        BasisPing = basisPing;
        btnTweedeScherm_Click = new clsCustomCommand(Execute_btnTweedeScherm_Click, CanExecute_btnTweedeScherm_Click);
        SaldoDatum = DateTime.Today;
    }
    public ICommand btnTweedeScherm_Click { get; set; }
    private clsVerschilM _Verschil;
    public clsVerschilM Verschil
    {
        get
        { return _Verschil; }
        set
        {
            _Verschil = value;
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
    private void Berekenen()
    {
        if (SaldoDatum == null)
            return;
        // Any time on the chosen day becomes 23:59:59 of that day, so the whole day counts.
        DateTime datum = SaldoDatum.Value.Date.AddDays(1).AddSeconds(-1);
        Verschil = MijnService.Verschil(MijnService.Saldos(datum), Basis);
        // Ping is the amount SaldoVanRekening returns for "Ping" at that moment, less BasisPing:
        // 120 against a baseline of 100 gives 20.
        Ping = MijnService.SaldoVanRekening("Ping", datum) - BasisPing;
        // The heading puts the chosen date before the baseline's DatumScherm, both in short date
        // format.
        Titel = $"Verschil {datum:d} - {Basis.DatumScherm:d}";
    }
    #region btnTweedeScherm
    private bool CanExecute_btnTweedeScherm_Click(object obj)
    {
        return true;
    }
    /// <summary>
    /// winVerschilSchermMa's button: computed again at today.
    /// </summary>
    private void Execute_btnTweedeScherm_Click(object obj)
    {
        SaldoDatum = DateTime.Today;
    }
    #endregion
}
