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
    }
}
