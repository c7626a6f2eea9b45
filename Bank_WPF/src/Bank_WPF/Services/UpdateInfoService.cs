/*
 * Keeps a small text file in the user's roaming application-data folder holding
 * "version|yyyy-MM-dd" for the running assembly. EnsureInstallInfo rewrites it whenever the stored
 * version differs, so the date marks the first start of each new version. GetInstallDate relies on
 * EnsureInstallInfo having run first.
 */
using System;
using System.IO;
using System.Reflection;

namespace Bank_WPF.Services;

public static class UpdateInfoService
{
    private static readonly string AppDataFolder =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "BankVerrichtingen"
            );

    private static readonly string InfoFile =
        Path.Combine(AppDataFolder, "installinfo.txt");

    public static string CurrentVersion =>
        Assembly.GetExecutingAssembly().GetName().Version.ToString();

    /// <summary>
    /// Zorgt dat installinfo altijd geconsistent blijft met de huidige versie.
    /// - Leest de opgeslagen versie uit installinfo.txt
    /// - Vergelijkt met CurrentVersion
    /// - Bij een mismatch wordt InstallDate overschreven
    /// </summary>
    public static void EnsureInstallInfo()
    {
        Directory.CreateDirectory(AppDataFolder);

        // Nog nooit opgestart → eerste run
        if (!File.Exists(InfoFile))
        {
            File.WriteAllText(InfoFile, $"{CurrentVersion}|{DateTime.Now:yyyy-MM-dd}");
            return;
        }

        // Probeer oude versie te lezen
        var content = File.ReadAllText(InfoFile);
        var saved = content.Split('|')[0];

        // Versie is anders → overschrijf
        if (saved != CurrentVersion)
        {
            File.WriteAllText(InfoFile, $"{CurrentVersion}|{DateTime.Now:yyyy-MM-dd}");
        }
    }

    public static DateTime GetInstallDate()
    {
        if (!File.Exists(InfoFile)) return DateTime.Today;

        // The date is the part after the '|'. Without the file, today's date is returned.
        return DateTime.Parse(File.ReadAllText(InfoFile).Split('|')[1]);
    }
}
