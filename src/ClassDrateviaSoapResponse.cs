/*
 * Turns the SOAP reply text of a download or an upload into a result value. Each result starts
 * from a failure default and is overwritten only by what the XML shows. A well-formed reply
 * lacking the expected elements therefore comes back as ERROR or FATAL. Text that is not
 * well-formed XML throws from LoadXml, and the callers wrap that into their own exception.
 */
using System;
using System.Xml;

namespace CmfrtLnk
{
    class ClassDrateviaSoapResponse
    {
        #region SOAP specific website functions
        private string soapXml;
        public ClassDrateviaSoapResponse(string soapXml)
        {
            this.soapXml = soapXml;
        }
        public soapDownloadResponse GetSoapDownloadResult()
        {
            // Defaults are ERROR with key "soap response invalid" and both indexes -1. They are
            // kept if no recognised element is found.
            soapDownloadResponse res = new soapDownloadResponse();
            res.firstIndex = -1;
            res.key = "soap response invalid";
            res.property = string.Empty;
            res.secondIndex = -1;
            res.severity = DownloadSeverityType.ERROR;
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(soapXml);

            // GetElementsByTagName matches the name as written in the XML, prefix included, and
            // searches the whole document.
            XmlNodeList listItemsNodes = doc.GetElementsByTagName("items");
            // Without items, exactly one fileData element means success, and none or several leave
            // the ERROR default. This is the only path to SUCCESS: a reply with items yields at
            // best INFO or WARNING, which Download never treats as data.
            if (listItemsNodes.Count == 0)
            {
                listItemsNodes = doc.GetElementsByTagName("fileData");
                if (listItemsNodes.Count == 1)
                {
                    res.firstIndex = -1;
                    res.key = string.Empty;
                    res.property = string.Empty;
                    res.secondIndex = -1;
                    res.severity = DownloadSeverityType.SUCCESS;
                }
                return res;
            }
            // With several items elements every field is overwritten by the later one, so the last
            // item's values win.
            foreach (XmlNode listItemNode in listItemsNodes)
            {
                if (listItemNode.NodeType == XmlNodeType.Element)
                {
                    XmlElement listItemElement = (XmlElement)listItemNode;
                    for (XmlNode listItemMemberNode = listItemElement.FirstChild; listItemMemberNode != null;
                        listItemMemberNode = listItemMemberNode.NextSibling)
                    {
                        switch (listItemMemberNode.Name)
                        {
                            case "firstListIndex":
                                // Convert.ToInt32 throws FormatException on text that is not a
                                // whole number, which ends this method by exception.
                                res.firstIndex = Convert.ToInt32(listItemMemberNode.InnerText);
                                break;
                            case "key":
                                res.key = listItemMemberNode.InnerText;
                                break;
                            case "property":
                                res.property = listItemMemberNode.InnerText;
                                break;
                            case "secondListIndex":
                                res.secondIndex = Convert.ToInt32(listItemMemberNode.InnerText);
                                break;
                            case "severity":
                                // An empty severity leaves the previous value, either the ERROR
                                // default or what an earlier item set.
                                if (listItemMemberNode.InnerText.Length > 0)
                                {
                                    // Only INFO and WARNING are recognised by their first letter;
                                    // any other severity is an ERROR, also after an earlier item.
                                    switch (listItemMemberNode.InnerText[0])
                                    {
                                        case 'I':
                                            res.severity = DownloadSeverityType.INFO;
                                            break;
                                        case 'W':
                                            res.severity = DownloadSeverityType.WARNING;
                                            break;
                                        default:
                                            res.severity = DownloadSeverityType.ERROR;
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return res;
        }
        public soapUploadResponse GetSoapUploadResult()
        {
            soapUploadResponse res = new soapUploadResponse();
            // Defaults are FATAL with error code 9999. They are kept when neither a known result
            // type nor a fault is found.
            res.faultCode = "invalid soap string";
            res.faultString = "invalid soap string";
            res.errorCode = 9999;
            res.errorMessage = "Cannot parse returned soap string.";

            res.severity = UploadSeverityType.FATAL;
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(soapXml);

            XmlNodeList nodeListFaultCode = doc.GetElementsByTagName("faultcode");
            // No faultcode element anywhere marks a regular reply. Exactly one
            // uploadDtaFileResponse in the given namespace must then exist, and its first
            // resultType decides the result.
            if (nodeListFaultCode.Count == 0)// success
            {
                XmlNodeList nodeListResult = doc.GetElementsByTagName("uploadDtaFileResponse", "http://services.ws.ibanking.server.dratevia.llb.veltatec.ch/");
                if (nodeListResult.Count == 1)
                {
                    XmlElement xeResult = (XmlElement)nodeListResult[0];
                    XmlNodeList nodeListResultType = xeResult.GetElementsByTagName("resultType");
                    if (nodeListResultType.Count > 0)
                    {
                        // Unknown result type text falls through and keeps the FATAL default. The
                        // two error types get code 9 and a German message for the job result.
                        switch (nodeListResultType[0].InnerText)
                        {
                            case "SUCCESS":
                                res.severity = UploadSeverityType.SUCCESS;
                                res.faultCode = string.Empty;
                                res.faultString = string.Empty;
                                res.errorCode = 0;
                                res.errorMessage = string.Empty;
                                break;
                            case "SUCCESS_SIGNATURE_MISSING":
                                res.severity = UploadSeverityType.SUCCESS_SIGNATURE_MISSING;
                                res.faultCode = string.Empty;
                                res.faultString = "Unterschrift ausstehend.";
                                res.errorCode = 0;
                                res.errorMessage = string.Empty;
                                break;
                            case "ERROR_FILE":
                                res.severity = UploadSeverityType.ERROR_FILE;
                                res.faultCode = string.Empty;
                                res.faultString = string.Empty;
                                res.errorCode = 9;
                                res.errorMessage = "Fehlerhafte Datei. Datei nicht akzeptiert.";
                                break;
                            case "ERROR_PAYMENTS":
                                res.severity = UploadSeverityType.ERROR_PAYMENTS;
                                res.faultCode = string.Empty;
                                res.faultString = string.Empty;
                                res.errorCode = 9;
                                res.errorMessage = "Fehlerhafte Zahlungen. Datei nicht akzeptiert.";
                                break;
                        }
                    }
                }
                return res;
            }
            // With a fault, the code and string are copied; a ServiceException detail, if present,
            // adds error code, message and severity.
            res.faultCode = nodeListFaultCode[0].InnerText;
            nodeListFaultCode = doc.GetElementsByTagName("faultstring");
            if (nodeListFaultCode.Count > 0)
            {
                res.faultString = nodeListFaultCode[0].InnerText;
            }

            nodeListFaultCode = doc.GetElementsByTagName("ServiceException", "http://services.ws.ibanking.server.dratevia.llb.veltatec.ch/");
            if (nodeListFaultCode.Count > 0)
            {
                XmlElement SeEx = (XmlElement)nodeListFaultCode[0];
                XmlNodeList nl = SeEx.GetElementsByTagName("errCode");
                if (nl.Count > 0)
                {
                    res.errorCode = Convert.ToInt32(nl[0].InnerText);
                }
                nl = SeEx.GetElementsByTagName("message");
                if (nl.Count > 0)
                {
                    res.errorMessage = nl[0].InnerText;
                }
                nl = SeEx.GetElementsByTagName("severity");
                if (nl.Count > 0 && nl[0].InnerText.Length > 0)
                {
                    // Only a severity starting with 'E' changes the result, to ERROR; anything
                    // else keeps FATAL.
                    switch (nl[0].InnerText[0])
                    {
                        case 'E':
                            res.severity = UploadSeverityType.ERROR;
                            break;
                        default:
                            break;
                    }
                }
            }
            return res;
        }
        #endregion SOAP specific website functions
    }
}
