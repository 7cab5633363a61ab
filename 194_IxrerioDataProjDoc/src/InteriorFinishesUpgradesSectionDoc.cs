/*
 * Wraps the as-built interior finishes and upgrades XML element. It exposes an average story
 * height stored as a double, a flag recording whether that height was edited, and three
 * replacement-item sections for floor, wall and ceiling. Each section is created on its first
 * property read with this document as parent, then cached. DestroySubElements clears all three
 * caches together.
 */
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class InteriorFinishesUpgradesSectionDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_INTERIOR_FINISHES_UPGRADES");
        //attrs - these are labeled because we save Standard Q or Q, and the As-Built can be modified
        private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT = XMLTagStrings.GetTag("ash");
        /// <summary>
        /// Stored under the attribute name "edited". It is kept separate from the height, so
        /// writing AverageStoryHeight leaves this flag unchanged.
        /// </summary>
        private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT_EDITED = XMLTagStrings.GetTag("edited");

        //subelements - could be XactDoc or PCollections depending on doc
        private static readonly XMLTag ATTR_FC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_FC_ITEMS");
        private static readonly XMLTag ATTR_WF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_WF_ITEMS");
        private static readonly XMLTag ATTR_CF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CF_ITEMS");

        /// <summary>
        /// Cached section wrappers. They are null until first read and after DestroySubElements.
        /// </summary>
        private XVReplItemsDoc _floorCoveringItemsDoc;
        private XVReplItemsDoc _wallFinishItemsDoc;
        private XVReplItemsDoc _ceilingFinishItemsDoc;

        /// <summary>
        /// Builds the element with TAG_NAME and no parent.
        /// </summary>
        public InteriorFinishesUpgradesSectionDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Passes the peer to the base constructor. The cached sections start null.
        /// </summary>
        public InteriorFinishesUpgradesSectionDoc(InteriorFinishesUpgradesSectionDoc peer)
            : base(peer)
        {
        }

        public InteriorFinishesUpgradesSectionDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Copies only through base.Assign. The cached section fields are left alone.
        /// </summary>
        public void Assign(InteriorFinishesUpgradesSectionDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Resets all three caches, so the next getter call builds a fresh wrapper.
        /// </summary>
        protected override void DestroySubElements()
        {
            _floorCoveringItemsDoc = null;
            _wallFinishItemsDoc = null;
            _ceilingFinishItemsDoc = null;
        }

        public XVReplItemsDoc FloorCoveringItems
        {
            //make sure we create those doc
            get
            {
                // Built once with this document as parent, then reused. The wall and ceiling
                // properties below follow the same pattern.
                if (_floorCoveringItemsDoc == null)
                {
                    _floorCoveringItemsDoc = new XVReplItemsDoc(this, ATTR_FC_ITEMS);
                }
                return _floorCoveringItemsDoc;
            }
        }

        public XVReplItemsDoc WallFinishItemsDoc
        {
            //make sure we create those doc
            get
            {
                if (_wallFinishItemsDoc == null)
                {
                    _wallFinishItemsDoc = new XVReplItemsDoc(this, ATTR_WF_ITEMS);
                }
                return _wallFinishItemsDoc;
            }
        }

        public XVReplItemsDoc CeilingFinishItemsDoc
        {
            //make sure we create those doc
            get
            {
                if (_ceilingFinishItemsDoc == null)
                {
                    _ceilingFinishItemsDoc = new XVReplItemsDoc(this, ATTR_CF_ITEMS);
                }
                return _ceilingFinishItemsDoc;
            }
        }

        /// <summary>
        /// Uses ReadDouble and Write with a double, with no range check here. Any value the caller
        /// passes is written as is.
        /// </summary>
        public double AverageStoryHeight
        {
            get
            {
                return ReadDouble(ATTR_AVERAGE_STORY_HEIGHT);
            }
            set
            {
                Write(ATTR_AVERAGE_STORY_HEIGHT, value);
            }
        }

        /// <summary>
        /// Backed by ReadBool and Write. Callers set it alongside AverageStoryHeight when the
        /// height is changed by hand.
        /// </summary>
        public bool AverageStoryHeightEdited
        {
            get
            {
                return ReadBool(ATTR_AVERAGE_STORY_HEIGHT_EDITED);
            }
            set
            {
                Write(ATTR_AVERAGE_STORY_HEIGHT_EDITED, value);
            }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }
    }
}
