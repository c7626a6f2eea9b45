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
        private IVerrichtingRepository Repo = clsVerrichtingRepository;
        private static readonly clsVerrichtingRepository clsVerrichtingRepository = new clsVerrichtingRepository();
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
            Bank_WPF.ViewModels.clsQueryVM vm;
            vm = new Bank_WPF.ViewModels.clsQueryVM();
            // This builds a new query view model on each call. The null-forgiving cast throws when
            // SelectLaatstIngegeven returns null, for example when there are no rows.
            return (DateTime)vm.SelectLaatstIngegeven()!;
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
            Bank_WPF.ViewModels.clsQueryVM vm;
            vm = new Bank_WPF.ViewModels.clsQueryVM();
            return vm.MinDatumBepalen();
        }

        public bool Update(clsVerrichtingM entity)
        {
            return Repo.Update(entity);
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
