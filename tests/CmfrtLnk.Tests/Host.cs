/*
 * Runs the built CmfrtLnk.exe under mono and, through Bank, a bank.py server under python3, each
 * with its own temporary folder that Dispose deletes. A Bank must be created first, because the
 * Host constructor reads its Port to build both service URIs. Job turns test values into one
 * tab-separated queue line. Run writes those lines, passes the queue and result file paths through
 * environment variables, waits for the process to exit, and returns each result line split on
 * tabs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace CmfrtLnk.Tests
{
    /// <summary>
    /// Starts the real CmfrtLnk.exe as the host does: no arguments, the queue in the job file that
    /// RENVONOR_JOBS names; the stand-in library writes each result line to RENVONOR_RESULTS.
    /// </summary>
    sealed class Host : IDisposable
    {
        /// <summary>
        /// The test output folder, where CmfrtLnk.exe, bank.py, client.pfx and pay.dta are
        /// expected.
        /// </summary>
        public static readonly string ExeDir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The GUID in "N" form makes each Host folder unique, so runs never share job, result or
        /// log files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cmfrtlnk-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These fields are used as-is when no Bank is given. Job reads them at call time, so a
        /// test can change Cert before building a line.
        /// </summary>
        public string AuthUri = "http://127.0.0.1:9/auth", ComfortLinkUri = "http://127.0.0.1:9/comfortlink";
        public string Cert = Path.Combine(ExeDir, "client.pfx"), Contract = "contract-secret";

        public Host(Bank bank = null)
        {
            Directory.CreateDirectory(Dir);
            if (bank != null)
            {
                AuthUri = string.Format("http://127.0.0.1:{0}/auth", bank.Port);
                ComfortLinkUri = string.Format("http://127.0.0.1:{0}/comfortlink", bank.Port);
            }
        }

        /// <summary>
        /// This path matches the log folder that Job passes as its last field. The file is named by
        /// day of month with two digits; on the 5th, for example, it is ZVDF_05.Log.Txt.
        /// </summary>
        public string DayLog => Path.Combine(Dir, "log", string.Format("ZVDF_{0:00}.Log.Txt", DateTime.Today.Day));

        /// <summary>
        /// Builds 15 tab-separated fields in a fixed order; the exe depends on that order. Result
        /// field 0 echoes "J" plus the job number, for example J200.
        /// </summary>
        public string Job(int job, string file, int bcNr = 8731, int notFetched = 1, string from = "20240101", string to = "20241231", int advice = 0)
        {
            return string.Join("\t", AuthUri, ComfortLinkUri, Cert, "test", Contract, job, notFetched, from, to,
                Path.Combine(Dir, file), advice, "LANGUAGE=de|AGENTNAME=Tests", "J" + job, bcNr, Path.Combine(Dir, "log"));
        }

        /// <summary>Runs the queue and returns the host's result lines, split into their 11 fields.</summary>
        public string[][] Run(params string[] jobs)
        {
            // The queue file is overwritten on each call. The old results file is deleted so lines
            // from an earlier Run are never returned.
            string jobFile = Path.Combine(Dir, "jobs.txt"), results = Path.Combine(Dir, "results.txt");
            File.WriteAllLines(jobFile, jobs);
            File.Delete(results);
            // UseShellExecute must be false for EnvironmentVariables to reach the child process.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(ExeDir, "CmfrtLnk.exe") + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["RENVONOR_JOBS"] = jobFile;
            start.EnvironmentVariables["RENVONOR_RESULTS"] = results;
            using (Process p = Process.Start(start))
            {
                // The wait has no timeout, so a hung exe blocks the test.
                p.WaitForExit();
            }
            // If there is no results file, an empty array is returned; the empty-queue test relies
            // on this.
            return File.Exists(results) ? File.ReadAllLines(results).Select(l => l.Split('\t')).ToArray() : new string[0][];
        }

        /// <summary>
        /// Deletes recursively, including the log and protocol files written during the runs.
        /// </summary>
        public void Dispose() { Directory.Delete(Dir, true); }
    }

    /// <summary>
    /// The bank stand-in (stubs/bank/bank.py) on a free loopback port, with its own data folder.
    /// </summary>
    sealed class Bank : IDisposable
    {
        /// <summary>
        /// Holds the mt940 and esr subfolders and contract.txt, and is handed to bank.py as --data.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "cmfrtlnk-bank-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        private readonly Process process;

        public Bank(string contract = "contract-secret")
        {
            Directory.CreateDirectory(Path.Combine(Data, "mt940"));
            Directory.CreateDirectory(Path.Combine(Data, "esr"));
            File.WriteAllText(Path.Combine(Data, "contract.txt"), contract);
            // Binding to port 0 lets the system pick a free port. The listener is stopped right
            // away so bank.py can bind that port itself.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            Port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" --port {1} --data \"{2}\"", Path.Combine(Host.ExeDir, "bank.py"), Port, Data)) { UseShellExecute = false });
            // Connects repeatedly until bank.py answers, sleeping 50 ms after each refusal. At i
            // == 100 the filter is false, so after about 5 s the SocketException propagates.
            for (int i = 0; ; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) when (i < 100) { Thread.Sleep(50); }
            }
        }

        /// <summary>
        /// kind must be "mt940" or "esr", the only subfolders the constructor creates. Any other
        /// kind throws DirectoryNotFoundException.
        /// </summary>
        public void Add(string kind, string name, string content)
        {
            File.WriteAllText(Path.Combine(Data, kind, name), content);
        }

        /// <summary>
        /// Waits for the killed process to exit before deleting the data folder it was serving.
        /// </summary>
        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            Directory.Delete(Data, true);
        }
    }
}
