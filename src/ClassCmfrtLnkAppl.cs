/*
 * Reads a number of jobs from the native interface, builds one job object for each, then runs them
 * in order so that they share one web service session. Logging goes first to a file in a "log"
 * folder below the program's start directory. Once all jobs are read, it goes to the log path of
 * the first job. The first job logs in and the last logs out, while run hands the client from each
 * job to the next. Any exception stops the whole run and is written to the current log file.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;


namespace CmfrtLnk
{
    class ClassCmfrtLnkAppl
    {
        // member variables
        private string logFileFullPath = string.Empty;
        // functions

        #region constructors
        public ClassCmfrtLnkAppl()
        {
        }
        #endregion //constructors
        internal void run()
        {
            try
            {
                logFileFullPath = Path.Combine(Application.StartupPath, "log");
                logFileFullPath = Path.Combine(logFileFullPath, GetLogFilenameOnly());
                int count = ClassNativeMethods.GetJobNumber();
                // With zero or fewer jobs this exception lands in the catch below and is logged
                // under the start directory's log folder, since no job log path is known yet.
                if (count < 1) { throw new Exception("No jobs found."); }
                ClassDrateviaJob1[] aAlvJob = new ClassDrateviaJob1[count];
                for (int i = 0; i < count; i++)
                {
                    // Jobs are read one after another; each ReadJob call waits for the native side
                    // before it fetches that job's fields.
                    aAlvJob[i] = ReadJob();
                }
                // From here on a failure of run goes to the first job's log path, where the jobs
                // write their own log under the same day-based file name.
                logFileFullPath = Path.Combine(aAlvJob[0].GetJobLogPath(), GetLogFilenameOnly());
                for (int i = 0; i < count; i++)
                {
                    bool isFirstJob = i == 0;
                    bool isLastJob = i + 1 == count;
                    if (isFirstJob == false)
                    {
                        // Only the first job creates and logs in a client; each later job takes
                        // over the one from the job before it, so the login session is reused.
                        aAlvJob[i].drateviaWsClient = aAlvJob[i - 1].drateviaWsClient;
                    }
                    aAlvJob[i].Execute(isFirstJob, isLastJob, i);
                }
            }
            catch (Exception ex)
            {
                ClassLogger.WriteLog("Cannot 'run()' CmfrtLnkAppl. Exception: " + ex.ToString(), logFileFullPath);
            }
        }
        #region private methods
        // internal methods ............
        private string GetLogFilenameOnly()
        {
            // The name holds only the day of the month as two digits: on the 7th it is
            // "ZVDF_07.Log.Txt", so the same name comes back every month.
            return string.Format("ZVDF_{0}.Log.Txt", DateTime.Today.Day.ToString("00"));
        }
        private ClassDrateviaJob1 ReadJob()
        {
            // Each buffer below is created with the capacity named here, and that same number is
            // passed next to it to the native call as its size.
            const int LINE_LENGTH = 512;
            const int PATH_LENGTH = 512;
            const int PASSWORD_LENGTH = 32;
            const int DATE_LENGTH = 9;
            const int MODEM_INI_LENGTH = 4096;
            const int JOB_ID_LENGTH = 32;
            StringBuilder sbUriAuth = new StringBuilder(LINE_LENGTH);
            StringBuilder sbUriComLink = new StringBuilder(LINE_LENGTH);
            StringBuilder sbSoftCert = new StringBuilder(PATH_LENGTH);
            StringBuilder sbSoftCertPwd = new StringBuilder(PASSWORD_LENGTH);
            StringBuilder sbVertragPwd = new StringBuilder(PASSWORD_LENGTH);
            int job = -1;
            Int16 not_fetched = -1;
            StringBuilder datumAb = new StringBuilder(DATE_LENGTH);
            StringBuilder datumBis = new StringBuilder(DATE_LENGTH);
            StringBuilder fileName = new StringBuilder(LINE_LENGTH);
            int adviceType = -1;
            StringBuilder modemIni = new StringBuilder(MODEM_INI_LENGTH);
            StringBuilder jobId = new StringBuilder(JOB_ID_LENGTH);
            int bankId = 0;
            StringBuilder logPath = new StringBuilder(LINE_LENGTH);

            // wait to create the arrays
            while (ClassNativeMethods.GetLLBJobState() != 1)
            {
                // Polls every 100 ms, without a limit, until the native job state is 1.
                System.Threading.Thread.Sleep(100);
            }

            ClassNativeMethods.GetLLBJob(sbUriAuth, LINE_LENGTH, sbUriComLink, LINE_LENGTH,
                sbSoftCert, PATH_LENGTH,
                sbSoftCertPwd, PASSWORD_LENGTH, sbVertragPwd, PASSWORD_LENGTH,
                ref job, ref not_fetched, datumAb, DATE_LENGTH, datumBis, DATE_LENGTH,
                fileName, PATH_LENGTH, ref adviceType, modemIni, MODEM_INI_LENGTH,
                jobId, JOB_ID_LENGTH,
                ref bankId, logPath, LINE_LENGTH);

            // The not_fetched flag starts at -1; only the native value -256 turns it into false,
            // which makes the job query fetched documents with a date range.
            return new ClassDrateviaJob1(sbUriAuth.ToString(), sbUriComLink.ToString(),
                sbSoftCert.ToString(), sbSoftCertPwd.ToString(), sbVertragPwd.ToString(),
                job, not_fetched != -256, GetDateFromValnerelDateString(datumAb.ToString()), GetDateFromValnerelDateString(datumBis.ToString()),
                fileName.ToString(), adviceType, modemIni.ToString(),
                jobId.ToString(), bankId, logPath.ToString());
        }
        private DateTime GetDateFromValnerelDateString(string datum)
        {
            // Expects at least eight digits: year in the first four, month in the next two, day in
            // the next two. Shorter text throws ArgumentOutOfRangeException and non-digits throw
            // FormatException, both ending the whole run in run's catch.
            return new DateTime(Convert.ToInt32(datum.Substring(0, 4)), Convert.ToInt32(datum.Substring(4, 2)),
                Convert.ToInt32(datum.Substring(6, 2)));
        }
        #endregion private methods

    }

}
