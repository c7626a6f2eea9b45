/*
 * Builds unsaved clsVerrichtingM entries for the active clsDomM entries that fall due in a chosen
 * month. Each active entry is tested against its period code and start month. A match becomes a
 * transaction dated on its day number, clamped to the month's length and moved off weekends.
 * Existing transactions are used only to choose the year in the two-yearly case.
 */
using Bank_Models;

public static class DomCalculatorHelper
{
    public static IEnumerable<clsVerrichtingM> BerekenToekomstigeVerrichtingen(
        IEnumerable<clsDomM> domicilieringen,
        IEnumerable<clsVerrichtingM> bestaandeVerrichtingen,
        DateTime maand)
    {
        // Only the month and year of maand are used. Each entry yields at most one transaction per
        // call, and empty or all-inactive input gives an empty list.
        var result = new List<clsVerrichtingM>();

        foreach (var dom in domicilieringen.Where(d => d.Actief))
        {
            if (ValtInDezeMaand(dom, maand, bestaandeVerrichtingen))
            {
                var virtualVerr = MaakVirtueleVerrichting(dom, maand);
                if (virtualVerr != null)
                    result.Add(virtualVerr);
            }
        }

        return result;
    }

    // ---------------------------------------------------------
    // Bepaalt of een dom-instructie in de geselecteerde maand valt
    // ---------------------------------------------------------
    private static bool ValtInDezeMaand(clsDomM dom, DateTime maand, IEnumerable<clsVerrichtingM> bestaandeVerrichtingen)
    {
        // The interval cases compare months within one year. For a quarterly entry starting in
        // March (3), December gives 12 - 3 = 9 and 9 % 3 == 0, so it is due; January gives -2 and
        // is not. Negative multiples still give 0, so months before the start month can match.
        int startMaand = MaandNaamNaarNummer(dom.StartMaand);
        int huidigeMaand = maand.Month;

        switch (dom.PeriodeID)
        {
            case 1: // MAANDELIJKS
                return true;

            case 2: // TWEEMAANDELIJKS
                return ((huidigeMaand - startMaand) % 2 == 0);

            case 3: // KWARTAAL
                return ((huidigeMaand - startMaand) % 3 == 0);

            case 4: // TERMIJN
                return ((huidigeMaand - startMaand) % 4 == 0);

            case 5: // HALFJAARLIJKS
                return ((huidigeMaand - startMaand) % 6 == 0);

            case 6: // JAARLIJKS
                return (huidigeMaand == startMaand);

            case 7: // TWEEJAARLIJKS
                return IsTweeJaarlijks(dom, maand, bestaandeVerrichtingen);

            // Any other period code never falls due.
            default:
                return false;
        }
    }

    // ---------------------------------------------------------
    // Tweejaarlijks slimme jaarberekening
    // ---------------------------------------------------------
    private static bool IsTweeJaarlijks(clsDomM dom, DateTime maand, IEnumerable<clsVerrichtingM> bestaandeVerrichtingen)
    {
        int startMaand = MaandNaamNaarNummer(dom.StartMaand);

        // The two-yearly case first requires the start month, then looks at the latest existing
        // transaction with the same CatID and SubCatID.
        if (maand.Month != startMaand)
            return false;

        // Zoek laatste bestaande betaling
        var laatsteVerrichting = bestaandeVerrichtingen
            .Where(v => v.CatID == dom.CatID && v.SubCatID == dom.SubCatID)
            .OrderByDescending(v => v.MemoDatum)
            .FirstOrDefault();

        // Als er nog geen bestaande betaling is, dan nu betalen
        if (laatsteVerrichting?.MemoDatum == null)
            return true;

        // Reken jaren verschil
        int tussenJaren = maand.Year - laatsteVerrichting.MemoDatum.Value.Year;
        // Due when the year gap from that transaction is even: a payment in year Y makes Y+2 due
        // and Y+1 not. A transaction in the same year gives 0 and counts as due.
        return (tussenJaren % 2 == 0);
    }


    // ---------------------------------------------------------
    // Maandnaam → nummer
    // ---------------------------------------------------------
    private static int MaandNaamNaarNummer(string maand)
    {
        // Matches exact Dutch month names, case-sensitive; any other text, including null, maps to
        // 1, so such entries behave as if they started in January.
        return maand switch
        {
            "Januari" => 1,
            "Februari" => 2,
            "Maart" => 3,
            "April" => 4,
            "Mei" => 5,
            "Juni" => 6,
            "Juli" => 7,
            "Augustus" => 8,
            "September" => 9,
            "Oktober" => 10,
            "November" => 11,
            "December" => 12,
            _ => 1,
        };
    }

    // ---------------------------------------------------------
    // Weekend correctie
    // ---------------------------------------------------------
    private static DateTime PasWeekendAan(DateTime datum, int weekendVerwerking)
    {
        // Mode 0 keeps the date. Mode 1 moves a Saturday or Sunday back to the Friday before, and
        // any other value moves it forward to the next Monday; a Saturday with mode 2 becomes the
        // date two days later. Either shift can land in a neighbouring month.
        if (weekendVerwerking == 0)
            return datum;

        if (datum.DayOfWeek == DayOfWeek.Saturday)
        {
            if (weekendVerwerking == 1)
                return datum.AddDays(-1); // vrijdag

            return datum.AddDays(2);      // maandag
        }

        if (datum.DayOfWeek == DayOfWeek.Sunday)
        {
            if (weekendVerwerking == 1)
                return datum.AddDays(-2); // vrijdag

            return datum.AddDays(1);      // maandag
        }

        return datum;
    }

    // ---------------------------------------------------------
    // Maakt virtuele verrichting
    // ---------------------------------------------------------
    private static clsVerrichtingM MaakVirtueleVerrichting(clsDomM dom, DateTime maand)
    {
        int jaar = maand.Year;
        int jaarmaand = maand.Month;

        DateTime execDatum;

        try
        {
            // A day number beyond the month's length, or below 1, throws and falls back to the
            // last day of the month; for example, day 30 in February becomes the 28th or 29th.
            execDatum = new DateTime(jaar, jaarmaand, dom.DomDagVerrichting);
        }
        catch
        {
            // Korter dan opgegeven dag (30 feb → 28/29 feb)
            execDatum = new DateTime(jaar, jaarmaand, 1).AddMonths(1).AddDays(-1);
        }

        // 28 = einde maand
        if (dom.DomDagVerrichting == 28)
        {
            // Day 28 is treated as month end, so in a 31-day month it becomes the 31st, not the
            // 28th.
            execDatum = new DateTime(jaar, jaarmaand, 1).AddMonths(1).AddDays(-1);
        }

        // The weekend shift is applied after the month-end adjustment, so a month end falling on a
        // Saturday moves into the next month under mode 2.
        execDatum = PasWeekendAan(execDatum, dom.WeekendVerwerking);

        // The entry gets ID 0, zero balances, Verrekend false and Debet true; MemoDatum carries
        // the computed date, while VerrichtingDatum is the current time.
        return new clsVerrichtingM
        {
            VerrichtingID = 0,
            VerrichtingTypeID = dom.VerrichtingTypeID,
            RekeningID = dom.RekID,
            CatID = dom.CatID,
            SubCatID = dom.SubCatID,
            Commentaar = dom.DomCommentaar,
            Begunstigde = dom.Begunstigde,
            VerrichtingBedrag = dom.DomBedrag,
            OudSaldo = 0,
            NieuwSaldo = 0,
            MemoDatum = execDatum,
            VerrichtingDatum = DateTime.Now,
            Verrekend = false,
            Debet = true,
        };
    }
}
