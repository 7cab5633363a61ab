/*
 * Wraps a QBXMLRPLib request processor so callers can send qbXML add, query and modify requests
 * against one company file. Init must succeed before any request: it creates the processor, opens
 * the connection, begins the session whose ticket all later calls reuse, and builds the qbXML
 * header from the session's supported versions. Each request wraps the caller's element in a QBXML
 * envelope, sends it, parses the reply into the caller's document and checks its status code.
 * _errorStatus and _displayMsg hold the outcome of the latest step, traffic is logged to a file
 * beside the assembly, and Dispose ends the session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using QBXMLRPLib;

using Core.Sys;
using Core.Data.Res;
using ScaledXML = Core.Sys.ScaledXML;


namespace Core.Data.ThirdPartyApps {
  public class QBCom : IDisposable {
    public enum VersionEnum {
      VERSION_1_0,
      VERSION_1_1,
      VERSION_2_0,
      VERSION_CA2_0
    }
    public const string APP_ID = "X1";
    public const string APP_NAME = "Fendanex";
    /// <summary>
    /// QBComLog creates this file in the executing assembly's folder and overwrites it the first
    /// time each instance logs.
    /// </summary>
    const string QBCOM_LOG = "QBCOM.LOG";

    /// <summary>
    /// Init joins these two around the chosen version string into _szQBXMLVersion; for "2.0" the
    /// result ends with "QBD 2.0//EN'&gt;".
    /// </summary>
    const string QB_XML_HEADER_BEGIN = "<?xml version='1.0' encoding='iso-8859-1'?><!DOCTYPE QBXML PUBLIC '-//INTUIT//DTD QBXML QBD ";
    const string QB_XML_HEADER_END = "//EN'>";

    QBXMLRPLib.RequestProcessorClass _reqProc = null;

    /// <summary>
    /// Session ticket from BeginSession; null until Init gets that far, passed to every
    /// ProcessRequest, and checked by Dispose to decide whether to end the session.
    /// </summary>
    string _ticket = null;
    /// <summary>
    /// Set by Init from the first version it recognizes; if none is recognized it keeps the default
    /// VERSION_1_0.
    /// </summary>
    protected VersionEnum _version;
    /// <summary>
    /// Full XML prolog built by Init; before that it is null, which the concatenation in GetXMLText
    /// treats as empty.
    /// </summary>
    string _szQBXMLVersion = null;
    string _szCcompanyFile = null;
    /// <summary>
    /// 0 (QB_NO_ERROR) means success, -1 is a general failure, negative values are COM error codes
    /// from QBDef, and positive values are reply status codes parsed by ErrorCheck.
    /// </summary>
    int _errorStatus = 0;
    /// <summary>
    /// Text for the last failure; it is replaced only when a new non-empty message is produced, so
    /// it can outlast a later success.
    /// </summary>
    string _displayMsg = "";
    bool _openedConnection = false;
    bool _logAll = false;
    System.IO.StreamWriter _logWriter = null;

    static readonly XMLTag ATTR_ON_ERROR = XMLTagStrings.GetTag("onError");
    static readonly XMLTag ATTR_REQUEST_ID = XMLTagStrings.GetTag("requestID");

    /// <summary>
    /// Only checks the name: a null or blank file name sets GENERAL_ERROR here, which makes Init
    /// return false at once.
    /// </summary>
    public QBCom(string companyFile) {
      _szCcompanyFile = companyFile;
      if ((_szCcompanyFile == null) || (_szCcompanyFile.Trim().Length == 0)) {
        _errorStatus = QBDef.GENERAL_ERROR;
        _displayMsg = RS.QB_NO_COMP_FILE;
      }
    }

    #region IDisposable Members

    /// <summary>
    /// The session is ended and the connection closed only when a ticket exists; exceptions are
    /// swallowed because nothing can report them during disposal. With disposing false nothing is
    /// released.
    /// </summary>
    protected virtual void Dispose(Boolean disposing) {
      if (disposing) {
        if (!string.IsNullOrEmpty(_ticket)) {
          try {
            _reqProc.EndSession(_ticket);
            if (_openedConnection) _reqProc.CloseConnection();
          }
          catch {
          }
        }
        _reqProc = null;
        try {
          if (_logWriter != null)
            _logWriter.Close();
        }
        catch {
        }
        _logWriter = null;
      }
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Calls Dispose(false), which releases nothing, so the session and the log file are freed only
    /// by an explicit Dispose.
    /// </summary>
    ~QBCom() {
      Dispose(false);
    }

    #endregion


    public int ErrorStatus {
      get { return _errorStatus; }
    }

    public string DisplayMsg {
      get { return _displayMsg; }
    }

    /// <summary>
    /// Sets GENERAL_ERROR up front so every early exit reports failure; only the full path resets
    /// it to QB_NO_ERROR and returns true. A failed BeginSession closes the connection again, while
    /// a failed version lookup returns false with the ticket kept for Dispose to end. When a ticket
    /// already exists the session block is skipped and the call returns false.
    /// </summary>
    public bool Init() {
      _logAll = true;

      if (_errorStatus != QBDef.QB_NO_ERROR)
        return false;
      _errorStatus = QBDef.GENERAL_ERROR;

      if (InitReqProcessor() && _ticket == null) {
        if (_openedConnection || OpenConnection()) {
          _openedConnection = true;

          string ticket;
          if (!BeginSession(out ticket)) {
            CloseConnection();
            _openedConnection = false;
          }
          else {
            _ticket = ticket;

            string[] versions;
            if (!GetVersions(_ticket, out versions)) {
              return false;
            }

            // Takes the first entry matching one of the four known versions. If none matches,
            // version still holds the last entry and _version keeps its default, so the length
            // test below rejects only an empty list or an empty last entry.
            string version = "";
            for (int i = 0; i < versions.Length; i++) {
              version = versions[i];

              if (version == "1.0") {
                _version = VersionEnum.VERSION_1_0;
                break;
              }
              if (version == "1.1") {
                _version = VersionEnum.VERSION_1_1;
                break;
              }
              if (version == "2.0") {
                _version = VersionEnum.VERSION_2_0;
                break;
              }
              if (version == "CA2.0") {
                _version = VersionEnum.VERSION_CA2_0;
                break;
              }
            }
            if (version.Length == 0) {
              return false;
            }

            _szQBXMLVersion = QB_XML_HEADER_BEGIN;
            _szQBXMLVersion += version;
            _szQBXMLVersion += QB_XML_HEADER_END;

            _errorStatus = QBDef.QB_NO_ERROR;
          }
        }
      }

      // Reached only when no early return happened; logs whatever message an earlier step left
      // behind, even one from a previous call.
      if ((_displayMsg != null) && (_displayMsg.Trim().Length > 0))
        QBComLog(_displayMsg);

      if (_errorStatus == QBDef.QB_NO_ERROR)
        return true;
      return false;
    }

    /// <summary>
    /// Builds QBXML &gt; QBXMLMsgsRq (onError=stopOnError) &gt; {szReqName}Rq (requestID=1) holding
    /// a copy of addEle; "CustomerAdd" gives a CustomerAddRq element. It returns false on a
    /// transport failure without touching retReq, and otherwise fills retReq from the reply and
    /// returns ErrorCheck's result for the matching Rs element.
    /// </summary>
    public bool QBAdd(ScaledXML.Element addEle, ScaledXML.Document retReq, string szReqName) {
      ScaledXML.Document addDoc = new ScaledXML.Document();

      ScaledXML.Element element0 = addDoc.CreateElement();
      element0.Name = "QBXML";
      addDoc.HeadElement = element0;

      ScaledXML.Element element1 = addDoc.CreateElement();
      element0.AppendChild(element1);
      element1.Name = "QBXMLMsgsRq";
      element1.SetAttributeValue(ATTR_ON_ERROR, "stopOnError");

      ScaledXML.Element element2 = addDoc.CreateElement();
      element1.AppendChild(element2);

      string tag = szReqName + "Rq";
      element2.Name = tag;
      element2.SetAttributeValue(ATTR_REQUEST_ID, "1");

      element2.AppendChildFromOtherDoc(addEle);

      string retString = GetXMLText(addDoc);
      if (_logAll)
        QBComLog(retString);
      string returnString;

      if (!ProcessRequest(_ticket, retString, out returnString))
        return false;

      retReq.ReadFromString(returnString);
      if (_logAll)
        QBComLog(returnString);

      return ErrorCheck(retReq, szReqName);
    }

    /// <summary>
    /// Same envelope and flow as QBAdd, except that a null queryEle sends an empty {szReqName}Rq
    /// element.
    /// </summary>
    public bool QBQuery(ScaledXML.Element queryEle, ScaledXML.Document retReq, string szReqName) {
      ScaledXML.Document addDoc = new ScaledXML.Document();

      ScaledXML.Element element0 = addDoc.CreateElement();
      element0.Name = "QBXML";
      addDoc.HeadElement = element0;

      ScaledXML.Element element1 = addDoc.CreateElement();
      element0.AppendChild(element1);
      element1.Name = "QBXMLMsgsRq";
      element1.SetAttributeValue(ATTR_ON_ERROR, "stopOnError");

      ScaledXML.Element element2 = addDoc.CreateElement();
      element1.AppendChild(element2);

      string tag = szReqName + "Rq";
      element2.Name = tag;
      element2.SetAttributeValue(ATTR_REQUEST_ID, "1");
      if (queryEle != null)
        element2.AppendChildFromOtherDoc(queryEle);

      string retString = GetXMLText(addDoc);
      if (_logAll) {
        QBComLog(retString);
      }
      string returnString;

      if (!ProcessRequest(_ticket, retString, out returnString))
        return false;

      retReq.ReadFromString(returnString);
      if (_logAll) {
        QBComLog(returnString);
      }

      return ErrorCheck(retReq, szReqName);
    }

    public bool QBModify(ScaledXML.Element modifyEle, ScaledXML.Document retReq, string szReqName) {
      ScaledXML.Document addDoc = new ScaledXML.Document();

      ScaledXML.Element element0 = addDoc.CreateElement();
      element0.Name = "QBXML";
      addDoc.HeadElement = element0;

      ScaledXML.Element element1 = addDoc.CreateElement();
      element0.AppendChild(element1);
      element1.Name = "QBXMLMsgsRq";
      element1.SetAttributeValue(ATTR_ON_ERROR, "stopOnError");

      ScaledXML.Element element2 = addDoc.CreateElement();
      element1.AppendChild(element2);

      string tag = szReqName + "Rq";
      element2.Name = tag;
      element2.SetAttributeValue(ATTR_REQUEST_ID, "1");

      element2.AppendChildFromOtherDoc(modifyEle);

      string retString = GetXMLText(addDoc);
      if (_logAll)
        QBComLog(retString);
      string returnString;
      if (!ProcessRequest(_ticket, retString, out returnString))
        return false;

      // ProcessRequest has just set _errorStatus to QB_NO_ERROR (0) on this path, which is below
      // SDKSTATUS_CANNOT_FIND_OBJECT (500), so the reply is parsed here.
      if (_errorStatus < QBDef.SDKSTATUS_CANNOT_FIND_OBJECT) {
        retReq.ReadFromString(returnString);
      }
      if (_logAll)
        QBComLog(returnString);

      return ErrorCheck(retReq, szReqName);
    }

    /// <summary>
    /// Finds the {szReqName}Rs element and parses its statusCode into _errorStatus. Codes below
    /// SDKSTATUS_INTERNAL_ERROR (1000) count as success, so 1 and 500 pass; from 1000 up,
    /// statusMessage becomes _displayMsg, except for 3100 (name not unique), whose text is dropped.
    /// A reply with no head element, or an unparsable statusCode, returns false; a failed parse
    /// also leaves _errorStatus at 0.
    /// </summary>
    bool ErrorCheck(ScaledXML.Document retReq, string szReqName) {
      bool retStatus = false;

      if (retReq.HeadElement != null) {
        string tagRetName = szReqName + "Rs";
        ScaledXML.Element ele = retReq.FindXMLChildElement(XMLTagStrings.GetTag(tagRetName), null);
        if (Int32.TryParse(ele.GetAttributeValue(XMLTagStrings.GetTag("statusCode")), out _errorStatus)) {
          if (_errorStatus < QBDef.SDKSTATUS_INTERNAL_ERROR)
            retStatus = true;
          else {
            string szMessage = ele.GetAttributeValue(XMLTagStrings.GetTag("statusMessage"));
            if (!string.IsNullOrEmpty(szMessage)) {
              if (_errorStatus != QBDef.SDKSTATUS_NAME_NOT_UNIQUE)
                _displayMsg = szMessage;
            }
          }
        }
      }
      return retStatus;
    }

    /// <summary>
    /// Sends a CustomerAdd with fixed values, using szName as both the name and the first name,
    /// through the normal QBAdd path on the current session.
    /// </summary>
    public bool QBAddCustTest(string szName) {
      ScaledXML.Document addDoc = new ScaledXML.Document();

      ScaledXML.Element element0 = addDoc.CreateElement();
      element0.Name = QBDef.DOC_TAG_QB_CUST_ADD;

      ScaledXML.Element element1 = addDoc.CreateElement();
      element0.AppendChild(element1);
      element1.Name = QBDef.DOC_TAG_QB_NAME;
      element1.Value = szName;

      ScaledXML.Element element2 = addDoc.CreateElement();
      element0.AppendChild(element2);
      element2.Name = QBDef.DOC_TAG_QB_FIRST_NAME;
      element2.Value = szName;

      ScaledXML.Element element3 = addDoc.CreateElement();
      element0.AppendChild(element3);
      element3.Name = "LastName";
      element3.Value = "Jones";

      ScaledXML.Element element4 = addDoc.CreateElement();
      element0.AppendChild(element4);
      element4.Name = QBDef.DOC_TAG_QB_PHONE;
      element4.Value = "3245345";

      ScaledXML.Document retReq = new ScaledXML.Document();
      return QBAdd(element0, retReq, QBDef.DOC_TAG_QB_CUST_ADD);

    }
    #region misc commands

    /// <summary>
    /// Serializes doc to bytes, decodes them as UTF-8 and prefixes the header built by Init, giving
    /// the full string handed to ProcessRequest.
    /// </summary>
    string GetXMLText(ScaledXML.Document doc) {
      byte[] buf;
      doc.Write(out buf, false, false);

      string retVal = System.Text.Encoding.UTF8.GetString(buf);

      return _szQBXMLVersion + retVal;
    }

    /// <summary>
    /// Skips null or blank text. The writer is opened on first use with append set to false, and
    /// every I/O exception is swallowed so that logging never stops a request.
    /// </summary>
    void QBComLog(string szMessage) {
      if ((szMessage != null) && (szMessage.Trim().Length > 0)) {
        try {
          if (_logWriter == null) {
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            System.IO.FileInfo execFileInfo = new FileInfo(location);
            if (System.IO.Directory.Exists(execFileInfo.DirectoryName)) {
              _logWriter = new System.IO.StreamWriter(execFileInfo.DirectoryName + "\\" + QBCOM_LOG, false);
            }
          }

          if (_logWriter != null) {
            _logWriter.WriteLine(szMessage);
          }
        }
        catch {
        }
      }
    }
    #endregion

    #region Err Handling

    /// <summary>
    /// COM errors go to the code-specific overload; any other exception leaves _errorStatus as it
    /// was, gets a generic message naming methodDesc, and is logged with its full text.
    /// </summary>
    void ErrorCheck(System.Exception exc, string methodDesc) {
      COMException comExc = exc as COMException;
      if (comExc != null) {
        ErrorCheck(comExc);
        return;
      }

      _displayMsg = RS.QB_UNKNOWN_ERR(methodDesc, exc.Message);
      QBComLog(_displayMsg + "\n" + exc.ToString());
    }

    /// <summary>
    /// A non-negative code counts as success and leaves _displayMsg alone. Otherwise the shown text
    /// is the exception message, a blank line, and the mapped hint plus the retry suffix; the
    /// grouped codes below add no hint and unlisted codes get a generic one. For example,
    /// SDKERROR_QB_DOES_NOT_SUPPORT_SDK gives exc.Message, "\n\n" and QB_OLD_VERSION with no retry
    /// suffix.
    /// </summary>
    void ErrorCheck(COMException exc) {
      int errCode = exc.ErrorCode;
      bool bUseException = true;
      bool bTryAgain = true;

      if (errCode >= 0)
        errCode = QBDef.QB_NO_ERROR;

      string msg = "";
      switch (errCode) {
        case QBDef.QB_NO_ERROR:
          _errorStatus = QBDef.QB_NO_ERROR;
          return;
        case QBDef.SDKERROR_UNEXPECTED_ERROR:
          msg = RS.QB_USR_DENIED_ACCESS;
          bTryAgain = false;
          break;
        case QBDef.SDKERROR_COULD_NOT_OPEN_QB_DATA_FILE:
          msg = RS.QB_WRONG_COMP_FILE;
          break;
        case QBDef.SDKERROR_QB_DOES_NOT_SUPPORT_SDK:
          msg = RS.QB_OLD_VERSION;
          bTryAgain = false;
          break;
        case QBDef.SDKERROR_OPEN_MODE_MISMATCH:
          msg = RS.QB_CLOSE_COMP;
          break;
        case QBDef.SDKERROR_MULTIPLE_OPEN_CONNECTION:
          msg = RS.QB_CLOSE_COM_WITH_QB;
          break;
        case QBDef.SDKERROR_FIRST_TIME_ACCESS:
          msg = RS.QB_LOG_AS_ADMIN;
          break;
        case QBDef.SDKERROR_COMPANY_DATA_FILE_MISSING:
          bUseException = false;
          msg = RS.QB_NO_COMP_FILE_SELECTED;
          break;
        case QBDef.SDKERROR_ACCESS_DENIED:
          msg = RS.QB_LOG_AS_ADMIN_NOW;
          break;
        case QBDef.SDKERROR_NO_AUTOMATIC_LOGIN:
          msg = RS.QB_AUTO_LOGIN;
          break;
        case QBDef.SDKERROR_CERTIFICATE_EXPIRED:
          msg = RS.QB_GIVE_APP_ACCESS;
          break;
        case QBDef.SDKERROR_ACCESS_DENIED_BY_USER:
          msg = RS.QB_LOG_AS_ADMIN_NOW;
          break;
        case QBDef.SDKERROR_DIRECT_MESSAGE:
          // Both the exception text and the hint stay empty, so _displayMsg keeps its previous
          // value.
          bUseException = false;
          if (msg == null) msg = "";
          break;
        case QBDef.SDKERROR_WRONG_DATA_FILE_CURRENTLY_OPEN:
          msg = RS.QB_COMP_MATCH;
          break;

        case QBDef.SDKERROR_PARSE_ERROR:
        case QBDef.SDKERROR_CONNECTION_FAILURE:
        case QBDef.SDKERROR_UNKNOWN_DATA_FILE_VERSION:
        case QBDef.SDKERROR_MISSING_CLSID:
        case QBDef.SDKERROR_CREATE_INSTANCE_FAILED:
        case QBDef.SDKERROR_QB_AND_DATAFILE_VERSION_DONT_MATCH:
        case QBDef.SDKERROR_ERROR_GETTING_COMPANY_FILE_NAME:
        case QBDef.SDKERROR_BEGIN_SESSION_FAILURE:
        case QBDef.SDKERROR_INVALID_TICKET:
        case QBDef.SDKERROR_NO_MEMORY:
        case QBDef.SDKERROR_OPEN_CONNECTION_MISSING:
        case QBDef.SDKERROR_MISSING_END_SESSION:
        case QBDef.SDKERROR_ROLLBACK_NOT_SUPPORTED:
        case QBDef.SDKERROR_MODAL_WINDOW_OPENED:
        case QBDef.SDKERROR_CERTIFICATE_INVALID:
        case QBDef.SDKERROR_NO_LOCK_GRANTED:
        case QBDef.SDKERROR_INTERNAL_QUICKBOOKS_ERROR:
        case QBDef.SDKERROR_QUICKBOOKS_BASIC:
          break;
        default:
          msg = RS.QB_UNKNOWN_ERR_CLOSE;
          break;
      }

      _errorStatus = errCode;
      string displayMsg = "";
      if (bUseException)
        displayMsg = exc.Message;

      if (bTryAgain && !string.IsNullOrEmpty(msg))
        msg += RS.QB_TRY_AGAIN;
      if (displayMsg.Length > 0)
        displayMsg += "\n\n";
      displayMsg += msg;
      if (displayMsg.Length > 0)
        _displayMsg = displayMsg;
    }

    #endregion

    #region QB methods

    bool InitReqProcessor() {
      try {
        _reqProc = new QBXMLRPLib.RequestProcessorClass();
      }
      catch (System.Exception exc) {
        ErrorCheck(exc, RS.QB_ERR_CONSTRUCTOR);
        return false;
      }

      return true;
    }

    bool OpenConnection() {
      try {
        _reqProc.OpenConnection(APP_ID, APP_NAME);
      }
      catch (System.Exception exc) {
        ErrorCheck(exc, RS.QB_ERR_OPEN_CONN(APP_ID, APP_NAME));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Failures are only reported through ErrorCheck; Init calls this after a failed BeginSession
    /// to undo OpenConnection.
    /// </summary>
    void CloseConnection() {
      try {
        _reqProc.CloseConnection();
      }
      catch (System.Exception exc) {
        ErrorCheck(exc, RS.QB_ERR_CLOSE_CONN);
      }
    }

    /// <summary>
    /// Opens the constructor's company file with qbFileOpenDoNotCare; ticket is left empty on
    /// failure, and Init stores it only on success.
    /// </summary>
    bool BeginSession(out string ticket) {
      ticket = "";
      try {
        ticket = _reqProc.BeginSession(_szCcompanyFile, QBXMLRPLib.QBFileMode.qbFileOpenDoNotCare);
      }
      catch (System.Exception exc) {
        ErrorCheck(exc, RS.QB_BEGIN_SESSION(_szCcompanyFile, QBXMLRPLib.QBFileMode.qbFileOpenDoNotCare));
        return false;
      }

      return true;
    }

    /// <summary>
    /// The processor returns the versions as an untyped COM array, which is copied into a string[];
    /// a failed call or cast goes through ErrorCheck and yields false with versions null.
    /// </summary>
    bool GetVersions(string ticket, out string[] versions) {
      versions = null;
      try {
        object temp = _reqProc.get_QBXMLVersionsForSession(ticket);

        Array versionsTemp = (Array)temp;
        versions = new string[versionsTemp.Length];
        versionsTemp.CopyTo(versions, 0);
      }
      catch (System.Exception exc) {
        ErrorCheck(exc, RS.QB_ERR_XML_VERSION(ticket));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Presets GENERAL_ERROR so that a non-COM exception leaves a failure status; on success it
    /// resets to QB_NO_ERROR, which QBModify's parse test relies on.
    /// </summary>
    bool ProcessRequest(string ticket, string reqXML, out string resXML) {
      resXML = null;
      _errorStatus = QBDef.GENERAL_ERROR;
      try {
        resXML = _reqProc.ProcessRequest(ticket, reqXML);
        _errorStatus = QBDef.QB_NO_ERROR;
      }
      catch (System.Exception exc) {
        ErrorCheck(exc, RS.QB_ERR_PROCESS_REQUEST(ticket, reqXML));
        return false;
      }

      return true;
    }

    #endregion
  }

}
