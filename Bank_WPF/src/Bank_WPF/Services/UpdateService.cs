/*
 * Compares a remote version text file with the running assembly version, and can download and
 * start the setup program. GetUpdateInfoAsync and GetOnlineVersionAsync both download the text
 * from the VersionUrl setting and pass it through ExtractVersion. IsUpdateAvailableAsync builds on
 * GetOnlineVersionAsync. Network and launch failures are caught and returned as null or false
 * rather than thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace Bank_WPF.Services;

public static class UpdateService
{
    // The addresses are settings (Properties/Settings), so a configuration can point them elsewhere.
    private static string VersionUrl => Properties.Settings.Default.VersionUrl;
    private static string SetupUrl => Properties.Settings.Default.SetupUrl;


    public static string LocalVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

    /// <summary>
    /// Haalt de online informatie over de laatst beschikbare versie van de Bankverrichtingen-software, inclusief downloadlink.
    /// Bronnen: VersionUrl en SetupUrl.
    /// Retouren:
    /// - null indien de server onbereikbaar is of geen geldige versie bevat
    /// - anders een UpdateInfo-object met:
    ///     - CurrentVersion: lokale versie
    ///     - OnlineVersion: versie op server
    ///     - IsUpdateAvailable: bool
    ///     - Message: raw inhoud
    ///     - DownloadUrl: downloadlink
    /// </summary>
    public static async Task<UpdateInfo?> GetUpdateInfoAsync()
    {
        string? raw;

        using (var client = new WebClient())
        {
            try
            {
                // Any failure to download, whatever its cause, ends the method with null.
                raw = await client.DownloadStringTaskAsync(VersionUrl);
            }
            catch { return null; } // geen internet / server offline
        }

        // ExtractVersion returns null when no line holds a version; TryParse then fails and the
        // method also returns null.
        if (!Version.TryParse(ExtractVersion(raw), out var remote))
            return null;

        var localVersion = new Version(LocalVersion);

        // Version compares component by component, so 2.0.10 is greater than 2.0.9, which a string
        // comparison would get wrong.
        bool updateAvailable =
            remote > localVersion;

        // Message carries the whole downloaded text, not only the version line. DownloadUrl is the
        // configured setup address, not a value read from the file.
        return new UpdateInfo
        {
            CurrentVersion = LocalVersion,
            OnlineVersion = remote.ToString(),
            IsUpdateAvailable = updateAvailable,
            Message = raw,
            DownloadUrl = SetupUrl,

        };
    }

    /// <summary>
    /// Direct controle op online version.txt 
    /// achtergrondprocessen bv bij selectie van menuitem, window, ...
    /// </summary>
    public static async Task<bool> IsUpdateAvailableAsync()
    {
        string? raw = await GetOnlineVersionAsync();
        if (raw == null) return false;

        // raw is already the extracted version text here, not the whole file.
        if (!Version.TryParse(raw, out var remote))
            return false;

        var local = new Version(LocalVersion);

        return remote > local;
    }

    /// <summary>
    /// Bron: VersionUrl voor versie inhoud.
    /// </summary>
    public static async Task<string?> GetOnlineVersionAsync()
    {
        using (var wc = new WebClient())
        {
            try
            {
                string raw = await wc.DownloadStringTaskAsync(VersionUrl);
                return ExtractVersion(raw);
            }
            catch
            {
                return null; // server onbeschikbaar
            }
        }
    }

    public static async Task<bool> DownloadAndInstallUpdateAsync()
    {
        // The same path in the temp folder is used for every download.
        string tempFile = Path.Combine(Path.GetTempPath(), "BankVerrichtingenSetup.exe");

        using (var wc = new WebClient())
        {
            try
            {
                await wc.DownloadFileTaskAsync(new Uri(SetupUrl), tempFile);
            }
            catch
            {
                return false; // download fout
            }
        }

        try
        {
            // True only means the installer process was started, not that installation finished.
            System.Diagnostics.Process.Start(tempFile);
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static string? ExtractVersion(string raw)
    {
        // Returns the first line that is either a bare version or has a version after its first
        // colon. For example, "version: 2.0.4" splits into "version" and " 2.0.4", which trims to
        // "2.0.4". Splitting on '\n' and then trimming also handles "\r\n" line ends.
        foreach (var line in raw.Split('\n'))
        {
            var trimmed = line.Trim();

            // lege regels overslaan
            if (string.IsNullOrWhiteSpace(trimmed))
                continue;

            // simpele versie zonder label (bv "2.0.4")
            if (Version.TryParse(trimmed, out _))
                return trimmed;

            // met label: "nieuwste: 2.0.x", "version: 2.0.4", etc
            var parts = trimmed.Split(':');
            // Version.TryParse needs at least two components, so "nieuwste: 2" is skipped. Only
            // the text between the first and second colon is tried.
            if (parts.Length > 1 && Version.TryParse(parts[1].Trim(), out _))
                return parts[1].Trim();
        }

        return null; // kon niets vinden
    }
}
