/*
 * Holds a main-window repository created with each service instance and kept in a readonly field.
 */
using System.Data.SqlClient;
using Bank_Common;
using Bank_Models;
using Bank_DAL;
using Microsoft.Win32;

namespace Bank_WPF
{
    public class clsMainWindowDataService
    {
        #region Global declarations
        private readonly clsMainWindowRepository Repo = new clsMainWindowRepository();
        #endregion

    }
}
