/*
 * Maps rows from S_XXXX onto clsXXXXM and sends changes through the I_, U_ and D_XXXX procedures.
 * It caches the same way as the transaction-type repository: GetAll reloads, while GetById loads
 * only once. Insert copies the key produced by the procedure into the entity. Each write reports
 * failure only through its return value and the entity's ErrorMessage.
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
    /// The template repository that the others follow: a cached list from S_XXXX, and I_/U_/D_XXXX
    /// through DAC, with the procedure's message in ErrorMessage when a change is refused.
    /// </summary>
    public class clsXXXXRepository : IXXXXRepository
    {
        /// <summary>
        /// Shared by GetAll and GetById; null means nothing has been loaded yet.
        /// </summary>
        private ObservableCollection<clsXXXXM> MijnCollectie;
        private int _ID;
        public int ID => _ID;
        private int _NR;
        public int NR => _NR;

        private void GenerateCollection()
        {
            MijnCollectie = new ObservableCollection<clsXXXXM>();
            using (var reader = DAC.GetData(Resource1.S_XXXX))
            {
                while (reader.Read())
                {
                    // XXXXCommentaar may be DBNull: 'as string' yields null for it and ?? turns
                    // that into an empty string. XXXXID and XXXXOmschr are cast directly and throw
                    // on DBNull.
                    clsXXXXM obj = new clsXXXXM
                    {
                        XXXXID = (int)reader["XXXXID"],
                        XXXXOmschr = (string)reader["XXXXOmschr"],
                        XXXXCommentaar = reader["XXXXCommentaar"] as string ?? string.Empty
                    };
                    MijnCollectie.Add(obj);
                }
            }
        }

        public ObservableCollection<clsXXXXM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }

        public clsXXXXM GetById(int id)
        {
            if (MijnCollectie == null)
                GenerateCollection();
            // FirstOrDefault gives null when no item has the id, so callers must check the result.
            return MijnCollectie.FirstOrDefault(x => x.XXXXID == id);
        }

        public bool Insert(clsXXXXM entity)
        {
            var result = DAC.ExecuteDataTable(Resource1.I_XXXX, ref _NR, ref _ID,
                DAC.Parameter("XXXXOmschr", entity.XXXXOmschr),
                DAC.Parameter("XXXXCommentaar", entity.XXXXCommentaar),
                DAC.Parameter("ReturnValue", 0), // OUTPUT parameter
                DAC.Parameter("ID", -1)); // OUTPUT
            // On success the key left in _ID by the ref call becomes XXXXID. On failure the entity
            // keeps its old id and receives the message.
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            else
                entity.XXXXID = _ID;
            return result.Success;
        }

        public bool Update(clsXXXXM entity)
        {
            var result = DAC.ExecuteDataTable(Resource1.U_XXXX,
                DAC.Parameter("XXXXID", entity.XXXXID),
                DAC.Parameter("XXXXOmschr", entity.XXXXOmschr),
                DAC.Parameter("XXXXCommentaar", entity.XXXXCommentaar),
                DAC.Parameter("ReturnValue", 0)); // OUTPUT parameter
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            return result.Success;
        }

        public bool Delete(clsXXXXM entity)
        {
            var result = DAC.ExecuteDataTable(Resource1.D_XXXX,
                DAC.Parameter("XXXXID", entity.XXXXID));
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            return result.Success;
        }

        IEnumerable<clsXXXXM> IRepository<clsXXXXM>.GetAll()
        {
            return GetAll();
        }
    }
}
