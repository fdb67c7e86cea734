/*
 * Runs the executable through Host without a Bank. It checks an empty queue, a missing certificate
 * file and an unsupported bank number. Each case that has a job still returns exactly one result
 * line, with status 9 and a readable message.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CmfrtLnk.Tests
{
    public class QueueTests
    {
        [Fact]
        public void EmptyQueueLogsNoJobsFoundInExeFolder()
        {
            using (var host = new Host())
            {
                // With no job there is no log path, so the exe writes to its own log folder. The
                // file is deleted first so the check only sees this run.
                string log = Path.Combine(Host.ExeDir, "log", string.Format("ZVDF_{0:00}.Log.Txt", DateTime.Today.Day));
                File.Delete(log);
                Assert.Empty(host.Run());
                Assert.Contains("No jobs found.", File.ReadAllText(log));
            }
        }

        [Fact]
        public void MissingCertificateFailsLoginAndReachesHost()
        {
            using (var host = new Host())
            {
                // Cert is changed before Job, so the queue line carries the missing path.
                host.Cert = Path.Combine(host.Dir, "missing.pfx");
                string[][] results = host.Run(host.Job(200, "mt940.txt"));
                Assert.Single(results);
                Assert.Equal(new[] { "J200", "9" }, new[] { results[0][0], results[0][1] });
                Assert.StartsWith("Login not successful.", results[0][5]);
                // Fields 9 and 10 hold "Dratevia" and the job's bank number.
                Assert.Equal(new[] { "Dratevia", "8731" }, new[] { results[0][9], results[0][10] });
                string log = File.ReadAllText(host.DayLog);
                Assert.Contains("Execute Login ..", log);
                Assert.Contains("Cannot find '" + host.Cert + "'.", log);
                Assert.Contains("End CmfrtLnk: Job result saved.", log);
            }
        }

        [Fact]
        public void OtherBankNumberFailsJob()
        {
            using (var host = new Host())
            {
                // 1234 replaces the default 8731 and is refused with status 9 and a German message
                // that names the number.
                string[][] results = host.Run(host.Job(200, "mt940.txt", bcNr: 1234));
                Assert.Single(results);
                Assert.Equal("9", results[0][1]);
                Assert.StartsWith("Ungültige BC Nummer (BC: 1234).", results[0][5]);
            }
        }
    }
}
