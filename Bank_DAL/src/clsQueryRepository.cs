/*
 * Reads and writes clsQueryM records through DAC. GenerateCollection fills MijnCollectie from
 * S_Query. GetAll reloads it on each call, while GetById and GetFirst load only when no list
 * exists yet and otherwise read the last one. Delete, Insert and Update each send named parameters
 * to a Resource1 command and copy DAC's message into entity.ErrorMessage on failure. Insert uses
 * the ref overload so the new key, left in _ID, can be written back to the entity.
 */
using System;
using Bank_Common;
using Bank_Models.Models;
using Bank_DAL.Repository;
using Bank_Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Bank_DAL
{
    public class clsQueryRepository : IQueryRepository
    {
        private ObservableCollection<clsQueryM> MijnCollectie;

        /// <summary>
        /// Filled by reference during Insert. ID and NR keep the values from the most recent
        /// Insert.
        /// </summary>
        private int _ID;
        public int ID => _ID;
        private int _NR;
        public int NR => _NR;

        /// <summary>
        /// IsParam is not read from the result, so loaded objects get no IsParam value from the
        /// database. A DBNull in any of the four columns read makes its cast throw.
        /// </summary>
        private void GenerateCollection()
        {
            MijnCollectie = new ObservableCollection<clsQueryM>();
            using (var reader = DAC.GetData(Resource1.S_Query))
            {
                while (reader.Read())
                {
                    clsQueryM obj = new clsQueryM
                    {
                        QueryId = (int)reader["QueryId"],
                        Omschrijving = (string)reader["Omschrijving"],
                        Beschrijving = (string)reader["Beschrijving"],
                        Query = (string)reader["Query"],
                    };
                    MijnCollectie.Add(obj);
                }
            }
        }

        public bool Delete(clsQueryM entity)
        {
            // Only QueryId is needed to delete; the entity's other fields are not sent.
            var parameters = new[]
            {
                DAC.Parameter("QueryId", entity.QueryId)
            };
            var result = DAC.ExecuteDataTable(Resource1.D_Query, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        public clsQueryM Find()
        {
            throw new NotImplementedException();
        }

        public clsQueryM GetById(int id)
        {
            if (MijnCollectie == null)
                GenerateCollection();

            var q = from Query in MijnCollectie
                    where Query.QueryId == id
                    select Query;

            return q.FirstOrDefault();
        }

        public clsQueryM GetFirst()
        {
            // Returns the first record in the order the S_Query result delivered them, or null
            // when the list is empty.
            if (MijnCollectie == null)
                GenerateCollection();         

            return MijnCollectie.FirstOrDefault();
        }

        public bool Insert(clsQueryM entity)
        {
            // ID starts at -1 and is the value read back through _ID after the call.
            var parameters = new[]
            {
                DAC.Parameter("Omschrijving", entity.Omschrijving),
                DAC.Parameter("Beschrijving", entity.Beschrijving),
                DAC.Parameter("Query", entity.Query),
                DAC.Parameter("IsParam", entity.IsParam),
                DAC.Parameter("ReturnValue", 0), // OUTPUT parameter
                DAC.Parameter("ID", -1) // OUTPUT
            };
            var result = DAC.ExecuteDataTable(Resource1.I_Query, ref _NR, ref _ID, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            // On success both NieuwRecordID and QueryId receive the new key, so the entity can go
            // to Update or Delete without a reload.
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;
            else
            {
                entity.NieuwRecordID = _ID;
                entity.QueryId = _ID;
            }
            return isSuccess;
        }

        public bool Update(clsQueryM entity)
        {
            // Only QueryId, Omschrijving and Beschrijving are sent; the Query text and IsParam are
            // not among the parameters.
            var parameters = new[]
            {
                DAC.Parameter("QueryId", entity.QueryId),
                DAC.Parameter("Omschrijving", entity.Omschrijving),
                DAC.Parameter("Beschrijving", entity.Beschrijving),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.U_Query, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }
        /// <summary>
        /// Reloads on each call, and the result becomes the cache that GetById and GetFirst use.
        /// </summary>
        public ObservableCollection<clsQueryM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }
        IEnumerable<clsQueryM> IRepository<clsQueryM>.GetAll()
        {
            return GetAll();
        }
    } 
}
