/*
 * Reads and writes clsDomM records through the DAC helper, using the command names kept in
 * Resource1. GenerateCollection turns every row of the S_Dom result into a clsDomM and holds them
 * in MijnCollectie. GetAll always reloads that list, while GetById and GetBestaandeCombinaties
 * load it only when nothing has been loaded yet and otherwise reuse the last list. Insert and
 * Update send the entity's fields as named parameters and report failure by copying the DAC
 * message into entity.ErrorMessage. Insert also takes the new key from the ID output that DAC
 * leaves in _ID.
 */
using System;
using Bank_Common;
using Bank_Models.Models;
using Bank_DAL.Repository;
using Bank_Models;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace Bank_DAL
{
    public class clsDomRepository : IDomRepository
    {
        /// <summary>
        /// The last loaded list is null until the first load. Each reload replaces it with a new
        /// instance, so lists handed out earlier keep their old contents.
        /// </summary>
        private ObservableCollection<clsDomM> MijnCollectie;
        /// <summary>
        /// _ID and _NR are passed by ref to DAC.ExecuteDataTable in Insert. ID and NR expose
        /// whatever values that call left and keep them until the next Insert.
        /// </summary>
        private int _ID;
        public int ID => _ID;
        private int _NR;
        public int NR => _NR;
        /// <summary>
        /// Rebuilds MijnCollectie from scratch. Every column except DomCommentaar is cast directly,
        /// so a DBNull in any of them makes the cast throw, and MijnCollectie then holds only the
        /// rows read before it.
        /// </summary>
        private void GenerateCollection()
        {
            MijnCollectie = new ObservableCollection<clsDomM>();
            using (var reader = DAC.GetData(Resource1.S_Dom))
            {
                while (reader.Read())
                {
                    clsDomM obj = new clsDomM
                    {
                        DomID = (int)reader["DomID"],
                        DomOmschr = (string)reader["DomOmschr"],
                        DomBedrag = (decimal)reader["DomBedrag"],
                        RekID = (int)reader["RekID"],
                        VerrichtingTypeID = (int)reader["VerrichtingTypeID"],
                        CatID = (int)reader["CatID"],
                        SubCatID = (int)reader["SubCatID"],
                        DomDagVerrichting = (int)reader["DomDagVerrichting"],
                        PeriodeID = (int)reader["PeriodeID"],
                        StartMaand = (string)reader["StartMaand"],
                        Actief = (bool)reader["Actief"],
                        Automatisch = (bool)reader["Automatisch"],
                        Begunstigde = (string)reader["Begunstigde"],
                        WeekendVerwerking = (int)reader["WeekendVerwerking"]
                    };
                    // DomCommentaar is the one column checked for DBNull; a null comment becomes
                    // an empty string, so callers never see null in that property.
                    if (reader["DomCommentaar"] != DBNull.Value)
                    {
                        obj.DomCommentaar = (string)reader["DomCommentaar"];
                    }
                    else
                    {
                        obj.DomCommentaar = string.Empty;
                    }
                    MijnCollectie.Add(obj);
                }
            }
        }

        public bool Delete(clsDomM entity)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<clsDomM> GetAll()
        {
            // Reloads on every call, so the returned list reflects the database at that moment and
            // also becomes the cache that GetById reads.
            GenerateCollection();
            return MijnCollectie;
        }

        public clsDomM GetById(int id)
        {
            // Loads only when no list exists yet. After that, records added or changed since the
            // last GetAll are not seen here. Returns null when no DomID matches.
            if (MijnCollectie == null)
            {
                GenerateCollection();
            }

            var q = from Dom in MijnCollectie
                    where Dom.DomID == id
                    select Dom;

            return q.FirstOrDefault();
        }

        public bool Insert(clsDomM entity)
        {
            // ReturnValue and ID are sent with starting values 0 and -1. ID is the one whose value
            // is read back afterwards through _ID.
            var parameters = new[]
            {
            DAC.Parameter("VerrichtingTypeID", entity.VerrichtingTypeID),
            DAC.Parameter("RekID", entity.RekID),
            DAC.Parameter("CatID", entity.CatID),
            DAC.Parameter("SubCatID", entity.SubCatID),
            DAC.Parameter("PeriodeID", entity.PeriodeID),
            DAC.Parameter("StartMaand", entity.StartMaand),
            DAC.Parameter("DomDagVerrichting", entity.DomDagVerrichting),
            DAC.Parameter("DomCommentaar", entity.DomCommentaar),
            DAC.Parameter("Actief", entity.Actief),
            DAC.Parameter("Automatisch", entity.Automatisch),
            DAC.Parameter("DomOmschr", entity.DomOmschr),
            DAC.Parameter("DomBedrag", entity.DomBedrag),
            DAC.Parameter("Begunstigde", entity.Begunstigde),
            DAC.Parameter("WeekendVerwerking", entity.WeekendVerwerking),
            DAC.Parameter("ReturnValue", 0),
            DAC.Parameter("ID", -1) // OUTPUT
            };

            // This overload takes _NR and _ID by ref, so the new record's number and key can be
            // read after the call.
            var result = DAC.ExecuteDataTable(Resource1.I_Dom, ref _NR, ref _ID, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;

            // On failure the message goes to entity.ErrorMessage. On success the entity gets the
            // key from _ID, so a caller can use DomID straight after Insert returns true.
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;
            else
                entity.DomID = _ID;

            return isSuccess;
        }

        public bool Update(clsDomM entity)
        {
            // Sends the same fields as Insert plus DomID to pick the row. No ID output is used, so
            // _ID and _NR keep their values from the last Insert.
            var parameters = new[]
            {
                DAC.Parameter("DomID", entity.DomID),
                DAC.Parameter("VerrichtingTypeID", entity.VerrichtingTypeID),
                DAC.Parameter("RekID", entity.RekID),
                DAC.Parameter("CatID", entity.CatID),
                DAC.Parameter("SubCatID", entity.SubCatID),
                DAC.Parameter("PeriodeID", entity.PeriodeID),
                DAC.Parameter("StartMaand", entity.StartMaand),
                DAC.Parameter("DomDagVerrichting", entity.DomDagVerrichting),
                DAC.Parameter("DomCommentaar", entity.DomCommentaar),
                DAC.Parameter("DomBedrag", entity.DomBedrag),
                DAC.Parameter("Begunstigde", entity.Begunstigde),
                DAC.Parameter("Actief", entity.Actief),
                DAC.Parameter("Automatisch", entity.Automatisch),
                DAC.Parameter("DomOmschr", entity.DomOmschr),
                DAC.Parameter("WeekendVerwerking", entity.WeekendVerwerking),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.U_Dom, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;

            // Only the failure path writes to the entity; a successful update leaves ErrorMessage
            // as it was.
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        /// <summary>
        /// Returns once each CatID/SubCatID pair used by at least one loaded record. Tuples compare
        /// by value, so rows with pairs (1,2), (1,2) and (3,4) give two entries. It uses the cached
        /// list under the same rule as GetById.
        /// </summary>
        public List<(int CatID, int SubCatID)> GetBestaandeCombinaties()
        {
            if (MijnCollectie == null) 
                GenerateCollection();

            return MijnCollectie
                .Select(d => (d.CatID, d.SubCatID))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Explicit IRepository member that delegates to the public GetAll, so both paths reload.
        /// </summary>
        IEnumerable<clsDomM> IRepository<clsDomM>.GetAll()
        {
            return GetAll();
        }
    } 
}
