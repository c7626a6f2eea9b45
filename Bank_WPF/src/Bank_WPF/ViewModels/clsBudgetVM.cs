using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Bank_Common;
using Bank_DAL;
using Bank_Models.Models;
using Bank_WPF.CommonUI;
using Bank_WPF.Views;

namespace Bank_WPF.ViewModels;

/// <summary>
/// The budget window (BudgetV): per month the income, the expenses and their difference, and for
/// the chosen month the expense per category as coloured legend rows. A row opens the query window
/// on that category and month.
/// </summary>
public partial class clsBudgetVM : clsCommonModelPropertiesBase
{
    private readonly clsBudgetDataService MijnService = new();
    public clsBudgetVM()
    {
        cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
        cmdCategorie = new clsCustomCommand(Execute_cmdCategorie, CanExecute_cmdCategorie);
    }
    public ICommand cmdLoaded { get; set; }
    public ICommand cmdCategorie { get; set; }
    private ObservableCollection<MonthlyOverview> _MijnMaandCollectie;
    public ObservableCollection<MonthlyOverview> MijnMaandCollectie
    {
        get
        { return _MijnMaandCollectie; }
        set
        {
            _MijnMaandCollectie = value;
            OnPropertyChanged();
        }
    }
    private MonthlyOverview _MijnSelectedMaand;
    public MonthlyOverview MijnSelectedMaand
    {
        get
        { return _MijnSelectedMaand; }
        set
        {
            _MijnSelectedMaand = value;
            OnPropertyChanged();
            LoadCategorieen();
        }
    }
    private ObservableCollection<LegendItemVM> _MijnLegendCollectie;
    public ObservableCollection<LegendItemVM> MijnLegendCollectie
    {
        get
        { return _MijnLegendCollectie; }
        set
        {
            _MijnLegendCollectie = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// The month's expenses: a bar's length is its category's share of it.
    /// </summary>
    private decimal _Totaal;
    public decimal Totaal
    {
        get
        { return _Totaal; }
        set
        {
            _Totaal = value;
            OnPropertyChanged();
        }
    }
    private void LoadCategorieen()
    {
        var totalen = MijnSelectedMaand == null ? new() : MijnService.UitgavenPerCategorie(MijnSelectedMaand.MaandStart);
        Totaal = totalen.Sum(t => t.Totaal);
        MijnLegendCollectie = new ObservableCollection<LegendItemVM>(CommonUIHelpers.Legende(totalen, cmdCategorie));
    }
    #region cmdLoaded
    private bool CanExecute_cmdLoaded(object obj)
    {
        return true;
    }
    /// <summary>
    /// Reads the months; the month that was chosen stays chosen, else the last one.
    /// </summary>
    private void Execute_cmdLoaded(object obj)
    {
        string maand = MijnSelectedMaand?.Month;
        MijnMaandCollectie = new ObservableCollection<MonthlyOverview>(MijnService.MaandOverzicht());
        MijnSelectedMaand = MijnMaandCollectie.FirstOrDefault(m => m.Month == maand) ?? MijnMaandCollectie.LastOrDefault();
    }
    #endregion
    #region cmdCategorie
    private bool CanExecute_cmdCategorie(object obj)
    {
        return MijnSelectedMaand != null;
    }
    /// <summary>
    /// Hands the category and the month over to a new query window (Common), which filters on them.
    /// </summary>
    private void Execute_cmdCategorie(object obj)
    {
        if (obj is not LegendItemVM item)
            return;
        Common.strQuery = "";
        Common.VerrichtingID = 0;
        Common.CatOmschr = item.Name;
        Common.SubCatOmschr = "";
        Common.BeginDatum = MijnSelectedMaand.MaandStart;
        Common.EindDatum = MijnSelectedMaand.MaandStart.AddMonths(1).AddSeconds(-1);
        Application.Current.Windows.OfType<winQuery>().SingleOrDefault()?.Close();
        new winQuery().Show();
    }
    #endregion
}
