/*
 * Declares four functions of a native library so managed code can call them through platform
 * invoke. No CharSet is given, so strings are marshaled as ANSI by default.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CmfrtLnk
{
    internal static class ClassNativeMethods
    {
        /// <summary>
        /// Each StringBuilder is a writable buffer that the native side can fill, and each is
        /// followed by its int length argument. The ref parameters let the native side write values
        /// back.
        /// </summary>
        [DllImport(@"renvonor.dll")]
        public static extern int GetLLBJob(StringBuilder uriAuth, int uriAuthLen, StringBuilder uriComfLink, int uriComfLinkLen
                                            , StringBuilder softCert, int softCertLen, StringBuilder softCertPwd, int softCertPwdLen
                                            , StringBuilder vertragPwd, int vertragPwdLen
                                            , ref int job, ref Int16 not_fetched, StringBuilder datumAb, int datumAbLen, StringBuilder datumBis, int datumBisLen, StringBuilder fileName, int fileNameLen
                                            , ref int adviseType, StringBuilder modemIniString, int modemIniStringLen
                                            , StringBuilder jobId, int jobIdLen, ref int bcNr
                                            , StringBuilder logPath, int logPathLen);
        
        /// <summary>
        /// All arguments here are passed into the native side only, and its int status is returned
        /// directly.
        /// </summary>
        [DllImport(@"renvonor.dll")]
        public static extern int SaveJobResult(string jobId, int jobRc, string jobStart, string jobEnd, string filenameDtaProtocol, string jobRcText, string transferFilename, string zvdfLog, string fileList, string modul, int bc);

        [DllImport(@"renvonor.dll")]
        public static extern int GetJobNumber();

        [DllImport(@"renvonor.dll")]
        public static extern int GetLLBJobState();
    }
}
