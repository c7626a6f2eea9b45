using System.Collections.ObjectModel;
using Bank_Common;
using Bank_Models;

namespace Bank_DAL
{
    public interface IVerrichtingRepository : IRepository<clsVerrichtingM>
    {
        /// <summary>
        /// Cancelled transactions are fetched separately from the ones returned by
        /// GetAllVerrichtingen.
        /// </summary>
        ObservableCollection<clsVerrichtingM> GetAllGeannuleerd();
        ObservableCollection<clsVerrichtingM> GetAllVerrichtingen();
        /// <summary>
        /// The account's balance at the moment: its last settled, not cancelled transaction up to
        /// then, else its BeginSaldo; 0 before its BeginDatum.
        /// </summary>
        decimal SaldoOpDatum(int RekeningID, DateTime Datum);
    }
}
