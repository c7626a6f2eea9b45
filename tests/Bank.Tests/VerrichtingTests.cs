/*
 * Integration tests for the transaction data services against the real database at
 * DAC.MyConnectionString. They share the "Database" xUnit collection, so they never run in
 * parallel with other tests in that collection. Each test makes its own Dom and account through
 * the DataServiceTests helpers and filters results by account or ID, because the tables also hold
 * rows from other tests. The tests cover which lists show open, settled and cancelled rows, raw
 * procedure reads through Lees, SaldoOpDatum, and how Verrekenen fills OudSaldo and NieuwSaldo.
 */
using System.Data;
using System.Data.SqlClient;
using Bank_DAL;
using Bank_Models;
using Bank_WPF;
using Xunit;

namespace Bank.Tests
{
    [Collection("Database")]
    public class VerrichtingTests
    {
        /// <summary>
        /// Inserts a debit row with a fixed amount of 12.5 and sets OudSaldo to nieuwSaldo + 12.5,
        /// so 87.5 gives an OudSaldo of 100. The assertion message is ErrorMessage, so a failed
        /// insert shows the service's reason; a successful insert sets VerrichtingID.
        /// </summary>
        private static clsVerrichtingM NieuweVerrichting(clsRekM rek, clsDomM dom, DateTime memo, decimal nieuwSaldo,
            int typeID = 1, bool verrekend = false, bool geannuleerd = false)
        {
            var v = new clsVerrichtingM
            {
                RekeningID = rek.RekeningID, VerrichtingTypeID = typeID, CatID = dom.CatID, SubCatID = dom.SubCatID,
                Begunstigde = "Winkel", Debet = true, Verrekend = verrekend, Geannuleerd = geannuleerd,
                VerrichtingDatum = memo, MemoDatum = memo, VerrichtingBedrag = 12.5m, OudSaldo = nieuwSaldo + 12.5m,
                NieuwSaldo = nieuwSaldo
            };
            Assert.True(new clsVerrichtingDataService().Insert(v), v.ErrorMessage);
            return v;
        }

        /// <summary>
        /// Runs a command on its own connection and returns only the first column of every row.
        /// CloseConnection closes the connection when the reader is disposed.
        /// </summary>
        private static object[] Lees(string proc, CommandType type, params (string, object)[] parameters)
        {
            var rijen = new List<object>();
            using var cn = new SqlConnection(DAC.MyConnectionString);
            using var cmd = new SqlCommand(proc, cn) { CommandType = type };
            foreach (var (naam, waarde) in parameters) cmd.Parameters.AddWithValue(naam, waarde);
            cn.Open();
            using var rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            while (rdr.Read()) rijen.Add(rdr[0]);
            return rijen.ToArray();
        }

        [Fact]
        public void Verrichting_InsertUpdateDelete_EnDeLijsten()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var repo = new clsVerrichtingDataService();
            // One open, one settled and one cancelled row on the same account. Their saldo values
            // step down by 12.5 from the account's begin saldo of 100.
            var open = NieuweVerrichting(rek, dom, new DateTime(2025, 3, 1), 87.5m);
            var verrekend = NieuweVerrichting(rek, dom, new DateTime(2025, 3, 2), 75m, verrekend: true);
            var geannuleerd = NieuweVerrichting(rek, dom, new DateTime(2025, 3, 3), 62.5m, geannuleerd: true);
            Assert.True(open.VerrichtingID > 0);

            // GetAll returns open and settled rows but never cancelled ones, and BegunstigdeID
            // reads back as 0 when no beneficiary account was set.
            var alle = repo.GetAll();
            Assert.Contains(alle, v => v.VerrichtingID == open.VerrichtingID && v.Begunstigde == "Winkel" && v.BegunstigdeID == 0);
            Assert.Contains(alle, v => v.VerrichtingID == verrekend.VerrichtingID);
            Assert.DoesNotContain(alle, v => v.VerrichtingID == geannuleerd.VerrichtingID);

            // GetAllVerrichtingen lists only rows that are neither settled nor cancelled.
            var nietVerrekend = repo.GetAllVerrichtingen();
            Assert.Contains(nietVerrekend, v => v.VerrichtingID == open.VerrichtingID);
            Assert.DoesNotContain(nietVerrekend, v => v.VerrichtingID == verrekend.VerrichtingID || v.VerrichtingID == geannuleerd.VerrichtingID);

            Assert.Equal(new[] { geannuleerd.VerrichtingID },
                repo.GetAllGeannuleerd().Where(v => v.RekeningID == rek.RekeningID).Select(v => v.VerrichtingID));
            Assert.Equal(new[] { verrekend.VerrichtingID },
                new clsVerrekendDataService().GetAll().Where(v => v.RekeningID == rek.RekeningID).Select(v => v.VerrichtingID));

            // Marking the row settled through Update moves it into the settled list, and its
            // NieuwSaldo is still 87.5, so Update does not recompute balances.
            open.Commentaar = "nagekeken";
            open.Verrekend = true;
            Assert.True(repo.Update(open), open.ErrorMessage);
            var terug = new clsVerrekendDataService().GetAll().Single(v => v.VerrichtingID == open.VerrichtingID);
            Assert.Equal("nagekeken", terug.Commentaar);
            Assert.Equal(87.5m, terug.NieuwSaldo);

            Assert.True(repo.Delete(open));
            Assert.DoesNotContain(repo.GetAll(), v => v.VerrichtingID == open.VerrichtingID);
            // After the delete, Update returns false with a fixed message instead of throwing.
            Assert.False(repo.Update(open));
            Assert.Equal("Deze verrichting bestaat niet", open.ErrorMessage);
        }

        [Fact]
        public void VerrichtingTypes_DeKeuzesVanHetHoofdvenster()
        {
            // Only types with an ID up to 7 are compared, and the names must come back in exactly
            // this order from GetAll.
            Assert.Equal(new[] { "Bancontact", "Geldopname", "Sparen", "Storting", "Overschr eigen rekeningen",
                                 "Overschrijving derde", "Cash aankoop" },
                new clsVerrichtingTypeDataService().GetAll().Where(t => t.VerrichtingTypeID <= 7).Select(t => t.TypeOmschr));
        }

        [Fact]
        public void LaatstIngegeven_EnMinDatum_AlsKaleNaam()
        {
            var dom = DataServiceTests.NieuweDom();
            // S_LaatstIngegeven looks at all rows rather than one account, so a far-future memo
            // date is used to make this row the latest. S_MinDatum likewise needs a begin date
            // earlier than any other account. A bare procedure name sent as CommandType.Text works
            // because SQL Server runs a batch made of only a procedure name as a call to it.
            var laatste = new DateTime(2099, 12, 31, 23, 59, 0);
            NieuweVerrichting(DataServiceTests.NieuweRekening(), dom, laatste, 1m);
            Assert.Equal(new object[] { laatste }, Lees("S_LaatstIngegeven", CommandType.Text));

            DataServiceTests.NieuweRekening(beginDatum: new DateTime(1900, 1, 1));
            Assert.Equal(new object[] { new DateTime(1900, 1, 1) }, Lees("S_MinDatum", CommandType.Text));
        }

        [Fact]
        public void LaatsteLoon_IsDeLaatsteStortingVoorDeDatum()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            // With the cutoff on the 10th of May, the rows are filtered as follows. The type-4 row
            // on the 20th comes after the cutoff, and the cancelled one on the 28th of April is
            // skipped. The type-1 row does not count, which leaves the 25th of April. The distant
            // year keeps these rows apart from the dates other tests insert.
            NieuweVerrichting(rek, dom, new DateTime(1950, 3, 25), 1m, typeID: 4);
            NieuweVerrichting(rek, dom, new DateTime(1950, 4, 25), 2m, typeID: 4);
            NieuweVerrichting(rek, dom, new DateTime(1950, 4, 28), 2m, typeID: 4, geannuleerd: true);
            NieuweVerrichting(rek, dom, new DateTime(1950, 5, 1), 3m, typeID: 1);
            NieuweVerrichting(rek, dom, new DateTime(1950, 5, 20), 4m, typeID: 4);

            Assert.Equal(new object[] { new DateTime(1950, 4, 25) },
                Lees("S_LaatsteLoon", CommandType.StoredProcedure, ("Datum", new DateTime(1950, 5, 10))));
        }

        [Fact]
        public void SaldoOpDatum_BeginSaldoPlusDeVerrekendeVerrichtingen()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var service = new clsVerrichtingDataService();
            // With no rows, the result is the begin saldo of 100 after the account's begin date
            // and 0 before it.
            Assert.Equal(100m, service.SaldoOpDatum(rek.RekeningID, new DateTime(2025, 1, 31)));
            Assert.Equal(0m, service.SaldoOpDatum(rek.RekeningID, new DateTime(2023, 12, 31)));

            // Only settled, non-cancelled rows up to the date count, at 12.5 each: 100 − 12.5 −
            // 12.5 = 75 at the end of January, and 62.5 once the row on the 5th of February is
            // included, so that day is inclusive. The stored NieuwSaldo values (1250, 1100, 1000)
            // differ from these results, which shows they are not read.
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 10), 1250m, verrekend: true);
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 20), 1100m, verrekend: true);
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 25), 900m, verrekend: true, geannuleerd: true);
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 28), 0m);
            NieuweVerrichting(rek, dom, new DateTime(2025, 2, 5), 1000m, verrekend: true);
            Assert.Equal(75m, service.SaldoOpDatum(rek.RekeningID, new DateTime(2025, 1, 31)));
            Assert.Equal(62.5m, service.SaldoOpDatum(rek.RekeningID, new DateTime(2025, 2, 5)));
        }

        /// <summary>
        /// Builds an unsaved row without balances or a Verrekend flag, leaving both for Verrekenen
        /// to fill in.
        /// </summary>
        internal static clsVerrichtingM Nieuw(clsRekM rek, clsDomM dom, DateTime memo, decimal bedrag, int typeID, bool debet) => new()
        {
            RekeningID = rek.RekeningID, VerrichtingTypeID = typeID, CatID = dom.CatID, SubCatID = dom.SubCatID,
            Begunstigde = "Winkel", Debet = debet, VerrichtingDatum = memo, MemoDatum = memo, VerrichtingBedrag = bedrag
        };

        [Fact]
        public void Verrekenen_OpenstaandDebetVanafBeginSaldo_NieuwCreditVanafDeVorigeRij()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var service = new clsVerrichtingDataService();
            // The first settled row starts from the begin saldo, so the debit of 30 gives 100 →
            // 70.
            var debet = Nieuw(rek, dom, new DateTime(2025, 3, 1), 30m, 2, true);
            Assert.True(service.Insert(debet), debet.ErrorMessage);

            Assert.True(service.Verrekenen(debet), debet.ErrorMessage);
            var terug = new clsVerrekendDataService().GetAll().Single(v => v.VerrichtingID == debet.VerrichtingID);
            Assert.Equal((100m, 70m), (terug.OudSaldo, terug.NieuwSaldo));
            Assert.DoesNotContain(service.GetAllVerrichtingen(), v => v.VerrichtingID == debet.VerrichtingID);

            // The credit is never inserted first, so Verrekenen also inserts it. It starts from
            // the previous settled row: 70 + 50 = 120.
            var credit = Nieuw(rek, dom, new DateTime(2025, 3, 5), 50m, 4, false);
            Assert.True(service.Verrekenen(credit), credit.ErrorMessage);
            terug = new clsVerrekendDataService().GetAll().Single(v => v.VerrichtingID == credit.VerrichtingID);
            Assert.Equal((70m, 120m), (terug.OudSaldo, terug.NieuwSaldo));
            Assert.Equal(120m, service.SaldoOpDatum(rek.RekeningID, new DateTime(2025, 3, 31)));
        }

        [Fact]
        public void Verrekenen_BuitenDeDatumvolgorde_GeeftHetzelfdeSaldo()
        {
            var dom = DataServiceTests.NieuweDom();
            var service = new clsVerrichtingDataService();
            var zelfdeDag = DataServiceTests.NieuweRekening();
            // The row inserted first is settled last on the same day, yet the result is still 100
            // − 10 − 20 = 70.
            var open = Nieuw(zelfdeDag, dom, new DateTime(2025, 3, 10), 20m, 1, true);
            Assert.True(service.Insert(open), open.ErrorMessage);
            var nieuw = Nieuw(zelfdeDag, dom, new DateTime(2025, 3, 10), 10m, 1, true);
            Assert.True(service.Verrekenen(nieuw), nieuw.ErrorMessage);
            Assert.True(service.Verrekenen(open), open.ErrorMessage);
            Assert.Equal(70m, service.SaldoOpDatum(zelfdeDag.RekeningID, new DateTime(2025, 3, 31)));

            var vroeger = DataServiceTests.NieuweRekening();
            var tiendeMaart = Nieuw(vroeger, dom, new DateTime(2025, 3, 10), 10m, 1, true);
            Assert.True(service.Verrekenen(tiendeMaart), tiendeMaart.ErrorMessage);
            // An earlier-dated row settled after a later one still gives 70 in total. At 23:00 on
            // the 5th only the 20 counts: 100 − 20 = 80.
            var vijfdeMaart = Nieuw(vroeger, dom, new DateTime(2025, 3, 5), 20m, 1, true);
            Assert.True(service.Verrekenen(vijfdeMaart), vijfdeMaart.ErrorMessage);
            Assert.Equal(70m, service.SaldoOpDatum(vroeger.RekeningID, new DateTime(2025, 3, 31)));
            Assert.Equal(80m, service.SaldoOpDatum(vroeger.RekeningID, new DateTime(2025, 3, 5, 23, 0, 0)));
        }

        [Fact]
        public void Verrekenen_SparenSchrijftBeideRekeningen()
        {
            var dom = DataServiceTests.NieuweDom();
            var van = DataServiceTests.NieuweRekening();
            var naar = DataServiceTests.NieuweRekening(beginSaldo: 500m);
            // Settling type 3 with a BegunstigdeID also writes a credit row on the target account
            // that points back to the source. It starts from the target's own begin saldo, 500 +
            // 25 = 525, while the source goes 100 − 25 = 75.
            var sparen = Nieuw(van, dom, new DateTime(2025, 4, 1), 25m, 3, true);
            sparen.BegunstigdeID = naar.RekeningID;
            var service = new clsVerrichtingDataService();
            Assert.True(service.Verrekenen(sparen), sparen.ErrorMessage);

            var rijen = new clsVerrekendDataService().GetAll().Where(v => v.RekeningID == van.RekeningID || v.RekeningID == naar.RekeningID).ToList();
            Assert.Equal(2, rijen.Count);
            var tegen = rijen.Single(v => v.RekeningID == naar.RekeningID);
            Assert.Equal((van.RekeningID, false, 25m, 500m, 525m), (tegen.BegunstigdeID, tegen.Debet, tegen.VerrichtingBedrag, tegen.OudSaldo, tegen.NieuwSaldo));
            Assert.Equal(75m, service.SaldoOpDatum(van.RekeningID, new DateTime(2025, 4, 1, 23, 0, 0)));
        }

        [Fact]
        public void Verrekenen_LaterDanVandaagBlijftOpenstaand_AnnulerenNaarGeannuleerd()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            var service = new clsVerrichtingDataService();
            // A memo date after today is stored but not settled, so Verrekend stays false and
            // NieuwSaldo stays 0. Annuleren then moves the row from the open list to the cancelled
            // list.
            var later = Nieuw(rek, dom, DateTime.Today.AddDays(1), 10m, 6, true);
            Assert.True(service.Verrekenen(later), later.ErrorMessage);
            var open = service.GetAllVerrichtingen().Single(v => v.VerrichtingID == later.VerrichtingID);
            Assert.Equal((false, 0m), (open.Verrekend, open.NieuwSaldo));

            Assert.True(service.Annuleren(open), open.ErrorMessage);
            Assert.DoesNotContain(service.GetAllVerrichtingen(), v => v.VerrichtingID == later.VerrichtingID);
            Assert.Contains(service.GetAllGeannuleerd(), v => v.VerrichtingID == later.VerrichtingID);
        }

        [Fact]
        public void XXXX_HetSjabloonWerkt()
        {
            // A second Insert with the same XXXXOmschr returns false, then update, read-back and
            // delete are checked.
            var repo = new clsXXXXDataService();
            var x = new clsXXXXM { XXXXOmschr = Database.Uniek("X") };
            Assert.True(repo.Insert(x));
            Assert.False(repo.Insert(new clsXXXXM { XXXXOmschr = x.XXXXOmschr }));
            x.XXXXCommentaar = "uitleg";
            Assert.True(repo.Update(x));
            Assert.Equal("uitleg", repo.GetAll().Single(r => r.XXXXID == x.XXXXID).XXXXCommentaar);
            Assert.True(repo.Delete(x));
            Assert.DoesNotContain(repo.GetAll(), r => r.XXXXID == x.XXXXID);
        }
    }
}
