/*
 * Shows a grid of the balances as of the moment of loading, built by
 * clsSaldoDataService.SaldoTabel. The Loaded command and the checkbox's click command run the same
 * method, so toggling the checkbox rebuilds DT with PerTypeRekOmschr as its second argument.
 * Raising the change notification on DT rebinds the grid.
 */
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;

namespace Bank_WPF.ViewModels;

/// <summary>
/// SaldosAlgemeenDTGV in tabSaldosAlgemeenDTG: today's balances in a grid, per account or, with
/// chkPerTypeRekOmschr, per account type.
/// </summary>
public partial class clsSaldosAlgemeenDTGVM : clsCommonModelPropertiesBase
{
    private readonly clsSaldoDataService MijnService = new();
    public clsSaldosAlgemeenDTGVM()
    {
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cmdClose = new clsCustomCommand(Execute_CloseCommand, CanExecute_CloseCommand);
        chkPerTypeRekOmschr_Click = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
    }
    public ICommand cmdLoaded { get; set; }
    public ICommand cmdClose { get; set; }
    public ICommand chkPerTypeRekOmschr_Click { get; set; }
    /// <summary>
    /// A plain property without change notification. It is read only when the table is built, so
    /// its value at the moment of the click or the load decides the layout.
    /// </summary>
    public bool PerTypeRekOmschr { get; set; }
    private DataTable _DT;
    public DataTable DT
    {
        get
        { return _DT; }
        set
        {
            _DT = value;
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
    #region cmdLoaded
    private bool CanExecute_cmdLoaded(object obj)
    {
        return true;
    }
    /// <summary>
    /// Also chkPerTypeRekOmschr's click: the table is built again.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        DT = MijnService.SaldoTabel(DateTime.Now, PerTypeRekOmschr);
    }
    #endregion
    #region cmdClose
    private bool CanExecute_CloseCommand(object obj)
    {
        return true;
    }
    private void Execute_CloseCommand(object obj)
    {
        instMW?.SluitTab(instMW.tabSaldosAlgemeenDTG);
    }
    #endregion
}
