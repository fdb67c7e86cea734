/*
 * Runs the built executable against the bank.py server to check statement downloads for jobs 200
 * and 201, a date-limited query, a rejected contract password and an unknown job number, and also
 * parses download SOAP replies directly. Each Fact fills a Bank with documents, points a Host at
 * it, runs job lines and reads the split result fields. Field 1 holds the status, "1" on success
 * and "9" on failure, and field 5 holds the message.
 */
using System;
using System.IO;
using Xunit;

namespace CmfrtLnk.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Mt1 and Mt2 are two MT940 statements, each ending with "-". The first download must
        /// write them in that order after a leading CRLF.
        /// </summary>
        private const string Mt1 = ":20:STMT1\r\n:25:8731/123\r\n:60F:C240104CHF1000,00\r\n-", Mt2 = ":20:STMT2\r\n:25:8731/123\r\n-";
        /// <summary>
        /// One ESR record with its CRLF; esr.txt must start with exactly this text.
        /// </summary>
        private const string Esr = "0020000010000000001234567890\r\n";

        /// <summary>
        /// Splitting on part gives one more piece than there are matches. For example, "a-b-c"
        /// split on "-" gives 3 pieces, so the count is 2; text with no match gives 1 piece, so the
        /// count is 0.
        /// </summary>
        private static int Count(string text, string part)
        {
            return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
        }

        /// <summary>
        /// The document names begin with yyyyMMdd dates. Only 20240210 falls in February, which the
        /// range test relies on.
        /// </summary>
        private static Bank BankWithDocuments()
        {
            var bank = new Bank();
            bank.Add("mt940", "20240105.sta", Mt1);
            bank.Add("mt940", "20240210.sta", Mt2);
            bank.Add("esr", "20240106.v11", Esr);
            return bank;
        }

        [Fact]
        public void DownloadsOverOneSessionThenNoData()
        {
            using (var bank = BankWithDocuments())
            using (var host = new Host(bank))
            {
                // Both jobs go into one queue. The log must then show exactly one login and one
                // logout, so the two jobs share one session.
                string[] jobs = { host.Job(200, "mt940.txt"), host.Job(201, "esr.txt") };
                string[][] results = host.Run(jobs);
                Assert.Equal(2, results.Length);
                Assert.All(results, r => Assert.Equal(new[] { "1", "Success" }, new[] { r[1], r[5] }));
                Assert.StartsWith("\r\n" + Mt1 + Mt2, File.ReadAllText(Path.Combine(host.Dir, "mt940.txt")));
                Assert.StartsWith(Esr, File.ReadAllText(Path.Combine(host.Dir, "esr.txt")));
                string log = File.ReadAllText(host.DayLog);
                Assert.Equal(1, Count(log, "Login successful."));
                Assert.Equal(1, Count(log, "Logout done."));

                // Running the same jobs again still gives status 1, now with "No data.", so an
                // empty download counts as success and not as failure.
                results = host.Run(jobs);
                Assert.Equal(2, results.Length);
                Assert.All(results, r => Assert.Equal(new[] { "1", "No data." }, new[] { r[1], r[5] }));
            }
        }

        [Fact]
        public void FetchedQueryGetsOnlyDocumentsInRange()
        {
            using (var bank = BankWithDocuments())
            using (var host = new Host(bank))
            {
                // The first run fetches everything. The second passes notFetched -256 with a
                // February range, and its file must contain STMT2 but not STMT1.
                host.Run(host.Job(200, "all.txt"));
                string[][] results = host.Run(host.Job(200, "february.txt", notFetched: -256, from: "20240201", to: "20240229"));
                Assert.Equal("1", results[0][1]);
                string february = File.ReadAllText(Path.Combine(host.Dir, "february.txt"));
                Assert.StartsWith("\r\n" + Mt2, february);
                Assert.DoesNotContain("STMT1", february);
            }
        }

        [Fact]
        public void WrongContractPasswordFailsLogin()
        {
            // The bank expects a different contract password than Host's default
            // "contract-secret", so login fails with status 9. The message carries the bank's
            // result type.
            using (var bank = new Bank("other-secret"))
            using (var host = new Host(bank))
            {
                string[][] results = host.Run(host.Job(200, "mt940.txt"));
                Assert.Equal("9", results[0][1]);
                Assert.StartsWith("Login not successful.", results[0][5]);
                Assert.Contains("Invalid login: INVALID_CREDENTIALS.", results[0][5]);
            }
        }

        [Fact]
        public void UnknownJobFails()
        {
            // 300 is not a known job number. The host still receives a result line, with status 9
            // and a message that names the number.
            using (var bank = new Bank())
            using (var host = new Host(bank))
            {
                string[][] results = host.Run(host.Job(300, "x.txt"));
                Assert.Equal("9", results[0][1]);
                Assert.StartsWith("Unknown job (300).", results[0][5]);
            }
        }

        /// <summary>
        /// Each body is wrapped in Envelope and Body, with no network involved. A fileData reply
        /// gives SUCCESS with an empty property. With several items, the most severe one sets both
        /// severity and property: INFO a plus WARNING b gives WARNING b. A FATAL item comes back as
        /// ERROR.
        /// </summary>
        [Theory]
        [InlineData("<return><fileData>x</fileData></return>", "SUCCESS", "")]
        [InlineData("<return><items><property>noResults</property><severity>INFO</severity></items></return>", "INFO", "noResults")]
        [InlineData("<return><items><property>a</property><severity>INFO</severity></items><items><property>b</property><severity>WARNING</severity></items></return>", "WARNING", "b")]
        [InlineData("<return><items><property>c</property><severity>FATAL</severity></items></return>", "ERROR", "c")]
        [InlineData("<return><items><property>a</property><severity>INFO</severity></items><items><property>noResults</property><severity>ERROR</severity></items></return>", "ERROR", "noResults")]
        public void SoapDownloadResult(string body, string severity, string property)
        {
            soapDownloadResponse result = new ClassDrateviaSoapResponse("<Envelope><Body>" + body + "</Body></Envelope>").GetSoapDownloadResult();
            Assert.Equal(severity, result.severity.ToString());
            Assert.Equal(property, result.property);
        }
    }
}
