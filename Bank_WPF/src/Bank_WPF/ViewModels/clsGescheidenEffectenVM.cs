/*
 * Shows the balances of three securities accounts, listed in clsSaldoDataService.Effecten1, on the
 * date chosen in the window, plus their total. The constructor locates the single open
 * winGescheidenEffecten window, and every later step works on that window's controls directly.
 * Loading sets an empty picker to today and then fills the boxes; each date change fills them
 * again. ZoekAlleSaldos has no start-date cutoff: every call queries all three accounts, once
 * each, through ZoekSaldo and its stored procedure.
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
    class clsGescheidenEffectenVM : clsCommonModelPropertiesBase
    {
        #region Global Defined Items

        /// <summary>
        /// Feeds MijnCollectie through LoadData; nothing else in this class calls it.
        /// </summary>
        readonly clsVerrichtingDataService MijnService;
        ObservableCollection<clsVerrichtingM> _MijnCollectie;
        clsVerrichtingM _MijnSelectedItem;

       
        MainWindow _instMW;
        winGescheidenEffecten _instGE;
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
        public winGescheidenEffecten instGE
        {
            get { return _instGE; }
            set { _instGE = value; }
        }


        #endregion


        #region Constructor

        public clsGescheidenEffectenVM()
        {
            MijnService = new clsVerrichtingDataService();
            cmdLoaded = new clsCustomCommand(Execute_cmdLoaded, CanExecute_cmdLoaded);
            dtpSaldoDatum_SelectedDateChanged = new clsCustomCommand(Execute_dtpSaldoDatum_SelectedDateChanged, CanExecute_dtpSaldoDatum_SelectedDateChanged);

            // SingleOrDefault returns null with no winGescheidenEffecten open and throws with more
            // than one; the handlers below all dereference instGE, so one such window must be open
            // first.
            instGE = App.Current.Windows.OfType<winGescheidenEffecten>().SingleOrDefault();
            LoadData();

           
        }

        #endregion


        #region Methods

        //Load data into _collection
        private void LoadData()
        {
            // Called once from the constructor; setting the property raises its change notice for
            // any bound list.
            MijnCollectie = new ObservableCollection<clsVerrichtingM>(MijnService.GetAll());
        }
        

        #endregion
        private void ZoekAlleSaldos()
        {
            Decimal dec = 0;
            DateTime dt = instGE.dtpSaldoDatum.SelectedDate.Value;
            // Same date with its time set to 23:59:59 and 99 ms, e.g. 12 June at 00:00 becomes 12
            // June 23:59:59 plus 99 ms, so the procedure is asked about the end of that day.
            dt = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 99);

            // Each box is filled and then parsed back into the running total. An account with no
            // row gives "", which counts as 0.
            instGE.txbEffecten1.Text = ZoekSaldo(clsSaldoDataService.Effecten1[0], dt);
            dec = (instGE.txbEffecten1.Text == "" ? 0 : Convert.ToDecimal(instGE.txbEffecten1.Text));
            instGE.txbEffecten2.Text = ZoekSaldo(clsSaldoDataService.Effecten1[1], dt);
            dec = dec + (instGE.txbEffecten2.Text == "" ? 0 : Convert.ToDecimal(instGE.txbEffecten2.Text));
            // Account ids come from Effecten1 at indexes 0 to 2, so that array needs at least
            // three entries.
            instGE.txbEffecten3.Text = ZoekSaldo(clsSaldoDataService.Effecten1[2], dt);
            dec = dec + (instGE.txbEffecten3.Text == "" ? 0 : Convert.ToDecimal(instGE.txbEffecten3.Text));

            // dec is the sum of the three parsed boxes, with empty boxes counted as 0.
            instGE.txbTotaal.Text = dec.ToString();

        }
        public string ZoekSaldo(int id, DateTime Datum)
        {
            // Gives the first NieuwSaldo row from S_SaldoOpDatum for the account and moment as
            // text, or "" when there is none; a new connection is opened per call.
            using (SqlConnection objconn = new SqlConnection(DAC.MyConnectionString))
            using (SqlCommand cmd = new SqlCommand("S_SaldoOpDatum", objconn))
            {
                
                cmd.CommandType = CommandType.StoredProcedure;
                
                cmd.Parameters.AddWithValue("RekeningID", id);
                cmd.Parameters.AddWithValue("Datum", Datum);
                objconn.Open();
                // Closing the reader would close the connection as well; leaving the using block
                // disposes it in any case, even after the early return.
                SqlDataReader objdatareader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // Only the first row counts, because the body returns at once.
                while (objdatareader.Read())
                {
                    string mijnSaldo = objdatareader["NieuwSaldo"].ToString();
                    // Removes the final two characters, e.g. "980.5000" gives "980.50".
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
            // Works only when the command parameter is a DatePicker.
            var dp = obj as DatePicker;
            // A cleared picker (no date) leaves the boxes as they are.
            if (dp != null && dp.SelectedDate.HasValue)
            {
                // ZoekAlleSaldos reads the window's picker, so the new date must be placed there
                // before the call.
                instGE.dtpSaldoDatum.SelectedDate = dp.SelectedDate;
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
            // An existing date survives a reload; only an empty picker gets today.
            if (!instGE.dtpSaldoDatum.SelectedDate.HasValue)
            {
                instGE.dtpSaldoDatum.SelectedDate = new DateTime(dt.Year, dt.Month, dt.Day);
                // Limits the calendar to today and earlier; this is applied only when the picker
                // was empty on load.
                instGE.dtpSaldoDatum.DisplayDateEnd = new DateTime(dt.Year, dt.Month, dt.Day);
            }
            // Must follow the step above, as ZoekAlleSaldos reads SelectedDate.Value.
            ZoekAlleSaldos();
        }
    }
}
