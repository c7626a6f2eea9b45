/*
 * Handles login checks and login maintenance through DAC. GetCurrentUser and GetAdminUser run a
 * select with the supplied credentials and, when a matching row comes back, set the shared
 * CurrentUser flags; Uitloggen clears them. The remaining methods send login and password values
 * to Resource1 commands or the literal D_LOGINS. Every one of them except GebruikerLocken copies
 * DAC's failure message into entity.ErrorMessage.
 */
using Bank_Common;
using Bank_DAL.Repository;
using Bank_Models;
using Bank_Models.Models;
using System;

namespace Bank_DAL
{
    public class clsSecurityRepository : ISecurityRepository
    {
        public clsSecurityRepository()
        {
        }

        /// <summary>
        /// A user counts as authenticated only when S_Security returns a first row with a non-null
        /// Login. The loop body returns on that row. If that row's Login is DBNull, the loop
        /// condition fails and false comes back without looking at later rows. A false result
        /// leaves CurrentUser.IsAuthenticated unchanged.
        /// </summary>
        public bool GetCurrentUser(clsSecurityM entity)
        {
            using var reader = DAC.GetData("S_Security",
            DAC.Parameter("Login", entity.Login),
            DAC.Parameter("WachtwoordText", entity.Wachtwoord));
            if (reader.HasRows)
            {
                while (reader.Read() && reader["Login"] != DBNull.Value)
                {
                    CurrentUser.IsAuthenticated = true;
                    return true;
                }
                reader.Close();
            }
            return false;
        }

        /// <summary>
        /// Any row from S_AdminSecurity counts as a match and sets both IsAuthenticatedSpec and
        /// IsAuthenticated. An empty result leaves both as they were. Only the password is sent,
        /// with no login name.
        /// </summary>
        public bool GetAdminUser(clsSecurityM entity)
        {
            using var reader = DAC.GetData("S_AdminSecurity",
            DAC.Parameter("WachtwoordText", entity.Wachtwoord));
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    CurrentUser.IsAuthenticatedSpec = true;
                    CurrentUser.IsAuthenticated = true;
                    return true;
                }
                reader.Close();            
            }
            return false;
        }
        
        /// <summary>
        /// Sends only the login. The result's message is not copied to the entity, so a caller gets
        /// just true or false.
        /// </summary>
        public bool GebruikerLocken(clsSecurityM entity)
        {
            var parameters = new[] {
                DAC.Parameter("Login", entity.Login),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.UD_LOGINS, parameters);

            return result.Success;
        }

        /// <summary>
        /// The current password comes from entity.Wachtwoord and the new one from
        /// entity.NieuwWachtwoord2.
        /// </summary>
        public bool Aanpassen(clsSecurityM entity)
        {
            var parameters = new[] {
                DAC.Parameter("Login", entity.Login),
                DAC.Parameter("OudWachtwoord", entity.Wachtwoord),
                DAC.Parameter("NieuwWachtwoord", entity.NieuwWachtwoord2),
                DAC.Parameter("ReturnValue", 0) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.U_SECURITY, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        /// <summary>
        /// Clears IsAuthenticated and IsAuthenticatedSpec.
        /// </summary>
        public bool Uitloggen(clsSecurityM entity)
        {
            CurrentUser.IsAuthenticatedSpec = false;
            CurrentUser.IsAuthenticated = false;
            // Returns true in every case.
            return true;
        }

        /// <summary>
        /// The password comes from the separate argument, not from the entity. ReturnValue starts
        /// at -1 here rather than 0.
        /// </summary>
        public bool CreateLogin(clsSecurityM entity, string password)
        {
            var parameters = new[] {
                DAC.Parameter("Login", entity.Login),
                DAC.Parameter("WachtWoordText", password),
                DAC.Parameter("ReturnValue", -1) // OUTPUT parameter
            };

            var result = DAC.ExecuteDataTable(Resource1.I_LOGINS, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        /// <summary>
        /// Unlike the other writes here, no ReturnValue parameter is sent; success is taken from
        /// DAC's result alone.
        /// </summary>
        public bool UpdateLogin(clsSecurityM entity, string password)
        {
            var parameters = new[] {
                DAC.Parameter("Login", entity.Login),
                DAC.Parameter("WachtWoordText", password)
            };

            var result = DAC.ExecuteDataTable(Resource1.U_LOGINS, parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

        public bool DeleteLogin(clsSecurityM entity)
        {
            var parameters = new[] {
                DAC.Parameter("Login", entity.Login)
            };

            // The command name is given as a literal rather than a Resource1 entry.
            var result = DAC.ExecuteDataTable("D_LOGINS", parameters);

            bool isSuccess = result.Success;
            string returnMessage = result.Message;
            if (!isSuccess)
                entity.ErrorMessage = returnMessage;

            return isSuccess;
        }

    }
}
