/*
 * Client for an XML-over-HTTP user service. Each public operation builds one XID root element with
 * an authhash attribute and a single request element, posts it to the configured URL, and maps the
 * reply into a typed result. Most operations follow the same path: SendXidMessage, then
 * AddErrorToResponse, then GetStatus, then a reader keyed on the request element name plus
 * "Response". The three ticket and password-reset methods make their own upload inside a
 * catch-all. Instances hold only the URL, culture and two flags for choosing the WebClient, and
 * the process-wide certificate callback is set again before every request.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml.Linq;
using Core.Sys;

namespace Core.Sys
{
    /// <summary>
    /// Each call builds its own request document and WebClient, so no request state carries over
    /// between calls.
    /// </summary>
    public class XidClient
    {
        /// <summary>
        /// Appended to a request element name to give the reply element to read from; for example,
        /// CreateUser becomes CreateUserResponse.
        /// </summary>
        private const string RESPONSE_SUFFIX = "Response";

        public const int DEFAULT_SECURITY_LEVEL = 100;

        /// <summary>
        /// Element names used both to build requests and to find the matching parts of replies. XID
        /// is the root of every message in both directions.
        /// </summary>
        protected internal const string ELE_APPLICATION = "Application";
        protected internal const string ELE_APP_LOOKUP = "AppLookup";
        protected internal const string ELE_AUTHORIZE_USER = "AuthorizeUser";
        protected internal const string ELE_CREATE_USER = "CreateUser";
        protected internal const string ELE_CREATE_USER_APP = "CreateUserApp";
        protected internal const string ELE_UPDATE_USER = "UpdateUser";
        protected internal const string ELE_UPDATE_USER_APP = "UpdateUserApp";
        protected internal const string ELE_USER = "User";
        protected internal const string ELE_USER_APP = "UserApp";
        protected internal const string ELE_USER_LOOKUP = "UserLookup";
        protected internal const string ELE_XID = "XID";

        protected internal const string ELE_AUTHORIZE_TICKET = "AuthorizeTicket";
        protected internal const string ELE_APPLICATIONS = "Applications";
        protected internal const string ELE_TICKET = "Ticket";
        protected internal const string ELE_CREATE_TICKET = "CreateTicket";
        protected internal const string ELE_CREATE_TICKET_RESPONSE = "CreateTicketResponse";

        private const string ELE_CREATE_PW_RESET_TICKET = "CreatePwResetTicket";
        private const string ELE_CREATE_PW_RESET_TICKET_RESPONSE = "CreatePwResetTicketResponse";

        private const string ELE_CREATE_PW_RESET_EMAIL = "SendPwResetEmailRequest";
        private const string ELE_CREATE_PW_RESET_EMAIL_RESPONSE = "SendPwResetEmailResponse";

        /// <summary>
        /// Attributes on the User element of the reset-email request. email_lang takes the client's
        /// culture string.
        /// </summary>
        private const string ATTR_EMAIL_LANGUAGE = "email_lang";
        private const string ATTR_EMAIL_USE_SECONDARY = "email_use_secondary";

        private const string ATTR_USERID = "userid";
        private const string ATTR_TICKET = "ticket";
        /// <summary>
        /// GetStatus reads status and message from the reply root; authhash is written on the root
        /// of every request.
        /// </summary>
        protected internal const string ATTR_STATUS = "status";
        protected internal const string ATTR_MESSAGE = "message";
        protected internal const string ATTR_AUTHHASH = "authhash";

        private readonly Uri _url;
        private readonly string _culture;
        /// <summary>
        /// Together with _isSolveLioCall, selects which WebClient CreateWebClient builds.
        /// _isSolveLioCall takes precedence when both flags are set.
        /// </summary>
        private bool _fromLocalServer;
        private readonly bool _isSolveLioCall;

        /// <summary>
        /// The source query is appended as plain text. The combined string must form an absolute
        /// URI, otherwise the Uri constructor throws UriFormatException here rather than on the
        /// first request.
        /// </summary>
        public XidClient(string url, string culture, bool fromLocalServer = false, bool isSolveLioCall = false)
        {
            _url = new Uri(url + "?source=xid");
            _culture = culture;
            _fromLocalServer = fromLocalServer;
            _isSolveLioCall = isSolveLioCall;
        }

        /// <summary>
        /// Maps the loose arguments onto an XidFullUser and defers to the object overload. Creator
        /// ids of zero or less stay unset, the creation date is the current UTC time, and sendEmail
        /// is stored in IsEmailAuthenticated.
        /// </summary>
        [Obsolete("Use CreateUser with XidUser object", false)]
        public CreateUserResponse CreateUser(string login, string password,
            string email, string firstName, string lastName, string phoneNumber,
            long xidOfCreator = 0, int creatorAppID = 0, bool sendEmail = true)
        {
            XidFullUser user = new XidFullUser { Login = login, Email = email, FirstName = firstName, LastName = lastName, Phone = phoneNumber, CreateDate = DateTime.UtcNow, IsEmailAuthenticated = sendEmail };
            if (xidOfCreator > 0) user.CreatedByUser = xidOfCreator;
            if (creatorAppID > 0) user.CreatedByApp = creatorAppID;

            return CreateUser(user, password);
        }

        /// <summary>
        /// The password is passed to the user's fragment builder. A transport or parse failure sets
        /// ErrorCode -1 and skips GetStatus, so a null reply is never read. Otherwise status and
        /// message fill the result, and only on SUCCESS is the created user read from
        /// CreateUserResponse/User.
        /// </summary>
        public CreateUserResponse CreateUser(XidFullUser user, string password)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_CREATE_USER,
                        user.ToXmlFragment(password)
                    )
                )
            );

            bool errorOccured;
            CreateUserResponse result = new CreateUserResponse();
            var response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            if (result.Success) GetUserData(response, ELE_CREATE_USER + RESPONSE_SUFFIX, result);

            return result;
        }

        /// <summary>
        /// Sends a User element carrying only userid, login, password and email, so other user
        /// fields are not part of the request. XAttribute throws ArgumentNullException if login,
        /// password or email is null.
        /// </summary>
        [Obsolete("Use UpdateUser with XidUser object previously retrieved, otherwise data may be lost", false)]
        public UpdateUserResponse UpdateUser(long xid, string login, string password,
            string email, bool deleteUser)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_UPDATE_USER,
                        new XElement(
                            ELE_USER,
                            new XAttribute(ATTR_USERID, xid),
                            new XAttribute("login", login),
                            new XAttribute("password", password),
                            new XAttribute("email", email)
                        )
                    )
                )
            );

            return UpdateUser(xml);
        }

        /// <summary>
        /// Sends the fragment the XidUser produces, which has no password. The reply is parsed by
        /// the shared private overload.
        /// </summary>
        public UpdateUserResponse UpdateUser(XidUser user)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_UPDATE_USER,
                        user.ToXmlFragment()
                    )
                )
            );

            return UpdateUser(xml);
        }

        /// <summary>
        /// Same as the XidUser overload, except the password is handed to the XidFullUser fragment
        /// builder.
        /// </summary>
        public UpdateUserResponse UpdateUser(XidFullUser user, string password)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_UPDATE_USER,
                        user.ToXmlFragment(password)
                    )
                )
            );

            return UpdateUser(xml);
        }

        /// <summary>
        /// Shared send-and-parse step for the three public UpdateUser overloads. The updated user
        /// is read from UpdateUserResponse/User only when the status is SUCCESS.
        /// </summary>
        private UpdateUserResponse UpdateUser(XDocument xml)
        {
            UpdateUserResponse result = new UpdateUserResponse();

            bool errorOccured;
            XDocument response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            if (result.Success) GetUserData(response, ELE_UPDATE_USER + RESPONSE_SUFFIX, result);

            return result;
        }

        /// <summary>
        /// Creation needs both owning ids and rejects an object whose UserAppID is already set.
        /// Each check throws ArgumentException before any network call is made.
        /// </summary>
        public XidResponseWithUserApp CreateUserApp(XidUserApp userApp)
        {
            if (userApp.UserID == 0) throw new ArgumentException("userApp must have UserID property set when creating");
            if (userApp.AppID == 0) throw new ArgumentException("userApp must have AppID property set when creating");
            if (userApp.UserAppID != 0) throw new ArgumentException("userApp must not have UserAppID set when creating");

            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_CREATE_USER_APP,
                        userApp.ToXmlFragment()
                    )
                )
            );

            bool errorOccured;
            XidResponseWithUserApp result = new XidResponseWithUserApp();
            var response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            // The stored link is read from CreateUserAppResponse/UserApp and assigned only if it
            // loads.
            if (result.Success) GetUserAppData(response, ELE_CREATE_USER_APP + RESPONSE_SUFFIX, result);

            return result;
        }

        public XidResponseWithUserApp UpdateUserApp(XidUserApp userApp)
        {
            // Only UserAppID is checked; UserID and AppID are sent however the fragment holds
            // them.
            if (userApp.UserAppID == 0) throw new ArgumentException("userApp must have UserAppID set when updating");

            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_UPDATE_USER_APP,
                        userApp.ToXmlFragment()
                    )
                )
            );

            bool errorOccured;
            XidResponseWithUserApp result = new XidResponseWithUserApp();
            var response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            if (result.Success) GetUserAppData(response, ELE_UPDATE_USER_APP + RESPONSE_SUFFIX, result);

            return result;
        }

        public AuthorizeUserResponse AuthorizeUser(XidFullUser user, string password)
        {
            // Rejects a null user, an empty login or an empty password with ArgumentException.
            // Only the login is then taken from the object.
            if (user == null || string.IsNullOrEmpty(user.Login) || string.IsNullOrEmpty(password)) throw new ArgumentException("user must contain login and password in order to be authenticated");

            return AuthorizeUser(user.Login, password);
        }

        public AuthorizeUserResponse AuthorizeUser(string login, string password)
        {
            // The log records the login and only whether a password was given, never the password
            // text itself.
            HttpUtils.WriteLog(string.Format("XidClient::AuthorizeUser({0}, {1}) invoked", login, !string.IsNullOrEmpty(password)));
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_AUTHORIZE_USER,
                        new XElement(
                            ELE_USER,
                            new XAttribute("login", login),
                            new XAttribute("password", password)
                        )
                    )
                )
            );

            AuthorizeUserResponse result = new AuthorizeUserResponse();

            bool errorOccured;
            var response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);

            // With code 41, the days until the password expires are embedded in the message text;
            // ResolveErrorCode has already stripped the xid prefix from that text.
            if (result.ErrorCode == 41)
            {
                result.DaysUntilPasswordExpiration = ExtractDaysTillPasswordExpires(result.Message);
            }
            // Code 22 comes with a loginTrys count on the reply root. After a transport failure
            // ErrorCode is -1, so neither code branch runs and the null reply is not read here.
            if (result.ErrorCode == 22)
            {
                result.FailedLoginTries = GetFailedLoginTries(response);
            }
            // On success, both the user and the ticket attribute of the returned User element are
            // read. A missing ticket leaves Ticket null.
            if (result.Success)
            {
                GetUserData(response, ELE_AUTHORIZE_USER + RESPONSE_SUFFIX, result);
                GetTicketFromAuthorizeUser(response, result);
            }

            return result;
        }

        /// <summary>
        /// Returns the last run of digits in the message. For "Password expires in 12 days", index
        /// points at '2', numlen walks back over '1', numSize is 2, and "12" parses to 12. With no
        /// digit at all, index and numlen are both -1 and the method returns -1.
        /// </summary>
        private static int ExtractDaysTillPasswordExpires(string messageWithCodeAlreadyRemoved)
        {
            int index = messageWithCodeAlreadyRemoved.LastIndexOfAny(new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
            int numlen = index;
            while ((numlen > 0) && char.IsDigit(messageWithCodeAlreadyRemoved[numlen - 1]))
            {
                numlen--;
            }

            // Only true when no digit was found, because the loop never takes numlen below zero.
            if (numlen < 0)
            {
                return -1;
            }

            int numSize = 1 + index - numlen;
            int ret;
            // TryParse still fails for a digit run too long for int, which also yields -1.
            if (int.TryParse(messageWithCodeAlreadyRemoved.Substring(numlen, numSize), out ret))
            {
                return ret;
            }

            return -1;
        }

        /// <summary>
        /// Posts directly instead of going through SendXidMessage, so nothing is logged. The bare
        /// catch turns any exception into ErrorCode -1 with the connection message, whether it
        /// comes from the upload, the XML parse or the reply reading.
        /// </summary>
        public CreateTicketResponse CreateTicketWithUserId(string userId)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_CREATE_TICKET,
                        new XElement(
                            ELE_TICKET,
                            new XAttribute(ATTR_USERID, userId)
                        )
                    )
                )
            );

            InitiateSSLTrust();
            WebClient client = CreateWebClient();

            CreateTicketResponse result = new CreateTicketResponse();
            try
            {
                string responseXmlAsText = client.UploadString(_url, xml.ToString());
                XDocument res = LoadXml(responseXmlAsText);
                GetStatus(res, result);
                if (result.Success)
                {
                    // A SUCCESS status without CreateTicketResponse/Ticket/@ticket is downgraded
                    // to failure, so this method never returns Success without a ticket.
                    if (!GetTicketFromResponse(res, result))
                    {
                        result.Success = false;
                        result.Message = "Malformed XID response";
                    }
                }
            }
            catch
            {
                // Only throw this error if network issue occured
                result.ErrorCode = -1;
                result.Message = "Unable to connect to XID";
            }

            return result;
        }

        /// <summary>
        /// Same pattern as CreateTicketWithUserId. Here the user id sits on a User element under
        /// CreatePwResetTicket, and the ticket is read from CreatePwResetTicketResponse.
        /// </summary>
        public CreateTicketResponse CreatePwdResetTicketWithUserId(string userId)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_CREATE_PW_RESET_TICKET,
                        new XElement(
                            ELE_USER,
                            new XAttribute(ATTR_USERID, userId)
                        )
                    )
                )
            );

            InitiateSSLTrust();
            WebClient client = CreateWebClient();

            CreateTicketResponse result = new CreateTicketResponse();
            try
            {
                string responseXmlAsText = client.UploadString(_url, xml.ToString());
                XDocument res = LoadXml(responseXmlAsText);
                GetStatus(res, result);
                if (result.Success)
                {
                    if (!GetPwResetTicketFromResponse(res, result))
                    {
                        result.Success = false;
                        result.Message = "Malformed XID response";
                    }
                }
            }
            catch
            {
                // Only throw this error if network issue occured
                result.ErrorCode = -1;
                result.Message = "Unable to connect to XID";
            }

            return result;
        }

        /// <summary>
        /// Walks XID/CreatePwResetTicketResponse/Ticket and copies its ticket attribute. Returns
        /// false at the first missing step and leaves Ticket untouched.
        /// </summary>
        private static bool GetPwResetTicketFromResponse([NotNull] XDocument responseAsXML, [NotNull] CreateTicketResponse responseAsObject)
        {
            XElement xidEle;
            if ((xidEle = responseAsXML.Element("XID")) != null)
            {
                XElement createTkt;
                if ((createTkt = xidEle.Element(ELE_CREATE_PW_RESET_TICKET_RESPONSE)) != null)
                {
                    XElement tkt;
                    if ((tkt = createTkt.Element(ELE_TICKET)) != null)
                    {
                        XAttribute tktVal;
                        if ((tktVal = tkt.Attribute(ATTR_TICKET)) != null)
                        {
                            responseAsObject.Ticket = tktVal.Value;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Requests the reset email in the client's culture, with the secondary-address flag
        /// written as Y or F. A ticket is still expected in the reply, and its absence turns a
        /// SUCCESS into a failure.
        /// </summary>
        public CreateTicketResponse CreatePwdResetEmailWithUserId(string userId, bool emailUseSecondary = false)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_CREATE_PW_RESET_EMAIL,
                        new XElement(
                            ELE_USER,
                            new XAttribute(ATTR_USERID, userId),
                            new XAttribute(ATTR_EMAIL_LANGUAGE, _culture),
                            new XAttribute(ATTR_EMAIL_USE_SECONDARY, emailUseSecondary ? "Y" : "F")
                        )
                    )
                )
            );

            InitiateSSLTrust();
            WebClient client = CreateWebClient();

            CreateTicketResponse result = new CreateTicketResponse();
            try
            {
                string responseXmlAsText = client.UploadString(_url, xml.ToString());
                XDocument res = LoadXml(responseXmlAsText);
                GetStatus(res, result);
                if (result.Success)
                {
                    if (!GetPwResetEmailFromResponse(res, result))
                    {
                        result.Success = false;
                        result.Message = "Malformed XID response";
                    }
                }
            }
            catch
            {
                // Only throw this error if network issue occured
                result.ErrorCode = -1;
                result.Message = "Unable to connect to XID";
            }

            return result;
        }

        /// <summary>
        /// Same walk as the reset-ticket reader, but under SendPwResetEmailResponse.
        /// </summary>
        private static bool GetPwResetEmailFromResponse([NotNull] XDocument responseAsXML, [NotNull] CreateTicketResponse responseAsObject)
        {
            XElement xidEle;
            if ((xidEle = responseAsXML.Element("XID")) != null)
            {
                XElement metEmail;
                if ((metEmail = xidEle.Element(ELE_CREATE_PW_RESET_EMAIL_RESPONSE)) != null)
                {
                    XElement tkt;
                    if ((tkt = metEmail.Element(ELE_TICKET)) != null)
                    {
                        XAttribute tktVal;
                        if ((tktVal = tkt.Attribute(ATTR_TICKET)) != null)
                        {
                            responseAsObject.Ticket = tktVal.Value;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The lookup variants differ only in which User attribute or fragment identifies the user.
        /// All are sent as UserLookup and parsed by the shared private overload.
        /// </summary>
        public UserLookupResponse UserLookup(string login)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_USER_LOOKUP,
                        new XElement(
                            ELE_USER,
                            new XAttribute("login", login)
                        )
                    )
                )
            );

            return UserLookup(xml);
        }

        /// <summary>
        /// The argument is written as the userid attribute, whatever its name says.
        /// </summary>
        public UserLookupResponse UserLookupById(string login)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_USER_LOOKUP,
                        new XElement(
                            ELE_USER,
                            new XAttribute(ATTR_USERID, login)
                        )
                    )
                )
            );

            return UserLookup(xml);
        }

        public UserLookupResponse UserLookupByEmail(string email)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_USER_LOOKUP,
                        new XElement(
                            ELE_USER,
                            new XAttribute("email", email)
                        )
                    )
                )
            );

            return UserLookup(xml);
        }

        /// <summary>
        /// The user object's own fragment decides which identifying fields are sent.
        /// </summary>
        public UserLookupResponse UserLookupByPartialUser(XidUser user)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_USER_LOOKUP,
                        user.ToXmlFragment()
                    )
                )
            );

            return UserLookup(xml);
        }

        /// <summary>
        /// On success the found user is read from UserLookupResponse/User. A SUCCESS reply without
        /// a user that loads leaves User as the result object started.
        /// </summary>
        private UserLookupResponse UserLookup(XDocument xml)
        {
            HttpUtils.WriteLog("XidClient::UserLookup() invoked");
            UserLookupResponse result = new UserLookupResponse();

            bool errorOccured;
            XDocument response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            if (result.Success) GetUserData(response, ELE_USER_LOOKUP + RESPONSE_SUFFIX, result);

            return result;
        }

        /// <summary>
        /// Exchanges a ticket for the user it belongs to. The result is built as a
        /// UserLookupResponse and returned as an XidResponseWithUser, with the user read from
        /// AuthorizeTicketResponse/User.
        /// </summary>
        public XidResponseWithUser AuthorizeTicket(string ticket)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                       ELE_AUTHORIZE_TICKET,
                        new XElement(
                            ELE_TICKET,
                            new XAttribute(ATTR_TICKET, ticket)
                        )
                    )
                )
            );

            bool errorOccured;
            UserLookupResponse result = new UserLookupResponse();
            var response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            if (result.Success) GetUserData(response, ELE_AUTHORIZE_TICKET + RESPONSE_SUFFIX, result);

            return result;
        }

        /// <summary>
        /// Looks up an application by appid and collects the Application elements under
        /// AppLookupResponse/Applications.
        /// </summary>
        public XidResponseWithApps AppLookup(string appId)
        {
            XDocument xml = new XDocument(
                new XElement(
                    ELE_XID,
                    new XAttribute(ATTR_AUTHHASH, GenAuthHash()),
                    new XElement(
                        ELE_APP_LOOKUP,
                        new XElement(
                            ELE_APPLICATION,
                            new XAttribute("appid", appId)
                        )
                    )
                )
            );

            bool errorOccured;
            XidResponseWithApps result = new XidResponseWithApps();
            var response = SendXidMessage(xml, out errorOccured);
            if (!AddErrorToResponse(result, errorOccured)) GetStatus(response, result);
            if (result.Success) GetApplicationInfo(response, ELE_APP_LOOKUP + RESPONSE_SUFFIX, result);

            return result;
        }

        /// <summary>
        /// Replaces the process-wide ServicePointManager certificate callback, so it governs every
        /// connection in the AppDomain that consults it, not only these calls. Every request path
        /// here calls it again before connecting, and any exception from the assignment is
        /// swallowed.
        /// </summary>
        public static void InitiateSSLTrust()
        {
            try
            {
                //Only accept certificates that pass the standard checks
                ServicePointManager.ServerCertificateValidationCallback =
                    delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// _isSolveLioCall wins first. _fromLocalServer uses a plain WebClient with Proxy set to
        /// null, so no proxy is used. Otherwise the HttpUtils factory is used. The same three
        /// headers are added in every case, and Accept-Language carries the constructor's culture.
        /// </summary>
        private WebClient CreateWebClient()
        {
            WebClient client;
            if (_isSolveLioCall)
            {
                client = HttpUtils.CreateSFLoginWebclient();
            }
            else if (_fromLocalServer)
            {
                client = new WebClient { Proxy = null };
            }
            else
            {
                client = (WebClient)HttpUtils.CreateWebClient();
            }

            client.Headers.Add(HttpRequestHeader.ContentType, "text/xml");
            client.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 5.5; Windows NT 4.0)");
            client.Headers.Add(HttpRequestHeader.AcceptLanguage, _culture);

            return client;
        }

        /// <summary>
        /// Returns the parsed reply, or null with errorOccurred set to true when the upload or the
        /// parse throws. The exception is logged and not rethrown, so callers must check the flag
        /// before touching the returned document.
        /// </summary>
        private XDocument SendXidMessage(XDocument xml, out bool errorOccurred)
        {
            errorOccurred = false;

            InitiateSSLTrust();
            WebClient client = CreateWebClient();

            XDocument response = null;
            try
            {
                HttpUtils.WriteLog(string.Format("XidClient::SendXidMessage() is uploading to {0}", _url));
                string responseXmlAsText = client.UploadString(_url, xml.ToString());
                // Logs only the length of the reply. A null reply is logged as 0 characters and
                // then fails inside LoadXml, which lands in the catch.
                HttpUtils.WriteLog(string.Format("XidClient::SendXidMessage() received response of {0} characters", responseXmlAsText == null ? 0 : responseXmlAsText.Length));

                response = LoadXml(responseXmlAsText);
            }
            catch (Exception ex)
            {
                HttpUtils.WriteExceptionToLog(ex);
                // Only throw this error if network issue occured
                errorOccurred = true;
            }

            return response;
        }

        /// <summary>
        /// Marks a transport failure on the result and returns the same flag. This lets callers
        /// write if (!AddErrorToResponse(...)) GetStatus(...) and skip parsing a null reply.
        /// </summary>
        private static bool AddErrorToResponse(XidResponse result, bool error)
        {
            if (error)
            {
                result.ErrorCode = -1;
                result.Message = "Unable to connect to XID";
            }
            return error;
        }

        /// <summary>
        /// A missing root, a missing loginTrys attribute or a non-numeric value all give 0.
        /// </summary>
        private static int GetFailedLoginTries(XDocument response)
        {
            var ele = response.Element(ELE_XID);
            if (ele != null)
            {
                var attr = ele.Attribute("loginTrys");
                int loginTries = 0;
                if (attr != null && Int32.TryParse(attr.Value, out loginTries))
                {
                    return loginTries;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets Success only to true, comparing case-insensitively through ToUpper, so any other
        /// status leaves Success as it was. A message attribute, when present, is passed to
        /// ResolveErrorCode even on success.
        /// </summary>
        private static void GetStatus(XDocument response, XidResponse result)
        {
            XElement xidEle = response.Element(ELE_XID);
            if (xidEle != null)
            {
                XAttribute status = xidEle.Attribute(ATTR_STATUS);
                if ((status != null) && (status.Value.ToUpper() == "SUCCESS"))
                {
                    result.Success = true;
                }

                XAttribute msg = xidEle.Attribute(ATTR_MESSAGE);
                if (msg != null)
                {
                    ResolveErrorCode(msg.Value, result);
                }
            }
        }

        /// <summary>
        /// Splits messages of the form xid&lt;code&gt;:&lt;text&gt;. "xid41:Password expires in 5
        /// days" gives ErrorCode 41 and Message "Password expires in 5 days". Text that does not
        /// start with lowercase xid, matched ordinally, is kept whole with ErrorCode -1.
        /// </summary>
        private static void ResolveErrorCode(string msg, XidResponse result)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }

            var xidIndex = msg.IndexOf("xid", StringComparison.Ordinal);

            if (xidIndex != 0)
            {
                // message is not in format of "xid-123:a=b;c=d"
                result.ErrorCode = -1;
                result.Message = msg;
                return;
            }

            // A missing colon (index -1), or a colon inside the first three characters, also falls
            // back to code -1 with the whole text.
            var sepIndex = msg.IndexOf(':');
            if (sepIndex < 3)
            {
                // message is not in format of "xid-123:a=b;c=d"
                result.ErrorCode = -1;
                result.Message = msg;
                return;
            }
            int errCode;
            // Takes the trimmed characters between the prefix and the colon. If they do not parse,
            // ErrorCode keeps its earlier value while Message still loses the prefix; for example,
            // "xid:text" leaves the code unchanged and sets Message to "text".
            var code = msg.Substring(3, sepIndex - 3).Trim();
            if (int.TryParse(code, out errCode))
            {
                result.ErrorCode = errCode;
            }

            result.Message = msg.Substring(sepIndex + 1).Trim();
        }

        /// <summary>
        /// Builds a fresh user and assigns it only if the named reply element exists and its User
        /// child loads. A failed load therefore never replaces result.User.
        /// </summary>
        private static void GetUserData(XDocument response, string eleName, XidResponseWithUser result)
        {
            XidFullUser user = new XidFullUser();
            XElement xidEle = response.Element(ELE_XID);
            if (xidEle != null)
            {
                XElement createEle = xidEle.Element(eleName);
                if (createEle != null && user.LoadFromXmlFragment(createEle.Element(ELE_USER)))
                {
                    result.User = user;
                }
            }
        }

        /// <summary>
        /// Same pattern as GetUserData, but for the UserApp child. A failed load leaves
        /// result.UserApp unchanged.
        /// </summary>
        private static void GetUserAppData(XDocument response, string eleName, XidResponseWithUserApp result)
        {
            XidUserApp userApp = new XidUserApp();
            XElement xidEle = response.Element(ELE_XID);
            if (xidEle != null)
            {
                XElement createEle = xidEle.Element(eleName);
                if (createEle != null && userApp.LoadFromXmlFragment(createEle.Element(ELE_USER_APP)))
                {
                    result.UserApp = userApp;
                }
            }
        }

        /// <summary>
        /// Appends to result.Apps rather than replacing it, and skips any Application element that
        /// fails to load. A missing XID, response or Applications element leaves the list
        /// unchanged.
        /// </summary>
        private static void GetApplicationInfo(XDocument response, string responseElement, XidResponseWithApps result)
        {
            var xidEle = response.Element(ELE_XID);
            if (xidEle != null)
            {
                XElement respElement = xidEle.Element(responseElement);
                if (respElement != null)
                {
                    var appsEle = respElement.Element(ELE_APPLICATIONS);
                    if (appsEle != null)
                    {
                        var applications = appsEle.Elements(ELE_APPLICATION);
                        applications.ForEach(xapp =>
                        {
                            var application = new XidApplication();
                            if (application.LoadFromXmlFragment(xapp))
                            {
                                result.Apps.Add(application);
                            }
                        });
                    }

                }

            }
        }

        private static bool GetTicketFromAuthorizeUser([NotNull] XDocument responseAsXML, [NotNull] AuthorizeUserResponse responseAsObject)
        {
            XElement xidEle;
            if ((xidEle = responseAsXML.Element("XID")) != null)
            {
                XElement authEle;
                if ((authEle = xidEle.Element("AuthorizeUserResponse")) != null)
                {
                    XElement userEle;
                    if ((userEle = authEle.Element("User")) != null)
                    {
                        XAttribute ticket;
                        if ((ticket = userEle.Attribute("ticket")) != null)
                        {
                            responseAsObject.Ticket = ticket.Value;
                            return true;
                        }
                    }
                }
            }

            responseAsObject.Ticket = null;

            return false;
        }

        private static bool GetTicketFromResponse([NotNull] XDocument responseAsXML, [NotNull] CreateTicketResponse responseAsObject)
        {
            XElement xidEle;
            if ((xidEle = responseAsXML.Element("XID")) != null)
            {
                XElement createTkt;
                if ((createTkt = xidEle.Element(ELE_CREATE_TICKET_RESPONSE)) != null)
                {
                    XElement tkt;
                    if ((tkt = createTkt.Element(ELE_TICKET)) != null)
                    {
                        XAttribute tktVal;
                        if ((tktVal = tkt.Attribute(ATTR_TICKET)) != null)
                        {
                            responseAsObject.Ticket = tktVal.Value;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Built only from the current UTC date: two-digit day and month, the literal letters XID,
        /// then the two-digit year. Every request on the same UTC day carries the same value, and
        /// it changes at UTC midnight.
        /// </summary>
        private static string GenAuthHash()
        {
            return (DateTime.UtcNow).ToString("ddMMXIDyy");
        }

        /// <summary>
        /// Malformed XML throws XmlException and null text makes StringReader throw
        /// ArgumentNullException. The callers' catch blocks turn both into the connection error.
        /// </summary>
        private static XDocument LoadXml(string xml)
        {
            return XDocument.Load(new System.IO.StringReader(xml));
        }
    }
}
