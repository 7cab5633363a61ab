/*
 * Root DATA element of a transfer, with three string attributes for sender, price list and tax
 * jurisdiction, and five lazily created children: Inventory, Attachments, Sublimits, InsuredInfo
 * and XssConfig. Each child is built on first read with this document as its parent, cached, and
 * cleared by DestroySubElements. Setters hand the value to Assign on the cached child.
 * GetItemCount walks the inventory's group tree recursively to count items at every depth.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    public partial class XCTransferDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DATA");
        private static readonly XMLTag ATTR_SENDER = XMLTagStrings.GetTag("senderID");
        private static readonly XMLTag ATTR_PL_DATA = XMLTagStrings.GetTag("priceList");
        private static readonly XMLTag ATTR_TJ_DATA = XMLTagStrings.GetTag("jurisdiction");

        private Inventory _inventory;
        private Attachments _attachments;
        private SublimitsDoc _sublimits;
        private InsuredInfo _insuredInfo;
        private XssConfig _xssConfig;

        public XCTransferDoc() : base(TAG_ID)
        {
        }

        public XCTransferDoc([NotNullAttribute]XCTransferDoc peer) : base(peer)
        {
        }

        public XCTransferDoc([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Sums the recursive count of each top-level group; reading Inventory and its Groups here
        /// constructs those wrappers if they have not been built yet.
        /// </summary>
        public int GetItemCount()
        {
            var numberOfItems = 0;
            foreach (Group group in this.Inventory.Groups)
            {
                numberOfItems += CountItemsInGroup(group);
            }
            return numberOfItems;
        }

        /// <summary>
        /// Returns the group's own item count plus, recursively, the count of every nested group.
        /// For example, group A with 2 items holding B with 3 items, which in turn holds C with 1
        /// item, gives 2 + 3 + 1 = 6. A null group counts as 0. The recursion depth equals the
        /// nesting depth of the groups.
        /// </summary>
        private int CountItemsInGroup(Group group)
        {
            int numberOfItems = 0;
            if (group != null)
            {
                numberOfItems = group.Items.Count;
                foreach (Group nestedGroup in group.Groups)
                {
                    numberOfItems += CountItemsInGroup(nestedGroup);
                }
            }
            return numberOfItems;
        }

        [NotNullAttribute]
        public String SenderId
        {
            get
            {
                return this.ReadString(ATTR_SENDER);
            }
            set
            {
                this.Write(ATTR_SENDER, value);
            }
        }

        /// <summary>
        /// Stored under the priceList attribute; TaxJurisdiction likewise uses the jurisdiction
        /// attribute.
        /// </summary>
        [NotNullAttribute]
        public string PriceListUsed
        {
            get
            {
                return this.ReadString(ATTR_PL_DATA);
            }
            set
            {
                this.Write(ATTR_PL_DATA, value);
            }
        }

        [NotNullAttribute]
        public string TaxJurisdiction
        {
            get
            {
                return this.ReadString(ATTR_TJ_DATA);
            }
            set
            {
                this.Write(ATTR_TJ_DATA, value);
            }
        }

        [NotNullAttribute]
        public XssConfig XssConfig
        {
            get
            {
                if (this._xssConfig == null)
                {
                    this._xssConfig = new XssConfig(this);
                }
                return this._xssConfig;
            }
            set
            {
                // Reads through the getter so the cached child exists, then passes value to its
                // Assign; the other four child setters follow the same pattern.
                this.XssConfig.Assign(value);
            }
        }

        [NotNullAttribute]
        public InsuredInfo InsuredInfo
        {
            get
            {
                if (this._insuredInfo == null)
                {
                    this._insuredInfo = new InsuredInfo(this);
                }
                return this._insuredInfo;
            }
            set
            {
                this.InsuredInfo.Assign(value);
            }
        }

        [NotNullAttribute]
        public SublimitsDoc Sublimits
        {
            get
            {
                if (this._sublimits == null)
                {
                    this._sublimits = new SublimitsDoc(this);
                }
                return this._sublimits;
            }
            set
            {
                this.Sublimits.Assign(value);
            }
        }

        [NotNullAttribute]
        public Attachments Attachments
        {
            get
            {
                if (this._attachments == null)
                {
                    this._attachments = new Attachments(this);
                }
                return this._attachments;
            }
            set
            {
                this.Attachments.Assign(value);
            }
        }

        [NotNullAttribute]
        public Inventory Inventory
        {
            get
            {
                if (this._inventory == null)
                {
                    this._inventory = new Inventory(this);
                }
                return this._inventory;
            }
            set
            {
                this.Inventory.Assign(value);
            }
        }
        protected override void DestroySubElements()
        {
            // The base cleanup runs first; clearing all five cached fields afterwards makes each
            // child property build a new wrapper on its next read.
            base.DestroySubElements();
            this._attachments = null;
            this._insuredInfo = null;
            this._inventory = null;
            this._xssConfig = null;
            this._sublimits = null;
        }

        
    }
}
