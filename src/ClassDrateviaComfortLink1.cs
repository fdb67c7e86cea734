/*
 * Talks to an authentication service and a file service over HTTPS, using a client certificate
 * loaded from a file. Login loads the certificate, authenticates with the contract password and
 * keeps the session cookies in a container. Each later Download, UploadDtaFile and Logout call
 * hands that container to a new service proxy along with the same certificate. The transfer calls
 * take the service reply from the message of the InvalidOperationException that the proxy call
 * throws, cut it into parts at the uuid boundary, and let ClassDrateviaSoapResponse judge the SOAP
 * part. Login must come first: the transfer calls fail with "Login missing" until myCert is set,
 * and again after Logout clears it.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;

namespace CmfrtLnk
{
    class ClassDrateviaComfortLink1
    {
        public enum DocumentQueryType
        {
            fetched,
            not_fetched
        };
        public enum UserLanguage
        {
            de,
            en
        }
        public enum DownloadDataType
        {
            mt940,
            esr
        };

        private int bc;
        /// <summary>
        /// Created in Login and given to every later proxy, so all calls run in the session that
        /// authentication opened; Logout sets it to null.
        /// </summary>
        private CookieContainer cookieContainer;
        private X509Certificate2 myCert;

        private string certFilename = string.Empty;
        private string certPwd = string.Empty;
        private string agentName = string.Empty;
        private string dtaUploadSoapProtocol = string.Empty;
        /// <summary>
        /// Sent as "de" or "en", the enum name, in Download's user context.
        /// </summary>
        private ClassDrateviaComfortLink1.UserLanguage userLanguage;

        private string comfortLinkWebServiceUri = string.Empty;
        public ClassDrateviaComfortLink1(int bc, string agentName, UserLanguage userLanguage)
        {
            this.bc = bc;
            // Any value other than the single one accepted here throws before agent name and
            // language are stored.
            if (bc != 8731)
            {
                throw new ArgumentException(string.Format("Ungültige BC Nummer (BC: {0}).", bc), "bc");
            }
            this.agentName = agentName;
            this.userLanguage = userLanguage;

        }
        public void Login(string certFilename, string certPwd, string contractPwd, string authenWebServiceUri, string comfortLinkWebServiceUri)
        {
            // Stored before the try, so Download, UploadDtaFile and Logout know the file service
            // address even if authentication then fails.
            this.comfortLinkWebServiceUri = comfortLinkWebServiceUri;
            this.certFilename = certFilename;
            this.certPwd = certPwd;
            try
            {
                myCert = GetCertificateFromFile(certFilename, certPwd);

                AuthWebReference.credentialTO cred = new AuthWebReference.credentialTO();
                cred.password = contractPwd;

                AuthWebReference.AuthenticatorImplService auth = new AuthWebReference.AuthenticatorImplService();
                auth.Url = authenWebServiceUri;
                // The handler is added to the process-wide ServicePointManager, so it judges the
                // server certificate of every HTTPS request in the process, not only this proxy's.
                System.Net.ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
                auth.ClientCertificates.Add(myCert);
                cookieContainer = new CookieContainer();
                auth.CookieContainer = cookieContainer;
                AuthWebReference.authenticationResultTO authResult = auth.authenticate(cred, null, null);
                // A reply without a result type counts as a failure, just like any result other
                // than OK. The catch wraps both into "Login not successful" with the cause inside.
                if (authResult.resultTypeSpecified == false)
                {
                    throw new Exception("Invalid server response: No resultType specified.");
                }
                if (authResult.resultType != AuthWebReference.authenticationResultType.OK)
                {
                    throw new Exception(string.Format("Invalid login: {0}.", authResult.resultType.ToString()));
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Login not successful.", ex);
            }
        }
        public string Download(DownloadDataType downloadType, DocumentQueryType queryType, DateTime fromDate, DateTime ToDate)
        {
            try
            {
                // myCert is set only by Login and cleared by Logout, so it serves as the logged-in
                // check.
                if (myCert == null)
                {
                    throw new Exception("Login missing.");
                }
                ComfortLinkWebReference.ComfortLinkImplService services = new ComfortLinkWebReference.ComfortLinkImplService();
                services.Url = this.comfortLinkWebServiceUri;
                services.ClientCertificates.Add(myCert);
                services.CookieContainer = cookieContainer;

                ComfortLinkWebReference.comfortLinkMt940EsrQueryTO serviceQueryParameters = new ComfortLinkWebReference.comfortLinkMt940EsrQueryTO();
                serviceQueryParameters.accountNumber = null; // Item of getMT940 and getESR
                serviceQueryParameters.documentFetchedQueryTypeSpecified = true; // Item of getMT940 and getESR
                // Only a query for fetched documents sends a date range; for not-fetched documents
                // both dates are marked unspecified and fromDate and ToDate are ignored.
                if (queryType == DocumentQueryType.fetched)
                {
                    serviceQueryParameters.documentFetchedQueryType = ComfortLinkWebReference.documentFetchedQueryType.FETCHED;
                    serviceQueryParameters.fromDateSpecified = true; // Item of getMT940 and getESR
                    serviceQueryParameters.fromDate = fromDate; // Item of getMT940 and getESR
                    serviceQueryParameters.toDateSpecified = true; // Item of getMT940 and getESR
                    serviceQueryParameters.toDate = ToDate;// Item of getMT940 and getESR
                }
                else
                {
                    serviceQueryParameters.documentFetchedQueryType = ComfortLinkWebReference.documentFetchedQueryType.NOT_FETCHED;
                    serviceQueryParameters.fromDateSpecified = false; // Item of getMT940 and getESR
                    serviceQueryParameters.toDateSpecified = false; // Item of getMT940 and getESR
                }
                ComfortLinkWebReference.comfortLinkUserContextTO service_userContext = new ComfortLinkWebReference.comfortLinkUserContextTO();
                service_userContext.clientAgentName = agentName;
                service_userContext.language = userLanguage.ToString();
                // The proxy call's return value is not used; the reply is taken from the message
                // of the InvalidOperationException it throws. Other exception types go to the
                // outer catches.
                InvalidOperationException invOpEx = null;
                try
                {
                    switch (downloadType)
                    {
                        case DownloadDataType.esr:
                            services.getESRFile(service_userContext, serviceQueryParameters);
                            break;
                        case DownloadDataType.mt940:
                            services.getMT940File(service_userContext, serviceQueryParameters);
                            break;
                        default:
                            break;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    invOpEx = ex;
                }
                string[] messageParts;
                // messageParts[0] is the text before the first boundary and [1] the SOAP part. [2]
                // is either the file attachment or, when no attachment came, the closing remainder
                // of the message.
                int messageNr = GetMessageParts(invOpEx, out messageParts);

                string httpResponseSoapString = GetPartAttachment(messageParts[1]);

                ClassDrateviaSoapResponse soapResponse = new ClassDrateviaSoapResponse(httpResponseSoapString);
                soapDownloadResponse soapResult = soapResponse.GetSoapDownloadResult();
                // Data is returned only when the SOAP part parsed as SUCCESS and there are at
                // least four parts. Example: boundary, SOAP part, boundary, file, closing boundary
                // splits into prefix, SOAP, file and a "--" tail, which is 4 parts; without the
                // file it is 3, and part 2 is only the tail.
                if ((soapResult.severity == DownloadSeverityType.SUCCESS)
                    && messageNr > 3)
                {
                    string data;
                    if (downloadType == DownloadDataType.mt940)
                    {
                        // The leading line break makes each MT940 block start on its own line,
                        // since the job appends the text to its existing file.
                        data = "\r\n" + GetPartAttachment(messageParts[2]);
                    }
                    else
                    {
                        data = GetPartAttachment(messageParts[2]);
                    }
                    return data;
                }
                // An INFO reply whose property is "noResults" is an empty result, not an error;
                // the job treats an empty string as no data.
                if ((soapResult.severity == DownloadSeverityType.INFO) &&
                    soapResult.property == "noResults")
                {
                    return string.Empty;
                }
                // Every other outcome, including WARNING and a SUCCESS without a file part,
                // becomes an exception carrying the parsed details.
                string errMsg = string.Format("Request {0}\r\nresult: {1}\r\ndetails: {2}; {3}; {4}; {5}",
                    downloadType.ToString(), soapResult.severity.ToString(), soapResult.firstIndex, soapResult.key,
                    soapResult.property, soapResult.secondIndex);
                throw new Exception(errMsg);
            }
            catch (WebException ex)
            {
                // A WebException and every other exception, including those thrown above, are
                // wrapped so the caller sees which kind failed, with the cause as inner exception.
                throw new Exception("Download not successful (WebException).", ex);
            }
            catch (Exception ex)
            {
                throw new Exception("Download not successful (Exception).", ex);
            }
        }
        public string UploadDtaFile(string dtaFilename, ComfortLinkWebReference.adviceOptionType adviceOption, out bool success, out string errMsg)
        {
            // Set first so the out values are defined, even though any failure leaves this method
            // by exception.
            success = false; errMsg = "Upload not executed.";
            try
            {
                // Cleared first so GetDtaUploadSoapProtocol does not return an earlier upload's
                // reply when this one fails before its reply is read.
                this.dtaUploadSoapProtocol = string.Empty;
                if (myCert == null)
                {
                    throw new Exception("Login missing.");
                }
                ComfortLinkWebReference.ComfortLinkImplService service = new ComfortLinkWebReference.ComfortLinkImplService();
                service.Url = comfortLinkWebServiceUri;
                service.ClientCertificates.Add(myCert);
                service.CookieContainer = cookieContainer;
                ComfortLinkWebReference.comfortLinkUserContextTO service_userContext = new ComfortLinkWebReference.comfortLinkUserContextTO();
                // Here the agent name and the language are fixed and do not use the values given
                // to the constructor.
                service_userContext.clientAgentName = "VALNEREL Testversion";
                service_userContext.language = "de";
                FileInfo fi = new FileInfo(dtaFilename);
                if (fi.Exists == false)
                {
                    throw new Exception(string.Format("Cannot find file '{0}'.", dtaFilename));
                }
                // 5242880 bytes is 5 × 1024 × 1024. The whole file is then read into one byte
                // array that is sent as the upload content.
                if (fi.Length > 5242880)// Datei kleiner als 5 MB
                {
                    throw new Exception(string.Format("File is too large (> 5MB). '{0}'.", dtaFilename));
                }
                ComfortLinkWebReference.dtaUploadInputTO service_dtaData = new ComfortLinkWebReference.dtaUploadInputTO();
                service_dtaData.dtaData = new byte[fi.Length];
                System.IO.FileStream fsSource = fi.OpenRead();
                fsSource.Read(service_dtaData.dtaData, 0, Convert.ToInt32(fi.Length));
                fsSource.Close();
                fsSource.Dispose();
                service_dtaData.fileName = fi.Name;
                service_dtaData.adviceOptionSpecified = true;
                service_dtaData.adviceOption = adviceOption;

                // As in Download, the reply is read from the message of the
                // InvalidOperationException thrown by the proxy call.
                InvalidOperationException invOpEx = null;
                try
                {
                    service.uploadDtaFile(service_userContext, service_dtaData);
                }
                catch (InvalidOperationException ex)
                {
                    invOpEx = ex;
                }
                string[] messageParts;
                int messageNr = GetMessageParts(invOpEx, out messageParts);
                this.dtaUploadSoapProtocol = GetPartAttachment(messageParts[1]);

                ClassDrateviaSoapResponse soapResponse = new ClassDrateviaSoapResponse(dtaUploadSoapProtocol);
                soapUploadResponse soapResult = soapResponse.GetSoapUploadResult();
                // SUCCESS_SIGNATURE_MISSING also counts as success. On any other severity the
                // method still returns the SOAP reply, with success false and the parsed error
                // message.
                if ((soapResult.severity != UploadSeverityType.SUCCESS) &&
                    (soapResult.severity != UploadSeverityType.SUCCESS_SIGNATURE_MISSING))
                {
                    success = false; errMsg = soapResult.errorMessage;
                    return dtaUploadSoapProtocol;
                }
                success = true; errMsg = string.Empty;
                return dtaUploadSoapProtocol;
            }
            catch (Exception ex)
            {
                throw new Exception("DTA Upload not successful.", ex);
            }
        }
        public string GetDtaUploadSoapProtocol()
        {
            return dtaUploadSoapProtocol;
        }
        public void Logout()
        {
            // Without a loaded certificate there is no session to end, so nothing is sent.
            if (myCert == null) { return; }
            ComfortLinkWebReference.ComfortLinkImplService services = new ComfortLinkWebReference.ComfortLinkImplService();
            services.Url = this.comfortLinkWebServiceUri;
            try
            {
                services.ClientCertificates.Add(myCert);
                services.CookieContainer = cookieContainer;

                services.logout();
            }
            catch (Exception)
            { }
            // Errors from the logout call are ignored, and the local state is cleared in either
            // case. Later transfer calls then fail with "Login missing" until Login runs again.
            myCert = null;
            certFilename = string.Empty; certPwd = string.Empty; cookieContainer = null;
        }

        #region private methods
        //--------------------------------------------
        //                private methods
        //--------------------------------------------

        private static X509Certificate2 GetCertificateFromFile(string fileName, string password)
        {
            // Checked first so a missing file gives a message naming the path, rather than an
            // error from the certificate constructor.
            if (File.Exists(fileName) == false)
            {
                throw new Exception(string.Format("Cannot find '{0}'.", fileName));
            }
            try
            {
                // The password opens the file; MachineKeySet keeps the private key in the machine
                // key store rather than in the user's profile.
                return new X509Certificate2(fileName, password, X509KeyStorageFlags.MachineKeySet);
            }
            catch (FileNotFoundException fileNotFoundEx)
            {
                throw new Exception(string.Format("{0} ({1})", fileNotFoundEx.Message, fileNotFoundEx.FileName), fileNotFoundEx);
            }
        }
        /// <summary>
        /// With only a chain error, the one server certificate matching this subject, thumbprint
        /// and serial is accepted; every other certificate needs a clean validation. The CN may
        /// stand anywhere in the subject string, at its start too.
        /// </summary>
        private static bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
        {
            if ((policyErrors == SslPolicyErrors.RemoteCertificateChainErrors) &&
                (certificate.Subject.IndexOf("CN=ebanking3.bank.example") >= 0) &&
                (((X509Certificate2)certificate).Thumbprint == "3C42042686743699C9346DD2E22F11E4037B3391") &&
                (((X509Certificate2)certificate).SerialNumber == "44A70987092DCA0F")
            )
            { return true; }
            return (policyErrors == SslPolicyErrors.None);
        }

        private int GetMessageParts(InvalidOperationException invOpEx, out string[] messageParts)
        {
            // An empty uuid means the message lacks the expected multipart layout; the call then
            // fails with the proxy's exception as inner exception.
            string uuid = GetUuid(invOpEx.Message);
            if (string.IsNullOrEmpty(uuid))
            {
                throw new Exception("Cannot find 'uuid' in InvalidOperationException.Message.", invOpEx);
            }
            string[] uuidSep = { uuid };
            // Splitting on the boundary, including its leading "--", leaves each MIME part as one
            // element. The closing boundary "--uuid:x--" leaves a tail that begins with "--".
            messageParts = invOpEx.Message.Split(uuidSep, StringSplitOptions.RemoveEmptyEntries);
            // Three parts are the fewest that still give a prefix, a SOAP part and a tail, so
            // callers can read messageParts[1]; Download checks for more before it reads part 2 as
            // data.
            if (messageParts.Length < 3)
            {
                throw new Exception(string.Format("Cannot find the expected parts in InvalidOperationException.Message. (# of parts found: {0}; expected: >= 3)", messageParts.Length), invOpEx);
            }
            return messageParts.Length;
        }
        private string GetPartAttachment(string part)
        {
            // A part is header lines, a blank line, then the body, which starts four characters
            // after the first "\r\n\r\n". Example: "\r\nContent-Type: text/xml\r\n\r\n<a/>\r\n"
            // gives "<a/>\r\n", with the trailing line break included.
            int indLf = part.IndexOf("\r\n\r\n");
            if (indLf < 0)
            {
                throw new Exception(string.Format("Cannot find part attachment.\r\n\r\n(Part: '{0}')", part));
            }
            indLf = indLf + 4;
            return part.Substring(indLf);
        }
        /// <summary>
        /// Looks for the first "--uuid:" boundary line after a NewLine + "--" + NewLine marker
        /// (Environment.NewLine, as the runtime writes it into the message) and returns it
        /// without the line break, e.g. "--uuid:abc". An empty string means none was found.
        /// </summary>
        private string GetUuid(string message)
        {
            int indVerZ = message.IndexOf(Environment.NewLine + "--" + Environment.NewLine);
            if (indVerZ < 0)
            {
                return string.Empty;
            }
            // The search starts two characters into the marker, so the marker's own closing line
            // break can serve as the "\r\n" before "--uuid:" when the boundary follows right after
            // it.
            int indBeginUuidCrLf = message.IndexOf("\r\n--uuid:", indVerZ + 2);
            if (indBeginUuidCrLf < 0)
            {
                return string.Empty;
            }
            // Skips the line break, so the result begins with "--uuid:".
            indVerZ = indBeginUuidCrLf + 2;
            int indEndUuidCrLf = message.IndexOf("\r\n", indVerZ + 7); // + Len of '--uuid:'
            if (indEndUuidCrLf < 0)
            {
                return string.Empty;
            }
            return message.Substring(indVerZ, indEndUuidCrLf - indVerZ);
        }
        #endregion private methods
    }
}
