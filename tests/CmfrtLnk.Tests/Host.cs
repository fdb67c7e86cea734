using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CmfrtLnk.Tests
{
    /// <summary>
    /// Starts the real CmfrtLnk.exe as the host does: no arguments, the queue in the job file that
    /// RENVONOR_JOBS names; the stand-in library writes each result line to RENVONOR_RESULTS.
    /// </summary>
    sealed class Host : IDisposable
    {
        public static readonly string ExeDir = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cmfrtlnk-" + Guid.NewGuid().ToString("N"));
        public string AuthUri = "http://127.0.0.1:9/auth", ComfortLinkUri = "http://127.0.0.1:9/comfortlink";
        public string Cert = Path.Combine(ExeDir, "client.pfx"), Contract = "contract-secret";

        public Host() { Directory.CreateDirectory(Dir); }

        public string DayLog => Path.Combine(Dir, "log", string.Format("ZVDF_{0:00}.Log.Txt", DateTime.Today.Day));

        public string Job(int job, string file, int bcNr = 8731, int notFetched = 1, string from = "20240101", string to = "20241231", int advice = 0)
        {
            return string.Join("\t", AuthUri, ComfortLinkUri, Cert, "test", Contract, job, notFetched, from, to,
                Path.Combine(Dir, file), advice, "LANGUAGE=de|AGENTNAME=Tests", "J" + job, bcNr, Path.Combine(Dir, "log"));
        }

        /// <summary>Runs the queue and returns the host's result lines, split into their 11 fields.</summary>
        public string[][] Run(params string[] jobs)
        {
            string jobFile = Path.Combine(Dir, "jobs.txt"), results = Path.Combine(Dir, "results.txt");
            File.WriteAllLines(jobFile, jobs);
            File.Delete(results);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(ExeDir, "CmfrtLnk.exe") + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["RENVONOR_JOBS"] = jobFile;
            start.EnvironmentVariables["RENVONOR_RESULTS"] = results;
            using (Process p = Process.Start(start))
            {
                p.WaitForExit();
            }
            return File.Exists(results) ? File.ReadAllLines(results).Select(l => l.Split('\t')).ToArray() : new string[0][];
        }

        public void Dispose() { Directory.Delete(Dir, true); }
    }
}
