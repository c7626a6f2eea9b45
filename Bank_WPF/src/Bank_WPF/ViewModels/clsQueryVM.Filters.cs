/*
 * Connects the query page's commands to query runs. Most Execute_ handlers change controls on
 * instQ, such as filters, date pickers and mode checkboxes, and update the values shared through
 * Common (BeginDatum, EindDatum, CatOmschr, SubCatOmschr). Then they call QueryUitvoeren to run
 * the query again. SetComboBox works the other way: it reads the WHERE part of a query text back
 * into the filter comboboxes. The date-window handlers fill winDatums from MinDatumBepalen and
 * SelectLaatstIngegeven and feed the picked date into dtpBegin. Every CanExecute_ here returns
 * true, so these commands are never disabled.
 */
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.CommonUI;
using Bank_WPF.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Bank_WPF.ViewModels
{
    /// <summary>
    /// Dit is de viewmodelklasse voor het onderdeel Query’s in het startpagina.
    /// De klasse is afgeleid van clsCommonModelPropertiesBase, waarin alle properties en methoden staan,
    /// die voor alle viewmodel klassen hetzelfde zijn.
    /// In clsQueryVM komen alle properties en methoden die specifiek zijn voor het Query onderdeel.
    /// </summary>
    internal partial class clsQueryVM : clsCommonModelPropertiesBase
    {
        /// <summary>
        /// Deze methode leest de where-clausule uit de query en zet de comboboxen van het Query-onderdeel
        /// op de waarden die daarin gebruikt worden.
        /// </summary>
        /// <param name="query">De query met de where-clausule</param>
        private void SetComboBox(string query)
        {
            // where stays empty when the query has no WHERE, so none of the checks below match and
            // no combobox changes. The cut keeps the text from WHERE up to GROUP BY or ORDER BY,
            // so "... WHERE A = 'x' GROUP BY B ORDER BY C" becomes "WHERE A = 'x' ". After the
            // cut, @parameters are replaced by their quoted string values from the last run. The
            // \b keeps @p1 from matching inside @p10, so the quote-based extraction below sees
            // literal values.
            string where = "";
            if (query.ToUpper().Contains("WHERE"))
            {
                where = query.Substring(query.ToUpper().IndexOf("WHERE"));

                // GROUP BY is cut first; ORDER BY normally follows it, so the second cut only
                // matters when there is no GROUP BY.
                if (where.ToUpper().Contains("GROUP BY"))
                {
                    where = where.Substring(0, where.ToUpper().IndexOf("GROUP BY"));
                }
                if (where.ToUpper().Contains("ORDER BY"))
                {
                    where = where.Substring(0, where.ToUpper().IndexOf("ORDER BY"));
                }
            }

            // A built query names its values as @parameters: the values of its last run stand in.
            foreach (var parameter in LaatsteParameters.Where(p => p.Value is string))
                where = Regex.Replace(where, parameter.Key + @"\b", m => $"'{parameter.Value}'", RegexOptions.IgnoreCase);

            // The trailing space makes the match require the column name followed by a space. The
            // value is the text between the first and second single quote after the name, so the
            // value must be written as a quoted literal.
            if (where.ToUpper().Contains("REKENINGOMSCHR "))
            {
                string rek = where.Substring(where.ToUpper().IndexOf("REKENINGOMSCHR"));
                // Example: "RekeningOmschr = 'Zicht' AND ..." is cut just past the opening quote
                // to "Zicht' AND ...". The next line cuts at the closing quote, which leaves
                // "Zicht".
                rek = rek.Substring(rek.IndexOf("'") + 1);
                rek = rek.Substring(0, rek.IndexOf("'"));
                instQ.cboRekeningen.Text = rek;
            }
            // SUBCATOMSCHR holds CATOMSCHR too: only the category's own column counts here.
            Match catOmschr = Regex.Match(where, @"(?<!SUB)CATOMSCHR ", RegexOptions.IgnoreCase);
            // Index is the match position in where, so the substring starts at the CATOMSCHR
            // column itself and not at a SUBCATOMSCHR before it.
            if (catOmschr.Success)
            {
                string cat = where.Substring(catOmschr.Index);
                cat = cat.Substring(cat.IndexOf("'") + 1);
                cat = cat.Substring(0, cat.IndexOf("'"));
                // A category description stored in Common (set when cboCat's dropdown closes)
                // takes precedence over the one found in the query text. An empty or blank Common
                // value lets the query's value through.
                if (!string.IsNullOrWhiteSpace(Common.CatOmschr) && Common.CatOmschr != cat)
                {
                    instQ.cboCat.Text = Common.CatOmschr;
                }
                else
                {
                    instQ.cboCat.Text = cat;
                }

            }
            // Same extraction as for the category. Common.SubCatOmschr, set when cboSubCat's
            // dropdown closes, wins when it is filled in and differs from the query's value.
            if (where.ToUpper().Contains("SUBCATOMSCHR "))
            {
                string subcat = where.Substring(where.ToUpper().IndexOf("SUBCATOMSCHR"));
                subcat = subcat.Substring(subcat.IndexOf("'") + 1);
                subcat = subcat.Substring(0, subcat.IndexOf("'"));
                if (!string.IsNullOrWhiteSpace(Common.SubCatOmschr) && Common.SubCatOmschr != subcat)
                {
                    instQ.cboSubCat.Text = Common.SubCatOmschr;
                }
                else
                {
                    instQ.cboSubCat.Text = subcat;
                }

            }
            // "TYPEREKOMSCHR" does not contain "TYPEOMSCHR", so this check and the next one each
            // match only their own column.
            if (where.ToUpper().Contains("TYPEREKOMSCHR "))
            {
                string typerek = where.Substring(where.ToUpper().IndexOf("TYPEREKOMSCHR"));
                typerek = typerek.Substring(typerek.IndexOf("'") + 1);
                typerek = typerek.Substring(0, typerek.IndexOf("'"));
                instQ.cboTypeRekening.Text = typerek;
            }
            if (where.ToUpper().Contains("TYPEOMSCHR "))
            {
                string type = where.Substring(where.ToUpper().IndexOf("TYPEOMSCHR"));
                type = type.Substring(type.IndexOf("'") + 1);
                type = type.Substring(0, type.IndexOf("'"));
                instQ.cboTypeVerrichting.Text = type;
            }
        }

        #region Methoden bij events of commands

        #region Commands

        #region cmdLoaded

        /// <summary>
        /// Wordt bij het openen van de datumwindow aangeroepen.
        /// Hier worden de comboboxen voor jaar en maand weer ge-enabled en gevuld.
        /// </summary>
        /// <param name="obj">De datumwindow</param>
        private bool CanExecute_cmdLoaded_Datum(object obj)
        {
            return true;
        }

        private void Execute_cmdLoaded_Datum(object obj)
        {
            // SingleOrDefault returns null when no date window is open, and the handler then does
            // nothing. It throws if more than one is open.
            winDatums instDat = Application.Current.Windows.OfType<winDatums>().SingleOrDefault();
            if (instDat != null)
            {
                // Cleared first so that loading the window again does not add the years twice.
                instDat.cboJaren.Items.Clear();
                // SelectLaatstIngegeven always returns a date.
                DateTime datum = (DateTime)SelectLaatstIngegeven();
                int jaar = datum.Year;
                // MinDate is set here before MaandenVullen runs below, because MaandenVullen reads
                // it to decide which months the first year gets.
                MinDate = MinDatumBepalen();

                // Years are listed from the last entered year down to MinDate's year, newest
                // first. A last entry in year Y and a MinDate in Y-2 give Y, Y-1, Y-2, and index 0
                // selects Y.
                while (jaar >= MinDate.Year)
                {
                    instDat.cboJaren.Items.Add(jaar);
                    jaar--;
                }

                instDat.cboJaren.SelectedIndex = 0;
                // GekozenJaar decides the month range that MaandenVullen builds, so it must be set
                // before that call.
                GekozenJaar = DateTime.Now.Year;
                instDat.cboJaren.IsEnabled = true;

                MaandenVullen(instDat, datum);
                instDat.cboMaanden.IsEnabled = true;
                instDat.cboJaren.Text = DateTime.Now.Year.ToString();

            }

        }
        #endregion cmdLoaded

        /// <summary>
        /// The months the date window offers for GekozenJaar; datum is the last entered date.
        /// </summary>
        private void MaandenVullen(winDatums instDat, DateTime datum)
        {
            // The first-year test comes first, so when MinDate and datum fall in the same year
            // this branch still runs and lists MinDate.Month through 12.
            if (GekozenJaar == MinDate.Year) //Eerste jaar
            {
                instDat.cboMaanden.Items.Clear();
                for (int i = 1; i < 13; i++)
                {
                    // Example: MinDate in month 4 gives the months 4 to 12; earlier months lie
                    // before the first stored record.
                    if (i >= MinDate.Month)
                    {
                        instDat.cboMaanden.Items.Add(i);
                    }
                }
            }
            else
            {
                instDat.cboMaanden.Items.Clear();
                // In the year of the last entered date, the months run from 1 to that date's
                // month. A last entry in month 6 gives 1 to 6.
                if (GekozenJaar == datum.Year) //laatste jaar
                {
                    for (int i = 1; i <= datum.Month; i++)
                    {
                        instDat.cboMaanden.Items.Add(i);

                    }
                }
                else //tussenliggende jaren
                {
                    // Years between the first and the last offer all twelve months.
                    for (int i = 1; i < 13; i++)
                    {
                        instDat.cboMaanden.Items.Add(i);
                    }
                }
            }
        }

        #region btnQueryUitvoerenClick
        /// <summary>
        /// Wordt bij het klikken op de button 'Uitvoeren' aangeroepen. 
        /// In deze methode worden o.a. de query’s uitgevoerd.
        /// </summary>
        /// <param name="obj">de button btnQueryUitvoeren</param>
        private bool CanExecute_btnQueryUitvoerenClick(object obj)
        {
            return true;
        }

        private void Execute_btnQueryUitvoerenClick(object obj)
        {
            QueryUitvoeren();
        }
        #endregion

        #region CatSelectionChanged
        /// <summary>
        /// Deze methode wordt bij het veranderen van de keuze in de combobox cboCat in de winStart aangeroepen.
        /// </summary>
        /// <param name="obj">De combobox cboCat</param>
        private bool CanExecute_cboCatSelectionChanged(object obj)
        {
            return true;
        }

        private void Execute_cboCatSelectionChanged(object obj)
        {
            // Any change of category unchecks chkSelecteer before the subcategories are reloaded.
            instQ.chkSelecteer.IsChecked = false;
            ComboBox cat = obj as ComboBox;
            if (cat != null && cat.SelectedValue != null)
            {
                // SelectedValue is cast to int, so the category combobox must be bound with an int
                // value path. The subcategory list is then limited to that category.
                LoadSubCatByCatData((int)cat.SelectedValue);
            }

        }
        #endregion
        #region DropDownClosed
        /// <summary>
        /// Deze methode wordt bij het sluiten van een combobox binnen winStart aangeroepen.
        /// </summary>
        /// <param name="obj">Deze obj bevat de combobox dat is gebruikt in de gebeurtenis DropDownClosed</param>
        private bool CanExecute_cboDropDownClosed(object obj)
        {
            return true;
        }

        private void Execute_cboDropDownClosed(object obj)
        {
            // chkSelecteer is unchecked even when the dropdown closes without a selection.
            instQ.chkSelecteer.IsChecked = false;
            ComboBox instComboBox = obj as ComboBox;

            // Closing a dropdown with nothing selected changes no filter and runs no query.
            if (instComboBox != null && instComboBox.SelectedIndex >= 0)
            {
                // This tests cboRekeningen whatever combobox closed. While an account is chosen,
                // the account-type filter is cleared, disabled and its label hidden.
                if (instQ.cboRekeningen.SelectedIndex >= 0)
                {
                    instQ.cboTypeRekening.IsEnabled = false;
                    instQ.cboTypeRekening.SelectedIndex = -1;
                    instQ.lblTypeRek.Visibility = Visibility.Hidden;
                }

                // Any filter choice leaves fixed-query mode and makes the query text read-only
                // again with a white background.
                instQ.chkQueryVast.IsChecked = false;

                instQ.txtQuery.IsReadOnly = true;
                instQ.txtQuery.Background = new SolidColorBrush(Colors.White);

                // The chosen descriptions are kept in Common so that SetComboBox later restores
                // the user's own category and subcategory over what the query text contains.
                if (instComboBox.Name == "cboSubCat")
                {
                    Common.SubCatOmschr = (instComboBox.SelectedItem.ToString());
                }
                else if (instComboBox.Name == "cboCat")
                {
                    Common.CatOmschr = (instComboBox.SelectedItem.ToString());
                }

                // The query runs before the begin-date adjustment below, so the grid's current row
                // comes from the new result.
                QueryUitvoeren();

                if (instComboBox.Name == "cboRekeningen")
                {
                    string omschrijving = instComboBox.Text;
                    // The account is found by its description. When none matches, the method
                    // returns here, which also skips the Eenmalig reset at the end.
                    var rekening = MijnRekCollectie.FirstOrDefault(r => r.RekeningOmschr == omschrijving);
                    if (rekening == null) return;
                    int rekeningId = rekening.RekeningID;

                    if (instComboBox.Name == "cboRekeningen")
                    {
                        // The adjustment only applies when the grid's current row exists and is
                        // not settled (Verrekend false).
                        DataRowView huidigeVerrichting = instQ.grdQuery.Items.CurrentItem as System.Data.DataRowView;
                        if (huidigeVerrichting != null && !huidigeVerrichting.Row.Field<bool>("Verrekend"))
                        {
                            // The newest MemoDatum among this account's settled transactions. When
                            // there are none, FirstOrDefault on DateTime? yields null.
                            DateTime? datumLaatsteVerrekend = MijnTotalCollectie
                                .Where(v => v.RekeningID == rekeningId && v.Verrekend)
                                .OrderByDescending(v => v.MemoDatum)
                                .Select(v => v.MemoDatum)
                                .FirstOrDefault();
                            // A comparison with null is false, so without settled transactions the
                            // begin date stays. Example: the begin date is the 1st of a month and
                            // the last settlement fell on the 10th of the month before; the begin
                            // date moves back to that 10th.
                            if (datumLaatsteVerrekend < instQ.dtpBegin.SelectedDate)
                            {
                                instQ.dtpBegin.SelectedDate = datumLaatsteVerrekend;
                            }
                        }

                    }

                }

                Eenmalig = false;
            }

        }
        #endregion DropDownClosed

        #region chkRev_Click

        /// <summary>
        /// Wordt opgeroepen om te controleren of er geklikt wordt op één van de checkboxen Rev.
        /// </summary>
        /// <param name="obj">De aangeklikte checkbox</param>
        private bool CanExecute_chkRev_Click(object obj)
        {
            return true;
        }

        private void Execute_chkRev_Click(object obj)
        {
            CheckBox chkCheckbox = obj as CheckBox;
            if (chkCheckbox != null)
            {
                // Only the subcategory reverse box reloads the subcategory list, and only while a
                // category is selected. The other Rev boxes just run the query again.
                if (chkCheckbox.Name == "chkSubCatRev" && instQ.cboCat.SelectedIndex >= 0)
                {
                    LoadSubCatByCatData((int)instQ.cboCat.SelectedValue);
                }
                QueryUitvoeren();
            }

        }
        #endregion

        #region chkTypeRekRev
        /// <summary>
        /// Controleert of de checkbox chkTypeRekRev aangeklikt wordt
        /// </summary>
        /// <param name="obj">De checkbox chkTypeRekRev</param>
        private bool CanExecute_chkTypeRekRev_Click(object obj)
        {
            return true;
        }

        private void Execute_chkTypeRekRev_Click(object obj)
        {
            if (obj is CheckBox checkbox)
            {
                QueryUitvoeren();
            }
        }
        #endregion

        #region btnResetClick
        /// <summary>
        /// Wordt bij het klikken op de button 'Reset' aangeroepen. 
        /// </summary>
        private bool CanExecute_btnResetClick(object obj)
        {
            return true;
        }

        private void Execute_btnResetClick(object obj)
        {
            // null puts the three-state boxes back into their indeterminate state.
            instQ.chkVerrekend.IsChecked = null;
            instQ.chkDebet.IsChecked = null;
            instQ.cboCat.SelectedIndex = -1;
            instQ.cboRekeningen.SelectedIndex = -1;
            instQ.cboSubCat.SelectedIndex = -1;
            instQ.cboTypeRekening.SelectedIndex = -1;
            instQ.cboTypeVerrichting.SelectedIndex = -1;
            instQ.chkRekeningRev.IsChecked = false;
            instQ.chkSubCatRev.IsChecked = false;
            instQ.chkTypeRekRev.IsChecked = false;
            // The category was just cleared, so the subcategory list is reloaded without a
            // category limit.
            LoadSubCatData();

            // The short-circuit asks about the dates only when a begin date is set. On Yes, the
            // range becomes MinDate through the last entered date.
            if (instQ.dtpBegin.SelectedDate != null && MessageBox.Show("Moeten de Datums ook gereset worden?", "Datums resetten", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                instQ.dtpBegin.SelectedDate = MinDate;
                instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
            }
            // Undoes the disabling that choosing an account does in the dropdown-closed handler.
            instQ.cboTypeRekening.IsEnabled = true;
            instQ.lblTypeRek.Visibility = Visibility.Visible;

            QueryUitvoeren();
        }
        #endregion

        #region btnHuidigeMaandClick
        /// <summary>
        /// Wordt bij het klikken op de button 'Huidige maand' aangeroepen.
        /// </summary>
        private bool CanExecute_btnHuidigeMaandClick(object obj)
        {
            return true;
        }

        private void Execute_btnHuidigeMaandClick(object obj)
        {
            DateTime vandaag = DateTime.Today;
            DateTime maandBegin = new DateTime(vandaag.Year, vandaag.Month, 1);

            instQ.dtpBegin.SelectedDate = maandBegin;
            // The first of the next month minus one day gives the last day of the current month,
            // whatever its length. Today the 15th of a 30-day month gives the 1st to the 30th.
            instQ.dtpEinde.SelectedDate = maandBegin.AddMonths(1).AddDays(-1);

            QueryUitvoeren();
        }
        #endregion

        #region dtpBegin_SelectedDateChanged

        /// <summary>
        /// Deze methode wordt aangeroepen als er een andere begindatum wordt gekozen,
        /// waardoor er opnieuw gesorteerd wordt met de aangepaste query
        /// </summary>
        /// <param name="obj">De datumkiezer dtpBegin</param>
        private bool CanExecute_dtpBegin_SelectedDateChanged(object obj)
        {
            return true;
        }

        private void Execute_dtpBegin_SelectedDateChanged(object obj)
        {
            instQ.dtpBegin.ToolTip = "Zelf gekozen datum";
            instQ.chkSelecteer.IsChecked = false;
            // A cleared begin date keeps the previous Common.BeginDatum.
            Common.BeginDatum = instQ.dtpBegin.SelectedDate ?? Common.BeginDatum;

            // IsChecked == false excludes both true and null, so in fixed-query mode the date is
            // only stored and no query runs.
            if (instQ.chkQueryVast.IsChecked == false)
            {
                // A begin date after the end date returns without running the query and leaves
                // blLoon unchanged.
                if (Common.BeginDatum <= Common.EindDatum)
                {
                    // A null SelectedDate compares false, so the salary button is only enabled for
                    // a real date on or after MinDate, and txtTop's row limit is then cleared.
                    if (instQ.dtpBegin.SelectedDate >= MinDate)
                    {
                        instQ.btnLaatsteLoon.IsEnabled = true;
                        instQ.txtTop.Text = "";
                    }
                    if (!Eenmalig)
                    {
                        Eenmalig = true;
                    }

                    QueryUitvoeren();

                }
                else
                {
                    return;
                }
                blLoon = false;
            }

        }

        #endregion

        #region dtpEinde_SelectedDateChanged

        /// <summary>
        /// Deze methode wordt aangeroepen als er een andere einddatum wordt gekozen,
        /// waardoor er opnieuw gesorteerd wordt met de aangepaste query
        /// </summary>
        private bool CanExecute_dtpEinde_SelectedDateChanged(object obj)
        {
            return true;
        }

        private void Execute_dtpEinde_SelectedDateChanged(object obj)
        {
            instQ.chkSelecteer.IsChecked = false;
            // A cleared end date keeps the previous Common.EindDatum; the picker itself is
            // refilled further down.
            Common.EindDatum = instQ.dtpEinde.SelectedDate ?? Common.EindDatum;

            if (instQ.dtpEinde.SelectedDate != null)
            {
                if (instQ.dtpEinde.SelectedDate == SelectLaatstIngegeven())
                {
                    instQ.dtpEinde.ToolTip = "Laatst opgeslagen memodatum";
                }

                // Without query text or a begin date, the handler returns before blLoon is reset.
                if (instQ.txtQuery.Text != "" && instQ.dtpBegin.SelectedDate != null)
                {

                    // For an inverted range: if the end lies in the future, the begin becomes now;
                    // otherwise the end is put back to the last entered date. The query runs in
                    // every one of these cases.
                    if (Common.BeginDatum <= Common.EindDatum)
                    {
                        //Alles goed
                    }
                    else if (Common.EindDatum > DateTime.Now)
                    {
                        instQ.dtpBegin.SelectedDate = DateTime.Now;
                    }
                    else
                    {
                        instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
                    }

                    QueryUitvoeren();
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A cleared end picker is refilled with the last entered date and the query runs
                // again.
                instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
                QueryUitvoeren();
            }

            blLoon = false;

        }
        #endregion

        #region btnReset_Click
        /// <summary>
        /// Wordt bij het klikken op de button 'Reset' aangeroepen
        /// </summary>
        /// <param name="obj">btnReset</param>
        private bool CanExecute_btnReset_Click(object obj)
        {
            return true;
        }

        private void Execute_btnReset_Click(object obj)
        {
            // The date window is looked up before the dates change, so it can be closed after the
            // reset.
            var datumWindow = Application.Current.Windows.OfType<winDatums>().SingleOrDefault();

            instQ.dtpBegin.SelectedDate = MinDatumBepalen();
            // Common.BeginDatum is set directly here instead of depending on the begin-date
            // handler.
            Common.BeginDatum = (DateTime)instQ.dtpBegin.SelectedDate;
            instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();

            instQ.chkBeginMaand.IsChecked = false;
            if (datumWindow != null)
            {
                datumWindow.Close();
            }
            // The end date is copied into Common only in fixed-query mode.
            if (instQ.chkQueryVast.IsChecked == true)
            {
                Common.EindDatum = (DateTime)instQ.dtpEinde.SelectedDate;
            }

            QueryUitvoeren();
        }
        #endregion

        #region dtpVanaf_SelectedDateChanged
        /// <summary>
        /// Wordt aangeroepen bij het selecteren van een nieuwe datum in de winDatums.
        /// De gekozen datum wordt de begindatum, de einddatum wordt de laatst ingegeven datum
        /// en de OK-knop wordt ingeschakeld.
        /// </summary>
        /// <param name="obj">dtpVanaf</param>
        private bool CanExecute_dtpVanaf_SelectedDateChanged(object obj)
        {
            return true;
        }

        private void Execute_dtpVanaf_SelectedDateChanged(object obj)
        {
            var datumWindow = System.Windows.Application.Current.Windows.OfType<winDatums>().SingleOrDefault();
            // Only acts while the date window is open. The picked date becomes the begin date, the
            // end goes to the last entered date, and the OK button is enabled only from this
            // point.
            if (datumWindow != null)
            {
                var instPick = obj as DatePicker;
                instQ.dtpBegin.SelectedDate = instPick.SelectedDate;
                instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
                datumWindow.btnOK.IsEnabled = true;
            }
        }
        #endregion

        #region btnLaatsteLoon_Click
        /// <summary>
        /// Bij het klikken op de button btnLaatsteLoon wordt de laatste opname laten zien op het dataGrid
        /// </summary>
        /// <param name="obj">btnLaatsteLoon</param>
        private bool CanExecute_btnLaatsteLoon_Click(object obj)
        {
            return true;
        }

        private void Execute_btnLaatsteLoon_Click(object obj)
        {
            SelectLastLoon();
        }

        #endregion

        #region chkZelfQuery_Click
        /// <summary>
        /// Deze methode bepaalt wat er gebeurt als er op de Querybutton geklikt wordt.
        /// </summary>
        /// <param name="obj">chkZelfQuery</param>
        private bool CanExecute_chkZelfQuery_Click(object obj)
        {
            return true;
        }

        private void Execute_chkZelfQuery_Click(object obj)
        {
            // Unchecking leaves self-query mode completely: its panels are hidden, the amount and
            // text filters are cleared, fixed-query mode is turned off and the query runs again.
            if (instQ.chkZelfQuery.IsChecked == false)
            {
                instQ.chkQueryVast.IsChecked = false;
                instQ.stpZelf.Visibility = Visibility.Hidden;
                instQ.stpBedrag.Visibility = Visibility.Hidden;
                instQ.stpLike.Visibility = Visibility.Hidden;
                instQ.chkBedrag.IsChecked = false;
                instQ.chkCommentaar.IsChecked = false;
                instQ.txtLike.Text = "";
                instQ.txtMaxBedrag.Text = "";
                instQ.txtMinBedrag.Text = "";
                instQ.lblHidden.Background = new SolidColorBrush(Colors.Transparent);
                QueryUitvoeren();

                return;
            }

            instQ.stpZelf.Visibility = Visibility.Visible;
            // In fixed-query mode, self-query is unchecked during the run so QueryUitvoeren builds
            // the query without it, then it is checked again for the shown panel.
            if (instQ.chkQueryVast.IsChecked == true)
            {
                instQ.chkZelfQuery.IsChecked = false;
                instQ.chkQueryVast.IsChecked = false;
                instQ.txtQuery.IsReadOnly = true;
                instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
                QueryUitvoeren();
                instQ.chkZelfQuery.IsChecked = true;
            }
        }
        #endregion

        #region chkSaldoToevoegen_Click

        /// <summary>
        /// Bepaalt wat er gebeurt als er op de Saldoknop geklikt wordt
        /// </summary>
        /// <param name="obj">chkSaldoToevoegen</param>
        private bool CanExecute_chkSaldoToevoegen_Click(object obj)
        {
            return true;
        }

        private void Execute_chkSaldoToevoegen_Click(object obj)
        {
            QueryUitvoeren();
        }

        #endregion chkSaldoToevoegen_Click

        #region lblHidden_MouseDoubleClick
        /// <summary>
        /// bepaalt wat er gebeurt als dubbelgeklikt wordt op het hidden-label
        /// </summary>
        /// <param name="obj">lblHidden</param>
        private bool CanExecute_lblHidden_MouseDoubleClick(object obj)
        {
            return true;
        }

        private void Execute_lblHidden_MouseDoubleClick(object obj)
        {
            Label instLabel = obj as Label;
            // Double-clicking lblHidden switches the special login on or off, depending on
            // CurrentUser.IsAuthenticatedSpec.
            if (instLabel != null && instLabel.Name == "lblHidden")
            {
                if (!CurrentUser.IsAuthenticatedSpec)
                {
                    Common.StatusBeveiliging = false;
                    // The login dialog opens with the login-name field and password-change
                    // controls hidden. ShowDialog blocks until it closes, and the result is then
                    // read from CurrentUser.
                    winLogin instLogin = new winLogin();
                    instLogin.txtLogin.Visibility = Visibility.Hidden;
                    instLogin.lblWWAanpassen.Visibility = Visibility.Hidden;
                    instLogin.chkWachtwoordAanpassen.Visibility = Visibility.Hidden;
                    instLogin.ShowDialog();
                    if (CurrentUser.IsAuthenticatedSpec)
                    {
                        // After a successful login, fixed-query mode is on and the query text
                        // becomes editable, shown with a light yellow background.
                        instQ.chkQueryVast.IsChecked = true;
                        instQ.txtQuery.IsReadOnly = false;
                        instQ.txtQuery.Background = new SolidColorBrush(Colors.LightYellow);
                        if (System.Windows.MessageBox.Show("Wil je de hulp Queries zien?", "Hulpqueries tonen", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            DateTime nu = DateTime.Now;
                            instQ.txtQuery.Text = "/*UPDATE Verrichtingen SET Verrekend = 0, NieuwSaldo = 0 " +
                                "\nWHERE MemoDatum >= '" + nu.Year.ToString() + "-" + nu.Month.ToString() + "-" + nu.Day.ToString() + "' AND VerrichtingTypeID != 7\n";
                            // The SubCatID literal added to the helper query depends on
                            // strComputerNaam and on the connection string.
                            if (strComputerNaam == "DESKTOP-VOORBEELD" || strComputerNaam == "" || strComputerNaam.ToUpper() == "LAPTOP-VOORBEELD")
                            {
                                if (DAC.MyConnectionString.Contains("Rek_Voorbeeld;"))
                                {
                                    instQ.txtQuery.Text += "AND SubCatID != 51 */\n\n";
                                }
                                else
                                {
                                    instQ.txtQuery.Text += "AND SubCatID != 1 */\n\n";
                                }
                            }
                            else
                            {
                                instQ.txtQuery.Text += "AND SubCatID != 1 */\n\n";
                            }
                            instQ.txtQuery.Text += "--Delete from logins where login = 'Rek_XXX'" +
                                "\n\n/*USE master" +
                                "\nALTER DATABASE Rek_XXX SET SINGLE_USER WITH ROLLBACK IMMEDIATE" +
                                "\nDROP DATABASE Rek_XXX */";
                        }
                    }

                }
                else
                {
                    // Already logged in: the user is logged out. If that succeeds, strComputerNaam
                    // is reset to the machine name and self-query mode is switched off.
                    CommonUIHelpers.UitloggenAdmin();
                    if (!CurrentUser.IsAuthenticatedSpec)
                    {
                        strComputerNaam = Environment.MachineName;
                        instQ.chkZelfQuery.IsChecked = false;
                        // Setting IsChecked in code does not raise Click, so the click handler is
                        // called directly to hide the panels and run the query again.
                        Execute_chkZelfQuery_Click(instQ.chkZelfQuery);
                    }
                }
            }
        }
        #endregion

        #region chkBeginMaand_Click
        /// <summary>
        /// Met deze methode wordt de datumwindow geopend bij het klikken op de checkbox chkBeginMaand
        /// </summary>
        /// <param name="obj">de checkbox chkBeginMaand</param>
        private bool CanExecute_chkBeginMaand_Click(object obj)
        {
            return true;
        }

        private void Execute_chkBeginMaand_Click(object obj)
        {
            winDatums instMaand = System.Windows.Application.Current.Windows.OfType<winDatums>().SingleOrDefault();
            if (instQ.chkBeginMaand.IsChecked == true)
            {
                // A second date window is never opened. The new one starts with OK disabled until
                // a date is picked in dtpVanaf, and ShowDialog makes it modal.
                if (instMaand == null)
                {
                    winDatums instDat = new winDatums();
                    instDat.btnOK.IsEnabled = false;
                    instDat.ShowDialog();
                }
            }
            else
            {
                CloseDatumWin();
            }
        }

        #endregion chkBeginMaand_click

        #region chkKeuzeQuery_Click

        /// <summary>
        /// Met deze methode wordt de window met keuze queries geopend als je op de checkbox chkKeuzeQuery klikt
        /// </summary>
        /// <param name="obj">de checkbox chkKeuzeQuery</param>
        private bool CanExecute_chkKeuzeQuery_Click(object obj)
        {
            return true;
        }

        private void Execute_chkKeuzeQuery_Click(object obj)
        {
            if (instQ.chkKeuzeQuery.IsChecked == true)
            {
                instQ.chkZelfQuery.IsChecked = false;

                var instVast = System.Windows.Application.Current.Windows.OfType<winKeuzeQueries>().SingleOrDefault();
                if (instVast == null)
                {
                    winKeuzeQueries instQs = new winKeuzeQueries();
                    // Show opens the choice window without blocking, so the main window stays
                    // usable. OK is disabled until a query is chosen.
                    instQs.Show();
                    instQs.btnQueryOK.IsEnabled = false;
                }
            }
            else
            {
                CloseKeuzeQueriesWin();
            }
        }
        #endregion chkKeuzeQuery_Click

        #region btnStandaardBeginDate_Click

        /// <summary>
        /// Wordt aangeroepen in winStart bij het klikken op de button btnStandaardBeginDate
        /// </summary>
        /// <param name="obj">btnStandaardBeginDate</param>
        private bool CanExecute_btnStandaardBeginDate_Click(object obj)
        {
            return true;
        }

        private void Execute_btnStandaardBeginDate_Click(object obj)
        {
            StandaardBeginDate();

        }

        #endregion btnStandaardBeginDate_Click
     
        #region txtTop_KeyUp
        /// <summary>
        /// Zorgt ervoor dat er in de txtTop alleen getallen gebruikt kunnen worden. Letters worden verwijderd terwijl het typen
        /// </summary>
        /// <param name="obj">txtTop</param>
        private bool CanExecute_txtTop_KeyUp(object obj)
        {
            return true;
        }

        private void Execute_txtTop_KeyUp(object obj)
        {
            // Only emptying the box runs the query again; typing digits only edits the text.
            if (instQ.txtTop.Text.Length > 0)
            {
                string txt = "";
                string kar = "";
                txt = instQ.txtTop.Text;
                // The character just before the caret is checked. A digit is kept, and anything
                // else is removed with the caret put back where it was. Example: "12a" with the
                // caret at 3 becomes "12" with the caret at 2.
                if (txt.Length > 0 && instQ.txtTop.CaretIndex > 0)
                {
                    kar = txt.Substring(instQ.txtTop.CaretIndex - 1, 1);
                    Regex r = new Regex("[0-9]{1}");
                    if (r.Matches(kar).Count == 1)
                    {
                        instQ.txtTop.Text = txt;
                    }
                    else if (txt != "")
                    {
                        int indexCursor = instQ.txtTop.CaretIndex - 1;
                        txt = txt.Remove(indexCursor, 1);
                        instQ.txtTop.Text = txt;
                        instQ.txtTop.CaretIndex = indexCursor;
                    }
                }
                else            //Als de laatste karakter verwijderd is.
                {
                    // Reached when the caret is at position 0 while the text is not empty.
                    if (instQ.txtTop.Text == "")
                    {
                        instQ.txtTop.Text = null;
                    }
                }
            }
            else
            {
                QueryUitvoeren();
            }
        }

        #endregion txtTop_KeyUp

        #region lblRekening_GotFocus
        /// <summary>
        /// Bepaald wat er gebeurt als je op de label lblRekening klikt
        /// </summary>
        /// <param name="obj">de label lblRekening</param>
        private bool CanExecute_lblRekening_GotFocus(object obj)
        {
            return true;
        }

        private void Execute_lblRekening_GotFocus(object obj)
        {
            // Clicking the account label clears the account filter and re-enables the account-type
            // filter that an account choice disables.
            instQ.cboRekeningen.SelectedIndex = -1;
            instQ.chkQueryVast.IsChecked = false;
            instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
            instQ.txtQuery.IsReadOnly = true;
            instQ.chkKeuzeQuery.IsChecked = false;
            instQ.lblTypeRek.IsEnabled = true;
            instQ.lblTypeRek.Visibility = Visibility.Visible;
            instQ.cboTypeRekening.IsEnabled = true;
            // A null begin date compares false. A begin date before MinDate is set to MinDate, and
            // the method returns without running the query here.
            if (instQ.dtpBegin.SelectedDate < MinDate)
            {
                instQ.dtpBegin.SelectedDate = MinDate;
                return;
            }
            QueryUitvoeren();

        }

        #endregion lblRekening_GotFocus

        #region lblCat_GotFocus
        private bool CanExecute_lblCat_GotFocus(object obj)
        {
            return true;
        }

        private void Execute_lblCat_GotFocus(object obj)
        {
            // Both Common descriptions are cleared so SetComboBox no longer brings back the
            // category or subcategory the user had chosen.
            instQ.cboCat.SelectedIndex = -1;
            Common.CatOmschr = "";
            Common.SubCatOmschr = "";
            instQ.chkQueryVast.IsChecked = false;
            instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
            instQ.txtQuery.IsReadOnly = true;
            if (instQ.dtpBegin.SelectedDate < MinDate)
            {
                instQ.dtpBegin.SelectedDate = MinDate;
                return;
            }
            // With no category selected, the subcategory list is reloaded unfiltered before the
            // query runs.
            LoadSubCatData();
            QueryUitvoeren();
        }

        #endregion
        #region lblSubCat_GotFocus
        private bool CanExecute_lblSubCat_GotFocus(object obj)
        {
            return true;
        }

        private void Execute_lblSubCat_GotFocus(object obj)
        {
            // Only the subcategory is cleared; the category filter and Common.CatOmschr stay as
            // they are.
            instQ.cboSubCat.SelectedIndex = -1;
            Common.SubCatOmschr = "";
            instQ.chkQueryVast.IsChecked = false;
            instQ.txtQuery.Background = new SolidColorBrush(Colors.White);
            instQ.txtQuery.IsReadOnly = true;
            // Same MinDate guard as for the other labels: the date is corrected and the method
            // returns without running the query.
            if (instQ.dtpBegin.SelectedDate < MinDate)
            {
                instQ.dtpBegin.SelectedDate = MinDate;
                return;
            }
            QueryUitvoeren();
        }
        #endregion

        #region lblTypeRek_GotFocus
        private bool CanExecute_lblTypeRek_GotFocus(object obj)
        {
            return true;
        }
        #endregion
        #endregion Commands

        #endregion Methoden bij events of commands

    }
}
