/*
 * Exposes clsXXXXM records through the common data-service calls, each handed directly to the
 * repository with the repository's result returned as is.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_DAL;
using Bank_WPF.ViewModels;

namespace Bank_WPF
{
    public class clsXXXXDataService : IXXXXDataService
    {
        #region Global declarations
        /// <summary>
        /// Each service instance creates its own repository, and readonly keeps that instance for
        /// the service's lifetime.
        /// </summary>
        private readonly IXXXXRepository Repo = new clsXXXXRepository();
        #endregion

        #region IDataService functions
        public bool Delete(clsXXXXM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsXXXXM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsXXXXM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsXXXXM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsXXXXM entity)
        {
            return Repo.Update(entity);
        }
        #endregion
    }
}
