/*
 * Holds income and expense for one month, keyed by a "month year" string. MaandStart parses that
 * string, so Month "3 2024" gives 1 March 2024, and Difference is Income minus Expense.
 */
using System;

namespace Bank_Models.Models
{
    public class MonthlyOverview
    {
        public DateTime MaandStart
        {
            get
            {
                string[] delen = Month.Split(' ');
                string month = delen[0];
                int jaar = Convert.ToInt32(delen[1]);
                return new DateTime(jaar, Convert.ToInt32(month), 1);
            }
        }
        public string Month { get; set; }
        public decimal Income { get; set; }
        public decimal Expense { get; set; }
        public decimal Difference => Income - Expense;
    }
}
