using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Data.Estimation;
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    /// <summary>
    /// One lost item in a room. It holds its own images and voice memos as child lists.
    /// </summary>
    [ClassCertified (NoMonetaryCalculations=true)]
    public class ItemDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");
        private static readonly XMLTag TAG_VOICE_MEMOS = XMLTagStrings.GetTag("VOICE_MEMOS");

        private static readonly XMLTag ATTR_LINE_NUMBER          = XMLTagStrings.GetTag("lineNum");
        private static readonly XMLTag ATTR_DESCRIPTION          = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_BRAND                = XMLTagStrings.GetTag("brand");
        private static readonly XMLTag ATTR_MODEL_NUMBER         = XMLTagStrings.GetTag("modelNum");
        private static readonly XMLTag ATTR_QUANTITY_LOST        = XMLTagStrings.GetTag("qtyLost");
        private static readonly XMLTag ATTR_AGE                  = XMLTagStrings.GetTag("age");
        private static readonly XMLTag ATTR_REPORTED_COST        = XMLTagStrings.GetTag("reportedCost");
        private static readonly XMLTag ATTR_UNIT_COST            = XMLTagStrings.GetTag("unitCost");
        private static readonly XMLTag ATTR_PURCHASED_FROM       = XMLTagStrings.GetTag("purchasedFrom");
        private static readonly XMLTag ATTR_USE                  = XMLTagStrings.GetTag("use");
        private static readonly XMLTag ATTR_BARCODE_STR          = XMLTagStrings.GetTag("barcodeStr");
        private static readonly XMLTag ATTR_BARCODE_SYMBOLOGY    = XMLTagStrings.GetTag("barcodeSymbology");
        private static readonly XMLTag ATTR_DATE_CREATED         = XMLTagStrings.GetTag("dateCreated");
        private static readonly XMLTag ATTR_CAT_CODE             = XMLTagStrings.GetTag("catCode");
        private static readonly XMLTag ATTR_SEL_CODE             = XMLTagStrings.GetTag("selCode");
        private static readonly XMLTag ATTR_IPAD_DEPT_ID         = XMLTagStrings.GetTag("ipadDeptID");
        private static readonly XMLTag ATTR_IPAD_CAT_ID          = XMLTagStrings.GetTag("ipadCatID");
        private static readonly XMLTag ATTR_IPAD_TYPE_ID         = XMLTagStrings.GetTag("ipadTypeID");
        private static readonly XMLTag ATTR_IPAD_ATTRIBUTE_ID_MAP     = XMLTagStrings.GetTag("ipadAttributeIDMap");
        private static readonly XMLTag ATTR_MIL_HIERARCHY_ID         = XMLTagStrings.GetTag("milHierarchyID");
        private static readonly XMLTag ATTR_MIL_MAN_ID               = XMLTagStrings.GetTag("milManID");
        private static readonly XMLTag ATTR_MIL_MASTER_ITEM_ID       = XMLTagStrings.GetTag("milMasterItemID");

        /// <summary>
        /// These are built lazily and cleared in DestroySubElements, so the next access builds them
        /// again.
        /// </summary>
        private XDCDynamicTag<ImageDoc>  _images;
        private XDCDynamicTag<VoiceMemoDoc>  _voiceMemos;

        public ItemDoc()
            : base(TAG_NAME)
        {
        }

        public ItemDoc([NotNull] ItemDoc peer)
            : base(peer)
        {
        }

        [NotNull]
        public XDCDynamicTag<ImageDoc> Images
        {
            get
            {
                if (_images == null)
                    _images = new XDCDynamicTag<ImageDoc>(this, LossDoc.TAG_IMAGES);

                return _images;
            }
            set { Images.Assign(value); }
        }

        [NotNull]
        public XDCDynamicTag<VoiceMemoDoc> VoiceMemos
        {
            get
            {
                if (_voiceMemos == null)
                    _voiceMemos = new XDCDynamicTag<VoiceMemoDoc>(this, TAG_VOICE_MEMOS);

                return _voiceMemos;
            }
            set { VoiceMemos.Assign(value); }
        }

        public int LineNumber
        {
            get { return ReadInt(ATTR_LINE_NUMBER); }
            set { Write(ATTR_LINE_NUMBER, value);   }
        }

        [NotNull]
        public string Brand
        {
            get { return ReadString(ATTR_BRAND); }
            set { Write(ATTR_BRAND, value); }
        }

        [NotNull]
        public string ModelNumber
        {
            get { return ReadString(ATTR_MODEL_NUMBER); }
            set { Write(ATTR_MODEL_NUMBER, value); }
        }

        [NotNull]
        public string Description
        {
            get { return ReadString(ATTR_DESCRIPTION);  }
            set { Write(ATTR_DESCRIPTION, value);       }
        }

        public int QuantityLost
        {
            get { return ReadInt(ATTR_QUANTITY_LOST); }
            set { Write(ATTR_QUANTITY_LOST, value);   }
        }

        ///<summary>
        ///Property to get/set the age dimension of the item.
        ///<para>Since the age is a double, the get will return a negative number if the age of the item could NOT be determined.</para>
        ///</summary>
        public double Age
        {
            get { return ReadDouble(ATTR_AGE); }
            // Written with WriteEmptyIsSig rather than Write, unlike the cost fields.
            set { WriteEmptyIsSig(ATTR_AGE, value); }
        }

        ///<summary>
        ///Property to get/set the reported cost of the item.
        ///</summary>
        public double ReportedCost
        {
            get { return ReadDouble(ATTR_REPORTED_COST); }
            set { Write(ATTR_REPORTED_COST, value); }
        }

        ///<summary>
        ///Property to get/set the unit cost of the item from the database.
        ///</summary>
        public double UnitCost
        {
            get { return ReadDouble(ATTR_UNIT_COST); }
            set { Write(ATTR_UNIT_COST, value); }
        }

        /// <summary>
        /// The store where the item was purchased from.
        /// </summary>
        [NotNull]
        public string PurchasedFrom
        {
            get { return ReadString(ATTR_PURCHASED_FROM); }
            set { Write(ATTR_PURCHASED_FROM, value); }
        }

        ///<summary>
        ///Property to get/set the usage class of item.
        ///</summary>
        public DeprecCondition Condition
        {
            get
            {
                // The stored int is cast directly, so a number with no DeprecCondition member
                // comes back unchanged.
                return (DeprecCondition)ReadInt(ATTR_USE);
            }
            set
            {
                Write(ATTR_USE, (int)value);
            }
        }

        /// <summary>
        /// Barcode string.  Returns "" if failed to capture a readable barcode.
        /// </summary>
        [NotNull]
        public string BarcodeStr
        {
            get { return ReadString(ATTR_BARCODE_STR); }
            set { Write(ATTR_BARCODE_STR, value); }
        }

        /// <summary>
        /// Barcode Symbology name.
        /// </summary>
        [NotNull]
        public string BarcodeSymbology
        {
            get { return ReadString(ATTR_BARCODE_SYMBOLOGY); }
            set { Write(ATTR_BARCODE_SYMBOLOGY, value); }
        }

        /// <summary>
        /// Indicates when this item was created.
        /// </summary>
        public XWDateTime DateCreated
        {
            get { return ReadDateTime(ATTR_DATE_CREATED); }
            set { Write(ATTR_DATE_CREATED, value); }
        }

        /// <summary>
        /// Category Code returned from selecting a CAT column type. Used for
        /// XMobile integrations.
        /// </summary>
        [NotNull]
        public string CatCode
        {
            get { return ReadString(ATTR_CAT_CODE); }
            set { Write(ATTR_CAT_CODE, value); }
        }

        [NotNull]
        public string SelCode
        {
            get { return ReadString(ATTR_SEL_CODE); }
            set { Write(ATTR_SEL_CODE, value); }
        }

        ///<summary>
        ///Property to get/set the department ID of the item. This is a iPad specific field.
        ///</summary>
        public int IPadDeptID
        {
            get { return ReadInt(ATTR_IPAD_DEPT_ID); }
            set { Write(ATTR_IPAD_DEPT_ID, value);   }
        }

        ///<summary>
        ///Property to get/set the category ID of the item. This is a iPad specific field.
        ///</summary>
        public int IPadCatID
        {
            get { return ReadInt(ATTR_IPAD_CAT_ID); }
            set { Write(ATTR_IPAD_CAT_ID, value);   }
        }

        ///<summary>
        ///Property to get/set the type ID of the item. This is a iPad specific field.
        ///</summary>
        public int IPadTypeID
        {
            get { return ReadInt(ATTR_IPAD_TYPE_ID); }
            set { Write(ATTR_IPAD_TYPE_ID, value);   }
        }

        ///<summary>
        ///Property to get/set the attribute IDs of the item. This is a iPad specific field.
        ///Should be formatted as "AttributeInspTypeId:AttributeTypeID", for each attribute.
        ///Multiple varying attributes added will be separated by a comma in their order.
        ///</summary>
        public Dictionary<int, int> IPadAttributeIDMap
        {
            get
            {
                // The stored text "12:3,15:7" reads as {12→3, 15→7}. Empty entries from doubled or
                // trailing commas are skipped.
                var pairs = ReadString(ATTR_IPAD_ATTRIBUTE_ID_MAP).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var map = new Dictionary<int, int>(pairs.Length);
                foreach (var pair in pairs)
                {
                    var parts = pair.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    int key, val;
                    // A pair whose parts do not both parse as int is dropped. A repeated key keeps
                    // the last value read.
                    if (parts.Length >= 2 && int.TryParse(parts[0], out key) && int.TryParse(parts[1], out val))
                        map[key] = val;
                }
                return map;
            }
            set
            {
                // Null stores an empty string, which reads back as an empty map.
                if (value == null)
                {
                    Write(ATTR_IPAD_ATTRIBUTE_ID_MAP, String.Empty);
                    return;
                }

                // Each pair is written as key:value followed by a comma, and the last comma is
                // trimmed. So {12→3, 15→7} becomes "12:3,15:7", in the dictionary's enumeration
                // order, and an empty map gives "".
                var sb = new StringBuilder();
                foreach (var kvp in value)
                {
                    sb.Append($"{kvp.Key}:{kvp.Value}");
                    sb.Append(",");
                }
                Write(ATTR_IPAD_ATTRIBUTE_ID_MAP, sb.ToString().TrimEnd(','));
            }
        }

        public int MilHierarchyID
        {
            get { return ReadInt(ATTR_MIL_HIERARCHY_ID); }
            set { Write(ATTR_MIL_HIERARCHY_ID, value); }
        }

        public int MilManID
        {
            get { return ReadInt(ATTR_MIL_MAN_ID); }
            set { Write(ATTR_MIL_MAN_ID, value); }
        }

        public int MilMasterItemID
        {
            get { return ReadInt(ATTR_MIL_MASTER_ITEM_ID); }
            set { Write(ATTR_MIL_MASTER_ITEM_ID, value); }
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// The base clears the child elements first. The cached image and memo wrappers are then
        /// dropped so that later access builds new ones.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();

            _images = null;
            _voiceMemos = null;
        }

    }
}
