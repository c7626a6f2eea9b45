namespace Bank_Common
{
    /// <summary>
    /// Waarden die de schermen met elkaar delen: de gekozen periode, bedragen en teksten van de
    /// query en de status van database en beveiliging.
    /// </summary>
    public static class Common
    {
        #region Query
        public static DateTime BeginDatum;
        public static DateTime EindDatum;
        public static string strQuery;
        public static string strSP;
        public static string Commentaar = "";
        public static string CatOmschr;
        public static string SubCatOmschr;
        public static decimal MinBedrag;
        public static decimal MaxBedrag;
        public static bool IsLike;
        public static bool blEigenQuery;
        public static int VerrichtingID;
        public static int ChosenIndex;
        #endregion

        #region Status
        public static string InputInputBox;
        public static bool StatusDatabaseGewijzigd;
        public static bool StatusBeveiliging;
        public static bool BoolchkNieuwPaswoord;
        #endregion
    }
}
