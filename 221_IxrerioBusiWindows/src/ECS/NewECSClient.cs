/*
 * Sends the admin claim-number request to the ECS URL through an ECSProxy and keeps the raw XML
 * reply as a string. Download rejects an empty URL and creates the proxy with default credentials
 * while the process-wide credential policy is cleared. It then maps a web error, another exception
 * or the reply into DownloadStatus, and always restores the policy and disposes the proxy.
 * ResponseXML parses whatever reply text is stored at the time it is read.
 */
using System;
using System.Net;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Windows.ECS
{
    /// <summary>
    /// ECS client that sends the request through ECSProxy.
    /// </summary>
    public class NewECSClient : IECSClient, IDisposable
    {
        private readonly string _ecsUrl;
        private readonly AdminReqDoc _reqDoc;
        private ECSProxy _proxy;
        /// <summary>
        /// Until a request succeeds, this placeholder message is what ResponseXML parses.
        /// </summary>
        private string _result = "<?xml version='1.0' encoding='UTF-8'?><Message><Body>Don't have a real response yet. This is a placeholder.</Body></Message>";

        public NewECSClient([NotNull] string ecsUrl, [NotNull] AdminReqDoc reqDoc)
        {
            _ecsUrl = ecsUrl;
            _reqDoc = reqDoc;

            WriteLog($"[ECS] ECSClient instance created using url {ecsUrl} and reqDoc with {reqDoc.Count} elements");
        }

        /// <summary>
        /// The finalizer passes false, so the managed proxy is not touched from the finalizer
        /// thread.
        /// </summary>
        ~NewECSClient()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // _proxy stays null until Download has created one.
                if (_proxy != null)
                {
                    _proxy.Dispose();
                }
            }
        }

        /// <summary>
        /// Debug logging happens only when DebugMode.DumpSmartObjects is set.
        /// </summary>
        private static void WriteLog(string msg)
        {
            if (DebugMode.DumpSmartObjects)
            {
                Log.WriteLog(LogLevel.Debug, msg);
            }
        }

        public void Download(ECSProjDetails ecsProjDetails)
        {
            WriteLog("[ECS] ECSClient.Download() invoked.");

            if (string.IsNullOrEmpty(_ecsUrl))
            {
                // With an empty URL no proxy is created, and the finally cleanup below is never
                // reached.
                ecsProjDetails.DownloadStatus = DownloadStatus.EmptyUrl;
                return;
            }

            WriteLog("[ECS] Creating ECSProxy.");
            // The policy is saved because MakeECSProxy sets the global
            // AuthenticationManager.CredentialPolicy to null, which affects the whole process.
            ICredentialPolicy savedPolicy = System.Net.AuthenticationManager.CredentialPolicy;
            _proxy = MakeECSProxy();

            try
            {
                SendRequestXML();
            }
            // Handle different web response types
            catch (WebException e)
            {
                // The returns in the catch blocks still run the finally block first, so the policy
                // is restored on every path.
                ecsProjDetails.DownloadStatus = DownloadStatus.FromWebException(_ecsUrl, e);
                return;
            }
            // Catch everything else
            catch (Exception ex)
            {
                ecsProjDetails.DownloadStatus = DownloadStatus.FromGenericException(ex);
                return;
            }
            // Clean up after the executed call
            finally
            {
                _proxy.Dispose();
                System.Net.AuthenticationManager.CredentialPolicy = savedPolicy;
            }

            // Reached only when SendRequestXML completed, so _result holds the server reply.
            ecsProjDetails.DownloadStatus = DownloadStatus.FromResponse(_result);
        }

        private void SendRequestXML()
        {
            string xmlString = StringifyRequestXml(_reqDoc);
            WriteLog($"[ECS] GetXmlString: '{xmlString}'");

            _result = _proxy.execute(xmlString);
            WriteLog($"[ECS] ECSProxy.execute() returned {_result}");
        }

        private ECSProxy MakeECSProxy()
        {
            ECSProxy proxy = new ECSProxy();
            System.Net.AuthenticationManager.CredentialPolicy = null;
            proxy.Url = _ecsUrl;
            proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            return proxy;
        }

        [NotNull]
        private string StringifyRequestXml(AdminReqDoc reqDoc)
        {
            // SaveToString gives the document as Base64, which is decoded back to text before it
            // is sent. If saving fails, an empty string is sent.
            if (reqDoc.SaveToString(out string data, false))
            {
                return SysConvert.ByteArrayToString(Convert.FromBase64String(data));
            }

            return string.Empty;
        }

        public XactDoc ResponseXML
        {
            get
            {
                // Each read builds a new document from the current _result text.
                XactDoc xr = new XactDoc();
                xr.Load(SysConvert.StringToByteArray(_result), false);
                return xr;
            }
        }
    }
}
