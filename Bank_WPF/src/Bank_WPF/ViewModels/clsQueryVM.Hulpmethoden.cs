/*
 * Sets the default and pay-based date ranges of the query window from dates read in the database,
 * rewrites the amount and comment conditions of a WHERE text, totals the rows of the result grid
 * into message dialogs, and builds the folder and file path for an Excel export. The methods work
 * directly on the controls of the winQuery instance held in instQ. They share state through the
 * static Common class (dates, stored query, input box answer, procedure name) and the fields
 * MinDate, blLoon, DBNaam and VerzamelMap. MinDatumBepalen fills MinDate, which SelectLastLoon
 * later falls back to. blLoon is set by StandaardBeginDate and SelectLastLoon and changes how
 * SomBepalen counts cash purchases.
 */
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_Models.Models;
using Bank_WPF.CommonUI;
using Bank_WPF.Views;
using System.Data.SqlClient;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Bank_WPF.ViewModels
{
    internal partial class clsQueryVM : clsCommonModelPropertiesBase
    {
        /// <summary>
        /// Standaard instellen begin datum
        /// </summary>
        private void StandaardBeginDate()
        {
            // The default begin is midnight on the first day of the current month, e.g. 14 March
            // 2024 at 10:00 gives 1 March 2024 00:00.
            DateTime nu = DateTime.Now;
            DateTime StandaardDatum = new(nu.Year, nu.Month, 1);
            // DisplayDateStart is null only before it is first set, so the earliest-date lookup
            // runs once per window, and both pickers then share the same lower bound.
            if (instQ.dtpBegin.DisplayDateStart == null)
            {
                instQ.dtpBegin.DisplayDateStart = MinDatumBepalen();
                instQ.dtpEinde.DisplayDateStart = instQ.dtpBegin.DisplayDateStart;
            }
            instQ.dtpBegin.SelectedDate = StandaardDatum;
            Common.BeginDatum = StandaardDatum;
            instQ.dtpBegin.ToolTip = "Standaard: begin huidige maand";
            // SelectLaatstIngegeven never returns a date earlier than the moment it checks, so the
            // end defaults to now unless a later entry exists; the cast below relies on the picker
            // keeping that value.
            instQ.dtpEinde.SelectedDate = SelectLaatstIngegeven();
            Common.EindDatum = (DateTime)instQ.dtpEinde.SelectedDate;
            instQ.dtpEinde.ToolTip = "Standaard: Laatst ingegeven verrichting";
            // Clearing blLoon makes SomBepalen leave cash purchases out of the expense total; the
            // query then runs with the new range.
            blLoon = false;
            QueryUitvoeren();
        }
        /// <summary>
        /// Strips every amount condition so that a new one can be added without duplicates. Each
        /// clause runs from a newline-tab-AND-VerrichtingBedrag marker up to the next
        /// newline-tab-AND or the end of the text, and the loop repeats until no marker is left.
        /// Example: "WHERE x=1", newline-tab "AND VerrichtingBedrag &gt;= 5 AND VerrichtingBedrag
        /// &lt;= 9", newline-tab "AND y=2" keeps only the first and last parts, because the inner
        /// AND has no newline before it and stays inside the removed clause.
        /// </summary>
        private string VerwijderVerrichtingBedrag(string where)
        {
            if (string.IsNullOrWhiteSpace(where))
                return where;
            while (true)
            {
                int start = where.IndexOf("\n\tAND VerrichtingBedrag", StringComparison.OrdinalIgnoreCase);
                if (start == -1)
                    break;
                int end = where.Length;
                // Searching from start + 1 skips the marker itself, which also begins with
                // newline-tab-AND.
                int next = where.IndexOf("\n\tAND ", start + 1, StringComparison.OrdinalIgnoreCase);
                if (next != -1)
                    end = next;
                where = where.Remove(start, end - start);
            }
            // Trailing whitespace is trimmed, so a clause that ended the text leaves no dangling
            // newline.
            return where.TrimEnd();
        }
        /// <summary>
        /// Always removes the old amount condition first, so an empty minimum field simply clears
        /// the filter. The gelijkaan argument is a local copy, and forcing it true when the maximum
        /// is empty affects only this call.
        /// </summary>
        public string VerwerkVerrichtingBedrag(string where, bool gelijkaan)
        {
            where = VerwijderVerrichtingBedrag(where);
            if (string.IsNullOrWhiteSpace(instQ.txtMinBedrag.Text))
                return where;
            decimal min, max;
            try
            {
                // The minimum is parsed with the current culture's defaults and the maximum with
                // NumberStyles.Number in the same culture. Any parse failure lands in the catch
                // and leaves the filter removed.
                min = decimal.Parse(instQ.txtMinBedrag.Text);
                if (string.IsNullOrWhiteSpace(instQ.txtMaxBedrag.Text))
                {
                    max = min;
                    gelijkaan = true;
                }
                else
                    max = decimal.Parse(instQ.txtMaxBedrag.Text, NumberStyles.Number, CultureInfo.CurrentCulture);
            }
            catch
            {
                MessageBox.Show("Ongeldige invoer voor bedragen.", "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
                return where;
            }
            // Rejecting min > max returns the text with no amount condition at all, e.g. min 50
            // and max 20 clears the filter after the message.
            if (min > max)
            {
                MessageBox.Show("Minimum bedrag moet kleiner of gelijk zijn aan maximum.", "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
                return where;
            }
            // Invariant formatting puts a dot in the SQL literal whatever the user's culture, e.g.
            // "12,5" entered under a comma culture becomes 12.5.
            string minStr = min.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string maxStr = max.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Equality uses only the minimum. The range form keeps both bounds inclusive and stays
            // on one line, which matches the clause shape that VerwijderVerrichtingBedrag removes.
            if (gelijkaan == true)
                where = $"{where}\n\tAND VerrichtingBedrag = " + minStr;
            else
                where = where + "\n\tAND VerrichtingBedrag >= " + minStr + " AND VerrichtingBedrag <= " + maxStr;
            return where;
        }
        /// <summary>
        /// Removes one comment LIKE condition, whether it follows newline-tab-AND or directly
        /// follows WHERE. Positions are found in an upper-cased copy and applied to the original
        /// text. Example: "WHERE Commentaar LIKE '%abc%'", newline-tab "AND x=1" loses the LIKE
        /// clause, and the regex then turns the leftover "WHERE AND" into "WHERE x=1".
        /// </summary>
        private string VerwijderCommentaar(string where)
        {
            if (string.IsNullOrWhiteSpace(where))
                return where;
            string upper = where.ToUpperInvariant();
            int start =
                upper.IndexOf("\n\tAND COMMENTAAR");
            // As the first condition, the clause goes but its WHERE stays.
            if (start == -1 && upper.Contains("WHERE COMMENTAAR"))
                start = upper.IndexOf("WHERE COMMENTAAR") + "WHERE ".Length;
            if (start == -1)
                return where;
            // The clause ends at the first %' after its start, so the pattern must close with a
            // percent sign; without one the text is returned unchanged.
            int end = upper.IndexOf("%'", start);
            if (end == -1)
                return where;
            // Adding 2 keeps the percent sign and the quote inside the removed span.
            end += 2;
            where = where.Remove(start, end - start);
            where = System.Text.RegularExpressions.Regex.Replace(where, @"WHERE\s+AND\s+", "WHERE ");
            // A WHERE with nothing left after it is dropped entirely, so an empty string comes
            // back.
            if (where.Trim().Equals("WHERE", StringComparison.OrdinalIgnoreCase))
                where = "";
            return where.Trim();
        }
        /// <summary>
        /// Datum van de laatst ingegeven verrichting bepalen
        /// </summary>
        public DateTime? SelectLaatstIngegeven()
        {
            // Now is the result if the reader returns no rows; when there are several rows, the
            // last one read wins.
            DateTime LaatstIngegeven = DateTime.Now;
            // The window is created when missing so that the tooltip assignment inside the loop
            // has a target.
            instQ ??= new winQuery();
            using (SqlConnection cn = new(DAC.MyConnectionString))
            {
                try
                {
                    using SqlCommand cmd = new("S_LaatstIngegeven", cn);
                    cn.Open();
                    using SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (rdr.Read())
                    {
                        LaatstIngegeven = (DateTime)rdr["MemoDatum"];
                        instQ.dtpEinde.ToolTip = "Laatst ingegeven verrichting";
                    }
                }
                // S_LaatstIngegeven() Stored Procedure bestaat niet
                catch (SqlException sqlEx)
                {
                    // Only this error number is handled. Any other SqlException is caught and
                    // ignored, leaving the default of now.
                    if (sqlEx.Number == 2812)
                    {
                        // Not visual studio, opkuisen stored procedures in database
                        if (!Debugger.IsAttached)
                        {
                            MessageBox.Show(sqlEx.Message, "error", MessageBoxButton.OK, MessageBoxImage.Error,
                                MessageBoxResult.OK);
                            // Anders wordt er hoofdletprogramma ingeladen en kan je niet meer in de commandswindow
                            string doel = sqlEx.Message;
                            // The procedure name is taken from between the first two single quotes
                            // of the server message and handed to the helper program through
                            // Common.strSP.
                            doel = doel.Substring(doel.IndexOf("'") + 1);
                            doel = doel.Substring(0, doel.IndexOf("'"));
                            Common.strSP = doel; // bv S_LaatstIngegeven
                            // Outside a debugger, the helper is started to create the missing
                            // procedure and the caller gets now, as MinDatumBepalen does.
                            var proc = new Process
                            {
                                StartInfo = new ProcessStartInfo
                                {
                                    UseShellExecute = true,
                                    FileName = "CreateSP.exe"
                                }
                            };
                            proc.Start();
                            return DateTime.Now;
                        }

                        using SqlCommand cmd = new(@"SELECT Top 1 Memodatum
FROM Verrichtingen
ORDER BY MemoDatum desc", cn);
                        // The connection is still open from the failed call.
                        cn.Close();
                        cn.Open();
                        using SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                        // Under a debugger, the inline query on Verrichtingen replaces the
                        // procedure and takes the single newest MemoDatum.
                        while (rdr.Read())
                        {
                            LaatstIngegeven = (DateTime)rdr["MemoDatum"];
                        }
                    }
                }
            }
            // Clamps the result so that it is never earlier than now: a last entry dated yesterday
            // yields now, and one dated next week stays.
            if (LaatstIngegeven < DateTime.Now)
                LaatstIngegeven = DateTime.Now;
            return LaatstIngegeven;
        }

        /// <summary>
        /// Bepaal vroegste memodatum voor controledats
        /// </summary>
        public DateTime MinDatumBepalen()
        {
            // MinDate is a field, so the result stays available to SelectLastLoon after this call.
            MinDate = DateTime.Now;
            using SqlConnection cn = new(DAC.MyConnectionString);
            try
            {
                using SqlCommand cmd = new("S_MinDatum", cn);
                cn.Open();
                using SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (rdr.Read())
                {
                    MinDate = (DateTime)rdr["BeginDatum"];
                }
            }
            // S_MinDatum niet aanwezig 
            catch (SqlException sqlEx)
            {
                // As in SelectLaatstIngegeven, only this error number starts the helper program or
                // the inline fallback; other SQL errors leave MinDate at now.
                if (sqlEx.Number == 2812)
                {
                    // Not visual studio, opkuisen stored procedures in database
                    if (!Debugger.IsAttached)
                    {
                        MessageBox.Show(sqlEx.Message, "error", MessageBoxButton.OK, MessageBoxImage.Error,
                            MessageBoxResult.OK);
                        // Anders wordt er hoofdletprogramma ingeladen en kan je niet meer in de commandswindow
                        string doel = sqlEx.Message;
                        doel = doel.Substring(doel.IndexOf("'") + 1);
                        doel = doel.Substring(0, doel.IndexOf("'"));
                        Common.strSP = doel; // bv S_MinDatum
                        var proc = new Process
                        {
                            StartInfo = new ProcessStartInfo
                            {
                                UseShellExecute = true,
                                FileName = "CreateSP.exe"
                            }
                        };
                        proc.Start();
                        return DateTime.Now;
                    }

                    using SqlCommand cmd = new(@"SELECT TOP 1 BeginDatum
FROM Rekeningen
ORDER BY BeginDatum ASC", cn);
                    // The connection is still open from the failed call.
                    cn.Close();
                    cn.Open();
                    using SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    // The fallback takes the earliest BeginDatum of Rekeningen, sorted ascending
                    // and limited to one row.
                    while (rdr.Read())
                    {
                        MinDate = (DateTime)rdr["BeginDatum"];
                    }
                }
            }
            // A minimum-valued date from the database is replaced by now, so the picker bound is
            // always a real date.
            if (MinDate <= DateTime.MinValue)
                MinDate = DateTime.Now;
            return MinDate;
        }
        /// <summary>
        /// Memo datum van vorig loon STOREDPROCEDURE aangepast
        /// </summary>
        public void SelectLastLoon()
        {
            // Sets the range to run from the pay MemoDatum that S_LaatsteLoon returns for a seed
            // date up to the day before the reference date. When the reader returns several rows,
            // the last one wins.
            DateTime dtLaatsteLoon;
            DateTime dtMaxMaand;
            // When the end lies in the future, the seed is the first of next month and the range
            // ends today. For example, on 14 March 2024 AddDays(-14 + 1) reaches 1 March, and
            // AddMonths(1) gives 1 April 2024. Otherwise the seed is the selected begin date,
            // which must be set, and the range ends the day before it.
            if (instQ.dtpEinde.SelectedDate > DateTime.Now)
            {
                DateTime dtBegin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)
                    .AddDays(-DateTime.Now.Day + 1)
                    .AddMonths(1);
                dtLaatsteLoon = dtBegin;
                dtMaxMaand = DateTime.Now;
            }
            else
            {
                dtLaatsteLoon = instQ.dtpBegin.SelectedDate.Value;
                dtMaxMaand = dtLaatsteLoon.AddDays(-1);
            }
            using (SqlConnection cn = new(DAC.MyConnectionString))
            {
                using SqlCommand cmd = new("S_LaatsteLoon", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("Datum", dtLaatsteLoon);
                cn.Open();
                using SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (rdr.Read())
                {
                    dtLaatsteLoon = (DateTime)rdr["MemoDatum"];
                    dtLaatsteLoon =
                        new DateTime(dtLaatsteLoon.Year, dtLaatsteLoon.Month, dtLaatsteLoon
                            .Day); // zonder uren van vroegere query om excel in fout te sturen
                }
            }
            // soms is vroegste memodatum groter dan maximum maandag van vorig loon
            if (dtLaatsteLoon >= dtMaxMaand)
            {
                // A date on or after the range end gives no usable range. The earliest date from
                // MinDatumBepalen is used instead, so MinDate must already be filled, and the
                // button is disabled.
                dtLaatsteLoon = MinDate;
                instQ.btnLaatsteLoon.IsEnabled = false;
            }
            instQ.dtpBegin.SelectedDate = dtLaatsteLoon;
            instQ.dtpEinde.SelectedDate = dtMaxMaand;
            instQ.dtpBegin.ToolTip = "Memodatum vorig loon";
            // blLoon makes SomBepalen count cash purchases in the expense total.
            blLoon = true;
            CloseDatumWin();
        }
        private void CloseDatumWin()
        {
            // SingleOrDefault expects at most one open date window and throws if there are two.
            var instDatum = Application.Current.Windows.OfType<winDatums>().SingleOrDefault();
            if (instDatum != null)
            {
                instQ.chkBeginMaand.IsChecked = false;
                instDatum.Close();
            }
        }
        private void CloseQueriesWin()
        {
        }
        private void CloseKeuzeQueriesWin()
        {
            // SingleOrDefault expects at most one open choice window; unchecking the box keeps it
            // in step with the closed window.
            var instKQ = Application.Current.Windows.OfType<winKeuzeQueries>().SingleOrDefault();
            if (instKQ != null)
            {
                instQ.chkKeuzeQuery.IsChecked = false;
                instKQ.Close();
            }
        }
        private void SomEnGemiddeldeBepalen(object obj)
        {
            // Acts only when the query text sums VerrichtingBedrag, with or without the v alias.
            // Column 2 holds the amount and column 3 sets its sign: 0 adds, anything else
            // subtracts. Each amount is rounded to cents before it is summed.
            DataGrid? dg = obj as DataGrid;
            if (dg != null)
            {
                if (instQ.txtQuery.Text.ToUpper().Contains("SUM(VERRICHTINGBEDRAG)") ||
                    instQ.txtQuery.Text.ToUpper().Contains("SUM(V.VERRICHTINGBEDRAG)"))
                {
                    decimal dTotaal = 0;
                    decimal dUitgave = 0;
                    DataRowView drv;
                    for (int i = 0; i < dg.Items.Count; i++)
                    {
                        // Rows are read by moving the grid selection, so the grid ends on the last
                        // row.
                        dg.SelectedIndex = i;
                        drv = (DataRowView)dg.SelectedItem;
                        try
                        {
                            dUitgave = Convert.ToDecimal(drv[2]);
                            if (Convert.ToInt32(drv[3]) == 0)
                                dTotaal += Math.Round(dUitgave, 2);
                            else
                                dTotaal -= Math.Round(dUitgave, 2);
                        }
                        catch (Exception ex)
                        {
                            // A non-numeric cell shows the error and aborts without a result.
                            MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                            return;
                        }
                    }
                    // A zero total shows nothing.
                    if (dTotaal != 0)
                    {
                        decimal dGemiddelde = 0;
                        int iAantalMaanden = 0;
                        // The range widens to whole months, and the pickers show it: the begin
                        // goes to the first of its month and the end to the last day of the month
                        // holding EindDatum - 1. Example: 15 March to 10 May 2024 gives 1 March to
                        // 31 May. Months = 5 - 3 = 2, plus 1 because the begin day is always 1, so
                        // 3, and a total of 300 averages 100.
                        DateTime dtMinDatum = new DateTime(Common.BeginDatum.Year, Common.BeginDatum.Month, 1);
                        instQ.dtpBegin.SelectedDate = dtMinDatum;
                        DateTime dtMaxDatum = Common.EindDatum.AddDays(-1);
                        dtMaxDatum = new DateTime(dtMaxDatum.AddMonths(1).Year, dtMaxDatum.AddMonths(1).Month, 1).AddDays(-1);
                        instQ.dtpEinde.SelectedDate = dtMaxDatum;
                        iAantalMaanden = (dtMaxDatum.Year - dtMinDatum.Year) * 12 + dtMaxDatum.Month - dtMinDatum.Month;
                        if (dtMaxDatum.Day >= dtMinDatum.Day)
                            iAantalMaanden++;
                        // The floor of 1 keeps the division from using zero or a negative count.
                        if (iAantalMaanden <= 0)
                            iAantalMaanden = 1;
                        dGemiddelde = Math.Round(dTotaal / iAantalMaanden, 2);
                        MessageBox.Show($"Som bedragen = {dTotaal}\n\nGemiddelde = {dTotaal} / {iAantalMaanden} = {dGemiddelde}", "Som");
                    }
                }
                else
                {
                    MessageBox.Show("Geen actie bij deze query", "Geen actie bij deze keuze", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                }
            }
        }
        private void SomBepalen(object obj)
        {
            // Sorts the grid rows by their VERRICHTING text into savings, securities, withdrawals,
            // deposits, cash and transfers between own accounts, and adds the rest to the expense
            // total. The summary is shown in a winMessage dialog.
            DataGrid? dg = obj as DataGrid;
            if (dg != null)
            {
                decimal bedrag = 0;
                decimal dTotaal = 0;
                decimal dSpaar = 0;
                decimal dEffect = 0;
                decimal dEigen = 0;
                decimal dStortingen = 0;
                decimal dCash = 0;
                decimal dGeldopname = 0;
                string sBedrag = "";
                DataRowView drv;
                for (int i = 0; i < dg.Items.Count; i++)
                {
                    dg.SelectedIndex = i;
                    drv = (DataRowView)dg.SelectedItem;
                    try
                    {
                        // A BEDRAG that does not convert aborts the whole sum and clears blLoon.
                        bedrag = Convert.ToDecimal(drv["BEDRAG"]);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        blLoon = false;
                        return;
                    }
                    string sGegevens = drv["VERRICHTING"].ToString();
                    // Own-account transfers and savings rows are halved only when the account text
                    // and account type are both empty and the debit checkbox is indeterminate.
                    if (sGegevens == "Overschr eigen rekeningen" || sGegevens.Contains("Sparen"))
                    {
                        if (instQ.cboRekeningen.Text == null || instQ.cboRekeningen.Text == "")
                        {
                            if (instQ.cboTypeRekening.Text == "")
                            {
                                if (instQ.chkDebet.IsChecked == null)
                                    bedrag /= 2;
                            }
                        }
                        if (drv["VERRICHTING"].ToString() == "Overschr eigen rekeningen")
                        {
                            // Transfers to the securities account count in dEffect as well as
                            // dEigen, and a savings-to-current subcategory is taken off dSpaar.
                            if (drv["CatOmschr"].ToString() == "Overschr naar Effectenrekening")
                            {
                                dEffect += bedrag;
                            }
                            dEigen += bedrag;
                            sGegevens = drv["SubCatOmschr"].ToString();
                            if (sGegevens.Contains("Spaarrek -> Zichtrek"))
                            {
                                dSpaar -= bedrag;
                            }
                        }
                        else if (sGegevens.Contains("Sparen"))
                        {
                            dSpaar += bedrag;
                        }
                        // Zeroing the amount keeps these rows out of dTotaal.
                        bedrag = 0;
                    }
                    if (drv["VERRICHTING"].ToString() == "Storting")
                    {
                        // Deposits go only into dStortingen.
                        dStortingen += bedrag;
                        bedrag = 0;
                    }
                    // Cash purchases and withdrawals keep their amount after being counted here,
                    // so they can still reach dTotaal below.
                    if (drv["VERRICHTING"].ToString() == "Cash aankoop")
                        dCash += bedrag;
                    if (drv["VERRICHTING"].ToString() == "Geldopname")
                        dGeldopname += bedrag;
                    sGegevens = drv["VERRICHTING"].ToString();
                    // Every remaining row reaches the total, but cash purchases join only in pay
                    // mode or when the query filters on AANKOOP subcategories. Example with blLoon
                    // false: Storting 2000, Cash aankoop 50, Geldopname 100 and another row of 300
                    // give deposits 2000, cash 50, a total of 400 and growth of 1600.
                    if (sGegevens != "Cash aankoop" || blLoon == true || instQ.txtQuery.Text.ToUpper().Contains("SUBCATOMSCHR LIKE 'AANKOOP%'"))
                    {
                        dTotaal += bedrag;
                        bedrag = 0;
                    }
                }
                // Selecting index 0 puts the grid back on its first row after the loop.
                dg.SelectedIndex = 0;
                // Each amount is formatted by BedragOmvormen and padded to a fixed width so that
                // the tab-aligned columns line up; the own-transfer line uses width 9.
                string sUit = CommonUIHelpers.BedragOmvormen(dTotaal);
                sUit = CommonUIHelpers.VasteLengteString(sUit, 10);
                string sSpaar = CommonUIHelpers.BedragOmvormen(dSpaar);
                sSpaar = CommonUIHelpers.VasteLengteString(sSpaar, 10);
                string sEffect = CommonUIHelpers.BedragOmvormen(dEffect);
                sEffect = CommonUIHelpers.VasteLengteString(sEffect, 10);
                string sGeldopname = CommonUIHelpers.BedragOmvormen(dGeldopname);
                sGeldopname = CommonUIHelpers.VasteLengteString(sGeldopname, 10);
                string sStortingen = CommonUIHelpers.BedragOmvormen(dStortingen);
                sStortingen = CommonUIHelpers.VasteLengteString(sStortingen, 10);
                string sCash = CommonUIHelpers.BedragOmvormen(dCash);
                sCash = CommonUIHelpers.VasteLengteString(sCash, 10);
                // The incl/excl label shows whether cash purchases were counted, using the same
                // test as in the loop.
                if (blLoon == true || instQ.txtQuery.Text.ToUpper().Contains("SUBCATOMSCHR LIKE 'AANKOOP%'"))
                {
                    sBedrag = "    Uitgave incl*:\t" + sUit + "\n";
                }
                else
                {
                    sBedrag = "    Uitgave excl*:\t" + sUit + "\n";
                }
                sBedrag += "    Gespaard :\t\t" + sSpaar + "\n";
                sBedrag += "    Effecten :\t\t" + sEffect + "\n";
                sBedrag += "    Geldopname :\t" + sGeldopname + "\n";
                sBedrag += "    Stortingen :\t" + sStortingen + "\n";
                sBedrag += "    *Cash Uitgave :\t" + sCash;
                sBedrag += "\n    ----------------------------\n";
                // Growth is deposits minus the expense total; savings, securities and own
                // transfers are not subtracted.
                string sAangroei = CommonUIHelpers.BedragOmvormen(dStortingen - dTotaal);
                sAangroei = CommonUIHelpers.VasteLengteString(sAangroei, 10);
                sBedrag += "    Aangroei :\t\t" + sAangroei;
                string sEigen = CommonUIHelpers.BedragOmvormen(dEigen);
                sEigen = CommonUIHelpers.VasteLengteString(sEigen, 9);
                sBedrag += "\n\nOverschr eigen rekeningen : " + sEigen + "\n";
                winMessage instMessage = new(sBedrag, "Bedragen");
                instMessage.ShowDialog();
            }
        }
        private string BepaalMapEnFile()
        {
            // Builds the export path in three steps: the file name, then the folder picker, then a
            // tree under the chosen folder made of the database name, the year, and the account or
            // month range. Returns null when the name is empty or the picker is cancelled. Both
            // date pickers must hold a date, because .Value is read first.
            DateTime dStartDatum = instQ.dtpBegin.SelectedDate.Value;
            DateTime dEindDatum = instQ.dtpEinde.SelectedDate.Value;
            string sJaar = "";
            string sFile = "";
            string sFolder = "";
            // An automatic name and a year folder are offered only when the query text mentions
            // MEMODATUM.
            if (instQ.txtQuery.Text.ToUpper().Contains("MEMODATUM"))
            {
                sJaar = dStartDatum.ToString("yyyy");
                MessageBoxResult result =
                    MessageBox.Show("Wil je een automatisch gegenereerde naam gebruiken ? ",
                        "Automatisch gegenereerde naam", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (result == MessageBoxResult.Yes)
                    sFile = VoorGedefinieerdeNaam();
                else
                    sFile = OpenInputBox();
            }
            else
            {
                sFile = OpenInputBox();
            }
            if (sFile != null)
            {
                string verzamelfolder = OpenFolderPicker();
                if (verzamelfolder == null)
                    return null;
                string sDB = DAC.MyConnectionString;
                // The database name lies between Catalog= (8 characters) and ;Data Source=, and
                // the folder uses it without its first four characters; e.g. "Initial
                // Catalog=abcdWxyz;Data Source=srv" gives a folder named Wxyz.
                sDB = sDB.Substring(sDB.IndexOf("Catalog=") + 8);
                sDB = sDB.Substring(0, sDB.IndexOf(";Data Source="));
                DBNaam = sDB;
                VerzamelMap = verzamelfolder + "\\" + DBNaam.Substring(4) + "\\";
                System.IO.Directory.CreateDirectory(VerzamelMap);
                if (VerzamelMap.Last() != '\\')
                    VerzamelMap += "\\";
                if (sJaar != "")
                    sFolder = VerzamelMap + sJaar + "\\";
                else
                    sFolder = VerzamelMap;

                // A selected account names the last folder. Without one, dated queries go to
                // Overzicht plus the upper-cased full month name of the begin date, with the end
                // month added when it differs, e.g. OVERZICHT\MARCH-MAY under an English culture.
                if (instQ.cboRekeningen.SelectedIndex > -1) {
                    sFolder += instQ.cboRekeningen.Text;
                }

                else if (sJaar != "")
                {
                    sFolder = sFolder + "Overzicht\\" + dStartDatum.ToString("MMMM").ToUpper();
                    if (dEindDatum.Month != dStartDatum.Month)
                        sFolder = sFolder + "-" + dEindDatum.ToString("MMMM").ToUpper();
                }
                if (sFolder.Last() != '\\')
                    sFolder += "\\";
                System.IO.Directory.CreateDirectory(sFolder);

                string sPad = sFolder + sFile;
                // If the user declines to overwrite, _X is inserted before .xlsx until a free name
                // is found: a.xlsx, then a_X.xlsx, then a_X_X.xlsx.
                if (File.Exists(sPad))
                {
                    MessageBoxResult result =
                        MessageBox.Show("Filenaam bestaat al\n\nWil je de file overschrijven?",
                            "Filenaam bestaat al", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                    if (result != MessageBoxResult.Yes)
                    {
                        while (true)
                        {
                            sPad = sPad.Replace(".xlsx", "_X.xlsx");
                            if (!File.Exists(sPad))
                                break;
                        }
                    }
                }
                return sPad;
            }
            return null;
        }
        private string VoorGedefinieerdeNaam()
        {
            string fileNaam = null;

            // Month abbreviations come from the current culture and are upper-cased.
            if (instQ.txtQuery.Text.ToUpper().Contains("MEMODATUM"))
            {
                DateTime sDat = instQ.dtpBegin.SelectedDate.Value;
                string sMM = sDat.ToString("MMM").ToUpper();
                string sDD = sDat.ToString("dd");
                // The year is the end date's. For example, 05-DEC-2023 to 31-MAR-2024 gives
                // "Uittreksels_van_05-DEC_tot_31-MAR-2024.xlsx".
                fileNaam = $"Uittreksels_van_{sDD}-{sMM}_tot_";
                sDat = instQ.dtpEinde.SelectedDate.Value;
                string sYear = sDat.ToString("yyyy");
                sMM = sDat.ToString("MMM").ToUpper();
                sDD = sDat.ToString("dd");
                fileNaam = $"{fileNaam}{sDD}-{sMM}-{sYear}.xlsx";
                return fileNaam;
            }
            // Without MEMODATUM the user must type a name, and an empty answer returns null.
            MessageBox.Show($"Voor deze 'Query' is er geen automatische filenaam,\nGeef zelf een naam op");
            fileNaam = OpenInputBox();
            return fileNaam;
        }
        public static void DoEvents()
        {
            // Invoking an empty delegate at Background priority blocks until the dispatcher has
            // handled pending work of higher priority, such as rendering and input, so the UI can
            // repaint during a long loop.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }
        private string OpenFolderPicker()
        {
            var dlg = new CommonOpenFileDialog();
            dlg.IsFolderPicker = true;
            // Null means the picker was cancelled, and BepaalMapEnFile stops the export on it.
            if (dlg.ShowDialog() != CommonFileDialogResult.Ok)
                return null;
            return dlg.FileName;
        }
        private string OpenInputBox()
        {
            // The dialog's answer is read from the shared Common.InputInputBox after ShowDialog
            // returns, and a non-empty answer gets .xlsx appended.
            winInputBox instInput = new("Excelfile opslaan als : ", "Naam excelfile", 0);
            instInput.ShowDialog();
            if (Common.InputInputBox != null && Common.InputInputBox != "")
            {
                return $"{Common.InputInputBox}.xlsx";
            }
            else
                return null;
        }
        private string OpenInputBox(string param, string text, string title)
        {
            // Uses the same dialog, but the text and title come from the caller and the answer is
            // returned without an extension.
            winInputBox instInput = new(text, title, 0);
            instInput.ShowDialog();
            if (Common.InputInputBox != null && Common.InputInputBox != "")
            {
                return Common.InputInputBox;
            }
            else
                return null;
        }
        private void LoadEigenQueriesData()
        {
            // The collection is rebuilt from every record MijnQueryService.GetAll returns.
            MijnQueryCollectie = new ObservableCollection<clsQueryM>(MijnQueryService.GetAll());
        }
        private bool CanExecute_cmdLoaded(object obj)
        {
            return true;
        }
        private void Execute_cmdLoaded(object obj)
        {
            // The pickers allow dates up to a year ahead. The filter controls are reset, with the
            // verrekend and debet checkboxes set to the indeterminate state.
            instQ.dtpBegin.DisplayDateEnd = DateTime.Now.AddYears(1);
            instQ.dtpEinde.DisplayDateEnd = DateTime.Now.AddYears(1);
            instQ.grbEigen.Visibility = Visibility.Collapsed;
            Common.blEigenQuery = false;
            instQ.chkZelfQuery.IsChecked = false;
            instQ.chkVerrekend.IsChecked = null;
            instQ.chkDebet.IsChecked = null;
            instQ.chkCommentaar.IsChecked = false;
            instQ.chkBedrag.IsChecked = false;

            // There are three start paths. A stored query text in Common is restored with its
            // dates, amounts and comment filter, then run. A handed-over category runs with its
            // period. Otherwise the categories are cleared and the default range runs.
            if (Common.strQuery != null && Common.strQuery != "")
            {
                instQ.chkZelfQuery.IsChecked = true;
                instQ.txtQuery.Text = Common.strQuery;
                // The stored dates are reused only when v.MEMODATUM >= appears after the first
                // character of the text.
                if (Common.strQuery.ToUpper().IndexOf("V.MEMODATUM >= ") > 0)
                {
                    instQ.dtpBegin.SelectedDate = Common.BeginDatum;
                    instQ.dtpEinde.SelectedDate = Common.EindDatum;
                }
                // Amounts are restored only when positive, so a zero bound leaves its field as
                // reset.
                if (Common.MinBedrag > 0 || Common.MaxBedrag > 0)
                {
                    instQ.chkBedrag.IsChecked = true;
                    instQ.chkZelfQuery.IsChecked = true;
                    instQ.stpBedrag.Visibility = Visibility.Visible;
                    if (Common.MinBedrag > 0)
                        instQ.txtMinBedrag.Text = Common.MinBedrag.ToString();
                    if (Common.MaxBedrag > 0)
                        instQ.txtMaxBedrag.Text = Common.MaxBedrag.ToString();
                }
                // A non-empty comment filter shows the LIKE panel with the stored text.
                if (Common.Commentaar.Length > 0)
                {
                    instQ.chkCommentaar.IsChecked = true;
                    instQ.txtLike.Text = Common.Commentaar;
                    instQ.stpLike.Visibility = Visibility.Visible;
                    instQ.stpZelf.Visibility = Visibility.Visible;
                    instQ.chkZelfQuery.IsChecked = true;
                }
                // chkNot shows the inverse of IsLike.
                if (Common.IsLike == true)
                {
                    instQ.chkNot.IsChecked = false;
                }
                else
                {
                    instQ.chkNot.IsChecked = true;
                }
                if (instQ.chkZelfQuery.IsChecked == true)
                {
                    instQ.chkCommentaar.Visibility = Visibility.Visible;
                    instQ.chkBedrag.Visibility = Visibility.Visible;
                }
                Common.VerrichtingID = 0;
                // A checked chkQueryVast makes the query text editable and tints it light yellow.
                if (instQ.chkQueryVast.IsChecked == true)
                {
                    instQ.txtQuery.IsReadOnly = false;
                    instQ.txtQuery.Background = new SolidColorBrush(Colors.LightYellow);
                }
                // The combo boxes are set from the query text before it runs. The stored row index
                // is selected only afterwards, because QueryUitvoeren fills the grid.
                SetComboBox(instQ.txtQuery.Text);
                QueryUitvoeren();
                instQ.grdQuery.SelectedIndex = Common.ChosenIndex;
                if (instQ.grdQuery.SelectedItem != null)
                    instQ.grdQuery.ScrollIntoView(instQ.grdQuery.SelectedItem);
            }
            else if (!string.IsNullOrWhiteSpace(Common.SubCatOmschr) || !string.IsNullOrWhiteSpace(Common.CatOmschr))
            {
                // A category handed over (by the budget window) comes with its period.
                instQ.dtpBegin.SelectedDate = Common.BeginDatum;
                instQ.dtpEinde.SelectedDate = Common.EindDatum;
                instQ.cboCat.Text = Common.CatOmschr;
                QueryUitvoeren();
            }
            else
            {
                Common.CatOmschr = "";
                Common.SubCatOmschr = "";
                StandaardBeginDate();
            }
            // The main window, when known, is minimized whichever path ran.
            if (instMW != null)
                instMW.WindowState = WindowState.Minimized;
        }
    }
}
