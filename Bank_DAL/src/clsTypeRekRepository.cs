/*
 * Reads clsTypeRekM records from S_TypeRekeningen into MijnCollectie and writes them through DAC
 * with Resource1 command names. GetAll rebuilds the list on each call. GetById loads it only when
 * nothing has been loaded and otherwise searches the last list. Insert and Update report a failed
 * DAC call by copying its message into entity.ErrorMessage.
 */
using System;
using Bank_Models;
using Bank_DAL.Repository;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Bank_DAL
{
    public class clsTypeRekRepository : ITypeRekRepository
    {
        /// <summary>
        /// Null until the first load; each GetAll replaces it with a new instance, so earlier
        /// returned lists keep their old rows.
        /// </summary>
        private ObservableCollection<clsTypeRekM> MijnCollectie;

        /// <summary>
        /// TypeRekID and TypeRekOmschr are cast directly, so a DBNull in either throws and leaves
        /// the list holding only the earlier rows.
        /// </summary>
        private void GenerateCollection()
        {
            MijnCollectie = new ObservableCollection<clsTypeRekM>();
            using (var reader = DAC.GetData(Resource1.S_TypeRekeningen))
            {
                while (reader.Read())
                {
                    clsTypeRekM obj = new clsTypeRekM
                    {
                        TypeRekID = (int)reader["TypeRekID"],
                        TypeRekOmschr = (string)reader["TypeRekOmschr"]
                    };
                    MijnCollectie.Add(obj);
                }
            }
        }

        public bool Delete(clsTypeRekM entity)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<clsTypeRekM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }

        public clsTypeRekM GetById(int id)
        {
            // Returns null when no TypeRekID matches, including for types added after the list was
            // last loaded.
            if (MijnCollectie == null) GenerateCollection();
            var q = from TR in MijnCollectie
                    where TR.TypeRekID == id
                    select TR;

            return q.FirstOrDefault();
        }


        public bool Insert(clsTypeRekM entity)
        {
            // Only the description and a ReturnValue starting at 0 are sent. No key comes back, so
            // entity.TypeRekID stays as it was.
            var parameters = new[]
            {
                DAC.Parameter("TypeRekOmschr", entity.TypeRekOmschr),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.I_TypeRek, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        public bool Update(clsTypeRekM entity)
        {
            // TypeRekID selects the row to change, and TypeRekOmschr carries the new text.
            var parameters = new[]
            {
                DAC.Parameter("TypeRekID", entity.TypeRekID),
                DAC.Parameter("TypeRekOmschr", entity.TypeRekOmschr),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.U_TypeRekAanpassen, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }
        /// <summary>
        /// Explicit IRepository member that delegates to the public GetAll, so both paths reload.
        /// </summary>
        IEnumerable<clsTypeRekM> Bank_Common.IRepository<clsTypeRekM>.GetAll()
        {
            return GetAll();
        }
    }
}
