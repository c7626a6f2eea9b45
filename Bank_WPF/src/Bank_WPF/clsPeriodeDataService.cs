/*
 * Exposes period records through the usual data-service calls, each passed straight to the
 * repository with its value returned unchanged, so callers see the repository's results and
 * failures as they are.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.ViewModels;

namespace Bank_WPF
{
    public class clsPeriodeDataService : IPeriodeDataService
    {
        #region Global declarations
        /// <summary>
        /// Created with each service instance and never replaced, since the field is readonly.
        /// </summary>
        private readonly IPeriodeRepository Repo = new clsPeriodeRepository();
        #endregion

        #region IDataService functions
        public bool Delete(clsPeriodeM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsPeriodeM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsPeriodeM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsPeriodeM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsPeriodeM entity)
        {
            return Repo.Update(entity);
        }
        #endregion
    }
}
