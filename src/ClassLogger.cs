using System;
using System.IO;

namespace CmfrtLnk
{
    /// <summary>
    /// Appends time-stamped lines to a day log file.
    /// </summary>
    static class ClassLogger
    {
        public static void WriteLog(string logLine, string logFileFullPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(logFileFullPath));
            File.AppendAllText(logFileFullPath, string.Format("{0:dd.MM.yyyy HH:mm:ss} {1}\r\n", DateTime.Now, logLine));
        }
    }
}
