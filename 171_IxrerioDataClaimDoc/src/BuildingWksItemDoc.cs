/*
 * Holds one worksheet line as attributes of an XML element: description, quantity, repair cost,
 * depreciation, and flood and wind loss amounts, each read and written directly with no derived
 * values. The element name is fixed for each instance at construction and defaults to ITEM, so the
 * same class can be stored under another tag, and the copy constructor keeps the peer's tag.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BuildingWksItemDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.IBuildingWksItemDoc {
        /// <summary>
        /// Element tag chosen at construction and returned by EleTag; it is readonly, so an item
        /// keeps the same element name for its whole life.
        /// </summary>
        private readonly XMLTag _tag;

        public BuildingWksItemDoc() : base(TAG_NAME) {
            _tag = TAG_NAME; 
        }

        /// <summary>
        /// Lets a caller store the item under any tag instead of ITEM.
        /// </summary>
        public BuildingWksItemDoc(XMLTag tag) : base(tag) {
            _tag = tag;
        }

        /// <summary>
        /// Copies the peer through the base constructor and keeps its tag, so the copy is written
        /// under the same element name.
        /// </summary>
        public BuildingWksItemDoc(BuildingWksItemDoc peer) : base(peer) {
            _tag = peer._tag;
        }

        #region Schema

        public double Depreciation { 
            [SchemaMethod(SchemaType = SchemaType.Attribute,  TypeOfData = TypeOfData.type_double, 
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_DEPR); } 
            set { Write(ATTR_DEPR, value); }
        }

        public string Description { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }
        
        public double FloodLoss { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_FLOOD); }
            set { Write(ATTR_FLOOD, value); }
        }

        /// <summary>
        /// Quantity is a whole number read with ReadInt, unlike the double-valued amount fields.
        /// </summary>
        public int Quantity { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_QTY); }
            set { Write(ATTR_QTY, value); }
        }

        public double RepairCost {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_COST); }
            set { Write(ATTR_COST, value); }
        }

        public double WindLoss { 
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
               Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadDouble(ATTR_WIND); }
            set { Write(ATTR_WIND, value); }
        }

        #endregion //Schema

        protected override XMLTag EleTag { get { return _tag; } }

        #region Data

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");

        /// <summary>
        /// Attribute names shared by every instance, whichever element tag the instance uses.
        /// </summary>
        internal static readonly XMLTag ATTR_COST = XMLTagStrings.GetTag("cost");
        internal static readonly XMLTag ATTR_DEPR = XMLTagStrings.GetTag("depr");
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_FLOOD = XMLTagStrings.GetTag("flood");
        internal static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        internal static readonly XMLTag ATTR_WIND = XMLTagStrings.GetTag("wind");

        #endregion //Data
    }
}
