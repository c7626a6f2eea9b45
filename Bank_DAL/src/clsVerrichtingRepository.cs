/*
 * Reads transaction lists by running the S_ procedures named in Resource1 through DAC.GetData and
 * mapping each row to a clsVerrichtingM, and writes through DAC.ExecuteDataTable with the shared
 * field list from Velden. GetAll keeps its result in MijnCollectie, and GetById searches that
 * list; the other list methods leave it alone. When a write fails, the message goes onto the
 * entity's ErrorMessage, and the call returns the Success flag.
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
    /// Repository for transactions. The lists: GetAll holds every transaction that is not
    /// cancelled; GetAllVerrichtingen the ones not settled yet (the main window's "Niet verrekend");
    /// GetAllGeannuleerd only the cancelled ones, which the other lists leave out. The settled ones
    /// are clsVerrekendRepository's list. Settling or cancelling is an Update of Verrekend or
    /// Geannuleerd.
    /// </summary>
    public class clsVerrichtingRepository : IVerrichtingRepository
    {
        /// <summary>
        /// Only GetAll sets this list. The not-settled and cancelled lists come back as separate
        /// collections and are not cached, so GetById finds only rows from the last GetAll.
        /// </summary>
        private ObservableCollection<clsVerrichtingM> MijnCollectie;
        /// <summary>
        /// Insert passes _ID and _NR by reference to ExecuteDataTable, so ID and NR show whatever
        /// values that last Insert left in them.
        /// </summary>
        private int _ID;
        public int ID => _ID;
        private int _NR;
        public int NR => _NR;

        /// <summary>
        /// Reads the transactions one of the S_ procedures returns; NULL texts and dates stay null.
        /// </summary>
        internal static ObservableCollection<clsVerrichtingM> GenerateCollection(string proc)
        {
            // Each call builds a new collection, so a caller's earlier list is never changed by a
            // later load.
            var collectie = new ObservableCollection<clsVerrichtingM>();
            using (var reader = DAC.GetData(proc))
            {
                // The using block closes the reader even when a cast below throws partway through
                // the rows.
                while (reader.Read())
                {
                    // Columns read with a direct cast throw InvalidCastException on NULL. A NULL
                    // BegunstigdeID becomes 0 instead, and Velden turns 0 back into NULL, so an
                    // update writes a missing payee back as missing.
                    clsVerrichtingM obj = new clsVerrichtingM
                    {
                        VerrichtingID = (int)reader["VerrichtingID"],
                        RekeningID = (int)reader["RekeningID"],
                        BegunstigdeID = reader["BegunstigdeID"] as int? ?? 0,
                        VerrichtingTypeID = (int)reader["VerrichtingTypeID"],
                        CatID = (int)reader["CatID"],
                        SubCatID = (int)reader["SubCatID"],
                        Commentaar = reader["Commentaar"] as string,
                        Begunstigde = reader["Begunstigde"] as string,
                        Verrekend = (bool)reader["Verrekend"],
                        Debet = (bool)reader["Debet"],
                        Geannuleerd = (bool)reader["Geannuleerd"],
                        VerrichtingDatum = reader["VerrichtingDatum"] as DateTime?,
                        MemoDatum = reader["MemoDatum"] as DateTime?,
                        VerrichtingBedrag = (decimal)reader["VerrichtingBedrag"],
                        OudSaldo = (decimal)reader["OudSaldo"],
                        NieuwSaldo = (decimal)reader["NieuwSaldo"]
                    };
                    collectie.Add(obj);
                }
            }
            return collectie;
        }

        public ObservableCollection<clsVerrichtingM> GetAll()
        {
            MijnCollectie = GenerateCollection(Resource1.S_Verrichtingen);
            return MijnCollectie;
        }

        public ObservableCollection<clsVerrichtingM> GetAllVerrichtingen()
        {
            return GenerateCollection(Resource1.S_VerrichtingenNietVerrekend);
        }

        public ObservableCollection<clsVerrichtingM> GetAllGeannuleerd()
        {
            return GenerateCollection(Resource1.S_VerrichtingenGeannuleerd);
        }

        public decimal SaldoOpDatum(int RekeningID, DateTime Datum)
        {
            using (var reader = DAC.GetData(Resource1.S_SaldoOpDatum,
                DAC.Parameter("RekeningID", RekeningID), DAC.Parameter("Datum", Datum)))
            {
                // Only the first row is read, and its NieuwSaldo is the result; an empty result
                // gives 0.
                return reader.Read() ? (decimal)reader["NieuwSaldo"] : 0m;
            }
        }

        /// <summary>
        /// Searches the list of the last GetAll, loading it first when nothing is loaded yet.
        /// </summary>
        public clsVerrichtingM GetById(int id)
        {
            // Once a list is loaded it is reused, so transactions inserted since the last GetAll
            // are not found until GetAll runs again.
            if (MijnCollectie == null)
                GetAll();
            return MijnCollectie.FirstOrDefault(v => v.VerrichtingID == id);
        }

        public bool Insert(clsVerrichtingM entity)
        {
            // The parameters are sent in the order Velden's fields, then ReturnValue, then ID.
            var parameters = Velden(entity).Concat(new[]
            {
                DAC.Parameter("ReturnValue", 0), // OUTPUT parameter
                DAC.Parameter("ID", -1) // OUTPUT
            }).ToArray();
            var result = DAC.ExecuteDataTable(Resource1.I_Verrichting, ref _NR, ref _ID, parameters);

            // On success, the new id placed in _ID through the reference argument becomes the
            // entity's VerrichtingID. On failure, VerrichtingID keeps its old value.
            if (!result.Success)
                entity.ErrorMessage = result.Message;
            else
                entity.VerrichtingID = _ID;
            return result.Success;
        }

        public bool Update(clsVerrichtingM entity)
        {
            // VerrichtingID goes first to pick the row, then the same fields as Insert, then
            // ReturnValue. This overload takes no reference arguments, so _ID and _NR are
            // unchanged.
            var parameters = new[] { DAC.Parameter("VerrichtingID", entity.VerrichtingID) }
                .Concat(Velden(entity))
                .Append(DAC.Parameter("ReturnValue", 0)) // OUTPUT parameter
                .ToArray();
            var result = DAC.ExecuteDataTable(Resource1.U_Verrichting, parameters);

            if (!result.Success)
                entity.ErrorMessage = result.Message;
            return result.Success;
        }

        public bool Delete(clsVerrichtingM entity)
        {
            // Only VerrichtingID is sent; the entity's other fields play no part in the delete.
            var result = DAC.ExecuteDataTable(Resource1.D_Verrichting,
                DAC.Parameter("VerrichtingID", entity.VerrichtingID));

            if (!result.Success)
                entity.ErrorMessage = result.Message;
            return result.Success;
        }

        /// <summary>
        /// The fields that I_Verrichting and U_Verrichting both take; an unchosen payee is NULL.
        /// </summary>
        private static IEnumerable<System.Data.SqlClient.SqlParameter> Velden(clsVerrichtingM entity)
        {
            // A BegunstigdeID of 0 is sent as null. For example, an entity with BegunstigdeID 0
            // sends null, while 5 sends 5.
            return new[]
            {
                DAC.Parameter("RekeningID", entity.RekeningID),
                DAC.Parameter("BegunstigdeID", entity.BegunstigdeID == 0 ? null : entity.BegunstigdeID),
                DAC.Parameter("VerrichtingTypeID", entity.VerrichtingTypeID),
                DAC.Parameter("CatID", entity.CatID),
                DAC.Parameter("SubCatID", entity.SubCatID),
                DAC.Parameter("Commentaar", entity.Commentaar),
                DAC.Parameter("Begunstigde", entity.Begunstigde),
                DAC.Parameter("Verrekend", entity.Verrekend),
                DAC.Parameter("Debet", entity.Debet),
                DAC.Parameter("Geannuleerd", entity.Geannuleerd),
                DAC.Parameter("VerrichtingDatum", entity.VerrichtingDatum),
                DAC.Parameter("MemoDatum", entity.MemoDatum),
                DAC.Parameter("VerrichtingBedrag", entity.VerrichtingBedrag),
                DAC.Parameter("OudSaldo", entity.OudSaldo),
                DAC.Parameter("NieuwSaldo", entity.NieuwSaldo)
            };
        }

        /// <summary>
        /// Callers of the generic interface also reload from the database and replace the cached
        /// list that GetById uses.
        /// </summary>
        IEnumerable<clsVerrichtingM> IRepository<clsVerrichtingM>.GetAll()
        {
            return GetAll();
        }
    }
}
