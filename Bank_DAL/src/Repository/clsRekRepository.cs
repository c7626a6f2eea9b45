/*
 * Reads bank accounts through DAC into an in-memory ObservableCollection and writes new and
 * changed accounts through procedures that DAC runs. GetAll reloads the collection on every call,
 * but GetById reuses it once it is loaded. So GetById does not see accounts inserted or changed
 * afterwards until GetAll runs again. Insert keeps the number and ID it gets back in fields
 * exposed as NR and ID. Deletion is refused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using Bank_Common;
using Bank_Models;

namespace Bank_DAL.Repository
{
    public class clsRekRepository : IRekRepository, IRepository<clsRekM>
    {
        /// <summary>
        /// Cache filled by GenerateCollection; it stays null until the first GetAll or GetById.
        /// </summary>
        private ObservableCollection<clsRekM> MijnCollectie;
        /// <summary>
        /// Passed by ref to DAC.ExecuteDataTable in Insert, which can set it; ID then becomes the
        /// new entity's NieuwRecordID.
        /// </summary>
        private int _ID;
        private int _NR;
        private void GenerateCollection()
        {
            // Van Rekeningen naar mijnCollection
            MijnCollectie = new ObservableCollection<clsRekM>();
            // The using block disposes the reader once every row has been read.
            using (SqlDataReader readerRekeningen = DAC.GetData(Resource1.S_Rekeningen))
            {
                while (readerRekeningen.Read())
                {
                    // All columns except RekeningNR are cast directly, so a NULL in any of them
                    // makes its cast throw.
                    clsRekM MijnRek = new clsRekM
                    {
                        RekeningID = (int)readerRekeningen["RekeningID"],
                        RekeningNR = readerRekeningen["RekeningNR"] as string,
                        BeginSaldo = (decimal)readerRekeningen["BeginSaldo"],
                        BeginDatum = (DateTime)readerRekeningen["BeginDatum"],
                        TypeRekID = (int)readerRekeningen["TypeRekID"],
                        RekeningOmschr = (string)readerRekeningen["RekeningOmschr"],
                        Bank = (string)readerRekeningen["Bank"],
                        RekOmschrKort = (string)readerRekeningen["RekOmschrKort"]
                    };
                    // Replaces the RekeningNR set above, where the as-cast gave null for DBNull,
                    // so a missing number becomes an empty string.
                    if (readerRekeningen["RekeningNR"] != DBNull.Value) {  MijnRek.RekeningNR=(string)readerRekeningen["RekeningNR"]; }  else { MijnRek.RekeningNR = string.Empty; }
                    MijnCollectie.Add(MijnRek);
                }
            }
        }

        public int ID { get => _ID; }
        public int NR { get => _NR; } 
        public bool Insert(clsRekM entity)
        {
            // ReturnValue 0 and ID -1 are placeholder values for the procedure. On success, _ID
            // read back becomes NieuwRecordID. On failure, the message goes onto ErrorMessage.
            var (dt, success, message) = DAC.ExecuteDataTable(
                Resource1.I_RekNieuw, ref _NR, ref _ID,
                DAC.Parameter("RekeningOmschr", entity.RekeningOmschr),
                DAC.Parameter("TypeRekID", entity.TypeRekID),
                DAC.Parameter("RekeningNR", entity.RekeningNR),
                DAC.Parameter("BeginDatum", entity.BeginDatum),
                DAC.Parameter("BeginSaldo", entity.BeginSaldo),
                DAC.Parameter("Bank", entity.Bank),
                DAC.Parameter("RekOmschrKort", entity.RekOmschrKort),
                DAC.Parameter("ReturnValue", 0),
                DAC.Parameter("ID", -1)
                );
            if (!success)
                entity.ErrorMessage = message;
            else
                entity.NieuwRecordID = ID;
            return success;
        }

        /// <summary>
        /// Accounts cannot be deleted through this repository; the call always throws.
        /// </summary>
        public bool Delete(clsRekM entity)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes an account by RekeningID; on failure the procedure's message goes onto the entity.
        /// </summary>
        public bool Update(clsRekM entity)
        {
            var (dt, success, message) = DAC.ExecuteDataTable(
                Resource1.U_RekAanpassen,
                DAC.Parameter("RekeningID", entity.RekeningID),
                DAC.Parameter("RekeningOmschr", entity.RekeningOmschr),
                DAC.Parameter("TypeRekID", entity.TypeRekID),
                DAC.Parameter("RekeningNR", entity.RekeningNR),
                DAC.Parameter("BeginDatum", entity.BeginDatum),
                DAC.Parameter("BeginSaldo", entity.BeginSaldo),
                DAC.Parameter("Bank", entity.Bank),
                DAC.Parameter("RekOmschrKort", entity.RekOmschrKort),
                DAC.Parameter("ReturnValue", 0)
                );
            if (!success)
                entity.ErrorMessage = message;
            return success;
        }

        public ObservableCollection<clsRekM> GetAll()
        {
            // Builds a new collection from the database each time and replaces the cache, so a
            // collection returned earlier is not updated.
            GenerateCollection();
            return MijnCollectie;
        }

        public clsRekM GetById(int id)
        {
            // Loads only when nothing is cached yet; returns null when no account has the given
            // id.
            if (MijnCollectie == null)
                GenerateCollection();
            return MijnCollectie.Where(Rek => Rek.RekeningID == id).FirstOrDefault();
        }

        /// <summary>
        /// Explicit interface member, so IRepository callers also get a freshly loaded collection.
        /// </summary>
        IEnumerable<clsRekM> IRepository<clsRekM>.GetAll()
        {
            return GetAll();
        }
    }
}
