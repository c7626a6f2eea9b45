/*
 * Extends the generic data-service contract for clsVerrichtingM with queries returning record
 * lists, dates, and a decimal per account and date, plus two bool-returning record operations.
 */
using Bank_Models;

namespace Bank_DAL;

public interface IVerrichtingDataService : Bank_Common.IDataService<clsVerrichtingM>
{
    IEnumerable<clsVerrichtingM> GetAllGeannuleerd();
    DateTime MinDatumBepalen();
    DateTime GetLaatsteEchte();
    public IEnumerable<clsVerrichtingM> GetAllVerrichtingen();
    decimal SaldoOpDatum(int RekeningID, DateTime Datum);
    bool Verrekenen(clsVerrichtingM verrichting);
    bool Annuleren(clsVerrichtingM verrichting);

}
