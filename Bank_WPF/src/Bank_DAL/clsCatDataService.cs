/*
 * Forwards each create, read, update and delete call for clsCatM unchanged to a clsCatRepository
 * that every instance creates for itself, adding no logic of its own.
 */
using System.Collections.Generic;
using Bank_Common;
using Bank_Models;

namespace Bank_DAL
{
    public class clsCatDataService : ICatDataService
    {
        private readonly ICatRepository Repo = new clsCatRepository();


       public bool Delete(clsCatM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsCatM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsCatM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsCatM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsCatM entity)
        {
            return Repo.Update(entity);
        }
    }
}
