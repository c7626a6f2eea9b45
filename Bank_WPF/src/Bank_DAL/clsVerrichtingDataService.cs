using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_WPF.ViewModels;

namespace Bank_DAL
{
    /// <summary>
    /// Every call is forwarded to one repository instance, which all instances of this service
    /// share.
    /// </summary>
    public class clsVerrichtingDataService : IVerrichtingDataService
    {
        #region Global declarations
        /// <summary>
        /// This reads the static field declared below it. Static fields are initialised before any
        /// instance field, so Repo is never null here.
        /// </summary>
        private IVerrichtingRepository Repo = GedeeldeRepo;
        private static readonly clsVerrichtingRepository GedeeldeRepo = new clsVerrichtingRepository();
        #endregion

        #region IDataService functions
        public bool Delete(clsVerrichtingM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsVerrichtingM> GetAll()
        {
            return Repo.GetAll();
        }

        public IEnumerable<clsVerrichtingM> GetAllVerrichtingen()
        {
            return Repo.GetAllVerrichtingen();
        }

        public IEnumerable<clsVerrichtingM> GetAllGeannuleerd()
        {
            return Repo.GetAllGeannuleerd();
        }

        public clsVerrichtingM GetById(int id)
        {
            return Repo.GetById(id);
        }
        public System.DateTime GetLaatsteEchte()
        {
            var vm = new Bank_WPF.ViewModels.clsQueryVM();
            // This builds a new query view model on each call. SelectLaatstIngegeven always
            // returns a date, never earlier than now.
            return (DateTime)vm.SelectLaatstIngegeven();
        }

        public bool Insert(clsVerrichtingM entity)
        {
            return Repo.Insert(entity);
        }

        /// <summary>
        /// This also creates a fresh clsQueryVM on every call, so any state in that view model is
        /// not reused.
        /// </summary>
        public System.DateTime MinDatumBepalen()
        {
            var vm = new Bank_WPF.ViewModels.clsQueryVM();
            return vm.MinDatumBepalen();
        }

        public bool Update(clsVerrichtingM entity)
        {
            return Repo.Update(entity);
        }
        #endregion

        #region Saldo en verrekenen
        /// <summary>
        /// The balance every screen shows: the account's BeginSaldo plus its settled, not cancelled
        /// transactions up to Datum, a credit added and a debit subtracted; 0 before its BeginDatum or
        /// for no account.
        /// </summary>
        public decimal SaldoOpDatum(int RekeningID, DateTime Datum)
        {
            return Repo.SaldoOpDatum(RekeningID, Datum);
        }

        /// <summary>
        /// Settles a new (Insert) or pending (Update) transaction: OudSaldo is the account's balance at
        /// the end of its MemoDatum, NieuwSaldo that less the amount for a debit or plus it for a
        /// credit. A transfer between own accounts (Sparen, 3, and "Overschr eigen rekeningen", 5)
        /// also writes the other side on the receiving account (BegunstigdeID), debit and credit
        /// swapped. A MemoDatum after today is saved unsettled, with no balances. On failure the
        /// message is in the transaction's ErrorMessage.
        /// </summary>
        public bool Verrekenen(clsVerrichtingM verrichting)
        {
            bool nieuw = verrichting.VerrichtingID == 0;
            verrichting.MemoDatum ??= DateTime.Today;
            if (verrichting.MemoDatum.Value.Date > DateTime.Today)
            {
                verrichting.Verrekend = false;
                verrichting.OudSaldo = 0;
                verrichting.NieuwSaldo = 0;
                return nieuw ? Insert(verrichting) : Update(verrichting);
            }

            Boeken(verrichting);
            if (!(nieuw ? Insert(verrichting) : Update(verrichting)))
                return false;

            if ((verrichting.VerrichtingTypeID == 3 || verrichting.VerrichtingTypeID == 5) && verrichting.BegunstigdeID > 0)
            {
                var tegenboeking = new clsVerrichtingM
                {
                    RekeningID = verrichting.BegunstigdeID,
                    BegunstigdeID = verrichting.RekeningID,
                    VerrichtingTypeID = verrichting.VerrichtingTypeID,
                    CatID = verrichting.CatID,
                    SubCatID = verrichting.SubCatID,
                    Commentaar = verrichting.Commentaar,
                    Begunstigde = verrichting.Begunstigde,
                    Debet = !verrichting.Debet,
                    VerrichtingDatum = verrichting.VerrichtingDatum,
                    MemoDatum = verrichting.MemoDatum,
                    VerrichtingBedrag = verrichting.VerrichtingBedrag
                };
                Boeken(tegenboeking);
                if (!Insert(tegenboeking))
                {
                    verrichting.ErrorMessage = tegenboeking.ErrorMessage;
                    return false;
                }
            }
            return true;
        }

        private void Boeken(clsVerrichtingM verrichting)
        {
            verrichting.OudSaldo = SaldoOpDatum(verrichting.RekeningID, verrichting.MemoDatum.Value.Date.AddDays(1).AddSeconds(-1));
            verrichting.NieuwSaldo = verrichting.Debet
                ? verrichting.OudSaldo - verrichting.VerrichtingBedrag
                : verrichting.OudSaldo + verrichting.VerrichtingBedrag;
            verrichting.Verrekend = true;
        }

        /// <summary>
        /// Cancels a stored transaction: it moves to the cancelled list.
        /// </summary>
        public bool Annuleren(clsVerrichtingM verrichting)
        {
            verrichting.Geannuleerd = true;
            return Update(verrichting);
        }
        #endregion

        #region CommonTransactions
        /// <summary>
        /// The explicit interface member only forwards to the public method, so both paths give the
        /// same result.
        /// </summary>
        IEnumerable<clsVerrichtingM> IVerrichtingDataService.GetAllVerrichtingen()
        {
            return GetAllVerrichtingen();
        }
        #endregion

    }
}
