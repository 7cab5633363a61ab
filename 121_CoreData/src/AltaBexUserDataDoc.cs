/*
 * Keeps per-user counts of manual locks and unlocks as integer attributes, plus a child
 * TimeStampsDoc of ID-change timestamps that is built on first use with this document as its
 * parent.
 */
using Core.Sys;

namespace Core.Data
{
    public class AltaBexUserDataDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ALTABEXUSERDATADOC");
        private static readonly XMLTag ATTR_MANUAL_UNLOCK = XMLTagStrings.GetTag("num_manual_unlocks");
        private static readonly XMLTag ATTR_MANUAL_LOCK = XMLTagStrings.GetTag("num_manual_locks");

        private TimeStampsDoc _idChangedTimeStamps;

        [NotNull]
        public TimeStampsDoc IdChangedTimeStamps
        {
            // The container is created on first read and then cached, so this getter never returns
            // null. DestroySubElements clears the cache, so the next read builds a fresh
            // container.
            get
            {
                if (_idChangedTimeStamps == null)
                {
                    _idChangedTimeStamps = new TimeStampsDoc(this);
                }
                return _idChangedTimeStamps;
            }
            set
            {
                // Copies the value's contents into the existing container instead of replacing the
                // reference, so the container made by the getter keeps its parent link.
                IdChangedTimeStamps.Assign(value);
            }
        }


        public int NumManualUnlocks
        {
            get
            {
                return ReadInt(ATTR_MANUAL_UNLOCK);
            }
            set
            {
                Write(ATTR_MANUAL_UNLOCK, value);
            }
        }

        public int NumManualLocks
        {
            get
            {
                return ReadInt(ATTR_MANUAL_LOCK);
            }
            set
            {
                Write(ATTR_MANUAL_LOCK, value);
            }
        }
        public AltaBexUserDataDoc()
            : base(TAG_ID)

        {
        }

        protected override void DestroySubElements()
        {
            _idChangedTimeStamps = null;
        }
    }
}
