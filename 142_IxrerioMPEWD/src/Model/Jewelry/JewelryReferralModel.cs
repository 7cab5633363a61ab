using System;
using System.IO;
using System.Net;
using System.Text;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.Jewelry
{
    // JewelryRefferalModel: this is the data connection model to Jewelry;
    public class JewelryReferralModel : IModel
    {
        IJewelryInformationProvider _jewelryInfoProvider;

        public JewelryReferralModel(IJewelryInformationProvider jewelryInfoProvider)
        {
            _jewelryInfoProvider = jewelryInfoProvider;
        }


        /// <summary>
        /// Handles what to do in the case that the request we tried fails.
        /// </summary>.
        private void FAIL([CanBeNull] QuoteState state, [NotNull] JewelryQuoteFailureReason reason)
        {
            if (state != null)
            {
                _jewelryInfoProvider.JewelryQuote = state.OriginalDoc;
                // run the failure action the view specified
                state.FailureAction(reason);
            }
        }

        /// <summary>
        /// perform actions when service respond.
        /// </summary>
        /// <param name="state">state to indicate it is for what kind of request</param>
        /// <param name="data">response data as a string</param>
        private void performCallbackToViewModel([CanBeNull] QuoteState state, [NotNull] String data)
        {
            if (String.IsNullOrEmpty(data))
            {
                this.FAIL(state, JewelryQuoteFailureReason.GUID_DOESNT_MATCH);
                return;
            }
            performCallbackToViewModel(state, Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// perform actions when service respond.
        /// </summary>
        /// <param name="state">state to indicate it is for what kind of request</param>
        /// <param name="data">response data as bytes</param>
        private void performCallbackToViewModel([CanBeNull] QuoteState state, [NotNull] Byte[] data)
        {
            JewelryQuoteDoc responseDoc = new JewelryQuoteDoc();
            responseDoc.Load(data, false);

            // check if the service is working properly.
            if ((state == null) || (responseDoc.GUID != state.OriginalDoc.GUID))
            {
                this.FAIL(state, JewelryQuoteFailureReason.GUID_DOESNT_MATCH);
                return;
            }

            //otherwise the GUIDs match, and our answer has come back
            state.ResponseAction(responseDoc);
        }

        /// <summary>
        /// Exchange Jewelry References with Jewelry!!!
        /// </summary>.
        public void SendJeweleryReferral([NotNull] JewelryQuoteDoc jqDoc, [NotNull] Action<JewelryQuoteDoc> responseAction, [NotNull] Action<JewelryQuoteFailureReason> failureAction)
        {
            if (InternetConnection.Current.HasConnection)
            {
                try 
                {
                    byte[] jewelryQuoteAsBytes;
                    jqDoc.Save(out jewelryQuoteAsBytes, false, false);
                    string serviceUrl = jqDoc.WebServiceAddress;

                    WebRequest httpRequest = WebRequest.Create(serviceUrl);
                    // The state carries the request, bytes and callbacks through both async hops,
                    // so each callback needs no fields on the model.
                    QuoteState aQuoteState = new QuoteState(
                        responseAction,
                        failureAction,
                        jqDoc,
                        httpRequest,
                        jewelryQuoteAsBytes
                    );

                    httpRequest.ContentType = "text/xml";
                    httpRequest.Method = "POST";
                    httpRequest.Timeout = 60000; //ms, default is 100000
                    // The content length must equal the bytes written in
                    // WriteRequestStreamCallBack.
                    httpRequest.ContentLength = jewelryQuoteAsBytes.Length;

                    //note how we are passing our object to the status-bearing callback parameters so our responses all happen quick and easy
                    httpRequest.BeginGetRequestStream(new AsyncCallback(WriteRequestStreamCallBack), aQuoteState);
                }
                catch (Exception ex)
                {
                    Log.WriteLog(ex.Message);
                    // FAIL reads only the document and the failure action, so a state made here
                    // reports the failure whether or not the request's state was built.
                    this.FAIL(new QuoteState(responseAction, failureAction, jqDoc), JewelryQuoteFailureReason.CAUGHT_EXCEPTION_MAKING_REQUEST);
                }
            }
            else
            {
                this.FAIL(new QuoteState(responseAction, failureAction, jqDoc), JewelryQuoteFailureReason.NO_INTERNET_CONNECTION);
            }
        }
        
        /// <summary>
        /// Runs on a thread-pool thread, so the view's callbacks may also run off the UI thread.
        /// </summary>
        private void WriteRequestStreamCallBack([CanBeNull] IAsyncResult result)
        {
            //if they ever change their minds, WTF, don't know what I should here
            if (result == null)
            {
                //don't send them a failure, wtf. no state to say which it is for anyway
                Log.WriteLog("JewelryReferralModel.WriteRequestStreamCallBack received a null result");
                return;
            }

            // retrieve the typed state object we passed to the BeginGetRequestStream cmd
            QuoteState aQuoteState = (QuoteState)result.AsyncState;

            try
            {
                //once we're ready to write our reqeust stream, this is where this stuff happens
                Stream outStream = aQuoteState.Request.EndGetRequestStream(result);
                // The stream must be closed before BeginGetResponse, or the body is not finished
                // sending.
                outStream.Write(aQuoteState.OriginalDocAsBytes, 0, aQuoteState.OriginalDocAsBytes.Length);
                outStream.Close();

                //once we're done writing our request stream, set up and perform our response call
                aQuoteState.Request.BeginGetResponse(new AsyncCallback(QuoteServiceCallBack), aQuoteState);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.Message);
                this.FAIL(aQuoteState, JewelryQuoteFailureReason.CAUGHT_EXCEPTION_MAKING_REQUEST);
            }
        }

        /// <summary>
        /// The body is read as text and then re-encoded to UTF-8 bytes for loading; exceptions
        /// here, including HTTP error statuses thrown by EndGetResponse, are reported as read
        /// failures.
        /// </summary>
        public void QuoteServiceCallBack([CanBeNull] IAsyncResult result)
        {
            // if they ever change their minds, WTF, don't know what I should here
            if (result == null)
            {
                // don't send them a failure, wtf. no state to say which it is for anyway
                Log.WriteLog("JewelryReferralModel.QuoteServiceCallBack received a null result");
                return;
            }

            // retrieve the typed state object we passed to the BeginGetRequestStream cmd
            QuoteState aQuoteState = (QuoteState)result.AsyncState;

            try
            {
                //set up our response stuff and perform our response call
                WebResponse response = aQuoteState.Request.EndGetResponse(result);

                //get all our data and close our streams up
                Stream input = response.GetResponseStream();
                StreamReader reader = new StreamReader(input);
                string output = reader.ReadToEnd();
                reader.Close();
                input.Close();
                response.Close();

                performCallbackToViewModel(aQuoteState, output);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex.Message);
                if(aQuoteState.FailureAction != null)
                    this.FAIL(aQuoteState, JewelryQuoteFailureReason.CAUGHT_EXCEPTION_READING_RESPONSE);
            }
        }        
    }

    /// <summary>
    /// This object is used to handle our references back and forth.
    /// </summary>.
    internal class QuoteState
    {
        internal WebRequest Request { get; private set; }

        internal Byte[] OriginalDocAsBytes { get; private set; }

        internal JewelryQuoteDoc OriginalDoc { get; private set; }

        internal Action<JewelryQuoteDoc> ResponseAction { get; private set; }

        internal Action<JewelryQuoteFailureReason> FailureAction { get; private set; }

        public QuoteState(
                [NotNull] Action<JewelryQuoteDoc> responseAction,
                [NotNull] Action<JewelryQuoteFailureReason> failureAction,
                JewelryQuoteDoc originalDoc
            ) : this(responseAction, failureAction, originalDoc, null, null)
        { }

        public QuoteState(
                [NotNull] Action<JewelryQuoteDoc> responseAction, 
                [NotNull] Action<JewelryQuoteFailureReason> failureAction,
                JewelryQuoteDoc originalDoc,
                System.Net.WebRequest request,
                byte[] originalDocAsBytes
            )
        { 
            OriginalDoc = originalDoc;
            ResponseAction = responseAction;
            FailureAction = failureAction;
            Request = request;
            OriginalDocAsBytes = originalDocAsBytes;
        }
    }
}
