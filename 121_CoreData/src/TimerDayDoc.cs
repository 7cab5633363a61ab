/*
 * Wraps one Day element of a timer schedule and exposes its day attribute as a string, which
 * TimerDaysDoc uses as the key when it searches, inserts and removes days.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    /// <summary>
    /// Represents the Day element.
    /// </summary>
    public class TimerDayDoc : XactDoc
    {
        //
        // Public constants.
        //
        public static readonly XMLTag TAG_DAY = XMLTagStrings.GetTag("Day");

        private static readonly XMLTag ATTR_DAY = XMLTagStrings.GetTag("day");

        //
        // Constructors.
        //
        public TimerDayDoc()
            : base(TAG_DAY)
        {
        }

        public TimerDayDoc(TimerDayDoc peer)
            : base(peer)
        {
        }

        public TimerDayDoc(XactDoc parent)
            : base(parent, TAG_DAY)
        {
        }

        /// <summary>
        /// Writes the day attribute as soon as the element is built, so the new doc already carries
        /// its key before it is added to a Days list.
        /// </summary>
        public TimerDayDoc(string day)
            : base(TAG_DAY)
        {
            this.Day = day;
        }

        //
        // Tag virtuals.
        //
        protected override XMLTag EleTag
        {
            get { return TAG_DAY; }
        }

        //
        // Public properties.
        //
        public string Day
        {
            get
            {
                // TimerDaysDoc.Get compares this value with ==, which is ordinal and
                // case-sensitive, so "Mon" does not match "mon".
                return ReadString(ATTR_DAY);
            }
            set
            {
                Write(ATTR_DAY, value);
            }
        }

        //
        // Public methods.
        //
        public void Assign(TimerDayDoc peer)
        {
            base.Assign(peer);
        }
    }
}
