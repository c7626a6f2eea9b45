/*
 * Gives access to account records by forwarding every call to a repository and returning its
 * result unchanged; it implements the repository interface itself, so it can be used wherever an
 * IRekRepository is expected.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_DAL;
using Bank_DAL.Repository;

namespace Bank_WPF
{
    public class clsRekDataService : IRekRepository
    {
        #region Globale declaraties
        /// <summary>
        /// A new repository is created for each service instance.
        /// </summary>
        private IRekRepository Repo = new clsRekRepository();
        #endregion

        #region IDataService functions
        public bool Delete(clsRekM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsRekM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsRekM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsRekM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsRekM entity)
        {
            return Repo.Update(entity);
        }

        #endregion
    }
}
