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
        /// The account's balance at the moment: its BeginSaldo plus its settled, not cancelled
        /// transactions up to then (a credit adds, a debit subtracts); 0 before its BeginDatum.
        /// </summary>
        decimal SaldoOpDatum(int RekeningID, DateTime Datum);
    }
}
