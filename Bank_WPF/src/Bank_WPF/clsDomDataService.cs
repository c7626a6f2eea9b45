using System.Collections.Generic;
using System.Data.SqlClient;
using Bank_Common;
using Bank_DAL;
using Bank_Models;
using Bank_WPF.ViewModels;

namespace Bank_WPF
{

    /// <summary>
    /// Repository-backed service for direct debits. It adds a helper that derives a start date.
    /// </summary>
    public class clsDomDataService : IDomDataService
    {
        #region Global declarations
        private readonly IDomRepository Repo = new clsDomRepository();

        /// <summary>
        /// The names StartMaand holds, as clsDomM and DomCalculatorHelper read them.
        /// </summary>
        public static readonly string[] Maanden =
        {
            "Januari", "Februari", "Maart", "April", "Mei", "Juni",
            "Juli", "Augustus", "September", "Oktober", "November", "December"
        };
        #endregion


        #region IDataService functions
        public bool Delete(clsDomM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsDomM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsDomM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsDomM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsDomM entity)
        {
            return Repo.Update(entity);
        }
        #endregion

        /// <summary>
        /// Retourneert de laatste geldige StartMaand van actieve domiciliëringen als een DateTime (dag=1, jaar=huidig, maand=opgegeven).
        /// Retourneert DateTime.Now als er niets gevonden wordt.
        /// </summary>
        public DateTime GetLaatsteDomStartDatum()
        {
            var alles = GetAll();
            // With no rows at all, the method returns the current date and time instead of a month
            // start.
            if (alles == null || alles.Count() == 0)
                return DateTime.Now;

            int huidigJaar = DateTime.Now.Year;
            DateTime laatste = DateTime.MinValue;

            foreach (var item in alles)
            {
                if (!item.Actief) continue;
                if (string.IsNullOrWhiteSpace(item.StartMaand)) continue;

                // StartMaand verwacht: de naam van de maand, "Januari".."December"; de keuze
                // "Maak keuze" of een andere tekst telt niet mee.
                int maand = Array.IndexOf(Maanden, item.StartMaand) + 1;
                if (maand == 0) continue;

                // The year is always the current one. Example: StartMaand "Maart" in 2025 gives
                // 1 March 2025.
                var kandidaat = new DateTime(huidigJaar, maand, 1);
                if (kandidaat > laatste) laatste = kandidaat;
            }

            // When nothing qualifies, meaning nothing is active with a month name, it falls back
            // to DateTime.Now.
            return laatste == DateTime.MinValue ? DateTime.Now : laatste;
        }

    }
}
