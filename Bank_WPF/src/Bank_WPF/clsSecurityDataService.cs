/*
 * Passes log-in and user operations to a security repository and returns its boolean outcome
 * unchanged, so whether a call succeeds is decided entirely in the repository.
 */
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_DAL;

namespace Bank_WPF
{
    public class clsSecurityDataService : ISecurityDataService
    {
        #region Global declarations
        /// <summary>
        /// Each service instance gets its own repository, fixed by readonly.
        /// </summary>
        private readonly ISecurityRepository Repo = new clsSecurityRepository();
        #endregion

        #region IDataService functions
        public bool GetCurrentUser(clsSecurityM entity)
        {
            return Repo.GetCurrentUser(entity);
        }

        public bool GetAdminUser(clsSecurityM entity)
        {
            return Repo.GetAdminUser(entity);
        }

        public bool GebruikerLocken(clsSecurityM entity)
        {
            return Repo.GebruikerLocken(entity);
        }

        public bool Aanpassen(clsSecurityM entity)
        {
            return Repo.Aanpassen(entity);
        }

        public bool Uitloggen(clsSecurityM entity)
        {
            return Repo.Uitloggen(entity);
        }

        /// <summary>
        /// The password travels as a separate argument next to the entity and is handed on as
        /// given.
        /// </summary>
        public bool CreateLogin(clsSecurityM entity, string password)
        {
            return Repo.CreateLogin(entity, password);
        }

        /// <summary>
        /// As with CreateLogin, the password goes to the repository as given.
        /// </summary>
        public bool UpdateLogin(clsSecurityM entity, string password)
        {
            return Repo.UpdateLogin(entity, password);
        }

        public bool DeleteLogin(clsSecurityM entity)
        {
            return Repo.DeleteLogin(entity);
        }
        #endregion
    }
}
