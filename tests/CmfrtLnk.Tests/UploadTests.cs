/*
 * Runs upload job 100 against a Bank and checks three outcomes: accepted files leave numbered XML
 * protocol files, a rejected file leaves a protocol and fails, and a missing file fails. A Theory
 * feeds upload SOAP replies straight to the parser.
 */
using System.IO;
using Xunit;

namespace CmfrtLnk.Tests
{
    public class UploadTests
    {
        [Fact]
        public void AcceptedUploadsLeaveNumberedProtocols()
        {
            using (var bank = new Bank())
            using (var host = new Host(bank))
            {
                // Both jobs upload the same copied file, the first with advice 2.
                File.Copy(Path.Combine(Host.ExeDir, "pay.dta"), Path.Combine(host.Dir, "pay.dta"));
                string[][] results = host.Run(host.Job(100, "pay.dta", advice: 2), host.Job(100, "pay.dta"));
                Assert.Equal(2, results.Length);
                for (int i = 0; i < 2; i++)
                {
                    // Protocols are named "ALV.", then the file name, then a three-digit counter:
                    // the first upload gives .000 and the second .001. Result field 4 returns the
                    // path.
                    string protocol = Path.Combine(host.Dir, string.Format("ALV.pay.dta.{0:000}.xml", i));
                    Assert.Equal(new[] { "1", protocol, "Success" }, new[] { results[i][1], results[i][4], results[i][5] });
                    Assert.Contains("<resultType>SUCCESS</resultType>", File.ReadAllText(protocol));
                }
            }
        }

        [Fact]
        public void RejectedOrMissingFileFails()
        {
            using (var bank = new Bank())
            using (var host = new Host(bank))
            {
                // The bank rejects this content. The job fails with status 9, yet still writes a
                // protocol whose path is in field 4; the missing file fails with "Cannot find
                // file".
                File.WriteAllText(Path.Combine(host.Dir, "broken.dta"), "not a payment file\r\n");
                string[][] results = host.Run(host.Job(100, "broken.dta"), host.Job(100, "missing.dta"));
                Assert.Equal(new[] { "9", "Fehlerhafte Datei. Datei nicht akzeptiert." }, new[] { results[0][1], results[0][5] });
                Assert.True(File.Exists(results[0][4]));
                Assert.Equal("9", results[1][1]);
                Assert.Contains("Cannot find file", results[1][5]);
            }
        }

        /// <summary>
        /// Namespace placed on the response elements in the rows below.
        /// </summary>
        private const string Ns = "http://services.ws.ibanking.server.dratevia.llb.veltatec.ch/";

        /// <summary>
        /// The known result types map to the same severity, and the two error types add German
        /// messages. An unknown type such as PENDING becomes FATAL with a parse message. In a
        /// Fault, ServiceException severity ERROR stays ERROR, while WARNING becomes FATAL; both
        /// keep the exception's message.
        /// </summary>
        [Theory]
        [InlineData("<u:uploadDtaFileResponse xmlns:u='" + Ns + "'><return><resultType>SUCCESS</resultType></return></u:uploadDtaFileResponse>", "SUCCESS", "")]
        [InlineData("<u:uploadDtaFileResponse xmlns:u='" + Ns + "'><return><resultType>SUCCESS_SIGNATURE_MISSING</resultType></return></u:uploadDtaFileResponse>", "SUCCESS_SIGNATURE_MISSING", "")]
        [InlineData("<u:uploadDtaFileResponse xmlns:u='" + Ns + "'><return><resultType>ERROR_FILE</resultType></return></u:uploadDtaFileResponse>", "ERROR_FILE", "Fehlerhafte Datei. Datei nicht akzeptiert.")]
        [InlineData("<u:uploadDtaFileResponse xmlns:u='" + Ns + "'><return><resultType>ERROR_PAYMENTS</resultType></return></u:uploadDtaFileResponse>", "ERROR_PAYMENTS", "Fehlerhafte Zahlungen. Datei nicht akzeptiert.")]
        [InlineData("<u:uploadDtaFileResponse xmlns:u='" + Ns + "'><return><resultType>PENDING</resultType></return></u:uploadDtaFileResponse>", "FATAL", "Cannot parse returned soap string.")]
        [InlineData("<Fault><faultcode>Server</faultcode><detail><u:ServiceException xmlns:u='" + Ns + "'><errCode>401</errCode><message>Not logged in.</message><severity>ERROR</severity></u:ServiceException></detail></Fault>", "ERROR", "Not logged in.")]
        [InlineData("<Fault><faultcode>Server</faultcode><detail><u:ServiceException xmlns:u='" + Ns + "'><errCode>7</errCode><message>Later.</message><severity>WARNING</severity></u:ServiceException></detail></Fault>", "FATAL", "Later.")]
        public void SoapUploadResult(string body, string severity, string errorMessage)
        {
            // The parser is built from the wrapped string alone, with no bank involved.
            soapUploadResponse result = new ClassDrateviaSoapResponse("<Envelope><Body>" + body + "</Body></Envelope>").GetSoapUploadResult();
            Assert.Equal(severity, result.severity.ToString());
            Assert.Equal(errorMessage, result.errorMessage);
        }
    }
}
