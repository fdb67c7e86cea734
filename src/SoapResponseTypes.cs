/*
 * Groups the value types that hold upload and download response fields with the severity enums
 * they carry.
 */
namespace CmfrtLnk
{
    // Die Enums der WebServices werden hier zusammengefasst


    internal struct soapUploadResponse
    {
        public string faultCode;
        public string faultString;
        public int errorCode;
        public string errorMessage;
        public UploadSeverityType severity;
    }

    /// <summary>
    /// Members have explicit numbers, so an int cast maps by value, and an int outside 0 to 5 still
    /// casts but matches no named member.
    /// </summary>
    internal enum UploadSeverityType
    {
        FATAL = 0,
        ERROR = 1,
        SUCCESS = 2,
        SUCCESS_SIGNATURE_MISSING = 3,
        ERROR_FILE = 4,
        ERROR_PAYMENTS = 5
    }

    internal enum DownloadSeverityType
    {
        WARNING = 0,
        ERROR = 1,
        INFO = 2,
        SUCCESS = 3
    }

    internal struct soapDownloadResponse
    {
        public int firstIndex;
        public string key;
        public string property;
        public int secondIndex;
        public DownloadSeverityType severity;
    }

}
