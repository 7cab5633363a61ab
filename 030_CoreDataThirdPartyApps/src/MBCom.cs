using System;
using System.Text;
using Core.Data;using Core.Data.Res;
using Core.Sys;

using Core.Sys.ScaledXML;


namespace Core.Data.ThirdPartyApps
{
	/// <summary>
	/// Summary description for MBCom.
	/// </summary>
	public class MBCom
	{
		/// <summary>
		/// Holds the status message shown to callers; ErrorCheck prepends or appends context text
		/// to it rather than replacing it outright.
		/// </summary>
		private string _errorMessageStr;  //setErrorMsg corresponding to errors
		private string _statusCodeStr;  //setErrorMsg corresponding to errors
		private string _statusSeverity;
		private int _errorStatus;  //The error value 

		private const string ATTR_STATUS_MESSAGE = "statusMessage";
		private const string ATTR_STATUS_CODE = "statusCode";
		private const string ATTR_STATUS_SEVERITY = "statusSeverity";
		private static readonly XMLTag ATTR_MBX_ML_MSG_RS = XMLTagStrings.GetTag("MBXMLMsgsRs");
		private static readonly XMLTag ATTR_ON_ERROR = XMLTagStrings.GetTag("onError");

		/// <summary>
		/// HRESULTs that ErrorCheck(int) maps to the "not started" message; unchecked is needed
		/// because both exceed int.MaxValue as unsigned literals.
		/// </summary>
		private const int RPC_E_SERVERFAULT = unchecked((int)0x80010105);
		private const int CO_E_SERVER_EXEC_FAILURE = unchecked((int)0x80080005);

		private bool _availableConnection;
		private bool _comObjectAvailable;
		private MBAPI.IMBXMLClass _mbApi;

		protected string _szCompanyName;		/// - (string) Company Name
		protected string _szUserName;			/// - (string) User Name
		protected string _szPassword;			/// - (string) Password

		//**********************************************************************
		//   Constructor.
		//**********************************************************************
		public MBCom( string companyName, string userName, string password)
		{
			// The checks below accumulate messages with +=, so a caller missing several
			// credentials sees every problem at once, and _errorStatus ends at -1.
			_szCompanyName = companyName;
			_szUserName = userName;
			_szPassword = password;

			//*****
			//Initialize class variables
			//*****
			ResetErrors();
			

			//******
			//Validate that valid settings were passed into this class
			//******
			if (_szCompanyName == null || _szCompanyName.Trim().Length == 0)
			{
				_errorStatus = -1;
				_errorMessageStr = RS.MB_NO_COMP_NAME; //"Business name not set.\n";
			} 
			if (_szUserName == null || _szUserName.Trim().Length == 0 )
			{
				_errorStatus = -1;
				_errorMessageStr += RS.MB_NO_USR_NAME;// "User name not set.\n";
			} 
			if (_szPassword == null || _szPassword.Trim().Length == 0 )
			{
				_errorStatus = -1;
				_errorMessageStr += RS.MB_NO_PWD;// "Password not set.\n";
			}
		}

		/// <summary>
		/// Returns 0 on success, a COM HRESULT (negative) when the COM class can't be created, or
		/// -1 for any other failure; callers treat any value &gt;= 0 as success.
		/// </summary>
		public int InitAPIObject()
		{
			_mbApi = null;
			try 
			{
				_mbApi  =  new MBAPI.IMBXMLClass();

				if (_mbApi == null)
				{
					return -1;
				}
				else
					return  0;
			}
			catch (System.Runtime.InteropServices.COMException ce) 
			{
				return ce.ErrorCode;
			}
			catch (System.Exception  )
			{
				return  -1 ;
			}
		}

		/// <summary>
		/// Call to MBAPI.IMBXMLClass.submitXML
		/// </summary>
		public int SubmitXML(string szRequest, string szPassword, ref string szResponseXML )
		{
			// Returns 0 only when a non-blank response came back; an empty response leaves -1 even
			// though no exception was thrown.
			int hRet = -1;

			try
			{
				// Sends the stored _szPassword, not the szPassword argument, so the value passed
				// in has no effect on the call.
				szResponseXML = _mbApi.  submitXML( ref szRequest, ref _szPassword) ;

				if (szResponseXML != null && szResponseXML.Trim().Length > 0)
					hRet = 0;
			}
			catch (System.Runtime.InteropServices.COMException comEx)
			{
				hRet = comEx.ErrorCode;
			}
			catch
			{
				hRet = -1;
			}
			return hRet;
		}

		//***************************************************************************************
		//   Public.  Initializes the connection to MBAPIXMLLib.
		//   Since this class requires that there only be 1 connection opened, an error will be
		//   returned if this connection has already been initialized.
		//***************************************************************************************
		public bool Init()
		{
			// Runs only while no COM object is marked available; a second call without Reset(true)
			// returns false with status 20.
			_errorStatus = 0;
			if (_comObjectAvailable == false)
			{
				int hRet = 0;
				_errorStatus = -1;

				if (_mbApi == null)
					hRet = InitAPIObject();

				if (hRet >= 0 && _mbApi != null)
				{
					// Set before the request is sent so CallMBSDK does not recurse back into Init;
					// ErrorCheck(int) clears it again on a negative HRESULT.
					_comObjectAvailable = true;
					/******
					Construct the XML request document
					******/
					Document mbReqDoc = new Document(); 
					
					string szQueryServerName = "";
					Element mbReqEle, mbQueryEle;
					string szReqName;
					// With no company name the request is a bare CompanyNamesGet under
					// messageSetID 1000; otherwise it is an empty session request that only signs
					// in.
					if (_szCompanyName == null|| _szCompanyName.Trim().Length == 0) 
					{
						mbReqEle =  MBInitXMLRq( mbReqDoc, "1000", false);

						szReqName = "CompanyNamesGet" ;
						szQueryServerName = "CompanyNamesGet";
					
						szReqName += "Rq";
						mbQueryEle = mbReqDoc.CreateElement(XMLTagStrings.GetTag(szReqName));
						mbQueryEle.SetAttributeValue(XMLTagStrings.GetTag("requestID"),"1000");
					
						//Append the new group of elements to the MBXML Element.
						mbReqEle.AppendChild(mbQueryEle);
					}
					else 
					{
						//just add the MBXMLMsgs node.
						MBInitXMLRq( mbReqDoc, "1000", true);
						szQueryServerName = "";
					}

					/******
					Call our method to connect with MBAPI.IMBXMLClass()
					Make the API call
					*****/
					Document mbResponseDoc = new Document();
						
					// CallMBSDK re-enters Init when this flag is false, so it is raised for the
					// duration of the sign-in call and lowered afterwards.
					_availableConnection = true;
					hRet = CallMBSDK(mbReqDoc, mbResponseDoc );
					_availableConnection = false;
					/*****
					Handle the responses
					*****/
					if (hRet >= 0)  //The MBAPIXMLLib.IMBXMLClass object was initialized and the request sent to 
					{              //the Master Builder server successfully, we may have app-level errors though.
                        Element mbResponse = mbResponseDoc.FindXMLChildElement(ATTR_MBX_ML_MSG_RS, null);
						if (mbResponse != null)
						{
							string msgSetID = mbResponse.GetAttributeValue(XMLTagStrings.GetTag("messageSetID"));
							// Only a response echoing messageSetID 1000 with a success status
							// counts as a working connection; any other set ID sets _errorStatus
							// to -1.
							if (msgSetID == "1000" && ErrorCheck(mbResponseDoc, szQueryServerName, mbReqDoc))
							{
								_availableConnection = true;
								_errorStatus = 0;
							}
							else if (msgSetID != "1000")
							{
								_errorStatus = -1;
								_errorMessageStr = RS.MB_GEN_ERROR;
							}
						}
						else
							ErrorCheck(mbResponseDoc, szQueryServerName, mbReqDoc);
					}
					else //error at the MBAPIXMLLib level
					{
						ErrorCheck(hRet);
						// An interop failure may still come with an application-level error
						// document, so both checks run and the second one overwrites the message.
						ErrorCheck(mbResponseDoc, "", mbReqDoc);//See if there are any specific errors from the Master Builder servers.
					}
				} 
				//An interop error occured trying to construct the mbapiXMLLib Interop Object.
				else 
				{
					ErrorCheck(hRet);
					_errorStatus = -1;
				}			
			}
			else
			{
				_errorMessageStr = RS.MB_CANT_REINIT;// "Connection already initialized.";
				_errorStatus = 20; //Unique error number 
			}

			// Passing append = false truncates MBCOM.LOG, so each Init starts a fresh log, even
			// when the message is empty.
			MBComLog(_errorMessageStr, false);

			//The error status is 0, the C++ mbapiXMLLib.IMBXMLClass object was initialized and the 
			//request sent to 
			if (_errorStatus == 0)
			{
				UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.MBPosting);
				_availableConnection = true;
				return true;
			}
			else
				return false;
		}
		
		//**********************************************************************
		//   Public.  Resets the user credential variables for logging in to MBAPI, but
		//   leaves the other member variables alone.
		//**********************************************************************
		public void Reset(bool resetApiObject)
		{
			// Credentials are blanked, so a later Init without a new MBCom instance sends an empty
			// company and falls into the CompanyNamesGet branch.
			_szCompanyName = "";
			_szUserName = "";
			_szPassword = "";
			_availableConnection = false;

			if (resetApiObject)
				ResetAPI();
			else
				ResetErrors();
		}

		void ResetAPI()
		{
			_comObjectAvailable = false;
			
			//If the mbapiXMLLib.IMBXMLClass Object has already been initialized,
			//set it to null since we will need to re-initialize it with the sent
			//in user credentials.
			if (_mbApi != null)
        _mbApi=null;
		}

		/// <summary>
		/// Call our method to connect with MBAPI.IMBXMLClass()
		/// </summary>
		/// <param name="mbReqDoc">Document containing the XML Request that we want to send to the Master Builder API</param>
		/// <param name="mbResponseDoc">Document object where the response from the Master Builder 
		/// API should be saved.</param>
		/// <returns></returns>
		private int CallMBSDK( Document mbReqDoc, Document mbResponseDoc )
		{
			// Returns the SubmitXML result, or -1 when no connection could be made; the response
			// document is left untouched in that case.
			int hRet = -1;

			byte[] bytes = new byte[] {};
			mbReqDoc.Write( out bytes, false, true );
			 
			UTF8Encoding encoding = new UTF8Encoding();
			string strEncodedString = encoding.GetString( bytes );
			// The serialized text is double-escaped, e.g. "&" becomes "&amp;amp;", and ConvertAmps
			// reduces it back to single escaping before sending.
			ConvertAmps ( ref strEncodedString );
			MBComLog(strEncodedString);
			// Errors are cleared before the call, so any status read afterwards reflects only this
			// request.
			ResetErrors();

			_errorStatus = -1;
			// Lazily connects on first use or after a failure; Init reports its own errors, and
			// the branch below is skipped if it fails.
			if (_availableConnection == false || _comObjectAvailable == false)
			{
				ResetAPI();
				Init();
			}

			if (_availableConnection && _comObjectAvailable)
			{
				string szResponseXML = "";

				hRet =  SubmitXML(strEncodedString, _szPassword, ref szResponseXML);

                ErrorCheck(hRet);

				//Create a DOM out of the sent in response XML.
				mbResponseDoc.ReadFromString(szResponseXML );

				szResponseXML = "Response in CallMBSDK :  " + szResponseXML;
				MBComLog(szResponseXML);
            }
            else
            {
                MBComLog(_errorMessageStr);
            }

			return hRet;
		}

		//***************************************************************************************
		//   Protected.  Init the XML required to communicate with the Master Builder API.
		//***************************************************************************************
		protected Element MBInitXMLRq( Document mbReqDoc, string requestID, bool withSessAndMsgs)
		{
			// Builds the api:MBXML root; with withSessAndMsgs it adds a session element carrying
			// company and user, plus a stopOnError message set, and returns the message set as the
			// parent for requests, otherwise it returns the root.
			Element mbroot = mbReqDoc.CreateElement();
			mbroot.Name = "api:MBXML";
			mbroot.SetAttributeValue(XMLTagStrings.GetTag("xmlns:api"), "http://masterbuilder.intuit.com/api");
			mbReqDoc.HeadElement = mbroot;

			//Ok, now that we have the MBXML element(root node)
			//add the childen.  They are either:
			//		1. MBXMLSession, MBXMLMsgs (if we have already logged in the user the first time.)
			//	OR
			//		2. MBXMLMsgs (if we are just sending a request to get the company names
			if (withSessAndMsgs)
			{
				Element mbSessionEle = mbReqDoc.CreateElement(); mbroot.AppendChild(mbSessionEle);
				mbSessionEle.Name = "MBXMLSession" + "Rq";

				Element companyAttr = mbReqDoc.CreateElement(); mbSessionEle.AppendChild(companyAttr);
				companyAttr.Name = "Company";
				companyAttr.Value = _szCompanyName;

				Element userAttr = mbReqDoc.CreateElement(); mbSessionEle.AppendChild(userAttr);
				userAttr.Name = "User";
				userAttr.Value = _szUserName;

				Element mbMsgsEle = mbReqDoc.CreateElement(); mbroot.AppendChild(mbMsgsEle);
				mbMsgsEle.Name = "MBXMLMsgs" + "Rq";
				mbMsgsEle.SetAttributeValue(XMLTagStrings.GetTag("messageSetID"), requestID);
				mbMsgsEle.SetAttributeValue(ATTR_ON_ERROR, "stopOnError");
				return mbMsgsEle;
			}
			else
				return mbroot;
		}
		
		/// <summary>
		/// Each operation uses its own messageSetID: 2000 add, 3000 query, 4000 modify and user
		/// requests, 5000 SQL, 6000 delete. The request tag is szReqName plus a suffix, for example
		/// "Customer" becomes CustomerAddRq, and CustomerAddRs is read back.
		/// </summary>
		protected bool MBAdd(Element addEle, Document retReq, string szReqName)
		{
			string szReqTagName = (szReqName + "Add") ; 	 
			string addReqName = szReqTagName + "Rq";

			Document mbReqDoc = new Document();

			Element mbMsgsEle = MBInitXMLRq( mbReqDoc, "2000", true );
			// Renames and tags the caller's element itself before copying it, so the element
			// passed in is changed as a side effect.
			addEle.Name = addReqName;
			addEle.SetAttributeValue(XMLTagStrings.GetTag("requestID"), "1");
			mbMsgsEle.AppendChildFromOtherDoc(addEle);

			CallMBSDK( mbReqDoc, retReq  );
			return ErrorCheck(retReq, szReqTagName, mbReqDoc);
		}

		protected bool MBDel(Element delEle, Document retReq, string szReqName)
		{	
			string szReqTagName = (szReqName + "Del") ; 	 
			string delReqName = szReqTagName + "Rq";

			Document mbReqDoc = new Document();
			Element mbMsgsEle = MBInitXMLRq( mbReqDoc, "6000", true);
			delEle.Name = delReqName;
			delEle.SetAttributeValue(XMLTagStrings.GetTag("requestID"), "1");
			mbMsgsEle.AppendChildFromOtherDoc(delEle);
			CallMBSDK( mbReqDoc,retReq   );
			return ErrorCheck(retReq, szReqTagName, mbReqDoc);
		}

		protected bool MBQuery(Element queryEle, Document retReq, string szReqName)
		{
			string szReqTagName = (szReqName + "Qry");
			string queryReqName = szReqTagName + "Rq";

			Document mbReqDoc = new Document();

			Element mbMsgsEle = MBInitXMLRq( mbReqDoc, "3000", true);
			// Unlike MBAdd and MBDel, this renames the copy returned by AppendChildFromOtherDoc,
			// leaving the caller's element unchanged.
			queryEle = mbMsgsEle.AppendChildFromOtherDoc(queryEle);
			queryEle.Name = queryReqName;
			queryEle.SetAttributeValue(XMLTagStrings.GetTag("requestID"), "1");
			
			CallMBSDK( mbReqDoc,retReq );
			return ErrorCheck(retReq, szReqTagName, mbReqDoc);
		}

		/// <summary>
		/// Raw sql statement paseed to the MBAPI Server.
		/// </summary>
		/// <param name="szSQLStatement">Raw SQL statement in theformat accepted by the MBAPI.  Actual SQL 
		/// statement in the above example would be equal to : SELECT Name from Job</param>
		/// <param name="retReq">Document retrurned with the response.</param>
		/// <returns></returns>
		public bool MBSQL(string	szSQLStatement,  Document retReq)
		{
			string sqlRq = "SQLRun" + "Rq";

			Document mbReqDoc = new Document();
			
			Element mbMsgsEle = MBInitXMLRq( mbReqDoc, "5000", true);
			
			Element mbSQLRs = mbReqDoc.CreateElement( XMLTagStrings.GetTag(sqlRq) );
			mbSQLRs.SetAttributeValue(XMLTagStrings.GetTag("requestID"), "1");
			mbMsgsEle.AppendChild(mbSQLRs);

			Element sqlEle = mbReqDoc.CreateElement(XMLTagStrings.GetTag("SQL"));
			sqlEle.Value = szSQLStatement;
			mbSQLRs.AppendChild(sqlEle);

			CallMBSDK( mbReqDoc,retReq  );
			// The response is looked up as SQLRunRs, matching the SQLRunRq request built above.
			return ErrorCheck(retReq, "SQLRun", mbReqDoc);
		}

		public bool MBModify(Element modifyEle, Document retReq, string szReqName)
		{
			Document mbReqDoc = new Document();

			Element mbMsgsEle = MBInitXMLRq( mbReqDoc, "4000", true);
			modifyEle = mbMsgsEle.AppendChildFromOtherDoc(modifyEle);
			string szReqTagName = (szReqName + "Mod") ; 	 
			string modReqName = szReqTagName + "Rq";
			modifyEle.Name = modReqName;
			modifyEle.SetAttributeValue(XMLTagStrings.GetTag("requestID"), "1");

			CallMBSDK( mbReqDoc, retReq );
			return ErrorCheck(retReq, szReqTagName, mbReqDoc);
		}

		/// <summary>
		/// With withSessAndMsgs false the request is appended directly under the root with no
		/// session, as during the company-name lookup.
		/// </summary>
		protected bool MBUserRq(Element userReqEle, Document retReqDoc, string szReqName, bool withSessAndMsgs)
		{
			Document mbReqDoc = new Document();
			Element ele = MBInitXMLRq( mbReqDoc, "4000", withSessAndMsgs);
			string reqTag = szReqName + "Rq";
			userReqEle.Name = reqTag;
			userReqEle.SetAttributeValue(XMLTagStrings.GetTag("requestID"), "1");
			ele.AppendChildFromOtherDoc(userReqEle);
			
			CallMBSDK( mbReqDoc, retReqDoc );
			return ErrorCheck(retReqDoc, szReqName, mbReqDoc);
		}

		/// <summary>
		/// Parse our return document to see if we got an error status (not equal to 0).
		/// </summary>
		/// <param name="retReq">The DOM containing the response from the API.</param>
		/// <param name="szReqName">Request name  i.e. CompanyNamesGet , JobAdd,
		/// CustomerAdd, CustomerMod, CustomerDel </param>
		/// <param name="requestDoc">The DOM containing the request sent to the API.</param>
		/// <returns></returns>
		protected bool ErrorCheck(Document retReq, string szReqName, Document requestDoc)
		{
			/***
			First we need to find the correct error node
			***/
			if (retReq.HeadElement != null)
			{
				//Generate the specific response type of interest.
				string qryTag = szReqName + "Rs";
				string msgsTag = "MBXMLMsgs" + "Rs";
				string sessTag = "MBXMLSession" + "Rs";

				Element qryRs = retReq.FindXMLChildElement(XMLTagStrings.GetTag(qryTag), null);
				Element msgsRs = retReq.FindXMLChildElement(XMLTagStrings.GetTag(msgsTag), null);
				Element sessRs = retReq.FindXMLChildElement(XMLTagStrings.GetTag(sessTag), null);

				// The operation-specific response takes precedence over the session response,
				// which takes precedence over the message-set response, so the most specific
				// status wins. A statusCode that is missing or not numeric becomes -1.
				if (qryRs != null)
				{
					this._errorMessageStr = qryRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_MESSAGE));
					this._statusCodeStr = qryRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_CODE));
					if (Int32.TryParse(_statusCodeStr,out this._errorStatus) == false)
						this._errorStatus = -1;

					this._statusSeverity = qryRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_SEVERITY));
				}
				else if (sessRs != null)
				{
					this._errorMessageStr = sessRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_MESSAGE));
					this._statusCodeStr = sessRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_CODE));
					if (Int32.TryParse(_statusCodeStr,out this._errorStatus) == false)
						this._errorStatus = -1;

					this._statusSeverity = sessRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_SEVERITY));
				}
				else if (msgsRs != null)
				{
					this._errorMessageStr = msgsRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_MESSAGE));
					this._statusCodeStr = msgsRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_CODE));
					if (Int32.TryParse(_statusCodeStr,out this._errorStatus) == false)
						this._errorStatus = -1;

					this._statusSeverity = msgsRs.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_SEVERITY));
				}
				else 
				{
					//the response document is at the top api:MBXML e.g. brokenMessageSet ..." occurred.
					Element mbXMLEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("api:MBXML"), null);
					if (mbXMLEle != null)
					{
						this._errorMessageStr = mbXMLEle.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_MESSAGE));
						this._statusCodeStr = mbXMLEle.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_CODE));
						if (Int32.TryParse(_statusCodeStr,out this._errorStatus) == false)
							this._errorStatus = -1;

						this._statusSeverity = mbXMLEle.GetAttributeValue(XMLTagStrings.GetTag(ATTR_STATUS_SEVERITY));
					}
						//Connection failure.
					else
					{
						// With no recognisable element at all the call is treated as a connection
						// failure.
						this._errorMessageStr = RS.MB_CONNECTION_FAILURE ;// "Master Builder either not enabled or Master Builder Connection failed.";
						this._errorStatus = -1;
					}
				}
			}


			// When the response document has no head element none of the above runs, and the
			// status left by CallMBSDK decides the result.
			if ( _errorStatus == 0)
			{
				return true;
			}
			else
			{
				////append error context
				string writeMsg = "" ;

				switch (_errorStatus)
				{
					case -1:	 writeMsg = RS.MB_GEN_ERROR; //"General error. ";
						break;
					case 10: writeMsg = RS.MB_USR_CANCEL; //"User cancelled Business Link Developer Mode Notification. ";
						break;
					case 20: writeMsg = RS.MB_ALREADY_INIT; //"Already initialized. ";
						break;
					case 30: writeMsg = RS.MB_CONN_NA; // "Master Builder Connection not available. ";
						break;
					default:	break;
				}

				//Notify if there was the odd & dollar symbol char in the string
				if (this._errorStatus == 12604)
				{

					string docStr = requestDoc.ToString(false);
					int ind = docStr.IndexOf('$');
					// Checks ind > 0, so a '$' at index 0 is not reported; the serialized document
					// normally begins with markup, so this has no effect in practice.
					if (ind > 0)
						writeMsg = RS.MB_DOLLAR_SIGN_CHAR; //"Additionally, MB Link found a dollar sign, '$' character.\n";

					this._errorMessageStr += writeMsg;
				}
				else
				{
					writeMsg += _errorMessageStr;
					_errorMessageStr = writeMsg;
				}

				return false;
			}
		}

		protected void ResetErrors()
		{
			_errorMessageStr = "";
			_errorStatus = 0;
			_statusSeverity = "";
			_statusCodeStr = "";
		}

		public string GetStatusCode()
		{
			return _statusCodeStr;
		}

		public bool IsWorking()
		{
			return _availableConnection;
		}

		public bool IsComWorking()
		{
			return _comObjectAvailable;
		}

		public void MBComLog(string szMessage)
		{
			MBComLog(szMessage, true);
		}

		public void MBComLog(string szMessage, bool append)
		{
			// Blank messages are skipped when appending, but with append == false the file is
			// truncated even for a blank message. Logging failures are swallowed so they never
			// affect the API call.
			if (szMessage != null && szMessage.Trim().Length > 0 || append == false)
			{
				try
				{
					string strExeFile = System.Reflection.Assembly.GetExecutingAssembly().Location;
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(strExeFile);

					if (System.IO.Directory.Exists(fileInfo.DirectoryName))
					{
						System.IO.StreamWriter sw;
						sw = new System.IO.StreamWriter(fileInfo.DirectoryName + "\\MBCOM.LOG", append);
						sw.WriteLine(szMessage);
						sw.Close();
					}
				}
				catch 
				{
				}
			}
		}
		protected bool ErrorCheck(int hRet)
		{
			// Every non-negative HRESULT is treated as success; only negative values are errors.
			if (hRet >= 0)
				hRet = 0;

			bool isFirstInit = false;
			switch(hRet)
			{
				case RPC_E_SERVERFAULT:
				case CO_E_SERVER_EXEC_FAILURE:
				{
					this._errorStatus = hRet; 
					this._errorMessageStr = RS.MB_NOT_STARTED;
					isFirstInit = false;
					break;
				}
				case 0:
				{
					this._errorMessageStr = RS.MB_NO_ERR;
					this._errorStatus = 0;
					return true;
				}
				default:
				{
					this._errorMessageStr = RS.MB_UNKNOWN_ERROR;
					isFirstInit = true;
					break;
				}
			}
			// Any error drops the COM-available flag, so the next CallMBSDK rebuilds the object
			// and signs in again.
			if (hRet != 0)
				this._comObjectAvailable = false;

			this._errorStatus = hRet;
			
			string errMsg = "";

			// Only unrecognised HRESULTs get the error number appended, e.g. "<MB_ERR_NUM>
			// -2147467259\n<MB_ERR_MSG_ERR>\n".
			if (isFirstInit)
			{
				errMsg += RS.MB_ERR_NUM;
				errMsg += "  " + hRet;
				errMsg += "\n";
				errMsg += RS.MB_ERR_MSG_ERR;
			}
			if (errMsg != null && errMsg.Trim().Length > 0)
				errMsg += "\n";


			this._errorMessageStr += errMsg;

			return false;
		}

		public static Element FormatElement(Document parentDoc, Element addToEle, string tag, string svalue)
		{
			return FormatElement(parentDoc , addToEle, tag, svalue, -1);
		}
		/********
		Format and add the specified element to the passed in parent element.
		********/
		public static Element FormatElement(Document parentDoc, Element addToEle, string tag, string svalue, int maxLength)
		{
			return FormatElement(parentDoc , addToEle, tag, svalue, maxLength, false);
		}

		/********
		Format and add the specified element to the passed in parent element.
		********/
		public static Element FormatElement(Document parentDoc, Element addToEle, string tag, string svalue, int maxLength, bool addEmpty)
		{
			// Returns null without adding anything for a blank value unless addEmpty is set. A
			// maxLength of zero or less means no truncation, e.g. "ABCDEF" with maxLength 4
			// becomes "ABCD".
			if (addEmpty == false)
			{
				if (svalue == null || svalue.Trim().Length == 0)
					return null;
			}

			if (svalue != null && svalue.Length > maxLength && maxLength > 0)
			{
				svalue = svalue.Substring(0, maxLength);
			}

			Element ele = parentDoc.CreateElement(XMLTagStrings.GetTag(tag));
			ele.Value = svalue;
			addToEle.AppendChild(ele);
			return ele;
		}

		public static Element FormatRefElement(Document parentDoc, Element addToEle, string refTag, string objectTag, string svalue)
		{
			return FormatRefElement(parentDoc , addToEle, refTag, objectTag, svalue, -1);
		}
		public static Element FormatRefElement(Document parentDoc, Element addToEle, string refTag, string objectTag, string svalue, int maxLength)
		{
			return FormatRefElement(parentDoc , addToEle, refTag, objectTag, svalue, maxLength, false);
		}
		/**
		Format and add the specified element to the passed in parent element.
		*******/
		public static Element FormatRefElement(Document parentDoc, Element addToEle, string refTag, string objectTag, string svalue, int maxLength, bool addEmpty)
		{
			if (addEmpty == false)
			{
				if (svalue == null || svalue.Trim().Length == 0)
					return null;
			}

			if (svalue != null && svalue.Length > maxLength && maxLength > 0)
			{
				svalue = svalue.Substring(0, maxLength);
			}

			// Produces <refTag><objectTag>value</objectTag></refTag>; the outer element is
			// returned.
			Element ele = parentDoc.CreateElement(XMLTagStrings.GetTag(refTag));
			Element ref_Ele = parentDoc.CreateElement(XMLTagStrings.GetTag(objectTag));
			ref_Ele.Value = svalue;
			ele.AppendChild(ref_Ele);
			addToEle.AppendChild(ele);
			return ele;
		}

		protected static string FormatDate(int year, int month, int day)
		{
			// A year of 0 means no date and gives an empty string; otherwise the result is
			// zero-padded, e.g. 2024,3,5 gives "2024-03-05". Month and day are not range-checked.
			if (year == 0)
				return "";
			
			string queryDate = String.Format("{0:d4}-{1:d2}-{2:d2}", year, month, day);
			return queryDate;
		}
		
		/// <summary>
		/// Our SDK has trouble with &amp_; i.e. & copy -> &amp &amp ; copy 
		/// so compensate
		/// </summary>
		/// <param name="toConvertStr"></param>
		protected  static void ConvertAmps(ref string  toConvertStr)
		{
			toConvertStr = toConvertStr.Replace ( "&amp;amp;", "&amp;") ;
			toConvertStr = toConvertStr.Replace ( "&amp;apos;", "&apos;") ;
			toConvertStr = toConvertStr.Replace ( "&amp;quot;", "&quot;") ;
			toConvertStr = toConvertStr.Replace ( "&amp;lt;", "&lt;") ;
			toConvertStr = toConvertStr.Replace ( "&amp;gt;", "&gt;") ;
			// Also removes a single space before an escaped apostrophe.
			toConvertStr = toConvertStr.Replace ( " &apos;", "&apos;") ;
		}

		public static bool IsEmpty(string toCheck)
		{
			if (toCheck == null || toCheck.Trim().Length == 0)
				return true;
			return false;
		}



		/// <summary>
		/// On failure converted is -1 rather than the TryParse default of 0, so callers should
		/// check the return value instead of the number.
		/// </summary>
		public static bool ToInt(string toConvert, out Int32 converted)
		{
			if (Int32.TryParse(toConvert, out converted) == true)
				return true;
			else
			{
				converted = -1;
				return false;
			}
		}
		
		public static bool ToDouble(string toConvert, out double converted)
		{
			if (Double.TryParse(toConvert, out converted) == true)
				return true;
			else
			{
				converted = -1;
				return false;
			}
		}

		public int GetErrorStatus()
		{
			return this._errorStatus;
		}

		public string GetErrorMsg()
		{
			return this._errorMessageStr;
		}

	}
}
