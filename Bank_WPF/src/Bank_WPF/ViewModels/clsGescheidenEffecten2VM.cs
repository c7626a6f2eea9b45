/*
 * Shows the balances of three securities accounts on the date chosen in the window, with their
 * sum. The constructor finds the single open winGescheidenEffecten2 window and keeps it in
 * instGE2. Every later step reads and writes that window's controls directly, not through
 * bindings. The loaded command puts today into an empty picker and then calls ZoekAlleSaldos; each
 * date change calls it too. ZoekAlleSaldos asks ZoekSaldo once per account, and each call runs one
 * stored procedure on a fresh connection. Dates on or before clsSaldoDataService.BeginEffecten2
 * show zeros without any query.
 */
using Bank_DAL;
using Bank_Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Bank_Common;
using Bank_WPF.Views;

namespace Bank_WPF.ViewModels
{ 
    class clsGescheidenEffecten2VM : clsCommonModelPropertiesBase
    {
        #region Global Defined Items

        /// <summary>
        /// Source for MijnCollectie; in this class only LoadData uses it.
        /// </summary>
        readonly clsVerrichtingDataService MijnService;
        ObservableCollection<clsVerrichtingM> _MijnCollectie;
        clsVerrichtingM _MijnSelectedItem;

       
        MainWindow _instMW;
        winGescheidenEffecten2 _instGE2;
        #endregion
                
        #region CommandDefinitions
        public ICommand cmdLoaded { get; set; }
        public ICommand dtpSaldoDatum_SelectedDateChanged { get; set; }

        #endregion


        #region Define Properties
        public ObservableCollection<clsVerrichtingM> MijnCollectie
        {
            get { return _MijnCollectie; }
            set
            {
                _MijnCollectie = value;
                OnPropertyChanged("MijnCollectie");
            }
        }

        

        public clsVerrichtingM MijnSelectedItem
        {
            get { return _MijnSelectedItem; }
            set
            {
                _MijnSelectedItem = value;
                OnPropertyChanged("MijnSelectedItem");
            }
        }

        
        public MainWindow instMW
        {
            get { return _instMW; }
            set { _instMW = value; }
        }
        public winGescheidenEffecten2 instGE2
        {
            get { return _instGE2; }
            set { _instGE2 = value; }
        }


        #endregion


        #region Constructor

        public clsGescheidenEffecten2VM()
        {
            MijnService = new clsVerrichtingDataService();
            cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
            dtpSaldoDatum_SelectedDateChanged = new clsCustomCommand(Execute_dtpSaldoDatum_SelectedDateChanged, CanExecute_dtpSaldoDatum_SelectedDateChanged);

            // SingleOrDefault gives null when no winGescheidenEffecten2 is open and throws when
            // two are, so exactly one must exist before this view model is built; every handler
            // below dereferences instGE2.
            instGE2 = App.Current.Windows.OfType<winGescheidenEffecten2>().SingleOrDefault();
            LoadData();

           
        }

        #endregion


        #region Methods

        //Load data into _collection
        private void LoadData()
        {
            // Runs once, from the constructor; assigning through the property raises the change
            // notice so a bound list redraws.
            MijnCollectie = new ObservableCollection<clsVerrichtingM>(MijnService.GetAll());
        }
        

        #endregion
        private void ZoekAlleSaldos()
        {
            Decimal dec = 0;
            DateTime dt = instGE2.dtpSaldoDatum.SelectedDate.Value;
            // Moves the time to late on the chosen day instead of midnight, e.g. a pick of 5 March
            // becomes 5 March 23:59:59 plus 99 ms.
            dt = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 99);
            // The comparison uses the picker value, not dt, so BeginEffecten2 itself falls into
            // the zero branch.
            if (instGE2.dtpSaldoDatum.SelectedDate > clsSaldoDataService.BeginEffecten2)
            {
                // Each box is filled first and then parsed back for the total, so the total always
                // matches what is shown. An account with no row gives "", which counts as 0.
                instGE2.txbEffecten1.Text = ZoekSaldo(clsSaldoDataService.Effecten2[0], dt);
                dec = (instGE2.txbEffecten1.Text == "" ? 0 : Convert.ToDecimal(instGE2.txbEffecten1.Text));
                instGE2.txbEffecten2.Text = ZoekSaldo(clsSaldoDataService.Effecten2[1], dt);
                dec = dec + (instGE2.txbEffecten2.Text == "" ? 0 : Convert.ToDecimal(instGE2.txbEffecten2.Text));
                // The three account ids are taken from Effecten2 at indexes 0, 1 and 2, so that
                // array must hold at least three entries.
                instGE2.txbEffecten3.Text = ZoekSaldo(clsSaldoDataService.Effecten2[2], dt);
                dec = dec + (instGE2.txbEffecten3.Text == "" ? 0 : Convert.ToDecimal(instGE2.txbEffecten3.Text));
            }
            else
            {
                // No query runs here, and dec keeps its starting 0, so the total below also shows
                // 0.
                instGE2.txbEffecten1.Text = "0";
                instGE2.txbEffecten2.Text = "0";
                instGE2.txbEffecten3.Text = "0";
            }
            // Written in both branches, from the running sum of the parsed boxes.
            instGE2.txbTotaal.Text = dec.ToString();

        }
        public string ZoekSaldo(int id, DateTime Datum)
        {
            // Returns the NieuwSaldo text of the first row that S_SaldoOpDatum yields for this
            // account and moment, or "" when it yields no rows; each call opens and closes its own
            // connection.
            using (SqlConnection objconn = new SqlConnection(DAC.MyConnectionString))
            using (SqlCommand cmd = new SqlCommand("S_SaldoOpDatum", objconn))
            {
                
                cmd.CommandType = CommandType.StoredProcedure;
                
                cmd.Parameters.AddWithValue("RekeningID", id);
                cmd.Parameters.AddWithValue("Datum", Datum);
                objconn.Open();
                // With CloseConnection, closing the reader also closes the connection; the using
                // block disposes the connection either way, including on the return inside the
                // loop.
                SqlDataReader objdatareader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // The loop returns on its first pass, so any rows after the first are ignored.
                while (objdatareader.Read())
                {
                    string mijnSaldo = objdatareader["NieuwSaldo"].ToString();
                    // Cuts the last two characters from the value's text, e.g. "1250.7500" becomes
                    // "1250.75".
                    mijnSaldo = mijnSaldo.Substring(0,mijnSaldo.Length -2);
                    return mijnSaldo;
                }
            }
            return "";
        }
        #region CanExecuteFunctions
        private bool CanExecute_dtpSaldoDatum_SelectedDateChanged(object obj)
        {
            return true;
        }

        #endregion
        private void Execute_dtpSaldoDatum_SelectedDateChanged(object obj)
        {
            // The command parameter is expected to be the DatePicker itself; anything else is
            // ignored.
            var dp = obj as DatePicker;
            // A cleared picker (no date) leaves the boxes as they are.
            if (dp != null && dp.SelectedDate.HasValue)
            {
                // Copied onto the window's picker because ZoekAlleSaldos reads the date from there
                // and not from the parameter.
                instGE2.dtpSaldoDatum.SelectedDate = dp.SelectedDate;
                ZoekAlleSaldos();
            }
        }

        private bool CanExecute_cmdLoaded(object obj)
        {
            return true;
        }

        private void Execute_cmdLoaded(object obj)
        {
            DateTime dt = DateTime.Now;
            // A date already present is kept, so reloading the window only refreshes the balances.
            if (!instGE2.dtpSaldoDatum.SelectedDate.HasValue)
            {
                instGE2.dtpSaldoDatum.SelectedDate = new DateTime(dt.Year, dt.Month, dt.Day);
                // Keeps the calendar from showing days after today; it is set only on a load that
                // finds the picker empty.
                instGE2.dtpSaldoDatum.DisplayDateEnd = new DateTime(dt.Year, dt.Month, dt.Day);
            }
            // Comes after the date is ensured, since ZoekAlleSaldos reads SelectedDate.Value and
            // fails when there is no date.
            ZoekAlleSaldos();
        }
    }
}
