/*
 * Stores per-instance settings as attributes of one XML element, and each property reads or writes
 * a single attribute through the base document's Read and Write helpers. Most properties pass
 * values straight through. A few convert values: the system-modified time is kept as text and
 * parsed back to UTC, the service pack notification set is kept as one comma-joined string, and
 * the two enum properties fall back to Unknown when their attribute is absent. The custom status
 * container is a child document that is built lazily and seeded with four defaults when it is
 * empty. DestroySubElements drops the cached container so that the next access constructs a new
 * one.
 */
using System;
using Core.Sys;
using Core.Data.Res;

namespace Core.Data
{
   public class InstanceSettingsDoc : XactDoc
   {
      /// <summary>
      /// Element tag for this document. It is used by the default and parent constructors and
      /// returned by EleTag.
      /// </summary>
      private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INSTANCE_SETTINGS_DOC");
      private static readonly XMLTag ATTR_CLOSE_XNET_COMM = XMLTagStrings.GetTag("closeXnetComm");
      private static readonly XMLTag ATTR_DEFAULT_XNET_ADDRESS = XMLTagStrings.GetTag("defaultXnetAddress");
      private static readonly XMLTag ATTR_SUPRESS_CONNECTION_WARNING_UNTIL = XMLTagStrings.GetTag("supressConnectionWarningUntil");
      private static readonly XMLTag ATTR_REMOTE_SERVER_PATH = XMLTagStrings.GetTag("rmtSrvrPath");
      private static readonly XMLTag ATTR_UPLOAD_TIME_INTERVAL = XMLTagStrings.GetTag("uploadTimeInt");
      private static readonly XMLTag ATTR_DT_SYS_MODIFIED = XMLTagStrings.GetTag("sysModified");
      private static readonly XMLTag ATTR_DT_SYS_LOCKED = XMLTagStrings.GetTag("isSysDateLocked");
      private static readonly XMLTag ATTR_DT_SYS_LOCKED_REASON = XMLTagStrings.GetTag("sysDateLockedReason");
      private static readonly XMLTag ATTR_DT_SYS_MODIFIED_BY = XMLTagStrings.GetTag("sysModifiedBy");
      private static readonly XMLTag ATTR_SP_NOTIFICATIONS = XMLTagStrings.GetTag("spNotifications");
      private static readonly XMLTag ATTR_BASE_INSTANCE = XMLTagStrings.GetTag("baseInstance");
      private static readonly XMLTag ATTR_BUILD_PRODUCT = XMLTagStrings.GetTag("buildProduct");
      private static readonly XMLTag ATTR_INSTANCE_TYPE = XMLTagStrings.GetTag("instanceType");
      private static readonly XMLTag ATTR_XFER_BACKUP_PATH = XMLTagStrings.GetTag("xferBackupPath");      
      private static readonly XMLTag ATTR_EST_ARCHIVE_WAIT = XMLTagStrings.GetTag("EstArchiveWait");
      private static readonly XMLTag ATTR_VAL_ARCHIVE_WAIT = XMLTagStrings.GetTag("ValArchiveWait");
      private static readonly XMLTag ATTR_DEL_ARCHIVE_WAIT = XMLTagStrings.GetTag("DelArchiveWait");
      private static readonly XMLTag ATTR_BACKUP_PL_WAIT = XMLTagStrings.GetTag("BackupPLWait");
      private static readonly XMLTag ATTR_SEND_ON_COMPLETE = XMLTagStrings.GetTag("SendOnComplete"); 
      private static readonly XMLTag ATTR_ACTIVITY_DUE_TODAY = XMLTagStrings.GetTag("ActivityDueToday");
      private static readonly XMLTag ATTR_PASSWORD_FOR_MOBILE_REQUIRED = XMLTagStrings.GetTag("passwordForMobileRequired");

      private static readonly XMLTag ATTR_IS_MESSAGING_ENABLED = XMLTagStrings.GetTag("IsMessagingEnabled");

      /// <summary>
      /// Cache for the CustomStatuses child. It stays null until that property is first read, and
      /// DestroySubElements sets it back to null.
      /// </summary>
      private CustomStatusDocContainer _customStatuses;

      /// <summary>
      /// Only this constructor calls SetDefaults. The peer and parent constructors leave the
      /// attributes as they find them.
      /// </summary>
      public InstanceSettingsDoc()
         : base(TAG_ID)
      {
          SetDefaults();
      }

      /// <summary>
      /// Builds the document from an existing settings document through the base peer constructor.
      /// No defaults are applied.
      /// </summary>
      public InstanceSettingsDoc(InstanceSettingsDoc peer)
         : base(peer)   
      {}

      /// <summary>
      /// Creates this document as a child element of the given parent under TAG_ID.
      /// </summary>
      public InstanceSettingsDoc(XactDoc parent)
         : base(parent, TAG_ID)
      { }

      /// <summary>
      /// Forwards to the base Assign. The cached _customStatuses reference is not touched here.
      /// </summary>
      public void Assign(InstanceSettingsDoc peer)
      {
         base.Assign(peer);
      }

      public void SetDefaults()
      {
          // Writes false explicitly rather than relying on what ReadBool returns for a missing
          // attribute.
          CloseXactNetCommunicate = false;
      }

      protected override XMLTag EleTag
      {
         get { return TAG_ID;  }
      }
      
      public bool CloseXactNetCommunicate
      {
         get { return ReadBool(ATTR_CLOSE_XNET_COMM); }
         set { Write(ATTR_CLOSE_XNET_COMM, value); }
      }

      public string DefaultXactNetAddress
      {
         get { return ReadString(ATTR_DEFAULT_XNET_ADDRESS); }
         set { Write(ATTR_DEFAULT_XNET_ADDRESS, value); }
      }

      
      public XWDateTime SupressConnectionWarningUntil
      {
         get { return ReadDateTime(ATTR_SUPRESS_CONNECTION_WARNING_UNTIL); }
         set { Write(ATTR_SUPRESS_CONNECTION_WARNING_UNTIL, value); }
      }
      
      public string RemoteServerPath
      {
          get { return ReadString(ATTR_REMOTE_SERVER_PATH); }
          set { Write(ATTR_REMOTE_SERVER_PATH, value); }
      }

      public int UploadTimeInterval
      {
          get { return ReadInt(ATTR_UPLOAD_TIME_INTERVAL); }
          set { Write(ATTR_UPLOAD_TIME_INTERVAL, value); }
      }

      public int EstArchiveWait
      {
          get { return ReadInt(ATTR_EST_ARCHIVE_WAIT); }
          set { Write(ATTR_EST_ARCHIVE_WAIT, value); }
      }

      public int ValArchiveWait
      {
          get { return ReadInt(ATTR_VAL_ARCHIVE_WAIT); }
          set { Write(ATTR_VAL_ARCHIVE_WAIT, value); }
      }

      public int DelArchiveWait
      {
          get { return ReadInt(ATTR_DEL_ARCHIVE_WAIT); }
          set { Write(ATTR_DEL_ARCHIVE_WAIT, value); }
      }

      public int BackupPLWait
      {
          get { return ReadInt(ATTR_BACKUP_PL_WAIT); }
          set { Write(ATTR_BACKUP_PL_WAIT, value); }
      }

      public bool SendOnComplete
      {
          get { return ReadBool(ATTR_SEND_ON_COMPLETE); }
          set { Write(ATTR_SEND_ON_COMPLETE, value); }
      }

      public bool IsSysDateLocked
      {
          get { return ReadBool(ATTR_DT_SYS_LOCKED); }
          set { Write(ATTR_DT_SYS_LOCKED, value); }
      }

      public bool ActivityDueToday
      {
          get { return ReadBool(ATTR_ACTIVITY_DUE_TODAY); }
          set { Write(ATTR_ACTIVITY_DUE_TODAY, value); }
      }


      public bool PasswordForMobileRequired
      {
          get { return ReadBool(ATTR_PASSWORD_FOR_MOBILE_REQUIRED); }
          set { Write(ATTR_PASSWORD_FOR_MOBILE_REQUIRED, value);  }
      }

      public string SysDateLockedReason
      {
          get { return ReadString(ATTR_DT_SYS_LOCKED_REASON);  }
          set { Write(ATTR_DT_SYS_LOCKED_REASON, value);  }
      }

      /// <summary>
      /// The getter returns DateTime.MinValue when the attribute is empty or cannot be parsed.
      /// Otherwise it converts the parsed value to UTC. Text ending in "Z" parses as local time,
      /// and ToUniversalTime restores the UTC value.
      /// </summary>
      public DateTime DateTimeSysModifiedUTC
      {
          get
          {
              string rawVal = ReadString(ATTR_DT_SYS_MODIFIED);
              if (string.IsNullOrEmpty(rawVal))
              {
                  return DateTime.MinValue;
              }

              DateTime converted;
              if (DateTime.TryParse(rawVal, out converted))
              {
                  return converted.ToUniversalTime();
              }

              return DateTime.MinValue;
          }
          // The "u" pattern produces "yyyy-MM-dd HH:mm:ssZ", and replacing the space with 'T'
          // yields ISO-8601 text. "u" appends Z without converting the value, so the caller must
          // pass a UTC value.
          set { Write(ATTR_DT_SYS_MODIFIED, value.ToString("u").Replace(' ', 'T')); }
      }

      public string SysModifiedBy
      {
          get { return ReadString(ATTR_DT_SYS_MODIFIED_BY);  }
          set { Write(ATTR_DT_SYS_MODIFIED_BY, value); }
      }


      public int OldBaseInstance
      {
         get { return ReadInt(ATTR_BASE_INSTANCE);  }
         set { Write(ATTR_BASE_INSTANCE, value);  }
      }

      /// <summary>
      /// An absent attribute gives Unknown. Any stored integer is cast without a range check, so an
      /// unlisted number comes back as an unnamed enum value.
      /// </summary>
      public BuildProductEnum OldBuildProduct
      {
         get
         {
             if (!AttributeExists(ATTR_BUILD_PRODUCT))
                 return BuildProductEnum.Unknown;
             return (BuildProductEnum)ReadInt(ATTR_BUILD_PRODUCT); 
         }
         set { Write(ATTR_BUILD_PRODUCT, (int)value); }
      }

      /// <summary>
      /// Follows the same rule as OldBuildProduct: Unknown when the attribute is absent, otherwise
      /// a plain cast of the stored integer.
      /// </summary>
      public InstanceType OldInstanceType
      {
          get
          {
              if (!AttributeExists(ATTR_INSTANCE_TYPE))
                  return InstanceType.Unknown;
              return (InstanceType)ReadInt(ATTR_INSTANCE_TYPE);           
          }
          set { Write(ATTR_INSTANCE_TYPE, (int)value); }
      }

      /// <summary>
      /// The getter builds a new dictionary on every read, so adding to the returned object does
      /// not change the document. It must be assigned back through the setter.
      /// </summary>
      public SysDictionary<string> ServicePackNotifications
      {
         get
         {
            var list = new SysDictionary<string>();
            string rawVal = ReadString(ATTR_SP_NOTIFICATIONS);
            if (!string.IsNullOrEmpty(rawVal))
            {
                char[] separators = {','};
                // RemoveEmptyEntries drops blanks, so "a,,b," yields the two entries "a" and "b".
                var strSp = rawVal.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                foreach (var sp in strSp)
                {
                    list.Add(sp);
                }
            }
            return list;
         }

         // Joins the entries with commas and puts no separator before the first one. A null or
         // empty value writes an empty string, and the getter reads that back as an empty set.
         set
         {
             var rawVal = string.Empty;
             if (value != null)
             {
                 foreach (var sp in value)
                 {
                     if (rawVal.Length > 0)
                         rawVal += ",";
                     rawVal += sp;
                 }                 
             }
             Write(ATTR_SP_NOTIFICATIONS, rawVal);
         }

      }

      public string DataXferbackupPath
      {
          get { return ReadString(ATTR_XFER_BACKUP_PATH); }
          set { Write(ATTR_XFER_BACKUP_PATH, value);  }
      }

      /// <summary>
      /// The container is created on first access from the child elements under this document. If
      /// it has no entries at that point, four default statuses are added, using the Custom1 to
      /// Custom4 colors and resource labels. Seeding only happens when the cache is rebuilt.
      /// </summary>
      public CustomStatusDocContainer CustomStatuses
      {
         get
         {
            if (_customStatuses == null)
            {
                _customStatuses = new CustomStatusDocContainer(this);
                if (_customStatuses.Count == 0)
                {
                    _customStatuses.Add(new CustomStatusDoc
                                        {StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom1),
                                            StatusLabel = RS.CUSTOM1
                                        });
                    _customStatuses.Add(new CustomStatusDoc
                                        {StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom2),
                                            StatusLabel = RS.CUSTOM2
                                        });
                    _customStatuses.Add(new CustomStatusDoc
                                        {
                                            StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom3),
                                            StatusLabel = RS.CUSTOM3
                                        });
                    _customStatuses.Add(new CustomStatusDoc
                                        {
                                            StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom4),
                                            StatusLabel = RS.CUSTOM4
                                        });
                }
            }
            return _customStatuses;
         }
         // Assigns into the existing container, which may already be seeded, instead of replacing
         // the cached reference.
         set { CustomStatuses.Assign(value); }
      }

      public bool IsMessagingEnabled
      {
          get { return ReadBool(ATTR_IS_MESSAGING_ENABLED); }
          set { Write(ATTR_IS_MESSAGING_ENABLED, value); }
      }

      /// <summary>
      /// Clears the cached container, so the next read of CustomStatuses constructs and possibly
      /// seeds a new one.
      /// </summary>
      protected override void DestroySubElements()
      {
          _customStatuses = null;
      }
   }
}
