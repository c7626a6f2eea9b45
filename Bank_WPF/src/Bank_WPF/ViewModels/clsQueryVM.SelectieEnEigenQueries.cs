/*
 * Handles the query window's row selection and its own-queries panel. Clicking the select checkbox
 * copies the filter boxes into the shared Common settings. It then looks up the chosen grid row's
 * transaction in MijnTotalCollectie. A settled (Verrekend) transaction opens the main window on
 * the Verrekend tab; an unsettled one opens the new-transactions panel with the other tabs locked;
 * in both cases the query window is then closed. The own-queries buttons switch
 * Common.blEigenQuery on and off, load the Queries table into the grid, and edit or delete the
 * selected saved query. Interop structs and an enum for the taskbar are declared alongside.
 */
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using Bank_Models;
using Bank_Models.Models;
using Bank_Common;
using Bank_DAL;
using Bank_WPF.Views;

namespace Bank_WPF.ViewModels
{
    partial class clsQueryVM : clsCommonModelPropertiesBase
    {
        ////////////////////Taskbar in WPF

        public struct APPBARDATA
        {
            /// <summary>
            /// Holds the struct's size in bytes for native calls; the fields keep declaration
            /// order, which must match the native APPBARDATA layout.
            /// </summary>
            public uint cbSize;
            public nint hWnd;
            public uint uCallbackMessage;
            public uint uEdge;
            /// <summary>
            /// Screen rectangle given as its four edge coordinates, not as width and height.
            /// </summary>
            public RECT rc;
            public int lParam;
        }

        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Unknown is 0, so Left through Bottom take 1 to 4 by implicit increment.
        /// </summary>
        private enum TaskbarPosition : int
        {
            Unknown = 0,
            Left,
            Top,
            Right,
            Bottom
        }

        ///////////// Algemeen

        //Selecties
        private void Execute_chkSelecteer_Click(object obj)
        {
            // The filter values are stored in Common before any check, so they are kept even when
            // the click is rejected below.
            Common.strQuery = instQ.txtQuery.Text;
            // An empty or non-numeric box gives 0; for example "abc" sets MinBedrag to 0 instead
            // of keeping the earlier value.
            if (decimal.TryParse(instQ.txtMinBedrag.Text, out decimal minBedrag))
                Common.MinBedrag = minBedrag;
            else
                Common.MinBedrag = 0;

            // Same rule for the upper bound: a failed parse stores 0.
            if (decimal.TryParse(instQ.txtMaxBedrag.Text, out decimal maxBedrag))
                Common.MaxBedrag = maxBedrag;
            else
                Common.MaxBedrag = 0;

            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked
            // and gives IsLike = true.
            if (instQ.chkNot.IsChecked == true)
                Common.IsLike = false;
            else
                Common.IsLike = true;

            // The command parameter must be the checkbox itself; any other object skips the whole
            // handler, including the IsDirty reset at the end.
            if (obj is CheckBox chkSelect)
            {
                //Kijken of de chk aangevinkt wordt
                if (Common.strQuery.ToUpper().IndexOf("VERRICHTINGID") == -1 && !Common.blEigenQuery)
                {
                    // A predefined query whose upper-cased text lacks VERRICHTINGID cannot map a
                    // row to a transaction, so the box is unticked and nothing else happens; own
                    // queries bypass this check.
                    MessageBox.Show("Geen selectie mogelijk in deze Query", "Verkeerde Query", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    chkSelect.IsChecked = false;
                    return;
                }

                //De juiste index staat in grdQuery.SelectedIndex - de id in de kolom id
                if (instQ.grdQuery.SelectedIndex >= 0)
                {
                    // SelectedIndex is -1 with no row selected, and then this block is skipped and
                    // only IsDirty is reset.
                    Common.ChosenIndex = instQ.grdQuery.SelectedIndex;

                    //De ID van de verrichting is nodig hier - deze staat in ligne VerrichtingID = (int)drv["ID"];
                    if (!Common.blEigenQuery)
                    {
                        // The check above used == -1, this one uses > 0. Text that starts with
                        // VERRICHTINGID passes the first test yet takes the else branch, which
                        // sets VerrichtingID to 0.
                        if (Common.strQuery.ToUpper().IndexOf("VERRICHTINGID") > 0)
                        {
                            // The selected item is a DataRowView, and its ID column must hold an
                            // int for the cast below to succeed.
                            var drv = (DataRowView)instQ.grdQuery.SelectedItem;

                            if (drv is not null)
                            {
                                //De gevonden index doorgeven aan index currency manager
                                Common.VerrichtingID = (int)drv["ID"];
                                //Moet uit de totale mijncollectie staan of uit de TotaleMijnCollectieDatum
                                MijnSelectedItem = new();
                                // MijnSelectedItem was just replaced by a fresh object, so when no
                                // entry matches, that object stays in place and the > 0 test below
                                // decides whether to navigate.
                                foreach (var item in MijnTotalCollectie)
                                {
                                    // Linear search: the first item with the same id wins and the
                                    // loop stops.
                                    if (item.VerrichtingID == Common.VerrichtingID)
                                    {
                                        MijnSelectedItem = item;
                                        break;
                                    }

                                }

                                if (MijnSelectedItem.VerrichtingID > 0)
                                {
                                    // Settled transactions are shown on the Verrekend tab;
                                    // unsettled ones go to the main window's new-transactions
                                    // panel.
                                    if (MijnSelectedItem.Verrekend)
                                    {
                                        // SingleOrDefault returns null when no MainWindow is open
                                        // and throws if more than one is open.
                                        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();

                                        // The VerrekendV already hosted in the tab is reused;
                                        // otherwise a detached new one is created. Its combo box
                                        // only receives the id when it already has items.
                                        instV = instMW?.tabVerrekend.Content as VerrekendV;
                                        if (instV == null)
                                            instV = new VerrekendV();
                                        if (instV.cboVerrekend.Items.Count != 0)
                                            instV.cboVerrekend.Text = Common.VerrichtingID.ToString();

                                        //Controle hier
                                        if (instMW == null)
                                        {
                                            // No main window was open, so a new one is built. Its
                                            // Verrekend tab is enabled and selected, and the
                                            // user-control area is cleared.
                                            instMW = new MainWindow();
                                            if (instMW.tabVerrekend.IsEnabled == false)
                                            {
                                                instMW.tabVerrekend.Visibility = Visibility.Visible;
                                                instMW.tabVerrekend.IsEnabled = true;
                                                instMW.stckVerrichtingen.Visibility = Visibility.Collapsed;
                                                instMW.tabVenster.Visibility = Visibility.Visible;
                                            }
                                            instMW.tabVerrekend.IsSelected = true;
                                            instMW.grdUserControls.Children.Clear();
                                        }
                                        else
                                        {
                                            //Controle hier
                                            if (instMW.tabVerrekend.IsEnabled == false)
                                            {
                                                // An existing window whose tab is disabled is
                                                // switched back from the unsettled view. Unlike the
                                                // new-window branch, tabVenster visibility is left
                                                // as it is.
                                                instMW.rdbNietVerrekend.IsChecked = false;
                                                instMW.tabVerrekend.Visibility = Visibility.Visible;
                                                instMW.tabVerrekend.IsEnabled = true;
                                                instMW.stckVerrichtingen.Visibility = Visibility.Collapsed;
                                            }
                                            instMW.tabVerrekend.IsSelected = true;
                                            instMW.grdUserControls.Children.Clear();
                                            instMW.WindowState = WindowState.Normal;
                                            //Dit zorgt en in tabcontrol word er direct naar de tab Verrekend gesprongen

                                            instMW.Topmost = true;
                                            instMW.Topmost = false;
                                        }

                                        instMW.Show();
                                        // Setting Topmost to true and then false raises the window
                                        // above the others without keeping it pinned; the same
                                        // pair is used in every branch.
                                        instMW.Topmost = true;
                                        instMW.Topmost = false;
                                        // The query window closes only after the main window is
                                        // shown.
                                        instQ.Close();
                                        // For settled transactions rdbNietVerrekend ends
                                        // unchecked; the unsettled branch ends with it checked.
                                        instMW.rdbNietVerrekend.IsChecked = false;

                                    }
                                    else
                                    {
                                        // Unsettled transaction: the main window shows the
                                        // new-transactions and transactions panels and hides
                                        // tabVenster.
                                        instMW = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault();
                                        if (instMW == null)
                                        {
                                            instMW = new MainWindow();
                                            //Panel instellen
                                            instMW.stkNieuweVerrichtingen.Visibility = Visibility.Visible;
                                            instMW.stckVerrichtingen.Visibility = Visibility.Visible;
                                            instMW.tabVenster.Visibility = Visibility.Collapsed;
                                            // Writes back the id found above, which already equals
                                            // Common.VerrichtingID because the search matched on
                                            // it.
                                            MijnSelectedItem.VerrichtingID = Common.VerrichtingID;
                                            // Setting false and then true forces a change to
                                            // checked even when the box was already checked, so
                                            // its Checked event fires again.
                                            instMW.rdbNietVerrekend.IsChecked = false;
                                            instMW.rdbNietVerrekend.IsChecked = true;
                                            instMW.Show();
                                            instMW.Topmost = true;
                                            instMW.Topmost = false;
                                        }
                                        else
                                        {
                                            //Panel instellen
                                            instMW.stkNieuweVerrichtingen.Visibility = Visibility.Visible;
                                            instMW.stckVerrichtingen.Visibility = Visibility.Visible;
                                            instMW.tabVenster.Visibility = Visibility.Collapsed;
                                            MijnSelectedItem.VerrichtingID = Common.VerrichtingID;
                                            instMW.WindowState = WindowState.Normal;
                                            instMW.Topmost = true;
                                            instMW.Topmost = false;
                                            
                                            instMW.rdbNietVerrekend.IsChecked = false;
                                            instMW.rdbNietVerrekend.IsChecked = true;

                                        }

                                        // While an unsettled transaction is open, every other tab
                                        // is disabled and the new-transactions group box is
                                        // hidden.
                                        instMW.tabVerrekend.IsEnabled = false;
                                        instMW.tabCat.IsEnabled = false;
                                        instMW.tabSubCat.IsEnabled = false;
                                        instMW.tabRek.IsEnabled = false;
                                        instMW.tabTypeRek.IsEnabled = false;
                                        instMW.tabSaldos.IsEnabled = false;
                                        instMW.tabLinkCatSubCat.IsEnabled = false;
                                        instMW.grbNieuweVerrichtingen.Visibility = Visibility.Collapsed;
                                        instMW.rdbNietVerrekend.IsChecked = false;
                                        instMW.rdbNietVerrekend.IsChecked = true;

                                        instQ.Close();
                                    }
                                }

                                //De status bij het object op False anders wordt de opslaan knop geactiveerd
                                MijnSelectedItem.IsDirty = false;
                            }
                            else
                            {
                                // A null selected item ends the handler without resetting IsDirty.
                                return;
                            }
                        }
                        else
                        {
                            Common.VerrichtingID = 0;
                        }
                    }

                    // Overwrites any value set above with MijnSelectedItem's id. For own queries,
                    // which skip the lookup, this is the item left over from an earlier selection.
                    Common.VerrichtingID = MijnSelectedItem.VerrichtingID;
                    // Refreshes the selection-dependent state from the grid, for own queries as
                    // well.
                    if (instQ != null)
                        Execute_grdQuery_SelectionChanged(instQ.grdQuery);

                }
                //De status bij het object op False anders wordt de opslaan knop geactiveerd
                MijnSelectedItem.IsDirty = false;
            }
        }

        private bool CanExecute_btnEigen_Click(object obj)
        {
            return true;
        }
        //Toegang tot eigen Queries
        private void Execute_btnEigen_Click(object obj)
        {
            instQ.grbEigen.Visibility = Visibility.Visible;
            CloseKeuzeQueriesWin();
            // Order matters here. blEigenQuery is set before QueryUitvoeren runs, and the
            // parameter and OFFSET stripping acts on whatever text is in txtQuery after it
            // returns.
            string Query = "Select * from Queries";
            instQ.chkQueryVast.IsChecked = true;
            // The query text becomes editable and is tinted light yellow, which marks own-query
            // mode.
            instQ.txtQuery.IsReadOnly = false;
            instQ.txtQuery.Background = new SolidColorBrush(Colors.LightYellow);
            Common.blEigenQuery = true;
            QueryUitvoeren(Query);
            instQ.txtQuery.Text = VerwijderSQLParameters(instQ.txtQuery.Text);
            instQ.txtQuery.Text = VerwijderOffSet(instQ.txtQuery.Text);
            LoadEigenQueriesData();
        }

        //Sluiten gbrEigenQuery
        private bool CanExecute_btnCloseGrb_Click(object obj)
        {
            return true;
        }
        private void Execute_btnCloseGrb_Click(object obj)
        {
            // Leaving own-query mode clears the flag and resets the selected query's id to 0, so
            // the edit and delete CanExecute checks turn false. The default query is then run
            // again.
            instQ.grbEigen.Visibility = Visibility.Collapsed;
            Common.blEigenQuery = false;
            if (MijnSelectedQueryItem != null)
                MijnSelectedQueryItem.QueryId = 0;
            QueryUitvoeren();
        }

        //Aanpassen query
        private bool CanExecute_btnAanpassenQuery_Click(object obj)
        {
            // Enabled only in own-query mode with a selected query whose QueryId is positive; a
            // null selection or id 0 disables it.
            if (Common.blEigenQuery && MijnSelectedQueryItem != null)
                if (MijnSelectedQueryItem.QueryId > 0)
                    return true;
            return false;
        }
        private void Execute_btnAanpassenQuery_Click(object obj)
        {
            MessageBox.Show($"Onder constructie: QueryId = {MijnSelectedQueryItem.QueryId}", "Onder constructie");
            NewStatus = false;
            // The window just constructed is already listed in Application.Current.Windows. The
            // lookup therefore returns that same instance, unless another WinNewQuery is open, in
            // which case SingleOrDefault throws.
            var wdwEQ = new Views.WinNewQuery();
            instEQ = Application.Current.Windows.OfType<WinNewQuery>().SingleOrDefault();

            instEQ.btnOpslaanQuery.Content = "Query aanpassen";
            instEQ.lblTitel.Content = "Query aanpassen";

            // The edited txtQuery text is copied into the selected item, which is then marked
            // dirty. The description is shown read-only, while the omschrijving stays editable.
            MijnSelectedQueryItem.Query = instQ.txtQuery.Text;
            MijnSelectedQueryItem.IsDirty = true;
            instEQ.txtBeschrijving.Text = MijnSelectedQueryItem.Beschrijving;
            instEQ.txtBeschrijving.IsEnabled = false;
            instEQ.txtOmschrijving.Text = MijnSelectedQueryItem.Omschrijving;

            // ShowDialog blocks until the editor closes; its nullable result is read through
            // .Value and discarded.
            _ = wdwEQ.ShowDialog().Value;
        }

        //Query deleten
        private bool CanExecute_btnQueryDeleten_Click(object obj)
        {
            if (Common.blEigenQuery && MijnSelectedQueryItem != null)
                if (MijnSelectedQueryItem.QueryId > 0)
                    return true;
            return false;
        }
        private void Execute_btnQueryDeleten_Click(object obj)
        {
            // The default button is No, and only a Yes answer continues.
            if (MessageBox.Show("Ben je zeker dat je deze Query wilt verwijderen?", "Query verwijderen", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                return;

            // The reload, the message and the StatusDatabaseGewijzigd flag only follow when Delete
            // reports success; on false nothing is shown or changed.
            if (MijnQueryService.Delete(MijnSelectedQueryItem))
            {
                LoadData();
                MessageBox.Show($"De geselecteerde query is verwijdert", "Query verwijdert", MessageBoxButton.OK, MessageBoxImage.Information);
                Common.StatusDatabaseGewijzigd = true;
            }
        }

    }
}
