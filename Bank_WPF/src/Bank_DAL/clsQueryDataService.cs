/*
 * Passes every clsQueryM create, read, update and delete call straight to a clsQueryRepository
 * created per instance; results and return values come back from the repository unchanged.
 */
using Bank_Common;
using Bank_Models.Models;

using System.Collections.Generic;

namespace Bank_DAL
{
    public class clsQueryDataService : IQueryDataService
    {
        private readonly IQueryRepository Repo
        = new clsQueryRepository();


        public bool Delete(clsQueryM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsQueryM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsQueryM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsQueryM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsQueryM entity)
        {
            return Repo.Update(entity);
        }
    }
}
