/*
 * Exercises Bank_WPF logic without opening a window. Datum runs
 * DomCalculatorHelper.BerekenToekomstigeVerrichtingen for one Dom and one month and reduces the
 * result to a single memo date, or null when nothing falls in that month. The remaining tests
 * check clsQueryValidator and clsCustomCommand.
 */
using Bank_Common;
using Bank_Models;
using Bank_WPF.ViewModels;
using Xunit;

namespace Bank.Tests
{
    /// <summary>
    /// The non-UI rules inside Bank_WPF: the standing-order calculator and the query validator.
    /// </summary>
    public class WpfLogicTests
    {
        /// <summary>
        /// The defaults give an active Dom due on the 15th with weekend handling 0. Its CatID 3 and
        /// SubCatID 4 are what earlier payments are matched on in the periode 7 test.
        /// </summary>
        private static clsDomM Dom(int periode, string startMaand = "Januari", int dag = 15, int weekend = 0) => new clsDomM
        {
            Actief = true, PeriodeID = periode, StartMaand = startMaand, DomDagVerrichting = dag,
            WeekendVerwerking = weekend, CatID = 3, SubCatID = 4, DomBedrag = 10m
        };

        /// <summary>
        /// SingleOrDefault also makes the test fail if one Dom yields more than one row for a
        /// month.
        /// </summary>
        private static DateTime? Datum(clsDomM dom, DateTime maand, params clsVerrichtingM[] bestaande) =>
            DomCalculatorHelper.BerekenToekomstigeVerrichtingen(new[] { dom }, bestaande, maand).SingleOrDefault()?.MemoDatum;

        /// <summary>
        /// Each case states whether the Dom produces a row in that month of 2025. For example,
        /// periode 2 from January falls in March but not April, periode 3 from February falls in
        /// November but not December, and periode 8 produces nothing in January.
        /// </summary>
        [Theory]
        [InlineData(1, "Maart", 4, true)]
        [InlineData(2, "Januari", 3, true)]
        [InlineData(2, "Januari", 4, false)]
        [InlineData(3, "Februari", 11, true)]
        [InlineData(3, "Februari", 12, false)]
        [InlineData(4, "Januari", 9, true)]
        [InlineData(5, "Maart", 9, true)]
        [InlineData(5, "Maart", 6, false)]
        [InlineData(6, "Oktober", 10, true)]
        [InlineData(6, "Oktober", 11, false)]
        [InlineData(8, "Januari", 1, false)]
        public void ElkePeriodeSoort(int periode, string startMaand, int maand, bool valt)
        {
            Assert.Equal(valt, Datum(Dom(periode, startMaand), new DateTime(2025, maand, 1)) != null);
        }

        [Fact]
        public void EindeVanDeMaand_EnInactieveTellenNiet()
        {
            // Day 28 becomes the last day of the month: the 29th in the leap-year February and the
            // 30th in April. Day 31 is clamped to the 28th in a non-leap February.
            Assert.Equal(new DateTime(2024, 2, 29), Datum(Dom(1, dag: 28), new DateTime(2024, 2, 1)));
            Assert.Equal(new DateTime(2025, 4, 30), Datum(Dom(1, dag: 28), new DateTime(2025, 4, 1)));
            Assert.Equal(new DateTime(2025, 2, 28), Datum(Dom(1, dag: 31), new DateTime(2025, 2, 1)));
            var inactief = Dom(1);
            inactief.Actief = false;
            Assert.Null(Datum(inactief, new DateTime(2025, 2, 1)));
        }

        [Fact]
        public void Weekend_NaarVrijdagOfMaandag()
        {
            // 15 March 2025 is a Saturday, 16 March a Sunday.
            Assert.Equal(new DateTime(2025, 3, 15), Datum(Dom(1, dag: 15, weekend: 0), new DateTime(2025, 3, 1)));
            // Weekend 1 moves a Saturday or Sunday date back to Friday the 14th, and 2 moves it
            // forward to Monday the 17th.
            Assert.Equal(new DateTime(2025, 3, 14), Datum(Dom(1, dag: 15, weekend: 1), new DateTime(2025, 3, 1)));
            Assert.Equal(new DateTime(2025, 3, 17), Datum(Dom(1, dag: 15, weekend: 2), new DateTime(2025, 3, 1)));
            Assert.Equal(new DateTime(2025, 3, 14), Datum(Dom(1, dag: 16, weekend: 1), new DateTime(2025, 3, 1)));
            Assert.Equal(new DateTime(2025, 3, 17), Datum(Dom(1, dag: 16, weekend: 2), new DateTime(2025, 3, 1)));
        }

        [Fact]
        public void Tweejaarlijks_MetEnZonderEerdereBetaling()
        {
            // Periode 7 from May is due in May but not June. A payment with the same CatID and
            // SubCatID a year earlier suppresses the next May, and the year after that it is due
            // again. The row with SubCatID 9 is not matched.
            var dom = Dom(7, "Mei", dag: 5);
            Assert.NotNull(Datum(dom, new DateTime(2025, 5, 1)));
            Assert.Null(Datum(dom, new DateTime(2025, 6, 1)));

            var vorigJaar = new clsVerrichtingM { CatID = 3, SubCatID = 4, MemoDatum = new DateTime(2024, 5, 5) };
            var anderePost = new clsVerrichtingM { CatID = 3, SubCatID = 9, MemoDatum = new DateTime(2023, 5, 5) };
            Assert.Null(Datum(dom, new DateTime(2025, 5, 1), vorigJaar, anderePost));
            Assert.NotNull(Datum(dom, new DateTime(2026, 5, 1), vorigJaar, anderePost));
        }

        /// <summary>
        /// The cases show the following rules. A ';' inside a string literal passes. A ';' outside
        /// quotes is rejected even after a quoted "--" or a double-quoted identifier. Comments do
        /// not hide a forbidden keyword. Non-SELECT and blank queries each get their own message.
        /// </summary>
        [Theory]
        [InlineData("SELECT * FROM Verrichtingen WHERE Commentaar LIKE '%;%'", true, "")]
        [InlineData("SELECT * FROM Verrichtingen; DELETE FROM Verrichtingen", false, "Meerdere statements (;) zijn niet toegestaan.")]
        [InlineData("SELECT * FROM Verrichtingen WHERE Commentaar = '--'; DELETE FROM Verrichtingen", false, "Meerdere statements (;) zijn niet toegestaan.")]
        [InlineData("SELECT \"Bedrag\" FROM Verrichtingen; DELETE FROM Verrichtingen WHERE \"Bedrag\" = 1", false, "Meerdere statements (;) zijn niet toegestaan.")]
        [InlineData("SELECT * FROM Verrichtingen /* uitleg */ DELETE FROM Verrichtingen", false, "Gebruik van verboden keyword: DELETE")]
        [InlineData("SELECT * FROM Verrichtingen -- uitleg\nWHERE 1 = 1 OR EXEC('x') = 1", false, "Gebruik van verboden keyword: EXEC")]
        [InlineData("UPDATE Verrichtingen SET Verrekend = 1", false, "Alleen SELECT-statements zijn toegestaan.")]
        [InlineData("   ", false, "Query is leeg.")]
        public void QueryValidator(string query, bool veilig, string reden)
        {
            // IsAuthenticatedSpec is static state. The administrator test resets it in finally so
            // that these cases always run with false.
            CurrentUser.IsAuthenticatedSpec = false;
            Assert.Equal(veilig, Security.clsQueryValidator.IsQuerySafe(query, out string waarom));
            Assert.Equal(reden, waarom);
        }

        [Fact]
        public void QueryValidator_AdministratorMagAlles()
        {
            // When it is true any non-empty query passes, but an empty query is still rejected.
            CurrentUser.IsAuthenticatedSpec = true;
            try
            {
                Assert.True(Security.clsQueryValidator.IsQuerySafe("DELETE FROM Verrichtingen", out _));
                Assert.False(Security.clsQueryValidator.IsQuerySafe("", out _));
            }
            finally { CurrentUser.IsAuthenticatedSpec = false; }
        }

        [Fact]
        public void CustomCommand_ElkeConstructorVoertZijnActieUit()
        {
            int uitgevoerd = 0;
            // The cast null in the second argument picks between the two constructors. Both must
            // report CanExecute true for null and run the action once, giving a count of 2.
            var commands = new[] { new Bank_WPF.clsCustomCommand(o => uitgevoerd++, (object)null),
                new Bank_WPF.clsCustomCommand(o => uitgevoerd++, (System.Windows.Input.ICommand)null) };
            foreach (var command in commands)
            {
                Assert.True(command.CanExecute(null));
                command.Execute(null);
            }
            Assert.Equal(2, uitgevoerd);
        }
    }
}
