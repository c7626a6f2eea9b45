/*
 * Exposes account-type records by forwarding each call to a repository and returning its result
 * unchanged, adding no validation or caching.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_DAL;

namespace Bank_WPF
{
    public class clsTypeRekDataService : ITypeRekDataService
    {
        #region Global declarations
        /// <summary>
        /// A repository is created for each service instance; the field is not readonly, so code in
        /// this class could replace it.
        /// </summary>
        private ITypeRekRepository Repo = new clsTypeRekRepository();
        #endregion

        #region IDataService functions
        public bool Delete(clsTypeRekM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsTypeRekM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsTypeRekM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsTypeRekM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsTypeRekM entity)
        {
            return Repo.Update(entity);
        }
        #endregion
    }
}
