/*
 * Loads transaction types with DAC.GetData into an ObservableCollection and writes them with
 * DAC.ExecuteDataTable. GetAll rebuilds the list on every call, while GetById builds it only if no
 * load has happened yet. After an insert, update or delete, GetById therefore keeps answering from
 * the earlier list until GetAll runs. Every write returns the procedure's success flag and, on
 * failure, copies its message into the entity's ErrorMessage.
 */
using System;
using Bank_Common;
using Bank_Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Bank_DAL
{
    /// <summary>
    /// Repository for transaction types, loaded through S_VerrichtingType and cached after the first
    /// load.
    /// </summary>
    public class clsVerrichtingTypeRepository : IVerrichtingTypeRepository
    {
        /// <summary>
        /// Null until the first load. Each GetAll replaces it with a new instance, so a caller
        /// holding an earlier collection does not see the reload.
        /// </summary>
        private ObservableCollection<clsVerrichtingTypeM> MijnCollectie;
        /// <summary>
        /// Passed by ref to DAC in Insert; ID and NR expose whatever the last insert left in them.
        /// </summary>
        private int _ID;
        public int ID => _ID;
        private int _NR;
        public int NR => _NR;

        private void GenerateCollection()
        {
            MijnCollectie = new ObservableCollection<clsVerrichtingTypeM>();
            using (var reader = DAC.GetData(Resource1.S_VerrichtingType))
            {
                while (reader.Read())
                {
                    // The direct casts throw if either column is DBNull or of another type, so
                    // both columns must come back non-null.
                    clsVerrichtingTypeM obj = new clsVerrichtingTypeM
                    {
                        VerrichtingTypeID = (int)reader["VerrichtingTypeID"],
                        TypeOmschr = (string)reader["TypeOmschr"]
                    };
                    MijnCollectie.Add(obj);
                }
            }
        }

        public ObservableCollection<clsVerrichtingTypeM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }

        public clsVerrichtingTypeM GetById(int id)
        {
            if (MijnCollectie == null)
                GenerateCollection();
            return MijnCollectie.FirstOrDefault(t => t.VerrichtingTypeID == id);
        }

        public bool Insert(clsVerrichtingTypeM entity)
        {
            var result = DAC.ExecuteDataTable(Resource1.I_VerrichtingType, ref _NR, ref _ID,
                DAC.Parameter("TypeOmschr", entity.TypeOmschr),
                DAC.Parameter("ReturnValue", 0), // OUTPUT parameter
                DAC.Parameter("ID", -1)); // OUTPUT
            // Only on success is _ID taken as the new key; on failure VerrichtingTypeID keeps its
            // old value.
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            else
                entity.VerrichtingTypeID = _ID;
            return result.Success;
        }

        public bool Update(clsVerrichtingTypeM entity)
        {
            var result = DAC.ExecuteDataTable(Resource1.U_VerrichtingType,
                DAC.Parameter("VerrichtingTypeID", entity.VerrichtingTypeID),
                DAC.Parameter("TypeOmschr", entity.TypeOmschr),
                DAC.Parameter("ReturnValue", 0)); // OUTPUT parameter
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            return result.Success;
        }

        public bool Delete(clsVerrichtingTypeM entity)
        {
            var result = DAC.ExecuteDataTable(Resource1.D_VerrichtingType,
                DAC.Parameter("VerrichtingTypeID", entity.VerrichtingTypeID));
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            return result.Success;
        }

        /// <summary>
        /// The explicit implementation lets IRepository callers get the same rebuilt collection,
        /// typed as IEnumerable.
        /// </summary>
        IEnumerable<clsVerrichtingTypeM> IRepository<clsVerrichtingTypeM>.GetAll()
        {
            return GetAll();
        }
    }
}
