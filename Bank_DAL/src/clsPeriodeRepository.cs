/*
 * Maps the S_Periode result into clsPeriodeM objects and writes period records through DAC with
 * the command names in Resource1. GetAll reloads MijnCollectie on each call, while GetById reuses
 * whatever list was loaded last and loads only when none exists. Insert and Update send the
 * descriptive fields as named parameters. When DAC reports failure, they copy its message into
 * entity.ErrorMessage.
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
    public class clsPeriodeRepository : IPeriodeRepository
    {

        /// <summary>
        /// Null until the first load; GetAll swaps in a new instance each time.
        /// </summary>
        private ObservableCollection<clsPeriodeM> MijnCollectie;
        private void GenerateCollection()
        {
            // PeriodeOmschr and PeriodeKort are cast to string directly, so a DBNull there throws
            // and stops the load partway, with only the earlier rows kept.
            MijnCollectie = new ObservableCollection<clsPeriodeM>();
            using (var reader = DAC.GetData(Resource1.S_Periode))
            {
                while (reader.Read())
                {
                    clsPeriodeM obj = new clsPeriodeM
                    {
                        PeriodeID = (int)reader["PeriodeID"],
                        PeriodeOmschr = (string)reader["PeriodeOmschr"],
                        PeriodeKort = (string)reader["PeriodeKort"],
                    };
                    MijnCollectie.Add(obj);
                }
            }
        }

        public bool Delete(clsPeriodeM entity)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<clsPeriodeM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }

        public clsPeriodeM GetById(int id)
        {
            // Returns null when no PeriodeID matches. Records inserted after the last load are not
            // found until GetAll runs again.
            if (MijnCollectie == null)
            {
                GenerateCollection();
            }

            var q = from Per in MijnCollectie
                    where Per.PeriodeID == id
                    select Per;

            return q.FirstOrDefault();
        }

        public bool Insert(clsPeriodeM entity)
        {
            // No key is sent or read back, so this method does not set entity.PeriodeID.
            var parameters = new[]
            {
                DAC.Parameter("PeriodeOmschr", entity.PeriodeOmschr),
                DAC.Parameter("PeriodeKort", entity.PeriodeKort),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };
            var result = DAC.ExecuteDataTable(Resource1.I_Periode, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        public bool Update(clsPeriodeM entity)
        {
            // PeriodeID picks the row to change, and the other two fields carry the new values.
            var parameters = new[]
            {
                DAC.Parameter("PeriodeID", entity.PeriodeID),
                DAC.Parameter("PeriodeOmschr", entity.PeriodeOmschr),
                DAC.Parameter("PeriodeKort", entity.PeriodeKort),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.U_Periode, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        /// <summary>
        /// Delegates to the public GetAll, so the interface path reloads too.
        /// </summary>
        IEnumerable<clsPeriodeM> IRepository<clsPeriodeM>.GetAll()
        {
            return GetAll();
        }
    } 
}
