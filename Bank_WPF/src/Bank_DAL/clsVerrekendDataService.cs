/*
 * Works on clsVerrichtingM records by forwarding each create, read, update and delete call to a
 * clsVerrekendRepository created per instance; nothing is filtered or checked here, so its
 * behaviour is entirely that of the repository.
 */
using Bank_Common;
using Bank_Models;

using System.Collections.Generic;

namespace Bank_DAL
{
    public class clsVerrekendDataService : IVerrekendDataService
    {
        private IVerrekendRepository Repo =
                new clsVerrekendRepository();

        public bool Delete(clsVerrichtingM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsVerrichtingM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsVerrichtingM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsVerrichtingM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsVerrichtingM entity)
        {
            return Repo.Update(entity);
        }
    }
}
