/*
 * Fetches a claim response from a gateway web service, or in test mode from local files, and hands
 * it to the caller as an XactDoc. A caller builds the client with the gateway URL and request
 * document, subscribes to ClientConnected and WarningMessage, calls Download, and then calls
 * GetResultDocument to parse the response. Download uses the local-file simulation when
 * DebugMode.ECSTest is set and the synchronous web call otherwise. Both paths leave the raw
 * response text in _result, the state that GetResultDocument later reads. ClientConnected fires
 * only when a non-blank response arrived, and failures are reported as text through
 * WarningMessage.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi.DataTransfer
{
    using System.IO;

    /// <summary>
    /// Manager class to handle client connections and transfers
    /// </summary>
    public class ECSClient : IDisposable
    {
        /// <summary>
        /// String URL to the ECS Gateway Service
        /// </summary>
        private readonly string _ecsUrl;

        /// <summary>
        /// Document that holds the data to send from the body
        /// </summary>
        private readonly AdminReqDoc _reqDoc;

        /// <summary>
        /// Storage for the result string
        /// </summary>
        private string _result;

        /// <summary>
        /// Invoked after the client is connected, but before the transfer has been done
        /// </summary>
        public event EventHandler ClientConnected;

        /// <summary>
        /// Invoked whever there's a warning message
        /// </summary>
        public event Action<string> WarningMessage;

        /// <summary>
        /// Instance of the WS proxy gateway for the web service
        /// </summary>
        private ECSProxy _proxy;

        /// <summary>
        /// Constructed with URL to send to and the document containing the request
        /// </summary>
        /// <param name="ecsUrl">URL of the WS gateway, include trailing slash</param>
        /// <param name="reqDoc">Document holding the body of the request to send</param>
        public ECSClient([NotNull] string ecsUrl, [NotNull] AdminReqDoc reqDoc)
        {
            // Both arguments are stored as given and nothing is sent until Download runs; reqDoc
            // is read here for its element count, so it must already be non-null.
            _ecsUrl = ecsUrl;
            _reqDoc = reqDoc;

            var msg = string.Format("[ECS] ECSClient instance created using url {0} and reqDoc with {1} elements", ecsUrl, reqDoc.Count);
            WriteLog(msg);
        }

        /// <summary>
        /// Runs Dispose(false), which releases nothing, because the proxy is a managed object that
        /// may already have been finalized on its own.
        /// </summary>
        ~ECSClient()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // _proxy is null until DownloadSync creates it, so a client that never reached the
                // gateway, or ran in test mode, has nothing to release here.
                if (_proxy != null)
                {
                    _proxy.Dispose();
                }
            }
        }

        /// <summary>
        /// Write out the given message to the debug log (if enabled)
        /// </summary>
        /// <param name="msg">String to write to log</param>
        private static void WriteLog(string msg)
        {
            // Messages are written only while DebugMode.DumpSmartObjects is on; otherwise every
            // [ECS] trace in this class costs only its string formatting.
            if (DebugMode.DumpSmartObjects)
            {
                Log.WriteLog(LogLevel.Message, msg);
            }
        }

        /// <summary>
        /// Do the download - decides automatically if DebugMode.ECSTest is enabled or if we 
        /// should use the Gateway service
        /// </summary>
        /// <returns>False if there was an error downloading</returns>
        public bool Download()
        {
            string msg = string.Format("[ECS] ECSClient.Download() invoked and DebugMode.ECSTest is {0}", DebugMode.ECSTest);
            WriteLog(msg);
            // Test mode skips the network entirely. A failure reason from the simulation is
            // forwarded through WarningMessage here, while the gateway path raises its own
            // warnings inside DownloadSync.
            if (DebugMode.ECSTest)
            {
                string errMsg;
                bool success = DoECSTest(out errMsg);
                if (!success)
                {
                    // Copying the event to a local before the null check keeps a handler removed
                    // on another thread from causing a call on null.
                    var act = this.WarningMessage;
                    if (act != null)
                    {
                        act(errMsg);
                    }
                }

                return success;
            }
            
            return this.DownloadSync();
        }

        /// <summary>
        /// Builds a fake gateway response with one record per claim number. Each record is filled
        /// with fixed sample participant, claimant, deductible, limit and coverage values; only the
        /// claim number, the derived policy ID and the two dates vary. An empty sequence yields a
        /// Message with an empty Body.
        /// </summary>
        [NotNull]
        internal static string GetECSTestXML([NotNull] IEnumerable<string> claimNumbers)
        {
            var sb = new StringBuilder();
            sb.Append("<?xml version='1.0' encoding='UTF-8' ?>\r\n");
            sb.Append("<Message>\r\n");
            sb.Append("  <Body>\r\n");

            foreach (var rawNum in claimNumbers)
            {
                // Each input is passed through AdminDownload.GetUnformattedClaim, and that result
                // is what appears as ClaimNumber.
                var claimNum = AdminDownload.GetUnformattedClaim(rawNum);
                // The claim is right-padded with zeros and cut to nine characters, so longer
                // claims are truncated: 12345 becomes 123450000 and 1234567890 becomes 123456789.
                var padded = (claimNum + "000000000").Substring(0, 9);
                // The policy ID moves the last five of those nine characters in front of the first
                // four: 123450000 gives 50000 + 1234 = 500001234.
                var policy = padded.Substring(4, 5) + padded.Substring(0, 4);
                sb.Append("    <JalterelAdminInfoVO>\r\n");
                sb.Append("      <ClaimNumber>" + claimNum + "</ClaimNumber>\r\n");
                sb.Append("      <ClaimID>1234567890</ClaimID>");
                sb.Append("      <Format>ECS 0</Format>\r\n");
                sb.Append("      <ParticipantPNIID>1</ParticipantPNIID>\r\n");
                sb.Append("      <ParticipantNameFirst>Fendanex</ParticipantNameFirst>\r\n");
                sb.Append("      <ParticipantNameLast>Corporate</ParticipantNameLast>\r\n");
                sb.Append("      <ParticipantStreet>1 Sample Plaza</ParticipantStreet>\r\n");
                sb.Append("      <ParticipantCity>Sampletown</ParticipantCity>\r\n");
                sb.Append("      <ParticipantState>UT</ParticipantState>\r\n");
                sb.Append("      <ParticipantZip>84000</ParticipantZip>\r\n");
                sb.Append("      <ParticipantPhoneHome>8005551111</ParticipantPhoneHome>\r\n");
                sb.Append("      <ParticipantPhoneWork>8005552222</ParticipantPhoneWork>\r\n");
                sb.Append("      <ParticipantPhoneCell>8005553333</ParticipantPhoneCell>\r\n");
                sb.Append("      <ParticipantEmailPersonal>personal@mail.example</ParticipantEmailPersonal>\r\n");
                sb.Append("      <ParticipantEmailBusiness>***UNAVAILABLE</ParticipantEmailBusiness>\r\n");
                sb.Append("      <LossLocationStreet>100 E 200 N</LossLocationStreet>\r\n");
                sb.Append("      <LossLocationCity>Sampletown</LossLocationCity>\r\n");
                sb.Append("      <LossLocationState>UT</LossLocationState>\r\n");
                sb.Append("      <LossLocationZipCode>84000</LossLocationZipCode>\r\n");
                sb.Append("      <PolicyID>" + policy + "</PolicyID>\r\n");
                sb.Append("      <PolicyType>G</PolicyType>\r\n");
                sb.Append("      <PolicyDescription>HOMEOWNER</PolicyDescription>\r\n");
                sb.Append("      <ReportingAgentCode>Agent</ReportingAgentCode>\r\n");
                // Both dates use MMddyyyy from the local clock, so the output changes from day to
                // day and the loss date is always one day before the recorded date.
                sb.Append("      <DateOfLoss>" + DateTime.Now.AddDays(-1).ToString("MMddyyyy") + "</DateOfLoss>\r\n");
                sb.Append("      <ClaimRecordedTimestamp>" + DateTime.Now.ToString("MMddyyyy") + "</ClaimRecordedTimestamp>\r\n");
                sb.Append("      <ClmGrpTypeCd>CC</ClmGrpTypeCd>\r\n");
                sb.Append("      <LossLatitude></LossLatitude>\r\n");
                sb.Append("      <LossLongitude></LossLongitude>\r\n");
                sb.Append("      <Claimant>\r\n");
                sb.Append("        <ClaimantParticipantID>2</ClaimantParticipantID>\r\n");
                sb.Append("        <ClaimantNameFirst>First</ClaimantNameFirst>\r\n");
                sb.Append("        <ClaimantNameLast>Claimant</ClaimantNameLast>\r\n");
                sb.Append("        <ClaimantStreet>Neighbor 1</ClaimantStreet>\r\n");
                sb.Append("        <ClaimantCity>Sampletown</ClaimantCity>\r\n");
                sb.Append("        <ClaimantState>UT</ClaimantState>\r\n");
                sb.Append("        <ClaimantZip>84000</ClaimantZip>\r\n");
                sb.Append("        <ClaimantPhoneHome>8005554444</ClaimantPhoneHome>\r\n");
                sb.Append("        <ClaimantPhoneWork>8005555555</ClaimantPhoneWork>\r\n");
                sb.Append("        <ClaimantPhoneCell>8005556666</ClaimantPhoneCell>\r\n");
                sb.Append("        <ClaimantEmailBusiness>business1@mail.example</ClaimantEmailBusiness>\r\n");
                sb.Append("        <ClaimantEmailPersonal>***UNAVAILABLE</ClaimantEmailPersonal>\r\n");
                sb.Append("      </Claimant>\r\n");
                sb.Append("      <Claimant>\r\n");
                sb.Append("        <ClaimantParticipantID>3</ClaimantParticipantID>\r\n");
                sb.Append("        <ClaimantNameFirst>Second</ClaimantNameFirst>\r\n");
                sb.Append("        <ClaimantNameLast>Claimant</ClaimantNameLast>\r\n");
                sb.Append("        <ClaimantStreet>Neighbor 2</ClaimantStreet>\r\n");
                sb.Append("        <ClaimantCity>Sampletown</ClaimantCity>\r\n");
                sb.Append("        <ClaimantState>UT</ClaimantState>\r\n");
                sb.Append("        <ClaimantZip>84000</ClaimantZip>\r\n");
                sb.Append("        <ClaimantPhoneHome>8005557777</ClaimantPhoneHome>\r\n");
                sb.Append("        <ClaimantPhoneWork>8005558888</ClaimantPhoneWork>\r\n");
                sb.Append("        <ClaimantPhoneCell>8005559999</ClaimantPhoneCell>\r\n");
                sb.Append("        <ClaimantEmailBusiness>business2@mail.example</ClaimantEmailBusiness>\r\n");
                sb.Append("        <ClaimantEmailPersonal>personal2@mail.example</ClaimantEmailPersonal>\r\n");
                sb.Append("      </Claimant>\r\n");
                sb.Append("      <Claimant>\r\n");
                sb.Append("        <ClaimantParticipantID>4</ClaimantParticipantID>\r\n");
                sb.Append("        <ClaimantNameFirst>Third</ClaimantNameFirst>\r\n");
                sb.Append("        <ClaimantNameLast>Claimant</ClaimantNameLast>\r\n");
                sb.Append("        <ClaimantStreet>Neighbor 3</ClaimantStreet>\r\n");
                sb.Append("        <ClaimantCity>Sampletown</ClaimantCity>\r\n");
                sb.Append("        <ClaimantState>UT</ClaimantState>\r\n");
                sb.Append("        <ClaimantZip>84000</ClaimantZip>\r\n");
                sb.Append("        <ClaimantPhoneHome>8005551234</ClaimantPhoneHome>\r\n");
                sb.Append("        <ClaimantPhoneWork>8005552345</ClaimantPhoneWork>\r\n");
                sb.Append("        <ClaimantPhoneCell>8005553456</ClaimantPhoneCell>\r\n");
                sb.Append("        <ClaimantEmailBusiness>***UNAVAILABLE</ClaimantEmailBusiness>\r\n");
                sb.Append("        <ClaimantEmailPersonal>***UNAVAILABLE</ClaimantEmailPersonal>\r\n");
                sb.Append("      </Claimant>\r\n");
                sb.Append("      <Deductibles>\r\n");
                sb.Append("        <DdctAmt>1000</DdctAmt>\r\n");
                sb.Append("        <DdctTypeCd>O</DdctTypeCd>\r\n");
                sb.Append("      </Deductibles>\r\n");
                sb.Append("      <Deductibles>\r\n");
                sb.Append("        <DdctAmt>***UNAVAILABLE</DdctAmt>\r\n");
                sb.Append("        <DdctTypeCd>E</DdctTypeCd>\r\n");
                sb.Append("      </Deductibles>\r\n");
                sb.Append("      <Limits>\r\n");
                sb.Append("        <LimitDesc>DWELLING EXTENSION</LimitDesc>\r\n");
                sb.Append("        <LimitAmt>18529    </LimitAmt>\r\n");
                sb.Append("      </Limits>\r\n");
                sb.Append("      <Limits>\r\n");
                sb.Append("        <LimitDesc>CONTENTS</LimitDesc>\r\n");
                sb.Append("        <LimitAmt>138966   </LimitAmt>\r\n");
                sb.Append("      </Limits>\r\n");
                sb.Append("      <Limits>\r\n");
                sb.Append("        <LimitDesc>ADDL LIVING EXPENSE</LimitDesc>\r\n");
                sb.Append("        <LimitAmt>ACTUAL   </LimitAmt>\r\n");
                sb.Append("      </Limits>\r\n");
                sb.Append("      <Limits>\r\n");
                sb.Append("        <LimitDesc>LIABILITY</LimitDesc>\r\n");
                sb.Append("        <LimitAmt>100000   </LimitAmt>\r\n");
                sb.Append("      </Limits>\r\n");
                sb.Append("      <Limits>\r\n");
                sb.Append("        <LimitDesc>MEDICAL EXPENSE PER PERSON</LimitDesc>\r\n");
                sb.Append("        <LimitAmt>1000     </LimitAmt>\r\n");
                sb.Append("      </Limits>\r\n");
                sb.Append("      <Limits>\r\n");
                sb.Append("        <LimitDesc>CODE UPGRADE</LimitDesc>\r\n");
                sb.Append("        <LimitAmt>***UNAVAILABLE</LimitAmt>\r\n");
                sb.Append("      </Limits>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>001</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>DWELLING - EARTHQUAKE</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>185288     </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>184000</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>002</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>DWELLING - INCREASED COST OF COMPLIANCE</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>2500       </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>2500</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>003</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>***UNAVAILABLE</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>185288     </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>184000</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>004</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>FAST FOOD RESTAURANTS - INCLUDES PIZZA PARLORS, SANDWICH SHOPS, DONUT SHOPS, CONCESSION STANDS, HAMBURGER ESTABLISHMENTS, ETC.  PREPARE AND SERVE FOOD AND NON-ALCOHOLIC BEVERAGES FOR CONSUMPTION EITHER ON OR OFF THE PREMISES.</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>26400      </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>26400</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>005</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>LOSS OF USE - BUSINESS INTERRUPTION, LOSS OF RENTS AND ALL TIME ELEMENT - NC - BC</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>0          </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>0</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>006</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>TERRORISM PREMIUM</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>26400      </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>26400</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>007</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription>UNSCHEDULED FARM PERSONAL PROPERTY - COLLISION, UPSET, OVERTURN OF AGRICULTURE EQUIPMENT - XC - BC</CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>26400      </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>26400</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("      <Coverages>\r\n");
                sb.Append("        <CoverageLineNumber>008</CoverageLineNumber>\r\n");
                sb.Append("        <CoverageCodeDescription></CoverageCodeDescription>\r\n");
                sb.Append("        <CoverageAmount>0         </CoverageAmount>\r\n");
                sb.Append("        <RiskAmount>0</RiskAmount>\r\n");
                sb.Append("      </Coverages>\r\n");
                sb.Append("    </JalterelAdminInfoVO>\r\n");
            }

            sb.Append("  </Body>\r\n");
            sb.Append("</Message>\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// Simulate how the ECS server would work by reading data from the ECSTest 
        /// directory. Will create if dirname/ECSResponse.xml doesn't exist
        /// </summary>
        /// <param name="reason">If bad, populated with reason why</param>
        /// <returns>False if bad</returns>
        private bool DoECSTest([CanBeNull] out string reason)
        {
            try
            {
                // GetFullPath resolves ECSTest against the current working directory, so the
                // simulation reads and writes wherever the process is running from at that moment.
                var dir = Path.GetFullPath("ECSTest");
                SysFile.CreateDirectoryIfNotExist(dir, false);

                var path = Path.Combine(dir, "ECSResponse.xml");
                // A hand-placed ECSResponse.xml takes precedence over generation. It is used as-is
                // after trimming, so its claims need not match the request.
                if (File.Exists(path))
                {
                    _result = File.ReadAllText(path).Trim();
                }
                else
                {
                    // Otherwise one fake record is generated per claim in the request body; a
                    // single blank claim number aborts the whole run with CLAIM_NUMBER_IS_BLANK
                    // before anything is written.
                    var claimNumbers = new List<string>();
                    foreach (AdminReqClaimNumDoc element in _reqDoc.ReqBody)
                    {
                        var tmpReq = AdminDownload.GetUnformattedClaim(element.ClaimNumber);
                        if (string.IsNullOrEmpty(tmpReq))
                        {
                            reason = RS.CLAIM_NUMBER_IS_BLANK;
                            return false;
                        }
                        
                        claimNumbers.Add(tmpReq);
                    }

                    // The generated text is also saved as ECSResponse.generated.xml, a different
                    // name from the file checked above, so later runs keep generating unless that
                    // copy is renamed to ECSResponse.xml.
                    _result = GetECSTestXML(claimNumbers);

                    // create the xml output
                    File.WriteAllText(Path.Combine(dir, "ECSResponse.generated.xml"), _result);
                }

                // An empty response still counts as success but raises no ClientConnected; a file
                // holding only whitespace trims to empty and ends up here.
                if (_result.Length > 0)
                {
                    this.OnClientConnected(this, new EventArgs());                    
                }
            }
            catch (Exception ex)
            {
                // Any exception from the file work or generation becomes a false result with the
                // exception message as the reason, which Download forwards through WarningMessage.
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Open a desktop connection to the target, download it, and then close it again, synchronously
        /// </summary>
        private bool DownloadSync()
        {
            var msg = "[ECS] Invoking ECSClient.DownloadSync()";
            WriteLog(msg);
            var act = this.WarningMessage;
            // A missing URL is reported and fails before any proxy is created, so _proxy stays
            // null and Dispose has nothing to do.
            if (string.IsNullOrEmpty(_ecsUrl))
            {
                if (act != null)
                {
                    act(RS.ECS_DOWNLOAD_URL_EMPTY);
                }

                return false;
            }

            // The proxy authenticates with CredentialCache.DefaultCredentials, the credentials of
            // the account the process runs under, and a new proxy is built on each call.
            msg = "[ECS] Creating ECSProxy";
            WriteLog(msg);

            // Build up the harness to connect to the web service
            _proxy = new ECSProxy
                {
                    Url = _ecsUrl,
                    Credentials = CredentialCache.DefaultCredentials
                };

            try
            {
                // The request goes out as plain XML text rebuilt from the document's base64 form;
                // if saving the document fails, an empty string is sent.
                var xml = this.GetXmlString();
                msg = string.Format("[ECS] GetXmlString: '{0}'", xml);
                WriteLog(msg);

                // Do the actual connection and get the results
                _result = _proxy.execute(xml);
                msg = string.Format("[ECS] ECSProxy.execute() returned {0}", _result);
                WriteLog(msg);
            }
            catch (Exception ex)
            {
                // Any exception from building the XML or from the call is reported through
                // WarningMessage and returns false, and _result keeps whatever it held before.
                if (act != null)
                {
                    act(ex.Message);
                }

                return false;
            }
            finally
            {
                // The proxy is disposed after each call, whether the call succeeded or threw, so
                // each proxy serves one request.
                _proxy.Dispose();
            }

            // was the connection successful
            if (_result != null && _result.Trim().Length > 0)
            {
                this.OnClientConnected(this, new EventArgs());
                return true;
            }

            // Both outcomes return true once the call completed. Callers that need to know whether
            // data arrived rely on ClientConnected or on GetResultDocument.
            return true;
        }

        /// <summary>
        /// Async., See: http://msdn.microsoft.com/en-us/library/ctac3079.aspx#Y2217
        /// </summary>
        protected void ConnectCallback([NotNull] IAsyncResult ar)
        {
            // Completion handler for an asynchronous execute on _proxy. It collects the response
            // into _result, reports a failure through WarningMessage, disposes the proxy, and
            // raises ClientConnected for a non-blank response, as DownloadSync does.
            try
            {
                _result = _proxy.Endexecute(ar);
            }
            catch (Exception ex)
            {
                _proxy.Dispose();
                var act = this.WarningMessage;
                if (act != null)
                {
                    act(ex.Message);
                }
            }

            _proxy.Dispose();

            // was the connection successful
            if (_result != null && _result.Trim().Length > 0)
            {
                this.OnClientConnected(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when the client is connected but before the transfer has occured - this lets
        /// the DataTransferProcess call preparation code if needed
        /// </summary>
        /// <param name="s">Sender</param>
        /// <param name="args">Event arguments</param>
        private void OnClientConnected([NotNull] object s, [NotNull] EventArgs args)
        {
            // Handlers run synchronously on the thread that received the response, inside Download
            // or the asynchronous callback, with this client as sender.
            var handler = this.ClientConnected;
            if (handler != null)
            {
                handler(s, args);
            }
        }

        /// <summary>
        /// Return the document as an xml string to send to the gateway, do not include the file header
        /// </summary>
        [NotNull]
        private string GetXmlString()
        {
            string base64;
            // SaveToString is called with false and yields base64. Those bytes are turned back
            // into text with SysConvert.ByteArrayToString, so the gateway gets XML text rather
            // than base64.
            if (_reqDoc.SaveToString(out base64, false))
            {
                return SysConvert.ByteArrayToString(Convert.FromBase64String(base64));
            }

            return string.Empty;
        }

        /// <summary>
        /// Once the response has been retrieved, load it into the document
        /// </summary>
        /// <param name="doc">Doc to load the actual response</param>
        /// <returns>True if there was a response to load</returns>
        public bool GetResultDocument([NotNull] ref XactDoc doc)
        {
            try
            {
                // Must be called after Download. The ref document is the caller's own, and Load
                // fills it in place. Any exception while converting or loading _result is
                // swallowed and reported as false, the same as Load returning false.
                return doc.Load(SysConvert.StringToByteArray(_result), false);
            }
            catch
            {
                // The result is probably blank
                return false;
            }
        }
    }
}
