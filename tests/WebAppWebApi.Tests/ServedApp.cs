/*
 * Starts the app for the test run by running start.sh under bash, waits until api/v1/my answers,
 * and shares one HttpClient with the tests; Dispose stops the script.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace WebAppWebApi.Tests
{
    /// <summary>
    /// Serves the app with the README's start command (start.sh) while the tests run, and stops it at the end.
    /// </summary>
    public class ServedApp : IDisposable
    {
        public HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/api/v1/") };
        private Process _start;

        public ServedApp()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                // BaseDirectory ends in a slash, and without the trim GetDirectoryName would
                // return the same directory and never climb.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            _start = Process.Start(new ProcessStartInfo("bash", Path.Combine(root, "start.sh")) { UseShellExecute = false });

            // Up to 300 polls about a second apart; a refused connection surfaces from Result as
            // an AggregateException.
            for (int second = 0; second < 300; second++)
            {
                try
                {
                    if (Client.GetAsync("my").Result.IsSuccessStatusCode)
                    {
                        return;
                    }
                }
                catch (AggregateException)
                {
                    // Not listening yet.
                }
                Thread.Sleep(1000);
            }
            // Stops the started script before the timeout is reported.
            Dispose();
            throw new TimeoutException("start.sh did not serve api/v1/my within 300 s");
        }

        public void Dispose()
        {
            // Sends SIGTERM to the bash process, then waits for it to end.
            Process.Start("kill", "-TERM " + _start.Id).WaitForExit();
            _start.WaitForExit();
        }
    }
}
