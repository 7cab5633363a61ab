/*
 * Provides the shared base for attachment caches that store named streams through an
 * XactStorageServiceClient. Each instance opens with a profile code and a GUID and hands real
 * storage work to the abstract async members, while the blocking Put/Get methods wait on those
 * async calls and the byte-array methods adapt them through memory streams. Static state is shared
 * by every instance: the JSON token stored by InitializeAuthenticationToken, a dictionary of
 * per-profile keys fetched under an event-based lock, a lazily built anonymous client and a
 * resolved base URL. Each cache's identity and its queue of dirty attachment names are persisted
 * as XML by XssCacheControl and CacheID, and CacheID also derives the cache's storage paths. Key
 * lookups always send whatever token InitializeAuthenticationToken last stored.
 */
namespace Ixrerio.Busi.XssCache
{
    using Core.Data;
    using Core.Sys;
    using Xss.Busi;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    public abstract class XssCacheBase : IXssCache, IDisposable
    {
        #region Protected Constants
        /// <summary>
        /// 16 * 1024 = 16384 bytes.
        /// </summary>
        protected const Int32 BUFFER_LEN = 16 * 1024;
        protected const string IXRERIO_KEY_ID_PREFIX = "ixrerio"; 
        /// <summary>
        /// Passed as the service ID to both AliveAsync and RequestCredentialsAsync.
        /// </summary>
        protected const string IXRERIO_AUTH_SERVICE_ID = "ixrerio"; 
        protected const Int32 DEFAULT_DOWNLOAD_RETRY_COUNT = 10;
        #endregion

        #region Protected Variables
        protected bool _disposed = false;
        protected XssCacheControl _instanceCacheControl;
        #endregion

        #region Static Variables
        /// <summary>
        /// Shared client built with null credentials on first use by GetXssClientAsync and reused
        /// after that; it serves liveness checks and credential requests, not per-cache storage.
        /// </summary>
        private static XactStorageServiceClient _xssClient;
        private readonly static Dictionary<string, string> _cachedXssKeyIDs = new Dictionary<string, string>();  // maps xss KeyID-s to their Base64Key-s
        /// <summary>
        /// Created signaled so the first waiter gets through. An event is used rather than a lock
        /// statement because the holder releases it from an async completion callback, which may
        /// run on a different thread from the one that acquired it.
        /// </summary>
        private readonly static AutoResetEvent _acquireXssKeysLock = new AutoResetEvent(true);

        private static Action<AuthenticationFailure, string> CredentialFailureCallback;

        /// <summary>
        /// JSON text built by InitializeAuthenticationToken; it stays null until that method runs
        /// and is sent as-is on every key fetch.
        /// </summary>
        protected static string _xssAuthenticationToken;

        /// <summary>
        /// Moves Uninitialized to NewTokenSet when a token is stored, then to InProgress while keys
        /// are fetched, then to Available once the fetch completes.
        /// </summary>
        protected static XSSKeyIdState _xssKeyIdState = XSSKeyIdState.Uninitialized;

        /// <summary>
        /// When set, ObtainXssKeysAsync skips the network and passes this delegate the cleared key
        /// dictionary to fill.
        /// </summary>
        public static Action<Dictionary<string, string>> UnitTestCredentialAcquisition;
        #endregion

        #region Protected Delegates
        //pass a Dictionary<string, string> that will contain KeyID->Base64Key strings
        protected delegate void ObtainAuthenticationKeys(Action<bool, Dictionary<string, string>> onComplete);
        #endregion

        #region Protected Events
        /// <summary>
        /// Starts unsignaled; InitializeAuthenticationToken sets it, which releases exactly one
        /// waiter because it is an auto-reset event.
        /// </summary>
        protected static readonly AutoResetEvent _clientWorkerSem = new AutoResetEvent(false);
        #endregion

        #region Protected Enums
        protected enum XSSKeyIdState
        {
            Uninitialized = 0,
            NewTokenSet = 1,
            InProgress,
            Available
        }

        public enum AuthenticationFailure
        {
            NotAuthorized,
            None  // this indicates that any preceding active errors have cleared - so you can recreate any objects that were unavailable because of the error
        }
        #endregion

        #region Protected DataContracts
        /// <summary>
        /// Serialized to JSON by InitializeAuthenticationToken; the DataMember names fix the JSON
        /// keys to keycode, param and profiles.
        /// </summary>
        [DataContract]
        public class AuthenticationToken
        {
            [DataMember(Name = "keycode")]
            public string KeyCode { get; set; }

            [DataMember(Name = "param")]
            public string AuthSvrParam { get; set; }

            [DataMember(Name = "profiles")]
            public List<string> ProfileCodes { get; set; }
        }
        #endregion

        #region Protected Xml Serializables
        /// <summary>
        /// Persisted control data for one cache: its CacheID plus a queue of attachment names still
        /// marked dirty.
        /// </summary>
        public class XssCacheControl : IXmlSerializable
        {
            public CacheID CacheID;
            public Deque<string> DirtyAttachments;

            public bool HasDirtyAttachments => DirtyAttachments.Count > 0;

            /// <summary>
            /// Credentialed client for this cache, filled in lazily by GetInstanceXssClientAsync;
            /// it is never written by WriteXml.
            /// </summary>
            public XactStorageServiceClient XssClient;
            public bool FlushInProgress;
            public bool IsDeleted;

            public XssCacheControl()
            {
                CacheID = new CacheID();
                DirtyAttachments = new Deque<string>();

                IsDeleted = false;
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(XmlReader reader)
            {
                XmlSerializer ser1 = new XmlSerializer(typeof(CacheID));
                XmlSerializer ser2 = new XmlSerializer(typeof(List<string>));

                reader.MoveToContent();

                // first part of cacheControl file is a CacheID
                reader.ReadStartElement();
                CacheID = (CacheID)ser1.Deserialize(reader);

                // second part is a list of Dirty Attachments
                reader.ReadStartElement();
                // A self-closing list element means there are no dirty attachments. In that case
                // the deque from the constructor stays empty, the list element is skipped and the
                // wrapper end element is consumed.
                if (!reader.IsEmptyElement)
                {
                    var list = (List<string>)ser2.Deserialize(reader);
                    DirtyAttachments = new Deque<string>(list);
                    reader.ReadEndElement();
                }
                else
                {
                    reader.Skip();
                    reader.ReadEndElement();
                }

                // The client is not persisted, so after a load it is cleared and
                // GetInstanceXssClientAsync rebuilds it on first use.
                XssClient = null;
            }

            public void WriteXml(XmlWriter writer)
            {
                // Writes two sibling elements, the CacheID and then the list, so the caller must
                // supply the enclosing element that ReadXml expects to find.
                XmlSerializer ser1 = new XmlSerializer(typeof(CacheID));
                XmlSerializer ser2 = new XmlSerializer(typeof(List<string>));

                // write first root element
                ser1.Serialize(writer, CacheID);

                // write second root element
                ser2.Serialize(writer, DirtyAttachments);
            }
        }

        /// <summary>
        /// Identifies one cache by profile code and GUID and derives its key ID, bucket names and
        /// subdirectory paths from them.
        /// </summary>
        public class CacheID : IXmlSerializable
        {
            System.Guid _guid;
            string _bucket;
            string _shortBucket;

            public CacheID()
            {
                ProfileCode = string.Empty;
                // SubDirPath stays null until the Guid setter runs, so Name and ShortName need
                // Guid to be set first.
                _guid = default(System.Guid);
            }

            public string ProfileCode { get; set; }

            /// <summary>
            /// For ProfileCode "ABC" this gives "ixrerio_ABC". It is lower-cased before any
            /// dictionary lookup.
            /// </summary>
            public string XssKeyID => IXRERIO_KEY_ID_PREFIX + "_" + ProfileCode;

            public string Guid
            {
                get => _guid.ToString();
                set
                {
                    // new System.Guid throws on null or malformed text, so a bad Guid attribute
                    // fails ReadXml.
                    _guid = new System.Guid(value);
                    string guidText = _guid.ToString();
                    // Splits the hyphenated 36-character GUID text into three folders, dropping
                    // the hyphens between the middle groups: 0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9
                    // becomes 0a1b2c3d / 4e5f60718293 / a4b5c6d7e8f9.
                    SubDirPath = Path.Combine(guidText.Substring(0, 8), guidText.Substring(9, 4) + guidText.Substring(14, 4) + guidText.Substring(19, 4), guidText.Substring(24, 12));
                }
            }

            public string SubDirPath { private set; get; }

            /// <summary>
            /// Computed once and cached, so later changes to ProfileCode or IsTestCache leave the
            /// name unchanged; for profile ABC in a test cache it is ABC_Xm8AttachmentsT.
            /// </summary>
            public string BucketName => _bucket ?? (_bucket = $"{this.ProfileCode}_Xm8Attachments{(IsTestCache ? "T" : string.Empty)}");

            /// <summary>
            /// Cached the same way as BucketName; profile ABC outside a test cache gives
            /// ABC_Ixrerio.
            /// </summary>
            public string ShortBucketName => _shortBucket ?? (_shortBucket = $"{this.ProfileCode}_Ixrerio{(IsTestCache ? "T" : string.Empty)}");

            public string Name => Path.Combine(this.BucketName, this.SubDirPath);

            /// <summary>
            /// Uses only the first folder of SubDirPath, the first 8 GUID characters, so all caches
            /// whose GUIDs share that prefix map to the same short path.
            /// </summary>
            public string ShortName => Path.Combine(this.ShortBucketName, this.SubDirPath.Substring(0, 8));

            public bool IsTestCache { get; set; }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                reader.MoveToContent();
                // Reads attributes only; IsTestCache is neither written nor read, so it keeps its
                // default of false after a load.
                ProfileCode = reader.GetAttribute("ProfileCode");
                this.Guid = reader.GetAttribute("Guid");
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteAttributeString("ProfileCode", this.ProfileCode);
                writer.WriteAttributeString("Guid", this.Guid);
            }
        }
        #endregion

        #region Types
        /// <summary>
        /// A List&lt;T&gt; with queue-style methods that lock on the instance itself. Enqueue adds
        /// at the back, Dequeue takes from the front and Requeue puts an item back at the front so
        /// it is retried first. Members inherited from List&lt;T&gt;, such as Add and the indexer,
        /// do not take this lock.
        /// </summary>
        public class Deque<T> : List<T>
        {
            public Deque()
            {
            }

            public Deque(IEnumerable<T> list)
            {
                InsertRange(0, list);
            }

            public void Enqueue(T newItem)
            {
                EnqueueBack(newItem);
            }

            public T Dequeue()
            {
                return DequeueFront();
            }

            public void Requeue(T oldItem)
            {
                EnqueueFront(oldItem);
            }

            public T PeekFront()
            {
                // Returns default(T) rather than throwing when the deque is empty, so a null from
                // a reference-type deque is ambiguous with an empty one.
                lock (this)
                {
                    if (Count == 0)
                    {
                        return default;
                    }
                    return this[0];
                }
            }

            public T PeekBack()
            {
                lock (this)
                {
                    if (Count == 0)
                    {
                        return default;
                    }
                    return this[Count - 1];
                }
            }

            public T DequeueFront()
            {
                lock (this)
                {
                    // Calling PeekFront inside this lock is fine because Monitor locks are
                    // re-entrant on the same thread.
                    T o = PeekFront();
                    if (Count > 0)
                    {
                        RemoveAt(0);
                    }
                    return o;
                }

            }

            public T DequeueBack()
            {
                lock (this)
                {
                    T o = PeekBack();
                    if (Count > 0)
                    {
                        RemoveAt(Count - 1);
                    }
                    return o;
                }
            }

            public void EnqueueFront(T newItem)
            {
                lock (this)
                {
                    Insert(0, newItem);
                }
            }

            public void EnqueueBack(T newItem)
            {
                lock (this)
                {
                    Insert(Count, newItem);
                }
            }

            /// <summary>
            /// Hides List&lt;T&gt;.Clear so that clearing takes the same lock; a caller holding the
            /// deque as a List&lt;T&gt; still reaches the unlocked base method.
            /// </summary>
            public new void Clear()
            {
                lock (this)
                {
                    base.Clear();
                }
            }
        }
        #endregion

        #region Public Properties
        public bool IsOpen { get; set; }

        public static bool IsServer { get; set; }

        /// <summary>
        /// When non-null, InitializeAuthenticationToken puts this value into the token in place of
        /// the keyCode it was given.
        /// </summary>
        public static string KeyCodeOverride { get; set; }

        /// <summary>
        /// True once any token has been set, because only the starting state counts as
        /// uninitialized.
        /// </summary>
        public static bool IsInitialized => _xssKeyIdState != XSSKeyIdState.Uninitialized;

        /// <summary>
        /// Settable from outside so a caller can preset the URL and skip the host lookup in
        /// GetBaseUrl.
        /// </summary>
        public static string BaseUrl { protected get; set; }
        #endregion

        static XssCacheBase()
        {
            IsServer = false;
            // Installs the request factory on the client type before any client instance can be
            // created by this class.
            XactStorageServiceClient.CreateWebRequest = Core.Sys.HttpUtils.CreateWebRequest;
        }

        #region Public Static Properties
        public static Action<string> MessageCallback { get; set; }

        public static bool EnableMessages { get; set; }
        #endregion

        #region Public Methods
        public void Open(string profileCode, string guid)
        {
            if (IsOpen)
            {
                throw new InvalidOperationException("Cache already open");
            }

            if (string.IsNullOrEmpty(profileCode))
            {
                // Empty strings are rejected here too, with the same ArgumentNullException.
                throw new ArgumentNullException("profileCode", "XssServerCache.Open, argument is null");
            }
            if (string.IsNullOrEmpty(guid))
            {
                throw new ArgumentNullException("guid", "XssServerCache.Open, argument is null");
            }

            // IsOpen is set only after OpenSetup returns, so if OpenSetup throws the cache stays
            // closed and Open can be retried.
            this.OpenSetup(profileCode, guid);
            IsOpen = true;
        }

        public void Close()
        {
            if (IsOpen)
            {
                CloseCleanup();
                IsOpen = false;
            }
        }

        public virtual bool PutStream(string attachmentName, Stream input)
        {
            bool result = false;
            // A fresh event per call blocks this thread until PutStreamAsync invokes its callback;
            // an implementation that never invokes it leaves this call waiting forever.
            AutoResetEvent sem = new AutoResetEvent(false);
            PutStreamAsync(attachmentName, input, (bool res) =>
            {
                result = res;
                sem.Set();
            });

            sem.WaitOne();
            return result;
        }

        /// <summary>
        /// Returns null when GetStreamAsync reports null; the caller owns and must dispose any
        /// stream returned.
        /// </summary>
        public virtual Stream GetStream(string attachmentName)
        {
            Stream retval = null;
            AutoResetEvent sem = new AutoResetEvent(false);
            GetStreamAsync(attachmentName, (Stream s) =>
            {
                retval = s;
                sem.Set();
            });

            sem.WaitOne();
            return retval;
        }

        public byte[] GetByteArray(string attachmentName)
        {
            byte[] result = null;
            AutoResetEvent sem = new AutoResetEvent(false);
            this.GetByteArrayAsync(attachmentName, (byte[] res) =>
            {
                result = res;
                sem.Set();
            });

            sem.WaitOne();
            return result;
        }

        public virtual bool PutByteArray(string attachmentName, byte[] buffer)
        {
            // Passes no callback and does not wait, so this always returns true before the upload
            // finishes and its result is discarded.
            this.PutByteArrayAsync(attachmentName, buffer, null);
            return true;
        }

        public virtual void PutByteArrayAsync(string attachmentName, byte[] buffer, Action<bool> onComplete)
        {
            // MemoryStream over an existing array wraps it without copying, so the buffer must not
            // change until the upload completes; the stream is disposed in the completion
            // callback.
            MemoryStream memStream = new MemoryStream(buffer);
            this.PutStreamAsync(attachmentName, memStream, (bool res) =>
            {
                memStream.Close();
                memStream.Dispose();

                SysAction.RunAction(onComplete, res);
            });
        }

        public void GetByteArrayAsync(string attachmentName, Action<byte[]> onComplete)
        {
            GetStreamAsync(attachmentName, (Stream fileStream) =>
            {
                byte[] fileBytes = null;
                if (null != fileStream)
                {
                    // Throws inside the completion callback, so the exception surfaces on whatever
                    // thread GetStreamAsync uses to call back.
                    if (fileStream.Length > Int32.MaxValue)
                    {
                        throw new OverflowException(string.Format("Attachment '{0}' too large for byte array, use GetStreamAsync", attachmentName));
                    }

                    int CountForRead = (int)fileStream.Length;
                    fileBytes = new byte[CountForRead];
                    int offset = 0;
                    // Read may return fewer bytes than requested, so the loop advances the offset
                    // until the whole length is filled; a 40000-byte stream read 16384 bytes at a
                    // time takes reads of 16384, 16384 and 7232.
                    while (CountForRead > 0)
                    {
                        int read = fileStream.Read(fileBytes, offset, CountForRead);
                        offset += read;
                        CountForRead -= read;
                    }
                    // The stream handed over by GetStreamAsync is closed here, so this method
                    // takes ownership of it.
                    fileStream.Close();
                    fileStream.Dispose();
                }

                SysAction.RunAction(onComplete, fileBytes);
            });
        }

        public static void InitializeAuthenticationToken(string keyCode, string authSvrParam, List<string> profileCodes)
        {
            // Setting NewTokenSet, which is not Available, makes the next GetCachedXssKeyIDs fetch
            // keys again with the new token.
            _xssKeyIdState = XSSKeyIdState.NewTokenSet;

            if (KeyCodeOverride != null)
            {
                keyCode = KeyCodeOverride;
            }

            var authToken = new AuthenticationToken()
            {
                KeyCode = keyCode,
                AuthSvrParam = authSvrParam,
                ProfileCodes = profileCodes
            };

            DataContractJsonSerializer tokenSer = new DataContractJsonSerializer(typeof(AuthenticationToken));
            using (MemoryStream byteStream = new MemoryStream())
            {
                // Produces JSON such as {"keycode":"K1","param":"P1","profiles":["ABC"]}, which is
                // then decoded back to a UTF-8 string.
                tokenSer.WriteObject(byteStream, authToken);
                _xssAuthenticationToken = Encoding.UTF8.GetString(byteStream.ToArray(), 0, (int)byteStream.Length);
            }

            _clientWorkerSem.Set();
        }

        public static void GetXssKey(string profileCode, Action<string> onComplete)
        {
            // May trigger a key fetch and block on the key lock if none are cached for the current
            // token.
            GetCachedXssKeyIDs(_xssAuthenticationToken, (bool res, Dictionary<string, string> cachedXssKeyIDs) =>
            {
                var cacheID = new CacheID()
                {
                    ProfileCode = profileCode
                };

                // Lower-cased to match the dictionary, whose keys ObtainXssKeysAsync stores
                // lower-cased; profile ABC is looked up as ixrerio_abc.
                string xssKeyIDValue = cacheID.XssKeyID.ToLower();
                // Stays null when no key exists for the profile, and the callback then receives
                // null.
                string Base64Key = null;
                if (cachedXssKeyIDs.ContainsKey(xssKeyIDValue))
                {
                    Base64Key = cachedXssKeyIDs[xssKeyIDValue];
                }

                SysAction.RunAction(onComplete, Base64Key);
            });
        }
        #endregion

        #region Static Functions/Actions
        public static event Action<AuthenticationFailure, string> CredentialFailureNotification
        {
            add
            {
                // Lock-free subscribe: read the current delegate, build the combined one, and
                // install it with CompareExchange only if no other thread has replaced the field
                // meanwhile; otherwise retry with the value that was found.
                Action<AuthenticationFailure, string> lastValue_, newValue_ = CredentialFailureCallback, oldValue_;
                do
                {
                    oldValue_ = newValue_;
                    lastValue_ = newValue_ + value;
                }
                while (oldValue_ != (newValue_ = System.Threading.Interlocked.CompareExchange(ref CredentialFailureCallback, lastValue_, oldValue_)));
            }
            remove
            {
                // Same compare-and-swap loop as add, using delegate removal instead of
                // combination.
                Action<AuthenticationFailure, string> lastValue_, newValue_ = CredentialFailureCallback, oldValue_;
                do
                {
                    oldValue_ = newValue_;
                    lastValue_ = newValue_ - value;
                }
                while (oldValue_ != (newValue_ = System.Threading.Interlocked.CompareExchange(ref CredentialFailureCallback, lastValue_, oldValue_)));
            }
        }

        protected static AuthenticationFailure _lastAuthenticationFailure = AuthenticationFailure.None;
        protected static void RaiseCredentialFailureNotification(AuthenticationFailure type, string reason)
        {
            // Recorded before subscribers run, so a handler reading the last failure sees the
            // current one.
            _lastAuthenticationFailure = type;
            SysAction.RunAction(CredentialFailureCallback, type, reason);
        }

        private static Action<string> CorruptedCacheControlFileCallback;

        /// <summary>
        /// Uses the same compare-and-swap subscription pattern as CredentialFailureNotification.
        /// </summary>
        public static event Action<string> CorruptedCacheControlFileNotification
        {
            add
            {
                Action<string> lastValue_, newValue_ = CorruptedCacheControlFileCallback, oldValue_;
                do
                {
                    oldValue_ = newValue_;
                    lastValue_ = newValue_ + value;
                }
                while (oldValue_ != (newValue_ = System.Threading.Interlocked.CompareExchange(ref CorruptedCacheControlFileCallback, lastValue_, oldValue_)));
            }
            remove
            {
                Action<string> lastValue_, newValue_ = CorruptedCacheControlFileCallback, oldValue_;
                do
                {
                    oldValue_ = newValue_;
                    lastValue_ = newValue_ - value;
                }
                while (oldValue_ != (newValue_ = System.Threading.Interlocked.CompareExchange(ref CorruptedCacheControlFileCallback, lastValue_, oldValue_)));
            }
        }

        protected static void RaiseCorruptedCacheControlFileNotification(string filePath)
        {
            SysAction.RunAction(CorruptedCacheControlFileCallback, filePath);
        }

        /// <summary>
        /// Returns the shared key dictionary, fetching it first when it is empty or not marked
        /// Available. The bool passed to onComplete is false for a cache hit and true when a fetch
        /// ran during this call.
        /// </summary>
        protected static void GetCachedXssKeyIDs(string xssAuthServiceToken, Action<bool, Dictionary<string, string>> onComplete)
        {
            // Held across the whole async fetch, so concurrent callers wait here until that
            // fetch's callback releases it, then find the keys already available.
            _acquireXssKeysLock.WaitOne();

            // Both conditions are needed: after a fetch that left the dictionary empty the state
            // is Available, yet the next call fetches again.
            if (_cachedXssKeyIDs.Count > 0 && _xssKeyIdState == XSSKeyIdState.Available)
            {
                _acquireXssKeysLock.Set();
                SysAction.RunAction(onComplete, false, _cachedXssKeyIDs);
            }
            else
            {
                _xssKeyIdState = XSSKeyIdState.InProgress;
                ObtainXssKeysAsync(xssAuthServiceToken, () =>
                {
                    // Marked Available even when the fetch obtained nothing, and the lock is
                    // released before onComplete so that the callback can call back into this
                    // method.
                    _xssKeyIdState = XSSKeyIdState.Available;
                    _acquireXssKeysLock.Set();
                    onComplete(true, _cachedXssKeyIDs);
                });
            }
        }

        protected static void IsAliveCheck(Action<bool> onComplete)
        {
            // Uses the anonymous shared client because a liveness check needs no per-profile
            // credentials.
            GetXssClientAsync((XactStorageServiceClient xssClient) =>
            {
                if (xssClient != null)
                {
                    xssClient.AliveAsync(IXRERIO_AUTH_SERVICE_ID, delegate (AliveResponse response)
                    {
                        bool aliveResult = false;
                        if (response.Success && response.XssAlive && response.AuthServerAlive)
                        {
                            // Ok, XSS service is alive, but is cache maintenance service alive? 
                            // If we think credentials are missing, then query for them and return server alive status
                            GetCachedXssKeyIDs(_xssAuthenticationToken, (bool res, Dictionary<string, string> cachedXssKeyIDs) =>
                            {
                                // nothing to act on, we just want to make sure maintenance service is actually responding
                                SysAction.RunAction(onComplete, true);
                            });
                        }
                        else
                        {
                            SysAction.RunAction(onComplete, aliveResult);
                        }
                    });
                }
                else
                {
                    SysAction.RunAction(onComplete, false);
                }
            });
        }

        protected static void GetXssClientAsync(Action<XactStorageServiceClient> onComplete)
        {
            // After the first successful build the same client is returned every time; it is never
            // rebuilt, even if BaseUrl later changes.
            if (null != _xssClient)
            {
                SysAction.RunAction(onComplete, _xssClient);
                return;
            }

            GetBaseUrl((string url) =>
            {
                _xssClient = new XactStorageServiceClient(null, url);
                SysAction.RunAction(onComplete, _xssClient);
            });
        }

        /// <summary>
        /// Builds a client carrying the profile's key for this cache and caches it on the control
        /// object so later calls reuse it.
        /// </summary>
        protected internal static void GetInstanceXssClientAsync(XssCacheControl cacheControl, Action<XactStorageServiceClient> onComplete)
        {
            if (null != cacheControl)
            {
                if (null != cacheControl.XssClient)
                {
                    SysAction.RunAction(onComplete, cacheControl.XssClient);
                    return;
                }

                GetCachedXssKeyIDs(_xssAuthenticationToken, (bool res, Dictionary<string, string> cachedXssKeyIDs) =>
                {
                    string xssKeyIDValue = cacheControl.CacheID.XssKeyID.ToLower();

                    // Might be authenticating with different credentials when we're updating credentials.  So, get the credentials we used and use them.
                    if (!cachedXssKeyIDs.ContainsKey(xssKeyIDValue))
                    {
                        // No client is cached on this path, so a later call looks the key up
                        // again, for example after new credentials arrive.
                        SysAction.RunAction(onComplete, (XactStorageServiceClient)null);
                        return;
                    }

                    XssCredentials cred = new XssCredentials
                    {
                        KeyId = xssKeyIDValue,
                        Base64Key = cachedXssKeyIDs[xssKeyIDValue]
                    };

                    GetBaseUrl((string url) =>
                    {
                        // Stored on the control object, where the next call returns it directly;
                        // ReadXml clears it again after a load.
                        cacheControl.XssClient = new XactStorageServiceClient(cred, url);
                        SysAction.RunAction(onComplete, cacheControl.XssClient);
                    });
                });
            }
        }

        protected static void GetBaseUrl(Action<string> onComplete)
        {
            if (BaseUrl != null)
            {
                SysAction.RunAction(onComplete, BaseUrl);
                return;
            }

            // Resolves the host only while BaseUrl is null, and caches the result so later calls
            // return immediately.
            MILUtils.GetXssQueryHostAsync((string url) =>
            {
                BaseUrl = url;

                SysAction.RunAction(onComplete, url);
            });
        }

        /// <summary>
        /// Relative path of an attachment inside its cache, for example SubDirPath
        /// 0a1b2c3d/4e5f60718293/a4b5c6d7e8f9 with file a.pdf gives that path plus /a.pdf.
        /// </summary>
        protected internal static string XssFilePath(XssCacheControl cacheControl, string fileName)
        {
            return Path.Combine(cacheControl.CacheID.SubDirPath, fileName);
        }

        private static void ObtainXssKeysAsync(string xssAuthServiceToken, Action onComplete)
        {
            if (UnitTestCredentialAcquisition != null)
            {
                // Cleared before the delegate runs, so any keys it does not add are gone.
                _cachedXssKeyIDs.Clear();
                UnitTestCredentialAcquisition(_cachedXssKeyIDs);
                SysAction.RunAction(onComplete);
                return;
            }

            GetXssClientAsync((XactStorageServiceClient xssClient) =>
            {
                if (null == xssClient)
                {
                    // With no client the dictionary is left as it was and the caller is still
                    // completed.
                    SysAction.RunAction(onComplete);
                    return;
                }

                xssClient.RequestCredentialsAsync(xssAuthServiceToken, IXRERIO_AUTH_SERVICE_ID, delegate (RequestCredentialsResponse response)
                {
                    if (response.Success)
                    {
                        // Cleared only when the request succeeded, so a failed request keeps the
                        // previously cached keys.
                        _cachedXssKeyIDs.Clear();
                        foreach (XssCredentials cred in response.Credentials)
                        {
                            // Key IDs are lower-cased to match lookups; Dictionary.Add throws if
                            // two credentials share a key ID that differs only in case.
                            _cachedXssKeyIDs.Add(cred.KeyId.ToLower(), cred.Base64Key);
                        }
                    }

                    SysAction.RunAction(onComplete);
                });
            });
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard dispose pattern: only an explicit Dispose closes the cache.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Close();
                }
            }
            _disposed = true;
        }
        #endregion

        #region IXssCache Members
        /// <summary>
        /// Called by Open after argument checks and before IsOpen becomes true.
        /// </summary>
        public abstract void OpenSetup(string profileCode, string guid);

        public abstract void CloseCleanup();

        /// <summary>
        /// Must invoke onComplete in every outcome, because PutStream and PutByteArrayAsync depend
        /// on that callback to finish.
        /// </summary>
        public abstract void PutStreamAsync(string attachmentName, Stream input, Action<bool> onComplete);

        /// <summary>
        /// Hands back null when the attachment is unavailable; GetByteArrayAsync maps that null to
        /// a null array and closes any stream it receives.
        /// </summary>
        public abstract void GetStreamAsync(string attachmentName, Action<Stream> onComplete);

        public abstract bool IsCached(string attachmentName);

        public abstract void CacheCleanupAsync(XssCleanupType cleanupType, Action<bool> onComplete, int msTimeout = -1);
        #endregion        
    }
}
