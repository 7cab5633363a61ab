/*
 * Wraps one StartTime element that holds an hour and a minute as integer attributes, and gives it
 * value equality: two wrappers are equal when both fields match, whichever elements they came
 * from. This lets callers compare times even though the collection hands out a new wrapper on
 * every lookup.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
	/// <summary>
	/// Represents the StartTime element.
	/// </summary>
	public class TimerStartTimeDoc : XactDoc, IEquatable<TimerStartTimeDoc>
	{
		//
		// Public element tag.
		//
		public static readonly XMLTag TAG_START_TIME = XMLTagStrings.GetTag("StartTime");

        private static readonly XMLTag ATTR_HOUR = XMLTagStrings.GetTag("hour");
        private static readonly XMLTag ATTR_MINUTE = XMLTagStrings.GetTag("minute");

		//
		// Constructors.
		//
		public TimerStartTimeDoc()
            : base(TAG_START_TIME)
		{
		}

        public TimerStartTimeDoc(TimerStartTimeDoc peer)
            : base(peer)
		{
		}

        public TimerStartTimeDoc(XactDoc parent)
            : base(parent, TAG_START_TIME)
		{
		}

        /// <summary>
        /// Writes both attributes at construction, so a time such as (7, 30) can be found by
        /// TimerStartTimesDoc.Get(7, 30) once it is added.
        /// </summary>
        public TimerStartTimeDoc(int hour, int minute)
            : base(TAG_START_TIME)
        {
            this.Hour = hour;
            this.Minute = minute;
        }

        //
        // Tag virtuals.
        //
        protected override XMLTag EleTag
        {
            get { return TAG_START_TIME; }
        }

        //
        // Public properties.
        //
        public int Hour
        {
            get
            {
                return ReadInt(ATTR_HOUR);
            }
            set
            {
                Write(ATTR_HOUR, value);
            }
        }

        public int Minute
        {
            get
            {
                return ReadInt(ATTR_MINUTE);
            }
            set
            {
                Write(ATTR_MINUTE, value);
            }
        }

		//
        // Public methods.
		//
        public void Assign(TimerStartTimeDoc peer)
        {
            base.Assign(peer);
        }

        //
        // Overrides.
        //
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // An argument that is not a TimerStartTimeDoc becomes null through as, and the typed
            // Equals reports that as unequal.
            TimerStartTimeDoc right = obj as TimerStartTimeDoc;
            return this.Equals(right);
        }

        public bool Equals(TimerStartTimeDoc right)
        {
            if (object.ReferenceEquals(right, null))
            {
                return false;
            }

            // Reads both attributes on each call, so the result reflects the current values.
            // Example: (7, 30) equals another (7, 30) but not (7, 45).
            return this.Hour == right.Hour 
                && this.Minute == right.Minute;
        }

        public static bool operator ==(TimerStartTimeDoc left, TimerStartTimeDoc right)
        {
            // Handles a null left side first, so null == null is true and null == time is false,
            // without calling a method on null.
            if (object.ReferenceEquals(left, null))
            {
                return object.ReferenceEquals(right, null);
            }

            return left.Equals(right);
        }

        public static bool operator !=(TimerStartTimeDoc left, TimerStartTimeDoc right)
        {
            return !(left == right);
        }
	}
}
