/*
 * Hands each clsSubCatM create, read, update and delete operation one-to-one to a
 * clsSubCatRepository that each instance builds in its field initializer, with no checks added.
 */
using Bank_Common;
using Bank_Models;

using System.Collections.Generic;

namespace Bank_DAL
{
    public class clsSubCatDataService : ISubCatDataService
    {
        private ISubCatRepository Repo = new clsSubCatRepository();

        public bool Delete(clsSubCatM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsSubCatM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsSubCatM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsSubCatM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsSubCatM entity)
        {
            return Repo.Update(entity);
        }
    }
}
