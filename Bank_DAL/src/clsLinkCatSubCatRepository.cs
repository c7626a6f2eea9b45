/*
 * Reads the CatID/SubCatID link rows from S_LinkCatSubCat through DAC into clsLinkCatSubCatM
 * objects and inserts new links. GetAll rebuilds MijnCollectie on each call, and no other method
 * here reads that list. Insert reports a failed DAC call by copying its message into
 * entity.ErrorMessage.
 */
using System;
using Bank_Common;
using Bank_Models.Models;
using Bank_DAL.Repository;
using Bank_Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Bank_DAL
{
    public class clsLinkCatSubCatRepository : ILinkCatSubCatRepository
    {
        /// <summary>
        /// Replaced by a fresh collection on every GetAll, so lists returned before keep their old
        /// rows.
        /// </summary>
        private ObservableCollection<clsLinkCatSubCatM> MijnCollectie;
        private void GenerateCollection()
        {
            // Both columns are cast to int directly. A DBNull in either makes the cast throw,
            // leaving MijnCollectie with only the rows read before it.
            MijnCollectie = new ObservableCollection<clsLinkCatSubCatM>();
            using (var reader = DAC.GetData(Resource1.S_LinkCatSubCat))
            {
                while (reader.Read())
                {
                    clsLinkCatSubCatM obj = new clsLinkCatSubCatM
                    {
                        CatID = (int)reader["CatID"],
                        SubCatID = (int)reader["SubCatID"],
                    };
                    MijnCollectie.Add(obj);
                }
            }
        }

        public bool Delete(clsLinkCatSubCatM entity)
        {
            throw new NotImplementedException();
        }

        public clsLinkCatSubCatM Find()
        {
            throw new NotImplementedException();
        }

        public clsLinkCatSubCatM GetById(int id)
        {
            throw new NotImplementedException();
        }

        public clsLinkCatSubCatM GetFirst()
        {
            throw new NotImplementedException();
        }

        public bool Insert(clsLinkCatSubCatM entity)
        {
            // Only the two keys and a ReturnValue starting at 0 are sent, and no new-record ID is
            // read back.
            var parameters = new[]
            {
                DAC.Parameter("CatID", entity.CatID),
                DAC.Parameter("SubCatID", entity.SubCatID),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };
            var result = DAC.ExecuteDataTable(Resource1.I_LinkCat, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            // On failure the DAC message is copied to the entity; a success leaves the entity
            // untouched.
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        public bool Update(clsLinkCatSubCatM entity)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<clsLinkCatSubCatM> GetAll()
        {
            GenerateCollection();
            return MijnCollectie;
        }

        /// <summary>
        /// Delegates to the public GetAll, so the interface path reloads too.
        /// </summary>
        IEnumerable<clsLinkCatSubCatM> IRepository<clsLinkCatSubCatM>.GetAll()
        {
            return GetAll();
        }
    }
}
