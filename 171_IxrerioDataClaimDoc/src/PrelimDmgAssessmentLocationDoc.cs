/*
 * Wraps a PRELIM_DMG_ASSESSMENT_LOCATION element of a claim document and exposes its ID, insured
 * name, policy number and a set of repair-cost, RCV and ACV figures as typed properties. Each
 * property reads and writes one attribute through the XactDoc base, and the attribute tags are
 * declared in the generated partial. A nested AddressDoc child is created on first access and
 * cached in a field that DestroySubElements clears. ResetChanged clears the change flag on both
 * this element and that child, and the class also serves the address through
 * IPrelimDmgAssessmentLocationDoc.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.Contact;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class PrelimDmgAssessmentLocationDoc
        : XactDoc,
        IMultiple,
        IPrelimDmgAssessmentLocationDoc
    {
        /// <summary>
        /// Cached address child. It stays null until the Address getter first runs, and
        /// DestroySubElements sets it back to null.
        /// </summary>
        private AddressDoc _address;

        /// <summary>
        /// Gives the base the element tag TAG_NAME, which the generated partial declares as
        /// "PRELIM_DMG_ASSESSMENT_LOCATION".
        /// </summary>
        public PrelimDmgAssessmentLocationDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Hands the peer to the base XactDoc constructor, so whatever copying happens there
        /// decides what this instance shares with the peer.
        /// </summary>
        public PrelimDmgAssessmentLocationDoc(PrelimDmgAssessmentLocationDoc peer) : base(peer) { }

        protected override void DestroySubElements()
        {
            // Clearing the cache means the next Address access builds a new AddressDoc rather than
            // returning the one from before the destroy.
            _address = null;
        }

        /// <summary>
        /// Clears the change flag on both this element and its address child, so the two can be
        /// marked clean together.
        /// </summary>
        public void ResetChanged()
        {
            XMLChanged = false;
            // Going through the Address property creates the child if it did not exist yet, so
            // this call never hits a null field.
            Address.XMLChanged = false;
        }

        #region Address

        /// <summary>
        /// The address sub-document, owned by this element because the element passes itself to the
        /// AddressDoc constructor.
        /// </summary>
        public AddressDoc Address 
        {
            get
            {
                // Builds the AddressDoc on first access and reuses the same instance afterwards.
                return _address ?? (_address = new AddressDoc(this));
            }
            // Copies the incoming address into the existing child through Assign instead of
            // replacing the cached reference.
            set { Address.Assign(value); }
        }

        #endregion

        #region ID

        public string ID
        {
            // Each getter carries SchemaMethod metadata marking the value as required, read-write
            // and needing review, with its data type; the setter writes back to the same attribute
            // tag.
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.String, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        #endregion

        #region RepairCost

        /// <summary>
        /// Stored under the "repairCost" attribute and read back as a double through ReadDouble.
        /// </summary>
        public double RepairCost
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_REPAIR_COST); }
            set { Write(ATTR_REPAIR_COST, value); }
        }

        #endregion

        #region RepairCostContents

        /// <summary>
        /// Its attribute name differs from the property name: it is stored as "contentsRepairCost".
        /// </summary>
        public double RepairCostContents
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_REPAIR_COST_CONTENTS); }
            set { Write(ATTR_REPAIR_COST_CONTENTS, value); }
        }

        #endregion

        #region ACVContents

        public double ACVContents
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_ACV_CONTENTS); }
            set { Write(ATTR_ACV_CONTENTS, value); }
        }

        #endregion

        #region RepairCostOtherStructureContents

        /// <summary>
        /// Stored under the "otherStructuresContentsRepairCost" attribute, through the tag
        /// ATTR_REPAIR_COST_OTHER_CONTENTS.
        /// </summary>
        public double RepairCostOtherStructureContents
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_REPAIR_COST_OTHER_CONTENTS); }
            set { Write(ATTR_REPAIR_COST_OTHER_CONTENTS, value); }
        }

        #endregion

        #region RepairCostOtherStructures

        /// <summary>
        /// Stored under "repairCostOtherStructures", which is a different attribute from the
        /// contents figure above.
        /// </summary>
        public double RepairCostOtherStructures
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_REPAIR_COST_OTHER_STRUCTURES); }
            set { Write(ATTR_REPAIR_COST_OTHER_STRUCTURES, value); }
        }

        #endregion

        #region Insured

        public string Insured
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.String, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadString(ATTR_INSURED); }
            set { Write(ATTR_INSURED, value); }
        }

        #endregion

        #region PolicyNo

        public string PolicyNo
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.String, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadString(ATTR_POLICY_NO); }
            set { Write(ATTR_POLICY_NO, value); }
        }

        #endregion

        #region RCV

        /// <summary>
        /// RCV, ACV and their other-structures forms each map one to one to an attribute of the
        /// same name in camel case, for example "rcvOtherStructures".
        /// </summary>
        public double RCV
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_RCV); }
            set { Write(ATTR_RCV, value); }
        }

        #endregion
        #region ACV

        public double ACV
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_ACV); }
            set { Write(ATTR_ACV, value); }
        }

        #endregion

        #region RCV Other Structures

        public double RCVOtherStructures
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_RCV_OTHER_STRUCTURES); }
            set { Write(ATTR_RCV_OTHER_STRUCTURES, value); }
        }

        #endregion
        #region ACV Other Structures

        public double ACVOtherStructures
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_ACV_OTHER_STRUCTURES); }
            set { Write(ATTR_ACV_OTHER_STRUCTURES, value); }
        }

        /// <summary>
        /// Stored under "acvOtherStructuresContents" through the same ReadDouble and Write pair as
        /// the other money figures.
        /// </summary>
        public double ACVOtherStructuresContents
        {
            [SchemaMethod(SchemaType = SchemaType.Required, TypeOfData = TypeOfData.Decimal, Use = SchemaUsage.ReadWrite, RequiresReview = true)]
            get { return ReadDouble(ATTR_ACV_OTHER_STRUCTURES_CONTENTS); }
            set { Write(ATTR_ACV_OTHER_STRUCTURES_CONTENTS, value); }
        }

        #endregion
        /// <summary>
        /// Explicit interface member that returns the concrete AddressDoc as IAddressDoc, so it
        /// goes through the caching getter as well.
        /// </summary>
        Jalterel.Core.Project.Contact.IAddressDoc IPrelimDmgAssessmentLocationDoc.Address
        {
            get { return Address; }
        }
    }
}
