/*
 * Checks the balance figures of clsSaldoDataService against accounts, orders and settled bookings
 * the tests create. Verrekend books a settled amount as a type 2 debit or a type 4 credit, chosen
 * by its flag so that type and side always agree. Because other rows share the database, the first
 * test compares each total with a snapshot taken before its own bookings and then checks Verschil
 * on the two snapshots.
 */
using System.Data;
using Bank_DAL;
using Bank_Models;
using Bank_WPF;
using Xunit;

namespace Bank.Tests
{
    /// <summary>
    /// The balance screens' numbers, through clsSaldoDataService, on rows the tests make.
    /// </summary>
    [Collection("Database")]
    public class SaldoTests
    {
        private static void Verrekend(clsRekM rek, clsDomM dom, DateTime memo, decimal bedrag, bool debet)
        {
            var v = VerrichtingTests.Nieuw(rek, dom, memo, bedrag, debet ? 2 : 4, debet);
            Assert.True(new clsVerrichtingDataService().Verrekenen(v), v.ErrorMessage);
        }

        [Fact]
        public void Saldos_PerKorteNaamEnTotalen_ZonderDeEffecten_EnHetVerschil()
        {
            // The accounts 12 to 17 are the securities of the effecten windows: the ones below come after.
            while (DataServiceTests.NieuweRekening().RekeningID < 17) { }
            var dom = DataServiceTests.NieuweDom();
            var service = new clsSaldoDataService();
            var datum = new DateTime(2025, 6, 30, 23, 59, 59);
            // voor is taken before the new accounts exist, so each figure below is read as a
            // difference from it.
            var voor = service.Saldos(datum);

            // The short names pick the field each account is summed into: a 300 opening balance
            // less a 50 debit adds 250 to ZMC, and 200 is added to LTOP.
            var zicht = DataServiceTests.NieuweRekening(beginSaldo: 300m, kort: "ZMC");
            DataServiceTests.NieuweRekening(beginSaldo: 200m, kort: "LTOP");
            Verrekend(zicht, dom, new DateTime(2025, 6, 1), 50m, debet: true);
            // Only the ID is needed to book on account 12, whose 10 credit shows up in EFF1.
            Verrekend(new clsRekM { RekeningID = 12 }, dom, new DateTime(2025, 6, 15), 10m, debet: false);
            var na = service.Saldos(datum);

            Assert.Equal((voor.ZMC + 250m, voor.LTOP + 200m, voor.EFF1 + 10m), (na.ZMC, na.LTOP, na.EFF1));
            Assert.Equal((voor.TotZicht + 250m, voor.TotSpaar + 200m), (na.TotZicht, na.TotSpaar));
            // The grand total is the sight and savings totals plus both securities fields.
            Assert.Equal(na.TotZicht + na.TotSpaar + na.EFF1 + na.EFF2, na.TotAlgemeen);
            var verschil = service.Verschil(na, voor);
            // 460 is 250 + 200 + 10.
            Assert.Equal((250m, 200m, 10m, 460m), (verschil.ZMC, verschil.LTOP, verschil.TotEff, verschil.TotAlgemeen));
        }

        [Fact]
        public void ToekomstigSaldo_OpenstaandeVerrichtingenEnDomicilieringen()
        {
            var rek = DataServiceTests.NieuweRekening(beginSaldo: 1000m);
            var ander = DataServiceTests.NieuweRekening();
            var volgendeMaand = DateTime.Today.AddMonths(1);
            // datum is the last day of next month, so open items up to it count and later ones do
            // not.
            var datum = new DateTime(volgendeMaand.Year, volgendeMaand.Month, DateTime.DaysInMonth(volgendeMaand.Year, volgendeMaand.Month));
            // A yearly order of 750.50 on the 3rd of next month, and an inactive one.
            string maand = clsDomDataService.Maanden[volgendeMaand.Month - 1];
            // Only the active order counts, and its start month is next month, so it falls due
            // before datum.
            var dom = DataServiceTests.NieuweDom(maand, periodeID: 6, rek: rek);
            DataServiceTests.NieuweDom(maand, actief: false, periodeID: 6, rek: rek);

            var service = new clsVerrichtingDataService();
            // Three unsettled items: a 100 debit on rek within range, 999 on rek five days after
            // datum and so out of range, and a 40 type 3 from ander with rek as payee.
            foreach (var (op, van, bedrag, type) in new[] { (DateTime.Today.AddDays(5), rek, 100m, 2), (datum.AddDays(5), rek, 999m, 2), (DateTime.Today.AddDays(5), ander, 40m, 3) })
            {
                var open = VerrichtingTests.Nieuw(van, dom, op, bedrag, type, true);
                open.BegunstigdeID = van == ander ? rek.RekeningID : 0;
                Assert.True(service.Insert(open), open.ErrorMessage);
            }

            try
            {
                // 1000 - 100 + 40 - 750.5 gives 189.5: the opening balance, the open debit, the
                // incoming transfer and the order.
                Assert.Equal(1000m - 100m + 40m - 750.5m, new clsSaldoDataService().ToekomstigSaldo(rek.RekeningID, datum));
            }
            finally
            {
                // An active order of a later month than September would move GetLaatsteDomStartDatum.
                dom.Actief = false;
                new clsDomDataService().Update(dom);
            }
        }

        [Fact]
        public void SaldoTabel_PerRekeningEnPerType()
        {
            // A fresh account type keeps the per-type sum limited to the two accounts made here.
            var type = new clsTypeRekM { TypeRekOmschr = Database.Uniek("Type") };
            var typeService = new clsTypeRekDataService();
            Assert.True(typeService.Insert(type), type.ErrorMessage);
            int typeID = typeService.GetAll().Single(t => t.TypeRekOmschr == type.TypeRekOmschr).TypeRekID;
            var a = DataServiceTests.NieuweRekening(beginSaldo: 100m, typeRekID: typeID);
            var b = DataServiceTests.NieuweRekening(beginSaldo: 200m, typeRekID: typeID);
            Verrekend(a, DataServiceTests.NieuweDom(), new DateTime(2025, 5, 10), 30m, debet: true);

            var service = new clsSaldoDataService();
            // Account a is 100 less the 30 debit, which is 70, and its last booking date is the
            // debit's. b has no booking, so its date column is DBNull.
            var rijen = service.SaldoTabel(new DateTime(2025, 12, 31), false).Rows.Cast<DataRow>().ToList();
            var rijA = rijen.Single(r => (string)r["RekeningOmschr"] == a.RekeningOmschr);
            Assert.Equal((type.TypeRekOmschr, 70m, new DateTime(2025, 5, 10)),
                ((string)rijA["TypeRekOmschr"], (decimal)rijA["Saldo"], (DateTime)rijA["LaatsteVerrichting"]));
            Assert.Equal(DBNull.Value, rijen.Single(r => (string)r["RekeningOmschr"] == b.RekeningOmschr)["LaatsteVerrichting"]);

            var perType = service.SaldoTabel(new DateTime(2025, 12, 31), true).Rows.Cast<DataRow>();
            // Grouped per type, 70 plus 200 gives 270.
            Assert.Equal(270m, (decimal)perType.Single(r => (string)r["TypeRekOmschr"] == type.TypeRekOmschr)["Saldo"]);
        }
    }
}
