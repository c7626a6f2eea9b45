using System.Data;
using Bank_Models;
using Bank_WPF;
using Bank_WPF.CommonUI;

namespace Bank_DAL
{
    /// <summary>
    /// The numbers of the balance screens (Saldo's, per maand, algemeen, algemeen per datum and the
    /// difference windows), all from clsVerrichtingDataService.SaldoOpDatum: an account's BeginSaldo
    /// plus its settled, not cancelled transactions.
    /// </summary>
    public class clsSaldoDataService
    {
        #region Global declarations
        private readonly clsVerrichtingDataService MijnVerrichtingService = new clsVerrichtingDataService();
        private readonly clsRekDataService MijnRekService = new clsRekDataService();
        private readonly clsTypeRekDataService MijnTypeRekService = new clsTypeRekDataService();
        private readonly clsDomDataService MijnDomService = new clsDomDataService();

        /// <summary>
        /// The securities accounts of winGescheidenEffecten (EFF1) and winGescheidenEffecten2 (EFF2),
        /// as their view models read them; EFF2 counts only after BeginEffecten2.
        /// </summary>
        public static readonly int[] Effecten1 = { 12, 13, 14 };
        public static readonly int[] Effecten2 = { 17, 16, 15 };
        public static readonly DateTime BeginEffecten2 = new DateTime(2022, 1, 19);
        #endregion

        /// <summary>
        /// The balances at Datum of the accounts whose short name (RekOmschrKort) is a property of
        /// clsVerschilM (0 for a name no account has), the two securities totals, and the totals:
        /// TotZicht the Z… accounts, TotSpaar the other accounts but the securities, TotEff
        /// EFF1 + EFF2, TotAlgemeen the three together.
        /// </summary>
        public clsVerschilM Saldos(DateTime Datum)
        {
            var saldos = MijnRekService.GetAll().ToDictionary(r => r, r => MijnVerrichtingService.SaldoOpDatum(r.RekeningID, Datum));
            decimal Kort(string kort) => saldos.Where(s => s.Key.RekOmschrKort == kort).Sum(s => s.Value);
            decimal Effecten(IEnumerable<int> rekeningen) => saldos.Where(s => rekeningen.Contains(s.Key.RekeningID)).Sum(s => s.Value);
            var overige = saldos.Where(s => !Effecten1.Contains(s.Key.RekeningID) && !Effecten2.Contains(s.Key.RekeningID)).ToList();

            var verschil = new clsVerschilM
            {
                DatumScherm = Datum,
                ZBPO = Kort("ZBPO"), ZAXA = Kort("ZAXA"), ZKBC = Kort("ZKBC"), ZMC = Kort("ZMC"),
                SKBC = Kort("SKBC"), SAXA = Kort("SAXA"), LTOP = Kort("LTOP"), LAG = Kort("LAG"),
                LCRE = Kort("LCRE"), ELOT = Kort("ELOT"), BPA = Kort("BPA"),
                EFF1 = Effecten(Effecten1),
                EFF2 = Datum.Date > BeginEffecten2 ? Effecten(Effecten2) : 0,
                TotZicht = overige.Where(s => s.Key.RekOmschrKort.StartsWith("Z")).Sum(s => s.Value),
                TotSpaar = overige.Where(s => !s.Key.RekOmschrKort.StartsWith("Z")).Sum(s => s.Value)
            };
            verschil.TotEff = verschil.EFF1 + verschil.EFF2;
            verschil.TotAlgemeen = verschil.TotZicht + verschil.TotSpaar + verschil.TotEff;
            return verschil;
        }

        /// <summary>
        /// The balance of the account with this description (RekeningOmschr); 0 when there is none.
        /// </summary>
        public decimal SaldoVanRekening(string RekeningOmschr, DateTime Datum)
        {
            var rekening = MijnRekService.GetAll().FirstOrDefault(r => r.RekeningOmschr == RekeningOmschr);
            return rekening == null ? 0 : MijnVerrichtingService.SaldoOpDatum(rekening.RekeningID, Datum);
        }

        /// <summary>
        /// Each amount of nu less the same amount of basis, at the date of nu.
        /// </summary>
        public clsVerschilM Verschil(clsVerschilM nu, clsVerschilM basis)
        {
            return new clsVerschilM
            {
                DatumScherm = nu.DatumScherm,
                ZBPO = nu.ZBPO - basis.ZBPO, ZAXA = nu.ZAXA - basis.ZAXA, ZKBC = nu.ZKBC - basis.ZKBC,
                ZMC = nu.ZMC - basis.ZMC, SKBC = nu.SKBC - basis.SKBC, SAXA = nu.SAXA - basis.SAXA,
                LTOP = nu.LTOP - basis.LTOP, LAG = nu.LAG - basis.LAG, LCRE = nu.LCRE - basis.LCRE,
                ELOT = nu.ELOT - basis.ELOT, EFF1 = nu.EFF1 - basis.EFF1, EFF2 = nu.EFF2 - basis.EFF2,
                BPA = nu.BPA - basis.BPA, TotSpaar = nu.TotSpaar - basis.TotSpaar, TotZicht = nu.TotZicht - basis.TotZicht,
                TotEff = nu.TotEff - basis.TotEff, TotAlgemeen = nu.TotAlgemeen - basis.TotAlgemeen
            };
        }

        /// <summary>
        /// Every account with its balance at Datum, as the general balance screen lists them.
        /// </summary>
        public List<clsMijnSaldosM> MijnSaldos(DateTime Datum)
        {
            return MijnRekService.GetAll().Select(r => new clsMijnSaldosM
            {
                RekID = r.RekeningID,
                RekOmschr = r.RekeningOmschr,
                NieuwSaldo = CommonUIHelpers.BedragOmvormen(MijnVerrichtingService.SaldoOpDatum(r.RekeningID, Datum))
            }).ToList();
        }

        /// <summary>
        /// The balance the account is expected to have at Datum: its balance now, plus the pending
        /// transactions up to Datum (a pending transfer from another own account, Sparen or
        /// "Overschr eigen rekeningen", comes in), less the standing orders of the account that
        /// DomCalculatorHelper lets fall after now and up to Datum.
        /// </summary>
        public decimal ToekomstigSaldo(int RekeningID, DateTime Datum)
        {
            DateTime nu = DateTime.Now;
            decimal saldo = MijnVerrichtingService.SaldoOpDatum(RekeningID, nu);

            foreach (var verrichting in MijnVerrichtingService.GetAllVerrichtingen().Where(v => v.MemoDatum <= Datum))
            {
                if (verrichting.RekeningID == RekeningID)
                    saldo += verrichting.Debet ? -verrichting.VerrichtingBedrag : verrichting.VerrichtingBedrag;
                else if (verrichting.BegunstigdeID == RekeningID && (verrichting.VerrichtingTypeID == 3 || verrichting.VerrichtingTypeID == 5))
                    saldo += verrichting.Debet ? verrichting.VerrichtingBedrag : -verrichting.VerrichtingBedrag;
            }

            var doms = MijnDomService.GetAll().Where(d => d.RekID == RekeningID).ToList();
            var bestaande = MijnVerrichtingService.GetAll().ToList();
            for (var maand = new DateTime(nu.Year, nu.Month, 1); maand <= Datum; maand = maand.AddMonths(1))
            {
                saldo -= DomCalculatorHelper.BerekenToekomstigeVerrichtingen(doms, bestaande, maand)
                    .Where(v => v.MemoDatum > nu && v.MemoDatum <= Datum)
                    .Sum(v => v.VerrichtingBedrag);
            }
            return saldo;
        }

        /// <summary>
        /// The general balances at Datum as a table: per account its description, account type,
        /// balance and the date of its last settled transaction; or, PerTypeRek, the balance summed
        /// per account type.
        /// </summary>
        public DataTable SaldoTabel(DateTime Datum, bool PerTypeRek)
        {
            var types = MijnTypeRekService.GetAll().ToDictionary(t => t.TypeRekID, t => t.TypeRekOmschr);
            var verrekend = new clsVerrekendDataService().GetAll().Where(v => v.MemoDatum <= Datum).ToList();
            var rijen = MijnRekService.GetAll().Select(r => new
            {
                r.RekeningOmschr,
                TypeRekOmschr = types.GetValueOrDefault(r.TypeRekID),
                Saldo = MijnVerrichtingService.SaldoOpDatum(r.RekeningID, Datum),
                Laatste = verrekend.Where(v => v.RekeningID == r.RekeningID).Max(v => v.MemoDatum)
            }).ToList();

            var DT = new DataTable();
            if (PerTypeRek)
            {
                DT.Columns.Add("TypeRekOmschr", typeof(string));
                DT.Columns.Add("Saldo", typeof(decimal));
                foreach (var type in rijen.GroupBy(r => r.TypeRekOmschr).OrderBy(g => g.Key))
                    DT.Rows.Add(type.Key, type.Sum(r => r.Saldo));
                return DT;
            }
            DT.Columns.Add("RekeningOmschr", typeof(string));
            DT.Columns.Add("TypeRekOmschr", typeof(string));
            DT.Columns.Add("Saldo", typeof(decimal));
            DT.Columns.Add("LaatsteVerrichting", typeof(DateTime));
            foreach (var rij in rijen)
                DT.Rows.Add(rij.RekeningOmschr, rij.TypeRekOmschr, rij.Saldo, (object)rij.Laatste ?? DBNull.Value);
            return DT;
        }
    }
}
