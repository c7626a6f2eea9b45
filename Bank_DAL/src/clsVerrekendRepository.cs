using System;
using Bank_Common;
using Bank_Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Bank_DAL
{
    /// <summary>
    /// Repository for the "Verrekend" screen: the settled transactions that are not cancelled.
    /// A change to one is saved like any transaction; adding and deleting happen elsewhere.
    /// </summary>
    public class clsVerrekendRepository : IVerrekendRepository
    {
        private ObservableCollection<clsVerrichtingM> MijnCollectie;

        public ObservableCollection<clsVerrichtingM> GetAll()
        {
            MijnCollectie = clsVerrichtingRepository.GenerateCollection(Resource1.S_Verrekend);
            return MijnCollectie;
        }

        public clsVerrichtingM GetById(int id)
        {
            if (MijnCollectie == null)
                GetAll();
            return MijnCollectie.FirstOrDefault(v => v.VerrichtingID == id);
        }

        public bool Update(clsVerrichtingM entity)
        {
            return new clsVerrichtingRepository().Update(entity);
        }

        public bool Insert(clsVerrichtingM entity)
        {
            throw new NotImplementedException();
        }

        public bool Delete(clsVerrichtingM entity)
        {
            throw new NotImplementedException();
        }

        IEnumerable<clsVerrichtingM> IRepository<clsVerrichtingM>.GetAll()
        {
            return GetAll();
        }
    }
}
