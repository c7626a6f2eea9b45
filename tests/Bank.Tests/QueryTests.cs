/*
 * Runs the query window's built SQL and the budget figures against the test database, on bookings
 * each test creates. Boek creates a booking through VerrichtingTests.Nieuw and settles it with
 * Verrekenen, failing the test with the service's message if that returns false. Uitvoeren
 * executes a text query with named parameters into a DataTable. The query tests combine
 * clsQueryVM's condition builders into QueryTekst, check the result with clsQueryValidator, and
 * compare the returned IDs with the bookings they made. Each test books on fresh accounts and
 * orders, so the account and category filters pick out only its own rows.
 */
using System.Data;
using System.Data.SqlClient;
using Bank_DAL;
using Bank_Models;
using Bank_Models.Models;
using Bank_WPF.ViewModels;
using Xunit;

namespace Bank.Tests
{
    /// <summary>
    /// The query window's built query on the local database, and the budget window's and the
    /// diagram's totals, on rows the tests make.
    /// </summary>
    [Collection("Database")]
    public class QueryTests
    {
        private static clsVerrichtingM Boek(clsRekM rek, clsDomM dom, DateTime memo, decimal bedrag, int type, bool debet, string commentaar = null)
        {
            var v = VerrichtingTests.Nieuw(rek, dom, memo, bedrag, type, debet);
            // The comment is set before settling, so the comment filters in the query tests can
            // match it.
            v.Commentaar = commentaar;
            Assert.True(new clsVerrichtingDataService().Verrekenen(v), v.ErrorMessage);
            return v;
        }

        /// <summary>
        /// AddWithValue takes each parameter's SQL type from its .NET value, and the adapter opens
        /// and closes the connection itself.
        /// </summary>
        private static DataTable Uitvoeren(string query, params (string, object)[] parameters)
        {
            var DT = new DataTable();
            using var cn = new SqlConnection(DAC.MyConnectionString);
            using var cmd = new SqlCommand(query, cn) { CommandType = CommandType.Text };
            foreach (var (naam, waarde) in parameters) cmd.Parameters.AddWithValue(naam, waarde);
            new SqlDataAdapter(cmd).Fill(DT);
            return DT;
        }

        [Fact]
        public void GebouwdeQuery_FiltersOpMariaDB_EnHetDiagramPerCategorie()
        {
            var dom = DataServiceTests.NieuweDom();
            var tweede = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var ander = DataServiceTests.NieuweRekening();
            var dag = new DateTime(1970, 1, 10);
            var huur = Boek(rek, dom, dag, 10m, 2, true, "huur januari");
            var boeken = Boek(rek, tweede, dag.AddDays(1), 20m, 2, true, "boeken");
            var storting = Boek(rek, dom, dag.AddDays(2), 30m, 4, false, "loon");
            Boek(ander, dom, dag, 40m, 2, true);
            // The period covers the first three bookings, and the account parameter limits the
            // rows to rek, which leaves out the 40 booked on ander.
            var periode = new (string, object)[] { ("@BeginDatum", dag), ("@EindDatum", dag.AddDays(5)), ("@RekeningOmschr", rek.RekeningOmschr) };
            string opRekening = clsQueryVM.DatumVoorwaarde + clsQueryVM.Voorwaarde("r.RekeningOmschr", "@RekeningOmschr", false);

            Assert.True(Security.clsQueryValidator.IsQuerySafe(clsQueryVM.QueryTekst(opRekening, 5, false), out string reden), reden);
            var alle = Uitvoeren(clsQueryVM.QueryTekst(opRekening, 0, false), periode);
            // With these arguments QueryTekst adds no NieuwSaldo column. The rows come back in the
            // order they were booked, and the first is the settled 10 withdrawal.
            Assert.False(alle.Columns.Contains("NieuwSaldo"));
            Assert.Equal(new[] { huur.VerrichtingID, boeken.VerrichtingID, storting.VerrichtingID }, alle.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
            Assert.Equal(("Geldopname", 10m, true), ((string)alle.Rows[0]["VERRICHTING"], (decimal)alle.Rows[0]["BEDRAG"], (bool)alle.Rows[0]["Verrekend"]));

            // The diagram: what was spent per category; the 30 received does not count.
            var perCategorie = clsBudgetDataService.PerCategorie(alle);
            // Only the two debits count: 20 for tweede's category and 10 for dom's, listed in that
            // order. The category IDs are found again from their names.
            Assert.Equal(new[] { (tweede.CatID, 20m), (dom.CatID, 10m) },
                perCategorie.Select(t => (new clsCatDataService().GetAll().Single(c => c.CatOmschr == t.CatOmschr).CatID, t.Totaal)));

            // Restricting to debits drops the 30 credit, and CommentaarVoorwaarde(false) excludes
            // comments matching %huur%, which leaves only boeken.
            var debetMetCommentaar = Uitvoeren(clsQueryVM.QueryTekst(opRekening + clsQueryVM.VlagVoorwaarde("v.Debet", true)
                + clsQueryVM.CommentaarVoorwaarde(false), 0, false), periode.Append(("@Commentaar", "%huur%")).ToArray());
            Assert.Equal(new[] { boeken.VerrichtingID }, debetMetCommentaar.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));

            // Passing true to Voorwaarde turns the account filter around, so only ander's rows in
            // dom's category remain; these QueryTekst arguments also add NieuwSaldo.
            var andereRekeningen = Uitvoeren(clsQueryVM.QueryTekst(clsQueryVM.DatumVoorwaarde
                + clsQueryVM.Voorwaarde("r.RekeningOmschr", "@RekeningOmschr", true) + clsQueryVM.Voorwaarde("c.CatOmschr", "@CatOmschr", false), 1, true),
                periode.Append(("@CatOmschr", new clsCatDataService().GetById(dom.CatID).CatOmschr)).ToArray());
            Assert.Equal(new[] { ander.RekeningOmschr }, andereRekeningen.Rows.Cast<DataRow>().Select(r => (string)r["RekeningOmschr"]));
            // The single 40 debit is ander's only movement, so NieuwSaldo ends at -40.
            Assert.Equal(-40m, (decimal)andereRekeningen.Rows[0]["NieuwSaldo"]);
        }

        [Fact]
        public void BewaardeQuery_HoudtZijnWaarden_AlsParameters()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var dag = new DateTime(1971, 2, 10);
            // The quotes in the comment check that values survive being written into the saved
            // text and read back from it.
            var huur = Boek(rek, dom, dag, 10m, 2, true, "huur 'februari'");
            Boek(rek, dom, dag.AddDays(1), 20m, 2, true, "boeken");
            Boek(rek, dom, dag.AddDays(20), 30m, 2, true, "huur maart");
            string query = clsQueryVM.QueryTekst(clsQueryVM.DatumVoorwaarde + clsQueryVM.Voorwaarde("r.RekeningOmschr", "@RekeningOmschr", false)
                + clsQueryVM.CommentaarVoorwaarde(true), 0, false);
            // The end lies one second before day five, which keeps out the day-twenty booking. The
            // pattern with its quote matches only the first comment, and
            // CommentaarVoorwaarde(true) keeps the matching rows.
            var waarden = new (string, object)[] { ("@BeginDatum", dag), ("@EindDatum", dag.AddDays(5).AddSeconds(-1)),
                ("@RekeningOmschr", rek.RekeningOmschr), ("@Commentaar", "%huur 'feb%") };

            // MetParameterRegels puts the parameter values together with the query text into the
            // single Query string that gets saved.
            var bewaard = new clsQueryM { Beschrijving = Database.Uniek("Query"), Omschrijving = "", Query = clsQueryVM.MetParameterRegels(query,
                waarden.Select(w => new SqlParameter(w.Item1, w.Item2))) };
            Assert.True(new clsQueryDataService().Insert(bewaard), bewaard.ErrorMessage);
            string geladen = new clsQueryDataService().GetAll().Single(q => q.Beschrijving == bewaard.Beschrijving).Query;

            // Stripping the parameter lines must give back exactly the built query, and
            // ParameterWaarden reads the values back from the saved text to run it.
            string tekst = clsQueryVM.VerwijderSQLParameters(geladen);
            Assert.Equal(query, tekst);
            Assert.True(Security.clsQueryValidator.IsQuerySafe(tekst, out string reden), reden);
            var rijen = Uitvoeren(tekst, clsQueryVM.ParameterWaarden(geladen).Select(p => (p.Key, p.Value)).ToArray());
            Assert.Equal(new[] { huur.VerrichtingID }, rijen.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
            // A query without stored parameter lines yields no values.
            Assert.Empty(clsQueryVM.ParameterWaarden(query));
        }

        [Fact]
        public void Budget_MaandOverzichtZonderEigenOverschrijvingen_EnUitgavenPerCategorie()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var ander = DataServiceTests.NieuweRekening();
            var service = new clsBudgetDataService();
            var maart = new DateTime(1961, 3, 1);
            // voor holds the month's figures before this test's bookings, or an empty overview
            // when the month has none yet, so only the differences are compared.
            var voor = service.MaandOverzicht().SingleOrDefault(m => m.Month == "3 1961") ?? new Bank_Models.Models.MonthlyOverview();

            // The 1000 credit counts as income and the 200 and 50 debits as expense; the 70 falls
            // in the next month.
            Boek(rek, dom, maart.AddDays(4), 1000m, 4, false);
            Boek(rek, dom, maart.AddDays(5), 200m, 2, true);
            Boek(rek, dom, maart.AddDays(6), 50m, 6, true);
            Boek(rek, dom, maart.AddMonths(1), 70m, 2, true);
            // A type 3 booking to another of the test's own accounts is left out of both totals,
            // as is the 80 that is only inserted and never settled.
            var sparen = VerrichtingTests.Nieuw(rek, dom, maart.AddDays(7), 300m, 3, true);
            sparen.BegunstigdeID = ander.RekeningID;
            Assert.True(new clsVerrichtingDataService().Verrekenen(sparen), sparen.ErrorMessage);
            Assert.True(new clsVerrichtingDataService().Insert(VerrichtingTests.Nieuw(rek, dom, maart.AddDays(8), 80m, 2, true)));

            var na = service.MaandOverzicht().Single(m => m.Month == "3 1961");
            // 250 is 200 plus 50, and 750 is 1000 minus 250.
            Assert.Equal((1000m, 250m, 750m), (na.Income - voor.Income, na.Expense - voor.Expense, na.Difference - voor.Difference));
            Assert.Equal(maart, na.MaandStart);
            // The month's spending per category gives the same 250 for dom's category.
            Assert.Equal(250m, service.UitgavenPerCategorie(maart).Single(t => t.CatID == dom.CatID).Totaal);
        }
    }
}
