/*
 * Collects the stored-procedure names as constants, each equal to its identifier, so the
 * repositories pass Resource1 members to DAC instead of string literals. In the shown repositories
 * the S_ names go to DAC.GetData for reading. The I_, U_ and D_ names go to DAC.ExecuteDataTable
 * for inserts, updates and deletes. Because the class is internal, the names are visible only
 * inside this assembly.
 */
namespace Bank_DAL
{
    /// <summary>
    /// The names of the stored procedures the repositories call.
    /// </summary>
    internal static class Resource1
    {
        /// <summary>
        /// Each value must match the procedure name in the database exactly. As const fields they
        /// are compiled into the calling code, so a renamed procedure needs only the string here
        /// changed and the assembly rebuilt.
        /// </summary>
        internal const string S_Cat = "S_Cat";
        internal const string I_CatNieuw = "I_CatNieuw";
        internal const string U_CatAanpassen = "U_CatAanpassen";
        internal const string D_Categorie = "D_Categorie";
        internal const string S_SubCatAll = "S_SubCatAll";
        internal const string I_SubCatNieuw = "I_SubCatNieuw";
        internal const string U_SubCatAanpassen = "U_SubCatAanpassen";
        internal const string D_SubCategorie = "D_SubCategorie";
        internal const string S_LinkCatSubCat = "S_LinkCatSubCat";
        internal const string I_LinkCat = "I_LinkCat";
        internal const string S_TypeRekeningen = "S_TypeRekeningen";
        internal const string I_TypeRek = "I_TypeRek";
        internal const string U_TypeRekAanpassen = "U_TypeRekAanpassen";
        internal const string S_Periode = "S_Periode";
        internal const string I_Periode = "I_Periode";
        internal const string U_Periode = "U_Periode";
        internal const string S_Query = "S_Query";
        internal const string I_Query = "I_Query";
        internal const string U_Query = "U_Query";
        internal const string D_Query = "D_Query";
        internal const string S_Rekeningen = "S_Rekeningen";
        internal const string I_RekNieuw = "I_RekNieuw";
        internal const string U_RekAanpassen = "U_RekAanpassen";
        internal const string S_Dom = "S_Dom";
        internal const string I_Dom = "I_Dom";
        internal const string U_Dom = "U_Dom";
        internal const string I_LOGINS = "I_LOGINS";
        internal const string U_LOGINS = "U_LOGINS";
        internal const string UD_LOGINS = "UD_LOGINS";
        internal const string U_SECURITY = "U_SECURITY";
        internal const string S_Verrichtingen = "S_Verrichtingen";
        internal const string S_VerrichtingenNietVerrekend = "S_VerrichtingenNietVerrekend";
        internal const string S_VerrichtingenGeannuleerd = "S_VerrichtingenGeannuleerd";
        internal const string S_Verrekend = "S_Verrekend";
        internal const string I_Verrichting = "I_Verrichting";
        internal const string U_Verrichting = "U_Verrichting";
        internal const string D_Verrichting = "D_Verrichting";
        internal const string S_SaldoOpDatum = "S_SaldoOpDatum";
        internal const string S_VerrichtingType = "S_VerrichtingType";
        internal const string I_VerrichtingType = "I_VerrichtingType";
        internal const string U_VerrichtingType = "U_VerrichtingType";
        internal const string D_VerrichtingType = "D_VerrichtingType";
        /// <summary>
        /// The XXXX group backs clsXXXXRepository, the template the other repositories follow, and
        /// needs a matching set of procedures in the database.
        /// </summary>
        internal const string S_XXXX = "S_XXXX";
        internal const string I_XXXX = "I_XXXX";
        internal const string U_XXXX = "U_XXXX";
        internal const string D_XXXX = "D_XXXX";
    }
}
