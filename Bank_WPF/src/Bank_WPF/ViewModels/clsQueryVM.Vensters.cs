/*
 * Command handlers behind the query window (instQ), the date-range dialog (winDatums), the diagram
 * window and the new-query dialog. Most of them reset or toggle filter controls on instQ and then
 * call QueryUitvoeren to refresh the result. Shared state lives in view-model fields such as
 * instQ, instMW, MinDate, GekozenJaar, GekozenMaand and Eenmalig, and in static values on Common
 * such as VerrichtingID and strQuery. Windows are found through Application.Current.Windows with
 * SingleOrDefault, so each lookup expects at most one open window of that type. Fixed-query mode
 * is marked by a checked chkQueryVast and an editable, light-yellow txtQuery; the filter handlers
 * leave it by unchecking chkQueryVast and painting txtQuery white.
 */
using Bank_Common;
using Bank_Models;
using Bank_Models.Models;
using Bank_WPF.CommonUI;
using Bank_WPF.Views;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using Expression = System.Linq.Expressions.Expression;
using Parameter = System.Linq.Expressions.ParameterExpression;

using static Bank_WPF.CommonUI.CommonUIHelpers;



namespace Bank_WPF.ViewModels
{
    partial class clsQueryVM:clsCommonModelPropertiesBase
    {
        /// <summary>
        /// Clears the account-type filter and its reverse option and leaves fixed-query mode before
        /// the query is rerun.
        /// </summary>
        private void Execute_lblTypeRek_GotFocus(object obj)
        {
            instQ.cboTypeRekening.SelectedIndex = -1;
            instQ.chkTypeRekRev.IsChecked = false;
            instQ.chkQueryVast.IsChecked = false;
            instQ.txtQuery.Background= new SolidColorBrush(Colors.White);
            instQ.txtQuery.IsReadOnly = true;

            // A begin date earlier than MinDate is raised to MinDate and the handler returns
            // without running the query; a null SelectedDate compares false here, so in that case
            // the query does run.
            if (instQ.dtpBegin.SelectedDate < MinDate)
            {
                instQ.dtpBegin.SelectedDate = MinDate;
                return;
            }


            QueryUitvoeren();
        }
        /// <summary>
        /// Returns true, so this command is never disabled.
        /// </summary>
        private bool CanExecute_lblTypeVer_GotFocus(object obj)
        {
            return true;
        }

        /// <summary>
        /// Same reset as the account-type handler, but for the transaction-type filter;
        /// chkTypeRekRev is left as it is.
        /// </summary>
        private void Execute_lblTypeVer_GotFocus(object obj)
        {
          

            instQ.cboTypeVerrichting.SelectedIndex = -1;
            instQ.chkQueryVast.IsChecked = false;

            instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
            instQ.txtQuery.IsReadOnly = true;


            // Same MinDate clamp and early return as in Execute_lblTypeRek_GotFocus.
            if (instQ.dtpBegin.SelectedDate < MinDate)
            {
                instQ.dtpBegin.SelectedDate = MinDate;
                return;
            }

            QueryUitvoeren();
        }
        private bool CanExecute_cmdClosing(object obj)
        {
            return true;
        }
        /// <summary>
        /// Hands control back when the query window closes. If a BudgetV window is open, it is
        /// maximized and, for a chosen transaction, the main window is shown for that transaction
        /// before the method returns early. Otherwise the main window is shown, its view is chosen
        /// from the enabled admin tabs and the selected transaction, the date and query-choice
        /// windows are closed, and instQ is cleared.
        /// </summary>
        private void Execute_cmdClosing(object obj)
        {            
            if (CurrentUser.IsAuthenticatedSpec)
            {
                CommonUIHelpers.UitloggenAdmin();
            }

           instMW = System.Windows.Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();

            if (instMW == null)
            {
                // new MainWindow() keeps no reference; the lookup that follows depends on the
                // constructed window being listed in Application.Current.Windows.
                new MainWindow();
                instMW = System.Windows.Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
            }
         

            instB = System.Windows.Application.Current.Windows.OfType<BudgetV>().SingleOrDefault();

            if (instB != null)
            {
                instB.WindowState = WindowState.Maximized;

                // With no transaction chosen (VerrichtingID 0), only the budget window is
                // restored.
                if (Common.VerrichtingID == 0)
                {
                    return;
                }
                instMW.WindowState = WindowState.Normal;

                if (instMW.WindowState == WindowState.Normal)
                {

                    // Setting Topmost to true and then false brings the window to the front
                    // without leaving it above other windows.
                    instMW.Topmost = true;
                    instMW.Topmost = false;

                    if (MijnSelectedItem != null)
                    {
                        // A settled item opens the settled tab; an unsettled one flips
                        // rdbNietVerrekend false then true, so its Checked event is raised even if
                        // it was already checked.
                        if (MijnSelectedItem.Verrekend == true)
                        {


                            instMW.rdbNietVerrekend.IsChecked = false;
                            instMW.tabVenster.Visibility = Visibility.Visible;
                            instMW.stckVerrichtingen.Visibility = Visibility.Collapsed;
                            instMW.tabVerrekend.Visibility = Visibility.Visible;
                            instMW.tabVerrekend.IsEnabled = true;

                        }
                        else
                        {
                            instMW.rdbNietVerrekend.IsChecked = false;
                            instMW.rdbNietVerrekend.IsChecked = true;
                        }
                    }
                }
                // This return skips the main-window code below, the clearing of strQuery, the
                // closing of the date and query-choice windows and the clearing of instQ.
                return;

            }
            // instMW is null here only when the lookup after the first construction found nothing;
            // VerrichtingID is reset to 0 before the second try.
            if (instMW == null)
            {
                Common.VerrichtingID = 0;
                new MainWindow();
                instMW = System.Windows.Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
            }


            if (instMW != null)
            {
                instMW.Show();

                // If any admin tab is enabled, the tabbed view is shown in place of the
                // transaction panel.
                if (instMW.tabCat.IsEnabled == true ||
               instMW.tabSubCat.IsEnabled == true ||
               instMW.tabRek.IsEnabled == true ||
               instMW.tabTypeRek.IsEnabled == true ||
               instMW.tabSaldos.IsEnabled == true ||
               instMW.tabLinkCatSubCat.IsEnabled == true ||
               instMW.tabVerrekend.IsEnabled == true)
                {
                      
                       instMW.tabVenster.Visibility = Visibility.Visible;
                       instMW.stckVerrichtingen.Visibility = Visibility.Collapsed;

                }
                else
                {
                    // A chosen transaction with a selected item decides between the settled tab
                    // and the unsettled list.
                    if (Common.VerrichtingID > 0 && MijnSelectedItem != null)

                    {
                        if (MijnSelectedItem.Verrekend == true)
                        {

                            instMW.rdbNietVerrekend.IsChecked = false;
                                instMW.tabVenster.Visibility = Visibility.Visible;
                                instMW.stckVerrichtingen.Visibility = Visibility.Collapsed;
                                instMW.tabVerrekend.IsEnabled = true;
                                instMW.tabVerrekend.IsSelected = true;

                        }
                        else
                        {
                            instMW.rdbNietVerrekend.IsChecked = false;
                            instMW.tabVenster.Visibility = Visibility.Collapsed;
                            instMW.stckVerrichtingen.Visibility = Visibility.Visible;
                            // The same false-then-true toggle as in the reset branch below, so the
                            // Checked handler lists the unsettled transactions.
                            instMW.rdbNietVerrekend.IsChecked = true;
                        }

                    }
                    
                    else
                    {
                        // With no chosen transaction, the main window falls back to the
                        // transaction panel and the unsettled list.
                        instMW.tabVenster.Visibility = Visibility.Collapsed;
                        instMW.stckVerrichtingen.Visibility = Visibility.Visible;
                        instMW.rdbNietVerrekend.IsChecked = false;
                      

                        instMW.rdbNietVerrekend.IsChecked = true;


                    }

                }
              
                instMW.WindowState = WindowState.Normal;
            }

            // The stored query text is kept only while a transaction is chosen.
            if (Common.VerrichtingID == 0)
            {
                Common.strQuery = "";
            }

            CloseDatumWin();

            CloseKeuzeQueriesWin();

            // instQ is cleared, so any handler that reads it needs a query window to be assigned
            // to it again first.
            instQ = null;
        }

        private bool CanExecute_chkVerrekend_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Reruns the query only when txtQuery holds text, so an empty query window is not queried.
        /// </summary>
        private void Execute_chkVerrekend_Click(object obj)
        {
            if (instQ.txtQuery.Text != "")
            {
                QueryUitvoeren();
            }
        }
        private bool CanExecute_chkDebet_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Same rule as chkVerrekend: there is no rerun while txtQuery is empty.
        /// </summary>
        private void Execute_chkDebet_Click(object obj)
        {
            if (instQ.txtQuery.Text != "")
            {
                QueryUitvoeren();
            }
        }
        private bool CanExecute_chkDiagram_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// When checked, opens the diagram window or restores an existing one to Normal; when
        /// unchecked, closes it if it is open. A new diagram window is 400 narrower than the query
        /// window, so a width of 1600 gives 1200; with no query window open, it keeps its own
        /// width.
        /// </summary>
        private void Execute_chkDiagram_Click(object obj)
        {
            winDiagram dg = Application.Current.Windows.OfType<winDiagram>().SingleOrDefault();

            if (instQ.chkDiagram.IsChecked == true)
            {
                if (dg == null)
                {
                    winDiagram inst = new winDiagram();
                    winQuery instQuery = System.Windows.Application.Current.Windows.OfType<winQuery>().SingleOrDefault();
                    if (instQuery != null)
                    {
                        inst.Width = instQuery.Width - 400;
                    }

                    inst.Show();
                    // Same Topmost toggle as before, to bring the new diagram to the front.
                    inst.Topmost = true;
                    inst.Topmost = false;

                    return;
                }

                dg.WindowState = WindowState.Normal;
                return;
            }

            if (dg != null)
            {
                dg.Close();
            }
        }

        private bool CanExecute_btnClose_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Closes the diagram window, then unchecks chkDiagram when a query window exists, so the
        /// box matches the closed window.
        /// </summary>
        private void Execute_btnClose_Click(object obj)
        {
            Application.Current.Windows.OfType<winDiagram>().SingleOrDefault().Close();

            if (instQ != null)
            {
                instQ.chkDiagram.IsChecked = false;
            }
        }


        private bool CanExecute_chkCommentaar_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// When checked, shows the comment filter and focuses its text box. When unchecked, clears
        /// the text, the NOT option and Common.Commentaar, leaves fixed-query mode and reruns the
        /// query without the filter.
        /// </summary>
        private void Execute_chkCommentaar_Click(object obj)
        {
            if (instQ.chkCommentaar.IsChecked == true)
            {
                instQ.stpLike.Visibility = Visibility.Visible;
                instQ.txtLike.Focus();
            }
            else
            {
                instQ.stpLike.Visibility = Visibility.Collapsed;
                instQ.txtLike.Text = "";
                instQ.chkNot.IsChecked = false;
                Common.Commentaar = "";
                instQ.chkQueryVast.IsChecked = false;
                instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
                QueryUitvoeren();
            }
        }
        private bool CanExecute_txtLike_KeyDown(object obj)
        {
            return true;
        }
        /// <summary>
        /// Keyboard.IsKeyDown reads the current key state, not the event argument. With Enter down
        /// and non-empty text, btnQueryUitvoeren becomes the default button, so Enter triggers it.
        /// </summary>
        private void Execute_txtLike_KeyDown(object obj)
        {
            if (Keyboard.IsKeyDown(Key.Enter))
            {
                if (instQ.txtLike.Text != "")
                {
                    instQ.btnQueryUitvoeren.IsDefault = true;
                }
            }
        }
        private bool CanExecute_chkNot_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// NOT only changes the result when there is comment text, so the query reruns only in that
        /// case.
        /// </summary>
        private void Execute_chkNot_Click(object obj)
        {
            if (instQ.txtLike.Text != "")
            {
                QueryUitvoeren();
            }
        }
        private bool CanExecute_chkBedrag_Click(object obj)
        {
            return true;
        }
        private void Execute_chkBedrag_Click(object obj)
        {
            // Thickness is a struct, so a copy is changed and then assigned back to Margin;
            // Margin.Bottom cannot be set directly on the property.
            Thickness mg = instQ.chkBedrag.Margin;

            // When checked, shows the min/max amount boxes and sets the bottom margin to 0. When
            // unchecked, clears both boxes, restores a margin of 10, leaves fixed-query mode and
            // reruns the query.
            if (instQ.chkBedrag.IsChecked == true)
            {
                instQ.stpBedrag.Visibility = Visibility.Visible;
                instQ.txtMinBedrag.Focus();
                mg.Bottom = 0;
                instQ.chkBedrag.Margin = mg;

            }
            else
            {
                instQ.stpBedrag.Visibility = Visibility.Collapsed;
                instQ.txtMinBedrag.Text = "";
                instQ.txtMaxBedrag.Text = "";
                mg.Bottom = 10;
                instQ.chkBedrag.Margin = mg;
                instQ.chkQueryVast.IsChecked = false;
                instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
                QueryUitvoeren();
            }

        }
        private bool CanExecute_rdbBepaaldeMaand_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Every choice of the date window runs this. For "Bepaalde maand" it fills the year list from
        /// the current year down to the year of the first stored data (index 0 is the current year);
        /// then OK is enabled, except for "Vanaf" until a date is picked.
        /// </summary>
        private void Execute_rdbBepaaldeMaand_Click(object obj)
        {
            winDatums dtm = Application.Current.Windows.OfType<winDatums>().SingleOrDefault();

            if (dtm != null)
            {
                if (dtm.rdbBepaaldeMaand.IsChecked == true)
                {
                    dtm.cboJaren.Items.Clear();
                    MinDate = MinDatumBepalen();

                    // The year list runs from the current year down to MinDate.Year; a MinDate two
                    // years back gives three entries.
                    for (int jaar = DateTime.Now.Year; jaar >= MinDate.Year; jaar--)
                    {
                        dtm.cboJaren.Items.Add(jaar);
                    }

                    dtm.cboJaren.SelectedIndex = 0;
                    GekozenJaar = DateTime.Now.Year;

                    dtm.cboJaren.IsEnabled = true;

                    // When the data starts in the current year, the months run from MinDate.Month
                    // to 12.
                    if (GekozenJaar == MinDate.Year)
                    {
                        dtm.cboMaanden.Items.Clear();

                        for (int mnd = 1; mnd < 13; mnd++)
                        {
                            if (mnd >= MinDate.Month)
                            {
                                dtm.cboMaanden.Items.Add(mnd);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the months run from 1 up to the month after the current one,
                        // capped at 12. In month 5 the list holds 1 to 6; in month 12 the i != 13
                        // test stops it at 12.
                        dtm.cboMaanden.Items.Clear();
                        int i = 1;
                        while (i <= DateTime.Now.Month + 1 && i != 13)
                        {
                            if (GekozenJaar == MinDate.Year)
                            {
                                if (i >= MinDate.Month)
                                {
                                    dtm.cboMaanden.Items.Add(i);
                                }
                            }
                            else
                            {
                                dtm.cboMaanden.Items.Add(i);
                            }
                            i++;
                        }
                    }
                    dtm.cboMaanden.IsEnabled = true;
                }
                if (dtm.rdbVanaf.IsChecked == true)
                {
                    dtm.dtpVanaf.Visibility = Visibility.Visible;
                    dtm.btnOK.IsEnabled = false;
                }
                else
                {

                    // Hidden keeps the picker's layout space. OK is enabled for every option other
                    // than Vanaf.
                    dtm.dtpVanaf.Visibility = Visibility.Hidden;
                    dtm.btnOK.IsEnabled = true;
                }
            }
        }

        private bool CanExecute_btnDSluiten_Click(object obj)
        {
            return true;
        }
        private void Execute_btnDSluiten_Click(object obj)
        {
            CloseDatumWin();
        }

        private bool CanExecute_btnOK_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Sets instQ's begin and end dates from the option chosen in the date window, closes that
        /// window and reruns the query. DatumNu is today at midnight, and
        /// DatumNu.AddDays(-DatumNu.Day + 1) is the first of this month: on the 17th it subtracts
        /// 16 days.
        /// </summary>
        private void Execute_btnOK_Click(object obj)
        {
           
            DateTime Datum, MaandBegin;
            winDatums dtm = Application.Current.Windows.OfType<winDatums>().SingleOrDefault();

            DateTime DatumNu = DateTime.Now;
            // Datumtm is 31 December of the current year at midnight; it is the end date for the
            // current-year option.
            DateTime Datumtm = new DateTime(DatumNu.Year, 12, 31);
            DatumNu = new DateTime(DatumNu.Year, DatumNu.Month, DatumNu.Day);


            if (dtm != null)
            {

                if (dtm.rdbMaand.IsChecked == true)
                {
                    // This month: from the first to the last day at midnight, for example day 30
                    // in a 30-day month.
                    instQ.dtpBegin.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1);
                    instQ.dtpEinde.SelectedDate = new DateTime(DatumNu.Year, DatumNu.Month,
                        DateTime.DaysInMonth(DatumNu.Year, DatumNu.Month));
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";

                }
                else if (dtm.rdbVorigeMaand.IsChecked == true)
                {
                    // Previous month: from the first of the previous month to one second before
                    // the first of this month, which is the last day at 23:59:59.
                    instQ.dtpBegin.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(-1);
                    instQ.dtpEinde.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1).AddSeconds(-1);
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                }
                else if (dtm.rdbVolgendeMaand.IsChecked == true)
                {
                    // Next month: from the first of next month to one second before the first of
                    // the month after it.
                    instQ.dtpBegin.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(1);
                    instQ.dtpEinde.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(2).AddSeconds(-1);
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                }
                else if (dtm.rdb3Maanden.IsChecked == true)
                {
                    // Three months means this month plus the two before it. Eenmalig is set false
                    // when the new begin lies before the current begin; a null begin compares
                    // false and leaves Eenmalig unchanged. The end date comes from
                    // SelectLaatstIngegeven.
                    if (DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(-2) < instQ.dtpBegin.SelectedDate)
                    {
                        Eenmalig = false;
                    }
                    instQ.dtpBegin.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(-2);
                    instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                }
                else if (dtm.rdb6Maanden.IsChecked == true)
                {
                    // Six months means this month plus the five before it, with the same Eenmalig
                    // rule and end date.
                    if (DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(-5) < instQ.dtpBegin.SelectedDate)
                    {
                        Eenmalig = false;
                    }
                    instQ.dtpBegin.SelectedDate = DatumNu.AddDays(-DatumNu.Day + 1).AddMonths(-5);
                    instQ.dtpEinde.SelectedDate =SelectLaatstIngegeven();
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                }
                else if (dtm.rdbBepaaldeMaand.IsChecked == true)
                {
                    // If no month is chosen and no year either, OK is disabled and the dialog
                    // stays open. With a year, the whole of GekozenJaar is used, ending at
                    // 23:59:59.999 on 31 December, or at SelectLaatstIngegeven when chkVanaf is
                    // checked.
                    if (dtm.cboMaanden.Text == "" || dtm.cboMaanden.Text == null)
                    {
                        if (dtm.cboJaren.Text == "" || dtm.cboJaren.Text == null)
                        {
                            dtm.btnOK.IsEnabled= false;
                            return;
                        }
                        instQ.dtpBegin.SelectedDate = new DateTime(GekozenJaar, 1, 1);
                        if (dtm.chkVanaf.IsChecked == false)
                        {
                            instQ.dtpEinde.SelectedDate = new DateTime(GekozenJaar, 12, 31, 23, 59, 59, 999);
                        }
                        else
                        {

                            instQ.dtpEinde.SelectedDate =SelectLaatstIngegeven();
                            
                        }
                    }
                    else
                    {
                        // A chosen month uses GekozenJaar and GekozenMaand, not the combo texts.
                        // eindedag is the month's last day, for example 29 for February in a leap
                        // year.
                        var eindedag = DateTime.DaysInMonth(GekozenJaar, GekozenMaand);
                        instQ.dtpBegin.SelectedDate = new DateTime(GekozenJaar, GekozenMaand, 1);
                        if (dtm.chkVanaf.IsChecked == false)
                        {
                            instQ.dtpEinde.SelectedDate = new DateTime(GekozenJaar, GekozenMaand, eindedag, 23, 59, 59, 999);
                        }
                        else
                        {
                            instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
                        }
                        instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                    }

                }
                else if (dtm.rdbJaar.IsChecked == true)
                {

                    // This year: going back Month - 1 months from the first of this month gives 1
                    // January; in month 5 that is AddMonths(-4). Eenmalig follows the same rule as
                    // the three-month option.
                    MaandBegin = DatumNu.AddDays(-DatumNu.Day + 1);
                    Datum = MaandBegin.AddMonths(-DatumNu.Month + 1);

                    if (Datum < instQ.dtpBegin.SelectedDate)
                    {
                        Eenmalig = false;
                    }

                    instQ.dtpBegin.SelectedDate = Datum;
                    instQ.dtpEinde.SelectedDate = Datumtm;
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                }
                else if (dtm.rdbVorigJaar.IsChecked == true)
                {


                    // Previous year: begins on 1 January a year back, raised to MinDate with a
                    // warning when that is earlier. It ends on 31 December of the previous year at
                    // midnight.
                    MaandBegin = DatumNu.AddDays(-DatumNu.Day + 1);
                    Datum = MaandBegin.AddMonths(-DatumNu.Month + 1);

                    Datum = Datum.AddYears(-1);
                    if (Datum < MinDate)
                    {
                        Datum = MinDate;
                        MessageBox.Show("Begindatum wordt gezet op de begindatum van opslag in de database\n\tOpslag is gestart op : 1 Juli 2020", "Begindatum", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    }

                    instQ.dtpBegin.SelectedDate = Datum;
                    instQ.dtpBegin.ToolTip = "Voor gedefinieerde datum";
                    Datum = Datumtm.AddYears(-1);
                    instQ.dtpEinde.SelectedDate = Datum;
                }
                else if (dtm.rdbVanaf.IsChecked == true)
                {
                    // Vanaf: the picker is limited to the range from MinDatumBepalen to
                    // SelectLaatstIngegeven, and the picked date becomes the begin date.
                    dtm.dtpVanaf.DisplayDateStart = MinDatumBepalen();
                    dtm.dtpVanaf.DisplayDateEnd = SelectLaatstIngegeven(); 
                    instQ.dtpBegin.SelectedDate = dtm.dtpVanaf.SelectedDate;
                    instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
                }
                else
                {
                    dtm.btnOK.IsEnabled = false;
                }


                dtm.DialogResult = true;
                dtm.Close();

                // Once the date window is closed, the query window is maximized and chkBeginMaand
                // is unchecked.
                instQ.WindowState = WindowState.Maximized;
                instQ.chkBeginMaand.IsChecked = false;

            }
            else
            {

                // With no date window open, a new query window is shown and this handler is called
                // again with null. The local instQ here hides the field of the same name, so this
                // branch does not assign the field.
                winQuery instQ = new winQuery();
                instQ.Show();
                instQ.Topmost = true;
                instQ.Topmost = false;

                Execute_btnOK_Click(null);

            }
        

            // Both branches end by rerunning the query and focusing the query text of the instQ
            // field.
            QueryUitvoeren();

            instQ.txtQuery.Focus();
        }

        private bool CanExecute_btnQueryOK_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Enters fixed-query mode: chkQueryVast is checked and txtQuery becomes editable on light
        /// yellow. The query is run before the query-choice window closes.
        /// </summary>
        private void Execute_btnQueryOK_Click(object obj)
        {
            instQ.chkQueryVast.IsChecked = true;
            instQ.txtQuery.IsReadOnly = false;
            instQ.txtQuery.Background = new SolidColorBrush(Colors.LightYellow);
            QueryUitvoeren();
            CloseKeuzeQueriesWin();
        }
        private bool CanExecute_btnQuerySluiten_Click(object obj)
        {
            return true;
        }
        /// <summary>
        /// Leaves fixed-query mode, the reverse of btnQueryOK; here the choice window closes before
        /// the query reruns.
        /// </summary>
        private void Execute_btnQuerySluiten_Click(object obj)
        {
            instQ.chkQueryVast.IsChecked = false;
            instQ.txtQuery.IsReadOnly = true;
            instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
            CloseKeuzeQueriesWin();
            QueryUitvoeren();
        }
        private bool CanExecute_btnNieuweQuery_Click(object obj)
        {
            // The command is enabled only while Common.blEigenQuery is true.
            return Common.blEigenQuery;
        }
        private void Execute_btnNieuweQuery_Click(object obj)
        {
           
            // A new query record with QueryId 0, filled from the current query text.
            MijnSelectedQueryItem = new clsQueryM

            {
                QueryId = 0,
                Beschrijving = "",
                Omschrijving = "",
                Query = instQ.txtQuery.Text,
                IsParam = false
            };
            // A query built from the filters keeps its values, as SET lines ahead of it.
            MijnSelectedQueryItem.Query = MetParameterRegels(instQ.txtQuery.Text, QueryParameters(instQ.txtQuery.Text));

            MijnSelectedQueryItem.NieuwRecordID = 0;
            MijnSelectedQueryItem.MijnVisibility = Visibility.Hidden;

            // The dialog is constructed first, so instEQ can be found in
            // Application.Current.Windows and its button and title set before ShowDialog.
            // ShowDialog then blocks until the dialog closes.
            WinNewQuery wdwEQ = new WinNewQuery();

            NewStatus = true;
            instEQ = Application.Current.Windows.OfType<WinNewQuery>().SingleOrDefault();

            instEQ.btnOpslaanQuery.Content = "Nieuwe query";
            instEQ.lblTitel.Content = "Opslaan";
            wdwEQ.ShowDialog();
        }

        /// <summary>
        /// Returns true, so this command is never disabled.
        /// </summary>
        private bool CanExecute_rdbKeuzeQuery_Click(object obj)
        { 
            return true;
        }
    }
}
