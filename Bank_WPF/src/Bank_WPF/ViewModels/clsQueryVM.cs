using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_Models.Models;
using Bank_WPF.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Bank_WPF.ViewModels
{
    partial class clsQueryVM : clsCommonModelPropertiesBase
    {
        #region Global Defined Items

        winQuery instQ;
        MainWindow instMW;
        BudgetV instB;
        VerrekendV instV;
        WinNewQuery instEQ;

        private readonly clsRekDataService MijnRekService = new clsRekDataService();
        private readonly ITypeRekDataService MijnTypeRekService = new clsTypeRekDataService();
        private readonly IVerrichtingTypeDataService MijnVerrichtingTypeService = new clsVerrichtingTypeDataService();
        private readonly ILinkCatSubCatDataService MijnLinkService = new clsLinkCatSubCatDataService();
        private readonly ICatDataService MijnCatService = new clsCatDataService();
        private readonly ISubCatDataService MijnSubCatService = new clsSubCatDataService();
        private readonly IQueryDataService MijnQueryService = new clsQueryDataService();
        private readonly IVerrichtingDataService MijnVerrichtingService = new clsVerrichtingDataService();

        /// <summary>
        /// The query result that grdQuery shows.
        /// </summary>
        DataTable DT = new DataTable();
        DateTime MinDate;
        bool blLoon;
        bool Eenmalig;
        bool NewStatus;
        string DBNaam;
        string VerzamelMap;
        string strComputerNaam = Environment.MachineName;
        int GekozenJaar;
        int GekozenMaand;

        #endregion

        #region CommandDefinitions

        public ICommand btnAanpassenQuery_Click { get; set; }
        public ICommand btnCloseGrb_Click { get; set; }
        public ICommand btnClose_Click { get; set; }
        public ICommand btnDSluiten_Click { get; set; }
        public ICommand btnEigen_Click { get; set; }
        public ICommand btnHuidigeMaandClick { get; set; }
        public ICommand btnLaatsteLoon_Click { get; set; }
        public ICommand btnNieuweQuery_Click { get; set; }
        public ICommand btnOK_Click { get; set; }
        public ICommand btnQueryDeleten_Click { get; set; }
        public ICommand btnQueryOK_Click { get; set; }
        public ICommand btnQuerySluiten_Click { get; set; }
        public ICommand btnQueryUitvoerenClick { get; set; }
        public ICommand btnResetClick { get; set; }
        public ICommand btnReset_Click { get; set; }
        public ICommand btnStandaardBeginDate_Click { get; set; }
        public ICommand cboCatSelectionChanged { get; set; }
        public ICommand cboDropDownClosed { get; set; }
        public ICommand chkBedrag_Click { get; set; }
        public ICommand chkBeginMaand_Click { get; set; }
        public ICommand chkCommentaar_Click { get; set; }
        public ICommand chkDebet_Click { get; set; }
        public ICommand chkDiagram_Click { get; set; }
        public ICommand chkKeuzeQuery_Click { get; set; }
        public ICommand chkNot_Click { get; set; }
        public ICommand chkRev_Click { get; set; }
        public ICommand chkSaldoToevoegen_Click { get; set; }
        public ICommand chkTypeRekRev_Click { get; set; }
        public ICommand chkVerrekend_Click { get; set; }
        public ICommand chkZelfQuery_Click { get; set; }
        public ICommand cmdClosing { get; set; }
        public ICommand cmdLoaded { get; set; }
        public ICommand cmdLoaded_Datum { get; set; }
        public ICommand dtpBegin_SelectedDateChanged { get; set; }
        public ICommand dtpEinde_SelectedDateChanged { get; set; }
        public ICommand dtpVanaf_SelectedDateChanged { get; set; }
        public ICommand lblCat_GotFocus { get; set; }
        public ICommand lblHidden_MouseDoubleClick { get; set; }
        public ICommand lblRekening_GotFocus { get; set; }
        public ICommand lblSubCat_GotFocus { get; set; }
        public ICommand lblTypeRek_GotFocus { get; set; }
        public ICommand lblTypeVer_GotFocus { get; set; }
        public ICommand rdbBepaaldeMaand_Click { get; set; }
        public ICommand txtLike_KeyDown { get; set; }
        public ICommand txtTop_KeyUp { get; set; }
        public ICommand chkSelecteer_Click { get; set; }
        public ICommand grdQuery_SelectionChanged { get; set; }
        public ICommand lstQueries_SelectionChanged { get; set; }
        public ICommand btnOpslaanQuery_Click { get; set; }
        public ICommand chkQueryVast_Click { get; set; }
        public ICommand cboJaren_SelectionChanged { get; set; }
        public ICommand cboMaanden_SelectionChanged { get; set; }

        #endregion

        #region Define Properties

        private ObservableCollection<clsRekM> _MijnRekCollectie;
        public ObservableCollection<clsRekM> MijnRekCollectie
        {
            get { return _MijnRekCollectie; }
            set
            {
                _MijnRekCollectie = value;
                OnPropertyChanged("MijnRekCollectie");
            }
        }
        private ObservableCollection<clsRekM> _MijnExclusieveRekCollectie;
        public ObservableCollection<clsRekM> MijnExclusieveRekCollectie
        {
            get { return _MijnExclusieveRekCollectie; }
            set
            {
                _MijnExclusieveRekCollectie = value;
                OnPropertyChanged("MijnExclusieveRekCollectie");
            }
        }
        private ObservableCollection<clsTypeRekM> _MijnTypeRekCollectie;
        public ObservableCollection<clsTypeRekM> MijnTypeRekCollectie
        {
            get { return _MijnTypeRekCollectie; }
            set
            {
                _MijnTypeRekCollectie = value;
                OnPropertyChanged("MijnTypeRekCollectie");
            }
        }
        private ObservableCollection<clsVerrichtingTypeM> _MijnVerrichtingTypeCollectie;
        public ObservableCollection<clsVerrichtingTypeM> MijnVerrichtingTypeCollectie
        {
            get { return _MijnVerrichtingTypeCollectie; }
            set
            {
                _MijnVerrichtingTypeCollectie = value;
                OnPropertyChanged("MijnVerrichtingTypeCollectie");
            }
        }
        private ObservableCollection<clsLinkCatSubCatM> _MijnLinkCollectie;
        public ObservableCollection<clsLinkCatSubCatM> MijnLinkCollectie
        {
            get { return _MijnLinkCollectie; }
            set
            {
                _MijnLinkCollectie = value;
                OnPropertyChanged("MijnLinkCollectie");
            }
        }
        private ObservableCollection<clsCatM> _MijnCatCollectie;
        public ObservableCollection<clsCatM> MijnCatCollectie
        {
            get { return _MijnCatCollectie; }
            set
            {
                _MijnCatCollectie = value;
                OnPropertyChanged("MijnCatCollectie");
            }
        }
        private ObservableCollection<clsSubCatM> _MijnSubCatCollectie;
        public ObservableCollection<clsSubCatM> MijnSubCatCollectie
        {
            get { return _MijnSubCatCollectie; }
            set
            {
                _MijnSubCatCollectie = value;
                OnPropertyChanged("MijnSubCatCollectie");
            }
        }
        private ObservableCollection<clsSubCatM> _MijnFilterdSubCatCollectie;
        public ObservableCollection<clsSubCatM> MijnFilterdSubCatCollectie
        {
            get { return _MijnFilterdSubCatCollectie; }
            set
            {
                _MijnFilterdSubCatCollectie = value;
                OnPropertyChanged("MijnFilterdSubCatCollectie");
            }
        }
        private ObservableCollection<clsSubCatM> _MijnFilterdSubCatCollectieSorted;
        public ObservableCollection<clsSubCatM> MijnFilterdSubCatCollectieSorted
        {
            get { return _MijnFilterdSubCatCollectieSorted; }
            set
            {
                _MijnFilterdSubCatCollectieSorted = value;
                OnPropertyChanged("MijnFilterdSubCatCollectieSorted");
            }
        }
        private ObservableCollection<clsQueryM> _MijnQueryCollectie;
        public ObservableCollection<clsQueryM> MijnQueryCollectie
        {
            get { return _MijnQueryCollectie; }
            set
            {
                _MijnQueryCollectie = value;
                OnPropertyChanged("MijnQueryCollectie");
            }
        }
        private ObservableCollection<LegendItemVM> _MijnDiagramCollectie;
        public ObservableCollection<LegendItemVM> MijnDiagramCollectie
        {
            get { return _MijnDiagramCollectie; }
            set
            {
                _MijnDiagramCollectie = value;
                OnPropertyChanged("MijnDiagramCollectie");
            }
        }
        private decimal _DiagramTotaal;
        public decimal DiagramTotaal
        {
            get { return _DiagramTotaal; }
            set
            {
                _DiagramTotaal = value;
                OnPropertyChanged("DiagramTotaal");
            }
        }
        private IEnumerable<clsVerrichtingM> _MijnTotalCollectie;
        public IEnumerable<clsVerrichtingM> MijnTotalCollectie
        {
            get { return _MijnTotalCollectie; }
            set
            {
                _MijnTotalCollectie = value;
                OnPropertyChanged("MijnTotalCollectie");
            }
        }
        private clsVerrichtingM _MijnSelectedItem;
        public clsVerrichtingM MijnSelectedItem
        {
            get { return _MijnSelectedItem; }
            set
            {
                _MijnSelectedItem = value;
                OnPropertyChanged("MijnSelectedItem");
            }
        }
        private clsQueryM _MijnSelectedQueryItem;
        public clsQueryM MijnSelectedQueryItem
        {
            get { return _MijnSelectedQueryItem; }
            set
            {
                _MijnSelectedQueryItem = value;
                OnPropertyChanged("MijnSelectedQueryItem");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Joins every command to its Execute_/CanExecute_ pair and loads the lists. The controls are
        /// those of the open query window; without one (a data service asking for dates) the view
        /// model only reaches the database.
        /// </summary>
        public clsQueryVM()
        {
            btnAanpassenQuery_Click = new clsCustomCommand(Execute_btnAanpassenQuery_Click, CanExecute_btnAanpassenQuery_Click);
            btnCloseGrb_Click = new clsCustomCommand(Execute_btnCloseGrb_Click, CanExecute_btnCloseGrb_Click);
            btnClose_Click = new clsCustomCommand(Execute_btnClose_Click, CanExecute_btnClose_Click);
            btnDSluiten_Click = new clsCustomCommand(Execute_btnDSluiten_Click, CanExecute_btnDSluiten_Click);
            btnEigen_Click = new clsCustomCommand(Execute_btnEigen_Click, CanExecute_btnEigen_Click);
            btnHuidigeMaandClick = new clsCustomCommand(Execute_btnHuidigeMaandClick, CanExecute_btnHuidigeMaandClick);
            btnLaatsteLoon_Click = new clsCustomCommand(Execute_btnLaatsteLoon_Click, CanExecute_btnLaatsteLoon_Click);
            btnNieuweQuery_Click = new clsCustomCommand(Execute_btnNieuweQuery_Click, CanExecute_btnNieuweQuery_Click);
            btnOK_Click = new clsCustomCommand(Execute_btnOK_Click, CanExecute_btnOK_Click);
            btnQueryDeleten_Click = new clsCustomCommand(Execute_btnQueryDeleten_Click, CanExecute_btnQueryDeleten_Click);
            btnQueryOK_Click = new clsCustomCommand(Execute_btnQueryOK_Click, CanExecute_btnQueryOK_Click);
            btnQuerySluiten_Click = new clsCustomCommand(Execute_btnQuerySluiten_Click, CanExecute_btnQuerySluiten_Click);
            btnQueryUitvoerenClick = new clsCustomCommand(Execute_btnQueryUitvoerenClick, CanExecute_btnQueryUitvoerenClick);
            btnResetClick = new clsCustomCommand(Execute_btnResetClick, CanExecute_btnResetClick);
            btnReset_Click = new clsCustomCommand(Execute_btnReset_Click, CanExecute_btnReset_Click);
            btnStandaardBeginDate_Click = new clsCustomCommand(Execute_btnStandaardBeginDate_Click, CanExecute_btnStandaardBeginDate_Click);
            cboCatSelectionChanged = new clsCustomCommand(Execute_cboCatSelectionChanged, CanExecute_cboCatSelectionChanged);
            cboDropDownClosed = new clsCustomCommand(Execute_cboDropDownClosed, CanExecute_cboDropDownClosed);
            chkBedrag_Click = new clsCustomCommand(Execute_chkBedrag_Click, CanExecute_chkBedrag_Click);
            chkBeginMaand_Click = new clsCustomCommand(Execute_chkBeginMaand_Click, CanExecute_chkBeginMaand_Click);
            chkCommentaar_Click = new clsCustomCommand(Execute_chkCommentaar_Click, CanExecute_chkCommentaar_Click);
            chkDebet_Click = new clsCustomCommand(Execute_chkDebet_Click, CanExecute_chkDebet_Click);
            chkDiagram_Click = new clsCustomCommand(Execute_chkDiagram_Click, CanExecute_chkDiagram_Click);
            chkKeuzeQuery_Click = new clsCustomCommand(Execute_chkKeuzeQuery_Click, CanExecute_chkKeuzeQuery_Click);
            chkNot_Click = new clsCustomCommand(Execute_chkNot_Click, CanExecute_chkNot_Click);
            chkRev_Click = new clsCustomCommand(Execute_chkRev_Click, CanExecute_chkRev_Click);
            chkSaldoToevoegen_Click = new clsCustomCommand(Execute_chkSaldoToevoegen_Click, CanExecute_chkSaldoToevoegen_Click);
            chkTypeRekRev_Click = new clsCustomCommand(Execute_chkTypeRekRev_Click, CanExecute_chkTypeRekRev_Click);
            chkVerrekend_Click = new clsCustomCommand(Execute_chkVerrekend_Click, CanExecute_chkVerrekend_Click);
            chkZelfQuery_Click = new clsCustomCommand(Execute_chkZelfQuery_Click, CanExecute_chkZelfQuery_Click);
            cmdClosing = new clsCustomCommand(Execute_cmdClosing, CanExecute_cmdClosing);
            cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
            cmdLoaded_Datum = new clsCustomCommand(Execute_cmdLoaded_Datum, CanExecute_cmdLoaded_Datum);
            dtpBegin_SelectedDateChanged = new clsCustomCommand(Execute_dtpBegin_SelectedDateChanged, CanExecute_dtpBegin_SelectedDateChanged);
            dtpEinde_SelectedDateChanged = new clsCustomCommand(Execute_dtpEinde_SelectedDateChanged, CanExecute_dtpEinde_SelectedDateChanged);
            dtpVanaf_SelectedDateChanged = new clsCustomCommand(Execute_dtpVanaf_SelectedDateChanged, CanExecute_dtpVanaf_SelectedDateChanged);
            lblCat_GotFocus = new clsCustomCommand(Execute_lblCat_GotFocus, CanExecute_lblCat_GotFocus);
            lblHidden_MouseDoubleClick = new clsCustomCommand(Execute_lblHidden_MouseDoubleClick, CanExecute_lblHidden_MouseDoubleClick);
            lblRekening_GotFocus = new clsCustomCommand(Execute_lblRekening_GotFocus, CanExecute_lblRekening_GotFocus);
            lblSubCat_GotFocus = new clsCustomCommand(Execute_lblSubCat_GotFocus, CanExecute_lblSubCat_GotFocus);
            lblTypeRek_GotFocus = new clsCustomCommand(Execute_lblTypeRek_GotFocus, CanExecute_lblTypeRek_GotFocus);
            lblTypeVer_GotFocus = new clsCustomCommand(Execute_lblTypeVer_GotFocus, CanExecute_lblTypeVer_GotFocus);
            rdbBepaaldeMaand_Click = new clsCustomCommand(Execute_rdbBepaaldeMaand_Click, CanExecute_rdbBepaaldeMaand_Click);
            txtLike_KeyDown = new clsCustomCommand(Execute_txtLike_KeyDown, CanExecute_txtLike_KeyDown);
            txtTop_KeyUp = new clsCustomCommand(Execute_txtTop_KeyUp, CanExecute_txtTop_KeyUp);
            // These two have no CanExecute_: a null predicate keeps them enabled.
            chkSelecteer_Click = new clsCustomCommand(Execute_chkSelecteer_Click, (Predicate<object>)null);
            grdQuery_SelectionChanged = new clsCustomCommand(Execute_grdQuery_SelectionChanged, (Predicate<object>)null);
            lstQueries_SelectionChanged = new clsCustomCommand(Execute_lstQueries_SelectionChanged, CanExecute_lstQueries_SelectionChanged);
            btnOpslaanQuery_Click = new clsCustomCommand(Execute_btnOpslaanQuery_Click, CanExecute_btnOpslaanQuery_Click);
            chkQueryVast_Click = new clsCustomCommand(Execute_chkQueryVast_Click, CanExecute_chkQueryVast_Click);
            cboJaren_SelectionChanged = new clsCustomCommand(Execute_cboJaren_SelectionChanged, CanExecute_cboJaren_SelectionChanged);
            cboMaanden_SelectionChanged = new clsCustomCommand(Execute_cboMaanden_SelectionChanged, CanExecute_cboMaanden_SelectionChanged);

            instQ = Application.Current?.Windows.OfType<winQuery>().SingleOrDefault();
            if (instQ != null)
            {
                MinDatumBepalen();
                LoadData();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads every list the query window offers, and the transactions a selection is looked up in.
        /// </summary>
        private void LoadData()
        {
            LoadRekData();
            LoadTypeRekData();
            LoadVerrichtingTypeData();
            LoadLinkData();
            MijnCatCollectie = new ObservableCollection<clsCatM>(MijnCatService.GetAll());
            LoadSubCatData();
            LoadEigenQueriesData();
            MijnTotalCollectie = MijnVerrichtingService.GetAll();
        }

        /// <summary>
        /// All subcategories; with no category chosen the filtered list holds the active ones.
        /// </summary>
        private void LoadSubCatData()
        {
            MijnSubCatCollectie = new ObservableCollection<clsSubCatM>(MijnSubCatService.GetAll());
            MijnFilterdSubCatCollectie = new ObservableCollection<clsSubCatM>(MijnSubCatCollectie.Where(s => s.Actief));
            MijnFilterdSubCatCollectieSorted = new ObservableCollection<clsSubCatM>(MijnFilterdSubCatCollectie.OrderBy(s => s.SubCatOmschr));
        }

        /// <summary>
        /// Runs the query of the query window. A fixed query (chkQueryVast), the user's own
        /// (chkZelfQuery) and the saved queries (Common.blEigenQuery) run the text as typed; else the
        /// query is built from the filters first and kept in txtQuery and Common.strQuery. The text
        /// runs only when the validator lets it, else the reason is shown.
        /// </summary>
        private void QueryUitvoeren()
        {
            if (instQ.chkQueryVast.IsChecked != true && instQ.chkZelfQuery.IsChecked != true && !Common.blEigenQuery)
            {
                OpgeslagenParameters.Clear();
                instQ.txtQuery.Text = QueryOpbouwen();
                Common.strQuery = instQ.txtQuery.Text;
            }
            if (!Security.clsQueryValidator.IsQuerySafe(instQ.txtQuery.Text, out string reden))
            {
                MessageBox.Show(reden, "Query niet uitgevoerd", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            QueryUitvoeren(instQ.txtQuery.Text);
            DiagramVullen();
        }

        /// <summary>
        /// The query of the filters: each chosen filter adds a condition, its Rev box turns it into
        /// its opposite. The dates, the chosen names and the comment pattern are @parameters
        /// (QueryParameters); the amount clause is VerwerkVerrichtingBedrag's. The comment filter is
        /// kept in Common for the query window that restores this query.
        /// </summary>
        private string QueryOpbouwen()
        {
            string where = "";
            if (instQ.dtpBegin.SelectedDate != null && instQ.dtpEinde.SelectedDate != null)
                where += DatumVoorwaarde;
            if (instQ.cboRekeningen.SelectedItem != null)
                where += Voorwaarde("r.RekeningOmschr", "@RekeningOmschr", instQ.chkRekeningRev.IsChecked == true);
            if (instQ.cboTypeRekening.SelectedItem != null)
                where += Voorwaarde("tr.TypeRekOmschr", "@TypeRekOmschr", instQ.chkTypeRekRev.IsChecked == true);
            if (instQ.cboCat.SelectedItem != null)
                where += Voorwaarde("c.CatOmschr", "@CatOmschr", false);
            if (instQ.cboSubCat.SelectedItem != null)
                where += Voorwaarde("s.SubCatOmschr", "@SubCatOmschr", instQ.chkSubCatRev.IsChecked == true);
            if (instQ.cboTypeVerrichting.SelectedItem != null)
                where += Voorwaarde("t.TypeOmschr", "@TypeOmschr", false);
            where += VlagVoorwaarde("v.Verrekend", instQ.chkVerrekend.IsChecked);
            where += VlagVoorwaarde("v.Debet", instQ.chkDebet.IsChecked);
            if (instQ.chkBedrag.IsChecked == true)
                where = VerwerkVerrichtingBedrag(where, false);

            Common.Commentaar = instQ.chkCommentaar.IsChecked == true ? instQ.txtLike.Text : "";
            Common.IsLike = instQ.chkNot.IsChecked != true;
            if (Common.Commentaar != "")
                where += CommentaarVoorwaarde(Common.IsLike);

            int.TryParse(instQ.txtTop.Text, out int top);
            return QueryTekst(where, top, instQ.chkSaldoToevoegen.IsChecked == true);
        }

        /// <summary>
        /// MemoDatum lies between dtpBegin and dtpEinde.
        /// </summary>
        internal const string DatumVoorwaarde = "\n\tAND v.MemoDatum >= @BeginDatum AND v.MemoDatum <= @EindDatum";

        /// <summary>
        /// A three-state check box: null adds no condition.
        /// </summary>
        internal static string VlagVoorwaarde(string kolom, bool? waarde)
        {
            return waarde == null ? "" : $"\n\tAND {kolom} = {(waarde == true ? 1 : 0)}";
        }

        /// <summary>
        /// The comment holds the text of txtLike (@Commentaar is "%text%"), or, with chkNot, it does not.
        /// </summary>
        internal static string CommentaarVoorwaarde(bool like)
        {
            return "\n\tAND Commentaar " + (like ? "LIKE" : "NOT LIKE") + " @Commentaar";
        }

        /// <summary>
        /// A condition on a chosen name; Rev turns it into its opposite.
        /// </summary>
        internal static string Voorwaarde(string kolom, string parameter, bool rev)
        {
            return $"\n\tAND {kolom} {(rev ? "<>" : "=")} {parameter}";
        }

        /// <summary>
        /// The SELECT of the query window with the conditions of where ("\n\tAND ..." each), in
        /// MemoDatum order; top above 0 limits the rows. The columns are the ones the grid, the
        /// selection and the sums read (ID, VERRICHTING, BEDRAG, CatOmschr, SubCatOmschr, MemoDatum,
        /// Verrekend, Debet) and the ones a user reads; NieuwSaldo only with saldo (chkSaldoToevoegen).
        /// It is written in what SQL Server and MariaDB both accept.
        /// </summary>
        internal static string QueryTekst(string where, int top, bool saldo)
        {
            string query = "SELECT v.VerrichtingID AS ID, v.MemoDatum, r.RekeningOmschr, t.TypeOmschr AS VERRICHTING, "
                + "v.VerrichtingBedrag AS BEDRAG, c.CatOmschr, s.SubCatOmschr, v.Begunstigde, v.Commentaar, v.Verrekend, v.Debet"
                + (saldo ? ", v.NieuwSaldo" : "")
                + "\nFROM Verrichtingen v"
                + "\n\tJOIN Rekeningen r ON r.RekeningID = v.RekeningID"
                + "\n\tJOIN TypeRekeningen tr ON tr.TypeRekID = r.TypeRekID"
                + "\n\tJOIN VerrichtingTypes t ON t.VerrichtingTypeID = v.VerrichtingTypeID"
                + "\n\tJOIN Categorieen c ON c.CatID = v.CatID"
                + "\n\tJOIN SubCategorieen s ON s.SubCatID = v.SubCatID"
                + "\nWHERE v.Geannuleerd = 0" + where
                + "\nORDER BY v.MemoDatum, v.VerrichtingID";
            if (top > 0)
                query += $"\nOFFSET 0 ROWS FETCH NEXT {top} ROWS ONLY";
            return query;
        }

        /// <summary>
        /// The values the query's @parameters stand for, from the filters, or those a loaded saved
        /// query was saved with; the ones of the last run are kept for a query window that restores
        /// the query (SetComboBox).
        /// </summary>
        private SqlParameter[] QueryParameters()
        {
            var waarden = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                ["@BeginDatum"] = instQ.dtpBegin.SelectedDate,
                ["@EindDatum"] = instQ.dtpEinde.SelectedDate?.Date.AddDays(1).AddSeconds(-1),
                ["@RekeningOmschr"] = (instQ.cboRekeningen.SelectedItem as clsRekM)?.RekeningOmschr,
                ["@TypeRekOmschr"] = (instQ.cboTypeRekening.SelectedItem as clsTypeRekM)?.TypeRekOmschr,
                ["@CatOmschr"] = (instQ.cboCat.SelectedItem as clsCatM)?.CatOmschr,
                ["@SubCatOmschr"] = (instQ.cboSubCat.SelectedItem as clsSubCatM)?.SubCatOmschr,
                ["@TypeOmschr"] = (instQ.cboTypeVerrichting.SelectedItem as clsVerrichtingTypeM)?.TypeOmschr,
                ["@Commentaar"] = $"%{instQ.txtLike.Text}%"
            };
            foreach (var opgeslagen in OpgeslagenParameters)
                waarden[opgeslagen.Key] = opgeslagen.Value;
            foreach (var waarde in waarden.Where(w => w.Value != null))
                LaatsteParameters[waarde.Key] = waarde.Value;
            return waarden.Select(w => new SqlParameter(w.Key, w.Value ?? DBNull.Value)).ToArray();
        }

        /// <summary>
        /// The values of the last query's @parameters.
        /// </summary>
        private static readonly Dictionary<string, object> LaatsteParameters = new Dictionary<string, object>();

        /// <summary>
        /// The parameters the query names, with the values it runs with.
        /// </summary>
        private SqlParameter[] QueryParameters(string query)
        {
            return QueryParameters().Where(p => Regex.IsMatch(query, p.ParameterName + @"\b", RegexOptions.IgnoreCase)).ToArray();
        }

        /// <summary>
        /// The values of the saved query that was loaded last, read from its SET lines; cleared when
        /// the query is built from the filters again.
        /// </summary>
        private Dictionary<string, object> OpgeslagenParameters = new Dictionary<string, object>();

        /// <summary>
        /// A query as it is saved: ahead of it a line SET @Name = 'value' for each of its parameters
        /// that has a value, a date written as yyyy-MM-ddTHH:mm:ss.
        /// </summary>
        internal static string MetParameterRegels(string query, IEnumerable<SqlParameter> parameters)
        {
            var regels = parameters.Where(p => p.Value != null && p.Value != DBNull.Value)
                .Select(p => $"SET {p.ParameterName} = '{(p.Value is DateTime datum ? datum.ToString("s") : p.Value.ToString()).Replace("'", "''")}'");
            return string.Join("\n", regels.Append(query));
        }

        /// <summary>
        /// The values that the SET @Name = 'value' lines of a saved query give its parameters; none
        /// for a query without them.
        /// </summary>
        internal static Dictionary<string, object> ParameterWaarden(string query)
        {
            var waarden = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (Match regel in Regex.Matches(query, @"^\s*SET\s+(@\w+)\s*=\s*'((?:[^']|'')*)'", RegexOptions.IgnoreCase | RegexOptions.Multiline))
            {
                string waarde = regel.Groups[2].Value.Replace("''", "'");
                waarden[regel.Groups[1].Value] = DateTime.TryParseExact(waarde, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime datum)
                    ? datum : waarde;
            }
            return waarden;
        }

        /// <summary>
        /// The query result per category, for winDiagram.
        /// </summary>
        private void DiagramVullen()
        {
            var totalen = clsBudgetDataService.PerCategorie(DT);
            DiagramTotaal = totalen.Sum(t => t.Totaal);
            MijnDiagramCollectie = new ObservableCollection<LegendItemVM>(CommonUI.CommonUIHelpers.Legende(totalen, null));
        }

        /// <summary>
        /// Removes the lines that declare or set SQL parameters (DECLARE ..., SET @...).
        /// </summary>
        internal static string VerwijderSQLParameters(string query)
        {
            var regels = query.Split('\n').Where(r => !Regex.IsMatch(r, @"^\s*(DECLARE\s|SET\s+@)", RegexOptions.IgnoreCase));
            return string.Join("\n", regels).Trim();
        }

        /// <summary>
        /// Removes the paging clause: OFFSET n ROWS, with FETCH NEXT m ROWS ONLY when it follows.
        /// </summary>
        private string VerwijderOffSet(string query)
        {
            return Regex.Replace(query, @"\s*\bOFFSET\s+\S+\s+ROWS?\b(\s+FETCH\s+(NEXT|FIRST)\s+\S+\s+ROWS?\s+ONLY)?", "",
                RegexOptions.IgnoreCase).Trim();
        }

        /// <summary>
        /// While the saved queries are listed (btnEigen), choosing a row makes it the selected query
        /// and puts its text, without parameters and OFFSET, in the query box.
        /// </summary>
        private void Execute_grdQuery_SelectionChanged(object obj)
        {
            if (!Common.blEigenQuery || (obj as DataGrid)?.SelectedItem is not DataRowView drv
                || !drv.Row.Table.Columns.Contains("QueryId"))
                return;
            MijnSelectedQueryItem = MijnQueryCollectie.FirstOrDefault(q => q.QueryId == (int)drv["QueryId"]);
            if (MijnSelectedQueryItem != null)
            {
                OpgeslagenParameters = ParameterWaarden(MijnSelectedQueryItem.Query);
                instQ.txtQuery.Text = VerwijderOffSet(VerwijderSQLParameters(MijnSelectedQueryItem.Query));
            }
        }

        #endregion

        #region Bewaarde queries
        private bool CanExecute_lstQueries_SelectionChanged(object obj)
        {
            return MijnSelectedQueryItem != null;
        }

        /// <summary>
        /// The query chosen in winKeuzeQueries goes into the query box, without the lines that declare
        /// or set its parameters (as the grid path does), whose values it then runs with; only then is
        /// OK enabled.
        /// </summary>
        private void Execute_lstQueries_SelectionChanged(object obj)
        {
            OpgeslagenParameters = ParameterWaarden(MijnSelectedQueryItem.Query);
            instQ.txtQuery.Text = VerwijderSQLParameters(MijnSelectedQueryItem.Query);
            Application.Current.Windows.OfType<winKeuzeQueries>().SingleOrDefault().btnQueryOK.IsEnabled = true;
        }

        private bool CanExecute_btnOpslaanQuery_Click(object obj)
        {
            return MijnSelectedQueryItem != null;
        }

        /// <summary>
        /// Saves the query of WinNewQuery: a new one (NewStatus) is inserted, a changed one updated;
        /// on failure the procedure's message is shown and the dialog stays open.
        /// </summary>
        private void Execute_btnOpslaanQuery_Click(object obj)
        {
            MijnSelectedQueryItem.Beschrijving = instEQ.txtBeschrijving.Text;
            MijnSelectedQueryItem.Omschrijving = instEQ.txtOmschrijving.Text;
            bool OK = NewStatus ? MijnQueryService.Insert(MijnSelectedQueryItem) : MijnQueryService.Update(MijnSelectedQueryItem);
            if (!OK)
            {
                MessageBox.Show(MijnSelectedQueryItem.ErrorMessage, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            LoadData();
            Common.StatusDatabaseGewijzigd = true;
            instEQ.Close();
        }
        #endregion

        #region chkQueryVast_Click
        private bool CanExecute_chkQueryVast_Click(object obj)
        {
            return true;
        }

        /// <summary>
        /// A fixed query keeps its text, which can then be changed (yellow); without it the query is
        /// built from the filters again.
        /// </summary>
        private void Execute_chkQueryVast_Click(object obj)
        {
            if (instQ.chkQueryVast.IsChecked == true)
            {
                instQ.txtQuery.IsReadOnly = false;
                instQ.txtQuery.Background = new SolidColorBrush(Colors.LightYellow);
            }
            else
            {
                instQ.txtQuery.IsReadOnly = true;
                instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
                QueryUitvoeren();
            }
        }
        #endregion

        #region winDatums: jaar en maand
        private bool CanExecute_cboJaren_SelectionChanged(object obj)
        {
            return true;
        }

        /// <summary>
        /// The chosen year; its months are offered as the date window fills them.
        /// </summary>
        private void Execute_cboJaren_SelectionChanged(object obj)
        {
            var dtm = Application.Current.Windows.OfType<winDatums>().SingleOrDefault();
            if (dtm?.cboJaren.SelectedItem is int jaar)
            {
                GekozenJaar = jaar;
                MaandenVullen(dtm, (DateTime)SelectLaatstIngegeven());
            }
        }

        private bool CanExecute_cboMaanden_SelectionChanged(object obj)
        {
            return true;
        }

        private void Execute_cboMaanden_SelectionChanged(object obj)
        {
            if ((obj as ComboBox)?.SelectedItem is int maand)
                GekozenMaand = maand;
        }
        #endregion
    }
}
