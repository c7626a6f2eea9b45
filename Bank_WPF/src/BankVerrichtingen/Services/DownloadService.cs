/*
 * Downloads an installer from a URL into one fixed file name in the temp folder and returns that
 * path, overwriting any earlier copy. One method holds the whole response in memory; the other
 * streams it to disk in 8 KB chunks and reports whole-number percentages through a callback.
 */
using System.IO;
using System.Net.Http;

namespace BankVerrichtingen.Services
{
    public static class DownloadService
    {
        public static async Task<string> DownloadInstallerAsync(string url)
        {
            string tempFile = Path.Combine(
                Path.GetTempPath(),
                "BankVerrichtingenSetup.exe"
            );

            using HttpClient client = new HttpClient();

            // GetByteArrayAsync throws on a non-success status, so no file is written in that
            // case.
            byte[] installerBytes =
                await client.GetByteArrayAsync(url);

            await File.WriteAllBytesAsync(
                tempFile,
                installerBytes
            );

            return tempFile;
        }

        public static async Task<string> DownloadInstallerWithProgressAsync(
            string url,
            Action<int> reportProgress)
        {
            string tempFile = Path.Combine(
                Path.GetTempPath(),
                "BankVerrichtingenSetup.exe"
            );

            using HttpClient client = new HttpClient();

            using HttpResponseMessage response =
                await client.GetAsync(
                    url,
                    HttpCompletionOption.ResponseHeadersRead
                );

            // Only the headers have been read at this point (ResponseHeadersRead), so the body can
            // be streamed; a failing status throws here, before the temp file is created.
            response.EnsureSuccessStatusCode();

            long totalBytes =
                response.Content.Headers.ContentLength ?? -1;

            // Without a positive Content-Length (a missing header maps to -1), the file is still
            // written but the callback is never called.
            bool canReportProgress = totalBytes > 0;

            using Stream input =
                await response.Content.ReadAsStreamAsync();

            using FileStream output = File.Create(tempFile);

            byte[] buffer = new byte[8192];

            long totalRead = 0;
            int read;

            while ((read = await input.ReadAsync(
                buffer,
                0,
                buffer.Length)) > 0)
            {
                await output.WriteAsync(
                    buffer,
                    0,
                    read
                );

                totalRead += read;

                if (canReportProgress)
                {
                    // The arithmetic is done in long so totalRead * 100 cannot overflow. Example:
                    // 8192 of 32768 bytes gives 819200 / 32768 = 25. A value is sent after every
                    // chunk, so the same percentage can repeat.
                    int progress =
                        (int)((totalRead * 100) / totalBytes);

                    reportProgress(progress);
                }
            }

            // The using declarations close the file stream when the method ends, before the
            // awaiting caller resumes with the path.
            return tempFile;
        }
    }
}
