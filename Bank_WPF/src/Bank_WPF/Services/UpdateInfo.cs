/*
 * Carries the result of an online version check from UpdateService.GetUpdateInfoAsync to its
 * caller.
 */
namespace Bank_WPF.Services;

public class UpdateInfo
{
    public string CurrentVersion { get; set; }
    public string OnlineVersion { get; set; }
    /// <summary>
    /// Set when the online version compares greater than the local assembly version.
    /// </summary>
    public bool IsUpdateAvailable { get; set; }
    /// <summary>
    /// Verplichte update indien waar.
    /// </summary>
    public bool IsRequired { get; set; }
    /// <summary>
    /// Het bericht die uit het versie-bestand kan opgehaald worden.
    /// </summary>
    public string Message { get; set; }
    public string DownloadUrl { get; set; }
}
