/*
 * Wraps one Operation element and exposes its opr attribute as the Operation string, which
 * TimerOperationsDoc uses as the key when it searches, inserts and removes entries.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
	/// <summary>
	/// Represents the Operation element.
	/// </summary>
	public class TimerOperationDoc : XactDoc
	{
		//
		// Public element tag.
		//
		public static readonly XMLTag TAG_OPERATION = XMLTagStrings.GetTag("Operation");

        private static readonly XMLTag ATTR_OPR = XMLTagStrings.GetTag("opr");

		//
		// Constructors.
		//
		public TimerOperationDoc()
            : base(TAG_OPERATION)
		{
		}

        public TimerOperationDoc(TimerOperationDoc peer)
            : base(peer)
		{
		}

        public TimerOperationDoc(XactDoc parent)
            : base(parent, TAG_OPERATION)
		{
		}

        /// <summary>
        /// Writes the opr attribute at construction, so the doc already holds its key before it is
        /// added to a list.
        /// </summary>
        public TimerOperationDoc(string operation)
            : base(TAG_OPERATION)
        {
            this.Operation = operation;
        }

        //
        // Tag virtuals.
        //
        protected override XMLTag EleTag
        {
            get { return TAG_OPERATION; }
        }

        //
        // Public properties.
        //
        public string Operation
        {
            get
            {
                // TimerOperationsDoc.Get compares this with ==, which is ordinal and
                // case-sensitive, so "send" would not match SEND.
                return ReadString(ATTR_OPR);
            }
            set
            {
                Write(ATTR_OPR, value);
            }
        }

		//
        // Public methods.
		//
        public void Assign(TimerOperationDoc peer)
        {
            base.Assign(peer);
        }
    }
}
