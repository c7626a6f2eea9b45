/*
 * Declares security operations that each take a clsSecurityM and report success as a bool;
 * creating and updating a login also take a password string.
 */
using Bank_Models;

namespace Bank_DAL
{
    public interface ISecurityRepository
    {
        bool GetCurrentUser(clsSecurityM entity);
        bool GetAdminUser(clsSecurityM entity);
        bool GebruikerLocken(clsSecurityM entity);
        bool Aanpassen(clsSecurityM entity);
        bool Uitloggen(clsSecurityM entity);
        bool CreateLogin(clsSecurityM entity, string password);
        bool UpdateLogin(clsSecurityM entity, string password);

        bool DeleteLogin(clsSecurityM entity);
    }
}
