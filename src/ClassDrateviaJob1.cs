/*
 * Holds the settings of one job and carries it out. It logs the job's settings, reads language and
 * agent name from the modem settings text and logs in on the first job. It then runs job 200
 * (MT940 download), 201 (ESR download) or 100 (DTA upload). Downloaded text is appended to the
 * job's file, while an upload's SOAP reply is written as an XML file next to it. The result code
 * and text then go to the native side through SaveJobResult, also when the job threw. The public
 * client field carries the session from one job to the next, and the last job logs out and clears
 * it.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace CmfrtLnk
{
    class ClassDrateviaJob1
    {
        private const string DRATEVIA = "Dratevia";
        public ClassDrateviaComfortLink1 drateviaWsClient;
        private string uriAuth, uriComfLink, softCert, softCertPwd, vertragPwd;
        private int job;
        private bool not_fetched;
        private DateTime datumAb, datumBis;
        private string fileName;
        private int adviseType;
        private string modemIniString;
        private string jobId;
        private int bcNr;
        private string filenameDtaProtocol = string.Empty;
        private string logPath;
        /// <summary>
        /// Set when the object is built, so the reported start time is when the job was read, not
        /// when Execute began.
        /// </summary>
        private DateTime jobStart = DateTime.Now;
        /// <summary>
        /// This 9 and "Job not executed." are reported unless Execute sets another result.
        /// </summary>
        private int jobRc = 9;
        private string jobRcText = "Job not executed.";
        /// <summary>
        /// Log file path, built by the first WriteLog call and also passed with the job result.
        /// </summary>
        private string zvdfLog = string.Empty;
        public ClassDrateviaJob1(string uriAuth, string uriComfLink,
            string softCert, string softCertPwd, string vertragPwd,
            int job,
            bool not_fetched, DateTime datumAb, DateTime datumBis,
            string fileName, int adviseType, string modemIniString,
            string jobId, int bcNr, string logPath)
        {
            this.uriAuth = uriAuth;
            this.uriComfLink = uriComfLink;
            this.softCert = softCert;
            this.softCertPwd = softCertPwd;
            this.vertragPwd = vertragPwd;
            this.job = job;
            this.not_fetched = not_fetched;
            this.datumAb = datumAb; this.datumBis = datumBis;
            this.fileName = fileName;
            this.adviseType = adviseType;
            this.modemIniString = modemIniString;
            this.jobId = jobId;
            this.bcNr = bcNr;
            this.logPath = logPath;
        }
        internal void Execute(bool isFirstJob, bool isLastJob, int jobIndex)
        {
            try
            {
                #region init
                if (isFirstJob)
                {
                    string logInitText = "Start CmfrtLnk\r\n==============\r\n" +
                        "Start CmfrtLnk\r\n==============\r\n" +
                        "\t> Job: {0} (Id: {1})\r\n" +
                        "\t> Bank: {2}\r\n" +
                        "\t> Filename: {3}";
                    WriteLog(string.Format(logInitText, job, jobId, bcNr, fileName));
                }
                else
                {
                    WriteLog(string.Format("Execute job {0}.", jobIndex));
                }
                string daten = string.Empty;
                // The date range is logged only for a query of fetched documents, the only kind
                // that sends dates.
                if (!not_fetched)
                {
                    daten = string.Format("\r\n\tFrom: {0}\r\n\tTo: {1}", datumAb, datumBis);
                }
                string logInitJobText = "Job: {0}\r\n\t>Job Id: {1}\r\n\t>Filename: {2}\r\n"
                    + "\t>Cert: {3}\r\n\t>Uri: {4}\r\n\t>Uri: {5}\r\n\t>Not fetched: {6}{7}";
                WriteLog(string.Format(logInitJobText,
                    job, jobId, fileName, softCert, uriAuth, uriComfLink, not_fetched ? "true" : "false", daten));
                #endregion init
                #region ModemIni

                string data = string.Empty;
                string osUser = "VALNEREL";
                ClassDrateviaComfortLink1.UserLanguage userLanguage = ClassDrateviaComfortLink1.UserLanguage.de;
                string[] separator = { "\r\n" };
                // The settings text is split into lines on "\r\n" with empty lines dropped; a
                // later LANGUAGE= or AGENTNAME= line overrides an earlier one.
                string[] prop = modemIniString.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in prop)
                {
                    if (s.IndexOf("LANGUAGE=") == 0)
                    {
                        // Only the first letter after "LANGUAGE=" is checked: anything starting
                        // with 'e' gives English, all else German, an empty value too.
                        if (s.Length > 9 && s[9] == 'e')
                        {
                            userLanguage = ClassDrateviaComfortLink1.UserLanguage.en;
                        }
                        else
                        {
                            userLanguage = ClassDrateviaComfortLink1.UserLanguage.de;
                        }
                    }
                    if (s.IndexOf("AGENTNAME=") == 0)
                    {
                        // 10 is the length of "AGENTNAME=", so "AGENTNAME=Desk1" gives "Desk1";
                        // without such a line the default above stays.
                        osUser = s.Substring(10);
                    }
                }
                #endregion ModemIni
                #region execute
                {
                    ComfortLinkWebReference.adviceOptionType adviceOption = ComfortLinkWebReference.adviceOptionType.NO_ADVICE;//rc100
                    // Later jobs must have drateviaWsClient handed over from the previous job
                    // before Execute; otherwise the calls below throw NullReferenceException.
                    if (isFirstJob)
                    {
                        WriteLog( "Execute Login ..");
                        drateviaWsClient = new ClassDrateviaComfortLink1(bcNr, osUser, userLanguage);
                        // If Login throws, the catch below marks the job as failed and, on the
                        // last job, logs out the client created here.
                        drateviaWsClient.Login(softCert, softCertPwd, vertragPwd, uriAuth, uriComfLink);
                        WriteLog( "Login successful.");
                    }
                    {
                        // Only the upload sets success; the downloads keep true and report
                        // failures by throwing.
                        bool success = true;
                        string errMsg = string.Empty;
                        switch (job)
                        {
                            case 200: // getMT940X
                                WriteLog( "Start download MT940.");
                                data = drateviaWsClient.Download(ClassDrateviaComfortLink1.DownloadDataType.mt940,
                                    (not_fetched ? ClassDrateviaComfortLink1.DocumentQueryType.not_fetched : ClassDrateviaComfortLink1.DocumentQueryType.fetched),
                                    datumAb, datumBis);
                                break;
                            case 201: // getESRX
                                WriteLog( "Start download ESR.");
                                data = drateviaWsClient.Download(ClassDrateviaComfortLink1.DownloadDataType.esr,
                                    (not_fetched ? ClassDrateviaComfortLink1.DocumentQueryType.not_fetched : ClassDrateviaComfortLink1.DocumentQueryType.fetched),
                                    datumAb, datumBis);
                                break;
                            case 100: // uploadDtaFile
                                // Example: 2 gives DETAIL_ADVICE_COLLECTIVE; 0, negatives and any
                                // value above 3 give NO_ADVICE.
                                switch (adviseType)
                                {
                                    case 1:
                                        adviceOption = ComfortLinkWebReference.adviceOptionType.DETAIL_ADVICE_SINGLE;
                                        break;
                                    case 2:
                                        adviceOption = ComfortLinkWebReference.adviceOptionType.DETAIL_ADVICE_COLLECTIVE;
                                        break;
                                    case 3:
                                        adviceOption = ComfortLinkWebReference.adviceOptionType.COLLECTIVE_ADVICE;
                                        break;
                                    case 0:
                                    default:
                                        adviceOption = ComfortLinkWebReference.adviceOptionType.NO_ADVICE;
                                        break;
                                }
                                WriteLog( string.Format("Start upload DTA (advice type: '{0}'.", adviceOption.ToString()));
                                // Returns the SOAP reply even when the upload was refused, so data
                                // is not empty then and is saved as well.
                                data = drateviaWsClient.UploadDtaFile(fileName, adviceOption, out success, out errMsg);
                                break;
                            default:
                                throw new Exception(string.Format("Unknown job ({0}).", job));
                        }
                        WriteLog( (success ? "Job executed successful." : "Job executed NOT successful."));
                        // Logout comes before the data is saved, so on the last job the session is
                        // already closed if saving throws. Setting the client to null keeps the
                        // catch from logging out a second time.
                        if (isLastJob)
                        {
                            WriteLog( "Execute Logout..");
                            drateviaWsClient.Logout();
                            WriteLog( "Logout done.");
                            drateviaWsClient = null;
                        }
                        {
                            // Empty data after a successful call, such as a download with no
                            // results, gives code 1 with "No data.".
                            if (string.IsNullOrEmpty(data))
                            {
                                WriteLog("Got NO data.");
                                if (success)
                                {
                                    jobRc = 1; jobRcText = "No data.";
                                }
                                else
                                {
                                    jobRc = 9; jobRcText = errMsg;
                                }
                            }
                            else
                            {
                                WriteLog( string.Format("Got data: length {0}. ('{1}'..)", data.Length,
                                    (data.Length > 300 ? data.Substring(0, 300) : data)));
                                string filename = SaveData(data);
                                // Only an upload's saved file is kept, and it is reported as the
                                // protocol file name with the job result.
                                if (job == 100)
                                {
                                    filenameDtaProtocol = filename;
                                }
                                if (success)
                                {
                                    jobRc = 1; jobRcText = "Success";
                                }
                                else
                                {
                                    jobRc = 9; jobRcText = errMsg;
                                }
                            }
                        }
                    }
                }
                #endregion execute
            }
            catch (Exception ex)
            {
                // Any exception, from login, transfer or saving, becomes a failed job result; the
                // result is still reported below. The last job still logs out.
                jobRc = 9; jobRcText = ex.Message + "\r\n\r\n" + ex.ToString();
                WriteLog( "Error. Exception: " + jobRcText);
                if (isLastJob && drateviaWsClient != null)
                {
                    drateviaWsClient.Logout();
                    drateviaWsClient = null;
                }
            }
            SaveJobResult();
            WriteLog("End CmfrtLnk: Job result saved.\r\n------------\r\n\r\n");
        }
        // internal methods ........
        private void SaveJobResult()
        {
            // Polls every 100 ms, without a limit, while the native job state is 3. It then hands
            // over start and end time as 14-digit yyyyMMddHHmmss text.
            while (ClassNativeMethods.GetLLBJobState() == 3)
            {
                System.Threading.Thread.Sleep(100);
            }
            ClassNativeMethods.SaveJobResult(jobId, jobRc,
                jobStart.ToString("yyyyMMddHHmmss"), DateTime.Now.ToString("yyyyMMddHHmmss"),
                filenameDtaProtocol, jobRcText, fileName, zvdfLog, string.Empty, DRATEVIA, bcNr);
        }
        private string SaveData(string data)
        {
            string filename = string.Empty;
            // Codes other than 200, 201 and 100 give an empty file name, but Execute throws for
            // those before this point.
            switch (job)
            {
                case 201:// ESRX
                case 200:// MT940X
                    filename = SaveAsciiFile(data);
                    break;
                case 100: // DTA_CAMT.054
                    WriteLog("Protocol:\r\n" + data);
                    filename = SaveXmlFileAsDtaPtk(data);
                    break;
            }
            return filename;
        }
        private string SaveXmlFileAsDtaPtk(string data)
        {
            FileInfo fi = new FileInfo(fileName);
            string dir = fi.DirectoryName;
            // The name is formatted in two steps, and the first step leaves ".{0}.xml" for the
            // number. Example: "pay.dta" gives "ALV.pay.dta.000.xml", then "ALV.pay.dta.001.xml"
            // if that file exists.
            string f = Path.Combine(dir, string.Format("ALV.{0}", fi.Name) + ".{0}.xml");
            int fileNr = 0;
            string filename = string.Empty;
            // Counts up until a free name is found or 999999 numbers were tried; past 999 the
            // number simply gets more digits.
            do
            {
                filename = string.Format(f, fileNr.ToString("000"));
                fileNr++;
            } while (File.Exists(filename) && fileNr < 999999);

            XmlDocument xdData = new XmlDocument();
            // LoadXml throws on text that is not well-formed XML, which makes Execute mark the job
            // as failed.
            xdData.LoadXml(data);
            xdData.Save(filename);
            return filename;
        }
        private string SaveAsciiFile(string data)
        {
            // Opens in append mode with code page 1252, so each download adds to what the file
            // already holds; a missing file is created.
            System.IO.StreamWriter file = new System.IO.StreamWriter(fileName, true, Encoding.GetEncoding(1252));
            try
            {
                file.Write(data);
            }
            finally
            {
                file.Close(); file.Dispose();
            }
            return fileName;
        }
        internal string GetJobLogPath()
        {
            return logPath;
        }
        private void WriteLog(string logLine)
        {
            if (string.IsNullOrEmpty(zvdfLog))
            {
                // The path is fixed on the first call, so a job running past midnight keeps
                // writing to the same file. The name follows the same day-of-month pattern as the
                // application log.
                zvdfLog = Path.Combine(logPath, string.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00")));
            }
            CmfrtLnk.ClassLogger.WriteLog(logLine, zvdfLog);
        }

    }
}
