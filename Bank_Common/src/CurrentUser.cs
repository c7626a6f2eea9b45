namespace Bank_Common
{
    /// <summary>
    /// De aanmeldtoestand van het programma: gewone gebruiker en administrator.
    /// </summary>
    public static class CurrentUser
    {
        public static bool IsAuthenticated { get; set; }
        public static bool IsAuthenticatedSpec { get; set; }
    }
}
