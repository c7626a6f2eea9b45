/*
 * Exposes transaction-type records to the rest of the application by handing each call to a
 * repository and returning its result unchanged; the service adds no checks or caching of its own.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_WPF.ViewModels;

namespace Bank_DAL
{
    public class clsVerrichtingTypeDataService : IVerrichtingTypeDataService
    {
        #region Global declarations
        /// <summary>
        /// Each service instance creates its own repository, and readonly keeps it fixed for that
        /// instance's lifetime.
        /// </summary>
        private readonly IVerrichtingTypeRepository Repo = new clsVerrichtingTypeRepository();
        #endregion

        #region IDataService functions
        public bool Delete(clsVerrichtingTypeM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsVerrichtingTypeM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsVerrichtingTypeM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsVerrichtingTypeM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsVerrichtingTypeM entity)
        {
            return Repo.Update(entity);
        }
        #endregion
    }
}
