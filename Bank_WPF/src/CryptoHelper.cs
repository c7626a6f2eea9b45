/*
 * Encrypts and decrypts whole files with AES-256, using a key derived from a password by PBKDF2
 * with SHA-256, and also removes leftover backup files. EncryptFile writes a random salt, then the
 * IV, then the ciphertext. DecryptFile reads the two 16-byte headers back in that order to rebuild
 * the key and IV, so both methods must keep the same sizes and layout.
 */
using System.IO;
using System.Security.Cryptography;
using System.Windows;

public static class CryptoHelper
{
    private const int SaltSize = 16;
    private const int KeySize = 32;
    /// <summary>
    /// Both methods must use the same salt size, key size and iteration count, or files written
    /// earlier can no longer be decrypted.
    /// </summary>
    private const int Iterations = 100000;

    public static void EncryptFile(string inputFile, string outputFile, string password)
    {
        // A fresh random salt and IV on each call make the output differ even for the same file
        // and password.
        byte[] salt = new byte[SaltSize];
        using (var rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(salt);
        }

        using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
        {
            byte[] key = deriveBytes.GetBytes(KeySize);

            using (Aes aes = Aes.Create())
            {
                aes.KeySize = 256;
                aes.Key = key;
                aes.GenerateIV();

                using (FileStream outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                {
                    outputStream.Write(salt, 0, salt.Length);
                    outputStream.Write(aes.IV, 0, aes.IV.Length);

                    // The nested usings dispose the CryptoStream before the file stream, which
                    // writes the final padded block into the file before it closes.
                    using (CryptoStream cryptoStream = new CryptoStream(outputStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    using (FileStream inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
                    {
                        inputStream.CopyTo(cryptoStream);
                    }
                }
            }
        }
    }
    public static bool DecryptFile(string inputFile, string outputFile, string password)
    {
        // A missing or unreadable input file throws from here; only failures during the copy below
        // are caught.
        using (FileStream inputStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
        {
            // Lees salt
            byte[] salt = new byte[SaltSize];
            inputStream.Read(salt, 0, salt.Length);

            // Lees IV
            byte[] iv = new byte[16];
            // 16 bytes matches the AES block size of the IV that GenerateIV produced during
            // encryption.
            inputStream.Read(iv, 0, iv.Length);

            // Derive key
            using (Rfc2898DeriveBytes deriveBytes =
                new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
            {
                byte[] key = deriveBytes.GetBytes(KeySize);

                // AES decryptie
                using (Aes aes = Aes.Create())
                {
                    aes.KeySize = 256;
                    aes.Key = key;
                    aes.IV = iv;

                    using (CryptoStream cryptoStream =
                        new CryptoStream(
                            inputStream,
                            aes.CreateDecryptor(),
                            CryptoStreamMode.Read))
                    using (FileStream outputStream =
                        new FileStream(
                            outputFile,
                            FileMode.Create,
                            FileAccess.Write))
                    {
                        try
                        {
                            // A wrong password usually shows up as a padding error when the last
                            // block is decrypted, which lands in this catch; any other read or
                            // write error during the copy shows the same warning. The output file
                            // has already been created by then and may keep partial data.
                            cryptoStream.CopyTo(outputStream);
                            return true;
                        }
                        catch
                        {
                            MessageBox.Show("Opgegeven wachtwoord incorrect", "Wachtwoord NIO!!!", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }


                    }

                }
            }
        }
    }
    /// <summary>
    /// Deletes every .bak file in a fixed backup folder; a missing folder is skipped, and a file
    /// that cannot be deleted stays until a later call.
    /// </summary>
    static public void CleanupTempBackups()
    {
        string folder = @"C:\ProgramData\SqlBackups";

        if (!Directory.Exists(folder))
            return;

        foreach (string file in Directory.GetFiles(folder, "*.bak"))
        {
            try
            {
                FileInfo fi = new FileInfo(file);

                fi.Delete();
            }
            catch
            {
                // Bestand mislukt, opruimen volgende keer misschien wel
            }
        }
    }
}
