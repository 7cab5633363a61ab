/*
 * Wraps one TimerSetting element: a type key, attributes that record the last run attempt and a
 * later time, and three child groups for operations, start times and days. The child groups are
 * reached through lazily built wrappers that take this element as parent and are cached in private
 * fields. Assigning a group copies the given content into the cached wrapper instead of swapping
 * the reference. DestroySubElements drops the cache so the wrappers are rebuilt on next use.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
	/// <summary>
	/// Represents the TimerSetting element.
	/// </summary>
	public class TimerSettingDoc : XactDoc
	{
        //
        // Private parameters.
        //
		private TimerOperationsDoc _operations;
		/// <summary>
		/// Like _operations, this stays null until its property is first used and then keeps one
		/// wrapper until DestroySubElements clears it; _days below behaves the same.
		/// </summary>
		private TimerStartTimesDoc _startTimes;
        private TimerDaysDoc _days;

		//
		// Public element tag.
		//
        public static readonly XMLTag TAG_TIMER_SETTING = XMLTagStrings.GetTag("TimerSetting");

        //
        // Public attributes.
        //
        public static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

        private static readonly XMLTag ATTR_LAST_ATTEMPT_DATE = XMLTagStrings.GetTag("last_attempt_date");
        private static readonly XMLTag ATTR_LAST_ATTEMPT_RETRIES = XMLTagStrings.GetTag("last_attempt_retries");
        private static readonly XMLTag ATTR_LAST_ATTEMPT_COMPLETED = XMLTagStrings.GetTag("last_attempt_completed");

        private static readonly XMLTag ATTR_LATER = XMLTagStrings.GetTag("later");

		//
		// Constructors.
		//
		public TimerSettingDoc()
            : base(TAG_TIMER_SETTING)
		{
		}

        public TimerSettingDoc(TimerSettingDoc peer)
            : base(peer)
		{
		}

        public TimerSettingDoc(XactDoc parent)
            : base(parent, TAG_TIMER_SETTING)
		{
		}

        /// <summary>
        /// The type set here is the key that TimerSettingsDoc.Add and Get match on, so Add leaves
        /// at most one setting of a given non-empty type in the list.
        /// </summary>
        public TimerSettingDoc(string settingType)
            : base(TAG_TIMER_SETTING)
        {
            this.SettingType = settingType;
        }

        //
        // Tag virtuals.
        //
        protected override XMLTag EleTag
        {
            get { return TAG_TIMER_SETTING; }
        }

        //
        // Public properties.
        //
        public string SettingType
        {
            get
            {
                return ReadString(ATTR_TYPE);
            }
            set
            {
                Write(ATTR_TYPE, value);
            }
        }

        public TimerOperationsDoc Operations
        {
            get
            {
				if (_operations == null)
				{
					_operations = new TimerOperationsDoc(this);
				}
				return _operations;
            }
			// Copying through Assign keeps the same cached wrapper object, so references handed
			// out earlier by the getter remain the object that receives the copy.
			set
			{
				if (_operations == null)
				{
					_operations = new TimerOperationsDoc(this);
				}
				_operations.Assign(value);
			}
        }

		public TimerStartTimesDoc StartTimes
		{
			get
			{
				if (_startTimes == null)
				{
					_startTimes = new TimerStartTimesDoc(this);
				}

				return _startTimes;
			}
			set
			{
				if (_startTimes == null)
				{
					_startTimes = new TimerStartTimesDoc(this);
				}
				_startTimes.Assign(value);
			}
		}

        public TimerDaysDoc Days
        {
            get
            {
                if (_days == null)
                {
                    _days = new TimerDaysDoc(this);
                }

                return _days;
            }
            set
            {
                if (_days == null)
                {
                    _days = new TimerDaysDoc(this);
                }
                _days.Assign(value);
            }
        }

        public string LastAttemptDate
        {
            get
            {
                return ReadString(ATTR_LAST_ATTEMPT_DATE);
            }
            set
            {
                Write(ATTR_LAST_ATTEMPT_DATE, value);
            }
        }

        public int LastAttemptRetries
        {
            get
            {
                return ReadInt(ATTR_LAST_ATTEMPT_RETRIES);
            }
            set
            {
                Write(ATTR_LAST_ATTEMPT_RETRIES, value);
            }
        }

        public bool LastAttemptComplete
        {
            get
            {
                return ReadBool(ATTR_LAST_ATTEMPT_COMPLETED);
            }
            set
            {
                Write(ATTR_LAST_ATTEMPT_COMPLETED, value);
            }
        }

        /// <summary>
        /// Read and written as an XWDateTime through the base date-time helpers, unlike
        /// LastAttemptDate, which is kept as a plain string.
        /// </summary>
        public XWDateTime Later
        {
            get
            {
                return ReadDateTime(ATTR_LATER);
            }
            set
            {
                Write(ATTR_LATER, value);
            }
        }

		//
        // Public methods.
		//
        public void Assign(TimerSettingDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Clearing the caches makes the next Operations, StartTimes or Days access create a new
        /// wrapper with this element as parent instead of reusing the old one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _operations = null;
            _startTimes = null;
            _days = null;
        }
    }
}
