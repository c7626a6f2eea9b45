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
            var open = NieuweVerrichting(rek, dom, new DateTime(2025, 3, 1), 87.5m);
            var verrekend = NieuweVerrichting(rek, dom, new DateTime(2025, 3, 2), 75m, verrekend: true);
            var geannuleerd = NieuweVerrichting(rek, dom, new DateTime(2025, 3, 3), 62.5m, geannuleerd: true);
            Assert.True(open.VerrichtingID > 0);

            var alle = repo.GetAll();
            Assert.Contains(alle, v => v.VerrichtingID == open.VerrichtingID && v.Begunstigde == "Winkel" && v.BegunstigdeID == 0);
            Assert.Contains(alle, v => v.VerrichtingID == verrekend.VerrichtingID);
            Assert.DoesNotContain(alle, v => v.VerrichtingID == geannuleerd.VerrichtingID);

            var nietVerrekend = repo.GetAllVerrichtingen();
            Assert.Contains(nietVerrekend, v => v.VerrichtingID == open.VerrichtingID);
            Assert.DoesNotContain(nietVerrekend, v => v.VerrichtingID == verrekend.VerrichtingID || v.VerrichtingID == geannuleerd.VerrichtingID);

            Assert.Equal(new[] { geannuleerd.VerrichtingID },
                repo.GetAllGeannuleerd().Where(v => v.RekeningID == rek.RekeningID).Select(v => v.VerrichtingID));
            Assert.Equal(new[] { verrekend.VerrichtingID },
                new clsVerrekendDataService().GetAll().Where(v => v.RekeningID == rek.RekeningID).Select(v => v.VerrichtingID));

            open.Commentaar = "nagekeken";
            open.Verrekend = true;
            Assert.True(repo.Update(open), open.ErrorMessage);
            var terug = new clsVerrekendDataService().GetAll().Single(v => v.VerrichtingID == open.VerrichtingID);
            Assert.Equal("nagekeken", terug.Commentaar);
            Assert.Equal(87.5m, terug.NieuwSaldo);

            Assert.True(repo.Delete(open));
            Assert.DoesNotContain(repo.GetAll(), v => v.VerrichtingID == open.VerrichtingID);
            Assert.False(repo.Update(open));
            Assert.Equal("Deze verrichting bestaat niet", open.ErrorMessage);
        }

        [Fact]
        public void VerrichtingTypes_DeKeuzesVanHetHoofdvenster()
        {
            Assert.Equal(new[] { "Bancontact", "Geldopname", "Sparen", "Storting", "Overschrijving derde",
                                 "Overschrijving eigen rekening", "Cash" },
                new clsVerrichtingTypeDataService().GetAll().Where(t => t.VerrichtingTypeID <= 7).Select(t => t.TypeOmschr));
        }

        [Fact]
        public void LaatstIngegeven_EnMinDatum_AlsKaleNaam()
        {
            var dom = DataServiceTests.NieuweDom();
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
            NieuweVerrichting(rek, dom, new DateTime(1950, 3, 25), 1m, typeID: 4);
            NieuweVerrichting(rek, dom, new DateTime(1950, 4, 25), 2m, typeID: 4);
            NieuweVerrichting(rek, dom, new DateTime(1950, 4, 28), 2m, typeID: 4, geannuleerd: true);
            NieuweVerrichting(rek, dom, new DateTime(1950, 5, 1), 3m, typeID: 1);
            NieuweVerrichting(rek, dom, new DateTime(1950, 5, 20), 4m, typeID: 4);

            Assert.Equal(new object[] { new DateTime(1950, 4, 25) },
                Lees("S_LaatsteLoon", CommandType.StoredProcedure, ("Datum", new DateTime(1950, 5, 10))));
        }

        [Fact]
        public void SaldoOpDatum_IsHetNieuweSaldoVanDeLaatsteVerrichting()
        {
            var dom = DataServiceTests.NieuweDom();
            var rek = DataServiceTests.NieuweRekening();
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 10), 1250m);
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 20), 1100m);
            NieuweVerrichting(rek, dom, new DateTime(2025, 1, 25), 900m, geannuleerd: true);
            NieuweVerrichting(rek, dom, new DateTime(2025, 2, 5), 1000m);

            var saldo = Lees("S_SaldoOpDatum", CommandType.StoredProcedure,
                ("RekeningID", rek.RekeningID), ("Datum", new DateTime(2025, 1, 31)));
            Assert.Equal("1100.0000", Assert.Single(saldo).ToString());
            Assert.Empty(Lees("S_SaldoOpDatum", CommandType.StoredProcedure,
                ("RekeningID", rek.RekeningID), ("Datum", new DateTime(2024, 12, 31))));
        }

        [Fact]
        public void XXXX_HetSjabloonWerkt()
        {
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
