using System.Data;
using Bank_Models;
using Bank_Models.Models;

namespace Bank_DAL
{
    /// <summary>
    /// The numbers of the budget window and of the query window's diagram. The budget counts the
    /// settled, not cancelled transactions, without the transfers between own accounts (Sparen, 3,
    /// and "Overschr eigen rekeningen", 5): a credit is income, a debit an expense.
    /// </summary>
    public class clsBudgetDataService
    {
        #region Global declarations
        private readonly clsVerrekendDataService MijnVerrekendService = new clsVerrekendDataService();
        private readonly clsCatDataService MijnCatService = new clsCatDataService();
        #endregion

        private IEnumerable<clsVerrichtingM> BudgetVerrichtingen()
        {
            return MijnVerrekendService.GetAll()
                .Where(v => v.MemoDatum != null && v.VerrichtingTypeID != 3 && v.VerrichtingTypeID != 5);
        }

        /// <summary>
        /// Per month (Month as "month year", e.g. "3 2024"), in date order: the income, the expenses
        /// and their difference.
        /// </summary>
        public List<MonthlyOverview> MaandOverzicht()
        {
            return BudgetVerrichtingen()
                .GroupBy(v => new DateTime(v.MemoDatum.Value.Year, v.MemoDatum.Value.Month, 1))
                .OrderBy(g => g.Key)
                .Select(g => new MonthlyOverview
                {
                    Month = $"{g.Key.Month} {g.Key.Year}",
                    Income = g.Where(v => !v.Debet).Sum(v => v.VerrichtingBedrag),
                    Expense = g.Where(v => v.Debet).Sum(v => v.VerrichtingBedrag)
                }).ToList();
        }

        /// <summary>
        /// The expenses of the month of maand per category, largest first.
        /// </summary>
        public List<CategoryTotal> UitgavenPerCategorie(DateTime maand)
        {
            var namen = MijnCatService.GetAll().ToDictionary(c => c.CatID, c => c.CatOmschr);
            return BudgetVerrichtingen()
                .Where(v => v.Debet && v.MemoDatum.Value.Year == maand.Year && v.MemoDatum.Value.Month == maand.Month)
                .GroupBy(v => v.CatID)
                .Select(g => new CategoryTotal { CatID = g.Key, CatOmschr = namen.GetValueOrDefault(g.Key), Totaal = g.Sum(v => v.VerrichtingBedrag) })
                .OrderByDescending(t => t.Totaal).ToList();
        }

        /// <summary>
        /// A query result totalled per category: what was spent, the BEDRAG of its debit rows, per
        /// CatOmschr, largest first; nothing for a result without those columns.
        /// </summary>
        public static List<CategoryTotal> PerCategorie(DataTable DT)
        {
            if (DT == null || !DT.Columns.Contains("CatOmschr") || !DT.Columns.Contains("BEDRAG") || !DT.Columns.Contains("Debet"))
                return new List<CategoryTotal>();
            return DT.Rows.Cast<DataRow>()
                .Where(r => r["Debet"] is not DBNull && Convert.ToBoolean(r["Debet"]))
                .GroupBy(r => r["CatOmschr"].ToString())
                .Select(g => new CategoryTotal { CatOmschr = g.Key, Totaal = g.Sum(r => r["BEDRAG"] is DBNull ? 0 : Convert.ToDecimal(r["BEDRAG"])) })
                .OrderByDescending(t => t.Totaal).ToList();
        }
    }
}
