/*
 * Subcategory data access. Rows from S_SubCatAll are read into an ObservableCollection kept in
 * MijnCollectie. GetById and GetFirst load it only when it is still null, while GetAll reloads it
 * on every call. Insert, Update and Delete each call a stored procedure through DAC, copy any
 * failure message to entity.ErrorMessage, and return the success flag.
 */
using System;
using Bank_Models;
using Bank_DAL.Repository;
using System.Collections.ObjectModel;
using System.Linq;

namespace Bank_DAL
{
    /// <summary>
    /// Repository for subcategories, loaded through S_SubCatAll and cached after the first load.
    /// </summary>
    public class clsSubCatRepository : ISubCatRepository
    {
        /// <summary>
        /// Stays null until the first load. Each reload assigns a new collection, so a caller still
        /// holding an earlier GetAll result keeps the old instance and does not see the refresh.
        /// </summary>
        private ObservableCollection<clsSubCatM> MijnCollectie;
        /// <summary>
        /// _ID and _NR are passed by ref to ExecuteDataTable in Insert. ID and NR expose whatever
        /// the most recent Insert left there; both start at 0.
        /// </summary>
        private int _ID;
        public int ID => _ID;
        private int _NR;
        public int NR => _NR;
        private void GenerateCollection()
        {
            MijnCollectie = new ObservableCollection<clsSubCatM>();
            using (var reader = DAC.GetData(Resource1.S_SubCatAll))
            {
                while (reader.Read())
                {
                    // SubCatID, SubCatOmschr and Actief are cast directly, so a NULL in any of
                    // them throws mid-loop. MijnCollectie is then left non-null and holding only
                    // the rows read so far, and GetById will not reload it.
                    clsSubCatM obj = new clsSubCatM
                    {
                        SubCatID = (int)reader["SubCatID"],
                        SubCatOmschr = (string)reader["SubCatOmschr"],
                        Actief = (bool)reader["Actief"],
                    };
                    // A NULL comment becomes an empty string so bound fields never get null.
                    if (reader["SubCatCommentaar"] != DBNull.Value)
                    {
                        obj.SubCatCommentaar = (string)reader["SubCatCommentaar"];
                    }
                    else
                    {
                        obj.SubCatCommentaar = string.Empty;
                    }
                    MijnCollectie.Add(obj);
                }
            }
        }

        /// <summary>
        /// Removes by SubCatID only; the cache keeps the old row until the next GetAll.
        /// </summary>
        public bool Delete(clsSubCatM entity)
        {
            var parameters = new[]
            {
                DAC.Parameter("SubCatID", entity.SubCatID),
            };
            var result = DAC.ExecuteDataTable(Resource1.D_SubCategorie, parameters);
            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        public clsSubCatM Find()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads only when the cache is empty, so newly inserted subcategories are missed until
        /// GetAll runs.
        /// </summary>
        public clsSubCatM GetById(int id)
        {
            // An empty result still counts as loaded, because the collection is empty but not
            // null, so no second query is made.
            if (MijnCollectie == null)
                GenerateCollection();

            var q = from SubCat in MijnCollectie
                    where SubCat.SubCatID == id
                    select SubCat;

            // If two rows share a SubCatID, the first one in load order is returned; if none
            // match, the result is null.
            return q.FirstOrDefault();
        }

        /// <summary>
        /// Returns null when there are no subcategories.
        /// </summary>
        public clsSubCatM GetFirst()
        {
            if (MijnCollectie == null) GenerateCollection();

            return MijnCollectie.FirstOrDefault();
        }

        public bool Insert(clsSubCatM entity)
        {
            // No SubCatID is sent. The 0 and -1 are only the starting values of the two output
            // parameters.
            var parameters = new[]
            {
                DAC.Parameter("SubCatOmschr", entity.SubCatOmschr),
                DAC.Parameter("SubCatCommentaar", entity.SubCatCommentaar),
                DAC.Parameter("Actief", entity.Actief),
                DAC.Parameter("ReturnValue", 0), // OUTPUT parameter
                DAC.Parameter("ID", -1) // OUTPUT
            };
            // The ID output becomes the new SubCatID, which is also copied to NieuwRecordID.
            var result = DAC.ExecuteDataTable(Resource1.I_SubCatNieuw, ref _NR, ref _ID, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;

            // On failure neither SubCatID nor NieuwRecordID is touched, so the entity keeps its
            // earlier key.
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;
            else
            {
                entity.NieuwRecordID = _ID;
                entity.SubCatID = _ID;
            }
            return isSuccess;
        }

        public bool Update(clsSubCatM entity)
        {
            // Every editable field is sent, so the entity must hold current values for all of
            // them, not only the changed ones.
            var parameters = new[]
            {
                DAC.Parameter("SubCatID", entity.SubCatID),
                DAC.Parameter("SubCatOmschr", entity.SubCatOmschr),
                DAC.Parameter("SubCatCommentaar", entity.SubCatCommentaar),
                DAC.Parameter("Actief", entity.Actief),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.U_SubCatAanpassen, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        /// <summary>
        /// Calling this also refreshes what GetById and GetFirst see afterwards.
        /// </summary>
        public ObservableCollection<clsSubCatM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }

        /// <summary>
        /// Calls made through IRepository also reload the cache, since this forwards to the public
        /// GetAll.
        /// </summary>
        System.Collections.Generic.IEnumerable<clsSubCatM> Bank_Common.IRepository<clsSubCatM>.GetAll()
        {
            return GetAll();
        }
    }
}
