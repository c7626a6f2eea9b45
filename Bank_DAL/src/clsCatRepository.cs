/*
 * Categories are read from the database through DAC into a cached collection, and inserts, updates
 * and deletes are run as separate DAC calls. GetById and GetFirst fill the cache only when it is
 * still null, while GetAll reloads it on every call. Insert, Update and Delete do not touch the
 * cache. Each write returns the DAC success flag and copies the DAC error message onto the entity
 * when the call failed.
 */
using Bank_Common;
using Bank_Models;
using System.Data.SqlClient;
using System.Collections.ObjectModel;

namespace Bank_DAL
{
    public class clsCatRepository : ICatRepository
    {
        /// <summary>
        /// Null until the first load, so the null checks below decide when to query.
        /// </summary>
        ObservableCollection<clsCatM> MijnCollectie;
        private void GenerateCollection()
        {
            // A fresh collection on each load keeps rows from an earlier load from being added
            // twice.
            MijnCollectie = [];
            using (var reader = DAC.GetData(Resource1.S_Cat))
            {
                while (reader.Read())
                {
                    var instance = new clsCatM()
                    {
                        CatID = (int)reader["CatID"],
                        CatOmschr = (string)reader["CatOmschr"]
                    };
                    MijnCollectie.Add(instance);
                }
            }
        }


        /// <summary>
        /// Both values are written back by the last Insert through its ref arguments.
        /// </summary>
        public int ID => _ID;
        private int _ID;
        public int NR => _NR;
        private int _NR;


        public bool Delete(clsCatM entity)
        {
            var (dt, success, errorMessage) = DAC.ExecuteDataTable(Resource1.D_Categorie,
                 DAC.Parameter("CatId", entity.CatID));
            // The message is copied to the entity only when the delete failed.
            if (success == false)
            {
                entity.ErrorMessage = errorMessage;
            }
            return success;

        }

        public clsCatM? GetById(int id)
        {
            if (MijnCollectie == null)
            {
                GenerateCollection();
            }
            // Gives null when no cached category has this id.
            return MijnCollectie.Where(Cat => Cat.CatID == id).FirstOrDefault();
        }

        public clsCatM? GetFirst()
        {
            if (MijnCollectie == null)
            {
                GenerateCollection();
            }
            return MijnCollectie.FirstOrDefault();
        }

        public bool Insert(clsCatM entity)
        {
            // _NR and _ID go in by ref so DAC can write them back, and _ID is then read as the new
            // key.
            var (dt, success, errorMessage) = DAC.ExecuteDataTable(Resource1.I_CatNieuw, ref _NR, ref _ID,
            DAC.Parameter("CatOmschr", entity.CatOmschr),
            DAC.Parameter("ReturnValue",0),
            DAC.Parameter("ID", -1));
            if (success == false)
            {
                entity.ErrorMessage = errorMessage;
            }
            else
            {
                entity.NieuwRecordID = _ID;
                // The new key is set on both properties, so the entity can be used right away as
                // an existing category.
                entity.CatID = _ID;
            }
            return success;
        }

        public bool Update(clsCatM entity)
        {
            var (dt, success, errorMessage) = DAC.ExecuteDataTable(Resource1.U_CatAanpassen,
            DAC.Parameter("CatId", entity.CatID),
            DAC.Parameter("CatOmschr", entity.CatOmschr),
            DAC.Parameter("ReturnValue",0));
            if (success == false)
            {
                entity.ErrorMessage = errorMessage;
            }
            return success;
        }

        public IEnumerable<clsCatM> GetAll()
        {
            // Reloads every time, so rows written since the last load appear here.
            GenerateCollection();
            return MijnCollectie;

        }


    }
}
