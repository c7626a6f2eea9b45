/*
 * Declares two data contracts: one extends the generic data service for clsDomM with one date
 * query, and the other lists bool-returning operations on a clsSecurityM entity.
 */
namespace Bank_WPF;

public interface IDomDataService : Bank_Common.IDataService<Bank_Models.clsDomM>
{
    DateTime GetLaatsteDomStartDatum();
}

public interface ISecurityDataService
{
    bool GetCurrentUser(Bank_Models.clsSecurityM entity);
    bool GetAdminUser(Bank_Models.clsSecurityM entity);

    bool GebruikerLocken(Bank_Models.clsSecurityM entity);

    bool Aanpassen(Bank_Models.clsSecurityM entity);
    bool Uitloggen(Bank_Models.clsSecurityM entity);
    bool DeleteLogin(Bank_Models.clsSecurityM entity);
}
