using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Data.Estimation;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// The element holds exactly one of these four child kinds, chosen by the type attribute.
    /// </summary>
    [SchemaElement(Choice = "Ixrerio.Data.ProjDoc.ItemSummaryRefDoc|Ixrerio.Data.ProjDoc.ItemNoteDoc|Ixrerio.Data.ProjDoc.ItemImageDoc|Ixrerio.Data.ProjDoc.ItemSoundDoc")]
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ItemDoc : XactDocContained
    {
        #region Constructors

        /// <summary>
        /// Creates a new element with the ITEM tag.
        /// </summary>
        public ItemDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds this item from a peer through the base constructor.
        /// </summary>
        public ItemDoc([NotNull] ItemDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// The integer-only constructor is used internally to get a wrapper that other calls then
        /// point at an existing element, as the sibling searches do.
        /// </summary>
        internal ItemDoc(int empty)
            : base(empty)
        {
        }

        #endregion

        #region schema properties
        protected override XMLTag EleTag
        {
            get { return ItemDoc.TAG_NAME; }
        }

        /// <summary>
        /// The stored attribute carries the ITM prefix before the number; reading and writing
        /// convert between that text and the bare integer.
        /// </summary>
        public int ID { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, Pattern = "ITM[0-9]+", RequiresReview = true)] get { return this.ReadIDAttribute(IDPrefix); } set { this.WriteIDAttribute(IDPrefix, value); } }

        public InspectionExclusionSetting InspectionExclusionSetting
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional
                , TypeOfData = TypeOfData.type_enumeration, Documentation = "ADDED:1-4-12 jqr 115132 We need to have the review service set this value to ExcludeFromRules (1) in the item doc for items coming from 3rd party company Contoso Partners.", RequiresReview = true)]
            get
            {
                // Stored as a plain integer attribute and cast straight to the enum, so an
                // unrecognised number comes back as an undefined enum value rather than an error.
                return (InspectionExclusionSetting)this.ReadInt(ATTR_INSP_EXCLUSION_SETTING);
            }
            set
            {
                this.Write(ATTR_INSP_EXCLUSION_SETTING, (int)value);
            }
        }

        public ItemType Type
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
            get
            {
                String type = ReadString(ATTR_TYPE);

                switch (type)
                {
                    case ATTR_NAME_TYPE_SUMMARY_REF:
                        return ItemType.SummaryRef;
                    case ATTR_NAME_TYPE_NOTE:
                        return ItemType.Note;
                    case ATTR_NAME_TYPE_IMAGE:
                        return ItemType.Image;
                    case ATTR_NAME_TYPE_SOUND:
                        return ItemType.Sound;
                    // Any attribute text other than the four single-letter codes, including a
                    // missing or empty attribute, maps to Unknown.
                    default:
                        return ItemType.Unknown;
                }
            }
            set
            {
                // Without this check, reassigning the current type would still wipe all children.
                if (Type == value)
                    return;

                // Changing the type discards every child element, including any summary-ref, note,
                // image or sound payload and history entries, because the single allowed child
                // depends on the type. Setting the same type returns early above, so existing
                // children are kept.
                base.RemoveAllChildren();

                switch (value)
                {
                    case ItemType.SummaryRef:
                        Write(ATTR_TYPE, ATTR_NAME_TYPE_SUMMARY_REF);
                        break;
                    case ItemType.Note:
                        Write(ATTR_TYPE, ATTR_NAME_TYPE_NOTE);
                        break;
                    case ItemType.Image:
                        Write(ATTR_TYPE, ATTR_NAME_TYPE_IMAGE);
                        break;
                    case ItemType.Sound:
                        Write(ATTR_TYPE, ATTR_NAME_TYPE_SOUND);
                        break;
                    // Unknown or any unlisted value writes an empty type attribute, which the
                    // getter reads back as Unknown.
                    default:
                        Write(ATTR_TYPE, "");
                        break;
                }
            }
        }

        private HistoryDoc _history;

        [NotNull]
        public HistoryDoc History
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get
            {
                // The wrapper is created once per instance and cached; DestroySubElements clears
                // it so it is rebuilt against the current element.
                if (_history == null)
                    _history = new HistoryDoc(this);

                ModificationDoc lastMod = new ModificationDoc();

                for (int i = 0; i < _history.Count; i++)
                {
                    // Every history entry that compares equal to a freshly constructed
                    // ModificationDoc is removed on each read, so callers never see blank
                    // modification records. The index is decremented after removal so the element
                    // that shifts into slot i is checked too.
                    if (_history[i].Compare(lastMod) == 0)
                        _history.Remove(_history[i--]);
                }

                return _history;
            }
            set
            {
                // Assigns through the getter, so the cached wrapper is created first and blank
                // entries are pruned before the peer's contents are copied in.
                History.Assign(value);
            }
        }
        
        public XWDateTime DateTimeStamp
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DATE_TIME_STAMP); }
            set { Write(ATTR_DATE_TIME_STAMP, value); }
        }

        [CanBeNull]
        public String AddedByUser
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
            get { return ReadString(ATTR_ADDED_BY_USER); }
            set { Write(ATTR_ADDED_BY_USER, value); }
        }

        public String User
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
            get { return ReadString(ATTR_USER); }
            set { Write(ATTR_USER, value); }
        }
        
        public bool Bold { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData=TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_BOLD); } set { Write(ATTR_BOLD, value); } }

        public bool Underline { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_UNDERLINE); } set { Write(ATTR_UNDERLINE, value); } }

        /// <summary>
		/// The recommended exclusion code for this item, stored as an int.
		/// </summary>
        public ItemAvailabilityType Availability
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)]
            get { return (ItemAvailabilityType)ReadInt(ATTR_AVAILABILITY); }
            set { Write(ATTR_AVAILABILITY, (int)value); }
        }


        public bool CanBeReplaced { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_CAN_BE_REPLACED); } set { Write(ATTR_CAN_BE_REPLACED, value); } }

        public bool MarkedForReplacement { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_MARKED_FOR_REPLACEMENT); } set { Write(ATTR_MARKED_FOR_REPLACEMENT, value); } }


        /// <summary>
        /// Boolean attribute that is set to true if the item has been attached to a summary item.
        /// </summary>
        public bool Attached { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_ATTACHED); } set { Write(ATTR_ATTACHED, value); } }

        public ItemAutoCreatedType ItemAutoCreated { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, RequiresReview = true)] get { return (ItemAutoCreatedType)ReadInt(ATTR_AUTO_CREATED); } set { Write(ATTR_AUTO_CREATED, (int)value); } }

        public int SketchAlgorithmType { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true)] get { return ReadInt(ATTR_SKETCH_ALGORITHM_TYPE); } set { Write(ATTR_SKETCH_ALGORITHM_TYPE, value); } }

        public String ItemOptions { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_ITEM_OPTIONS); } set { Write(ATTR_ITEM_OPTIONS, value); } }

        public String ItemSKU { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_ITEM_SKU); } set { Write(ATTR_ITEM_SKU, value); } }
        
        /// <summary>
        /// Holds a list of ID references to the items this one replaces.
        /// </summary>
        public IDRefList Replaces { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadIDRefList(ATTR_REPLACES); } set { Write(ATTR_REPLACES, value); } }
        
        public string Scenario { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_SCENARIO); } set { Write(ATTR_SCENARIO, value); } }


        /// <summary>
        /// GUID defining the project from which this item has been recieved. This could be the 
        /// owner project (distributed non-editable project) or some other source project.
        /// </summary>
        public String TaskProjectGUID { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_TASK_PROJ_GUID); } set { Write(ATTR_TASK_PROJ_GUID, value); } }


        /// <summary>
        /// Timestamp when the item was recieved from a supervisor, not neccessarily when the user pressed ok
        /// to accept revisions to the item. This attribute could be used to grey out 
        /// the underlying item to indicate to the user that his details have been
        /// updated by a supervisor.
        /// </summary>
        public XWDateTime RecievedStamp { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_XWDateTime, RequiresReview = true)] get { return ReadDateTime(ATTR_RECIEVED_STAMP); } set { Write(ATTR_RECIEVED_STAMP, value); } }


        /// <summary>
        /// Username (without distribution type or path) of the last person to change the price
        /// of this item.
        /// 
        /// </summary>
        public String LastPriceModifiedUser { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_LAST_MOD_PRICE_USER); } set { Write(ATTR_LAST_MOD_PRICE_USER, value); } }

        public int LastModifiedSessionID { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true)] get { return ReadInt(ATTR_LAST_MOD_SESSION_ID); } set { Write(ATTR_LAST_MOD_SESSION_ID, value); } }


        /// <summary>
        /// Username (without distribution type or path) of the person who 
        /// originally created the item.
        /// </summary>
        public String Owner { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_OWNER); } set { Write(ATTR_OWNER, value); } }


        /// <summary>
        /// Indicator for the inspection of this item having been skipped.
        /// </summary>
        public bool Skipped { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_SKIPPED); } set { Write(ATTR_SKIPPED, value); } }


        /// <summary>
        /// User who skipped the inspection of the item.
        /// </summary>
        public String SkippedUser { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)] get { return ReadString(ATTR_SKIPPED_USER); } set { Write(ATTR_SKIPPED_USER, value); } }


        /// <summary>
        /// Management Info that this item has been seen by admin.
        /// </summary>
        public bool ManagementInformationReviewed { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_MANAGEMENT_INFORMATION_REVIEWED); } set { Write(ATTR_MANAGEMENT_INFORMATION_REVIEWED, value); } }


        [NotNull]
        public static String IDPrefix { [SchemaMethod(ExcludeFromSchema = true)] get { return ID_PREFIX; } }

        /// <summary>
        /// Returns the ID of the grouping that this item belongs to. Zero if the 
        /// item does not belong to a grouping.
        /// </summary>
        public int GrpID 
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get 
            {
                GroupingDoc grpDoc;
                // Zero stands for no grouping, so a grouping whose ID is zero cannot be told apart
                // from none.
                if (GetGroup( out grpDoc ) == false)
                    return 0;

                return grpDoc.ID;
            }
        }

        public bool Distributed { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_DISTRIBUTED); } set { Write(ATTR_DISTRIBUTED, value); } }
        public bool Custom1 { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_CUSTOM_1); } set { Write(ATTR_CUSTOM_1, value); } }
        public bool Custom2 { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_CUSTOM_2); } set { Write(ATTR_CUSTOM_2, value); } }
        public bool Custom3 { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_CUSTOM_3); } set { Write(ATTR_CUSTOM_3, value); } }
        public bool Custom4 { [SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)] get { return ReadBool(ATTR_CUSTOM_4); } set { Write(ATTR_CUSTOM_4, value); } }
        #endregion

        #region base class override methods

        /// <summary>
        /// This method will assign the given ItemDoc to this ItemDoc.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] ItemDoc peer)
        {
            // Copies the peer through the base class; this overload only narrows the accepted
            // argument to ItemDoc.
            base.Assign(peer);
        }

        #endregion

        #region ReadOnly document merging methods

        /// <summary>
        /// Returns true if the exclusion code indicates that this item is an item
        /// that has been upgraded to some other item. This assumes the correct exclusion
        /// code was passed into the function
        /// </summary>
        /// <param name="availability">The availability or "exclusion code" of the item</param>
        /// <returns>true if the code indicates that this item is upgraded or false otherwise.</returns>
        public static bool IsUpgradeItem(ItemAvailabilityType availability)
        {
            // Only these three availability codes mean the item is to be upgraded; all others,
            // including unset, return false.
            switch (availability)
            {
                case ItemAvailabilityType.UpgradesandAccessories_ReplaceThis:
                case ItemAvailabilityType.Upgrade_ReplaceThis:
                case ItemAvailabilityType.Upgrade_Required:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Returns true if the enum type indicates that this item has been 
        /// replaced by some other item. This assumes the correct exclusion code
        /// was passed into the function.
        /// </summary>
        /// <param name="upgradeType">The exclusion code for this item.</param>
        /// <returns>True if this item has been replaced.</returns>
        public static bool IsUpgradedItem(ItemReplacedByType upgradeType)
        {
            // Both settlement variants count as upgraded; every other replaced-by value returns
            // false.
            switch (upgradeType)
            {
                case ItemReplacedByType.UpgradedDoNotUseForSettlement:
                case ItemReplacedByType.UpgradedUseForSettlement:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if this item is possibly the item that this
        /// item has replaced. Possibilities might be another item has been upgraded to this current item,
        /// or that this item is attached to a replacing item.
        /// </summary>
        /// <param name="availability"></param>
        /// <returns></returns>
        public static bool IsReplacementType(ItemAvailabilityType availability)
        {
            // Upgrade_Required is deliberately not in this set although IsUpgradeItem accepts it,
            // so the two checks differ on that code.
            switch (availability)
            {
                case ItemAvailabilityType.AttachedtoReplacement:
                case ItemAvailabilityType.UpgradesandAccessories_ReplaceThis:
                case ItemAvailabilityType.Upgrade_ReplaceThis:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only for the listed kinds of automatically created notes; manually created
        /// items and any other auto-created kind are movable.
        /// </summary>
        public static bool IsReadOnlyAndUnmovable(ItemAutoCreatedType autoCreatedType)
        {
            switch (autoCreatedType)
            {
                case ItemAutoCreatedType.MILItemNote:
                case ItemAutoCreatedType.MILRetiredItemNote:
                case ItemAutoCreatedType.CustomItemNote:
                case ItemAutoCreatedType.AvailabilityNote:
                case ItemAutoCreatedType.ExcelMILItemNote:
                case ItemAutoCreatedType.DislinkedItemNote:
                case ItemAutoCreatedType.PriceVerifiedNote:
                case ItemAutoCreatedType.WebItemSourceNote:
                case ItemAutoCreatedType.AvailabilityUpgradeNote:
                case ItemAutoCreatedType.SollaTroMILItemNote:
                    return true;
            }
            return false;
        }

        #endregion

        #region get methods

        /// <summary>
        /// Gets a reference to the ItemSummaryRefDoc instance from
        /// this ItemDoc instance. If the ItemDoc does not already
        /// have a child ItemSummaryRefDoc element, then one will be appended
        /// in its place.
        /// </summary>
        /// <param name="sumRefDoc">ItemSummaryRefDoc reference active on this instance</param>
        /// <returns>True if the child ItemSummaryRefDoc was found or false if ItemType is not SummaryRef</returns>
        public bool GetSummaryRef(out ItemSummaryRefDoc sumRefDoc)
        {
            sumRefDoc = null;

            // A non-SummaryRef item never gets a summary-ref child created here; the out value
            // stays null and nothing is appended.
            if (Type != ItemType.SummaryRef)
                return false;

            // The tagless instance is only a probe for an existing child; when none exists a fully
            // tagged ItemSummaryRefDoc is created and appended instead.
            sumRefDoc = new ItemSummaryRefDoc( 0 );

            if (GetFirstChildCheckTag(sumRefDoc))
                return true;

            sumRefDoc = new ItemSummaryRefDoc();
            AppendChild(sumRefDoc);

            return true;
        }

        /// <summary>
        /// Gets a reference to the ItemNoteDoc instance from
        /// this ItemDoc instance. If the ItemDoc does not already
        /// have a child ItemNoteDoc element, then one will be appended
        /// in its place.
        /// </summary>
        /// <param name="noteDoc">ItemNoteDoc reference active on this instance</param>
        /// <returns>True if the child ItemNoteDoc was found or False if Type is not Note.</returns>
        public bool GetNote(out ItemNoteDoc noteDoc)
        {
            noteDoc = null;

            if (Type != ItemType.Note)
                return false;

            // The same instance is used to probe for an existing note child and, if none is found,
            // is appended as the new child. Image and sound below follow the same pattern.
            noteDoc = new ItemNoteDoc();

            if (GetFirstChildCheckTag(noteDoc))
                return true;

            this.AppendChild(noteDoc);

            return true;
        }

        /// <summary>
        /// Gets a reference to the ItemImageDoc instance from
        /// this ItemDoc instance. If the ItemDoc does not already
        /// have a child ItemImageDoc element, then one will be appended
        /// in its place.
        /// </summary>
        /// <param name="imageDoc">ItemImageDoc reference active on this instance</param>
        /// <returns>True if the child ItemImageDoc was found or False if the ItemType is not Image.</returns>
        public bool GetImage(out ItemImageDoc imageDoc)
        {
            imageDoc = null;

            if (Type != ItemType.Image)
                return false;

            imageDoc = new ItemImageDoc();

            if (GetFirstChildCheckTag(imageDoc))
                return true;

            AppendChild(imageDoc);

            return true;
        }

        /// <summary>
        /// Gets a reference to the ItemSoundDoc instance from
        /// this ItemDoc instance. If the ItemDoc does not already
        /// have a child ItemSoundDoc element, then one will be appended
        /// in its place.
        /// </summary>
        /// <param name="soundDoc">ItemSoundDoc reference active on this instance</param>
        /// <returns>True if the child ItemSoundDoc was found or False if ItemType is not Sound.</returns>
        public bool GetSound(out ItemSoundDoc soundDoc)
        {
            soundDoc = null;

            if (Type != ItemType.Sound)
                return false;

            soundDoc = new ItemSoundDoc();

            if (GetFirstChildCheckTag(soundDoc))
                return true;

            AppendChild(soundDoc);

            return true;
        }

        public bool GetGroup(out GroupingDoc grp)
        {
            grp = new GroupingDoc();
            // The grouping is looked up two levels up the tree, and the ancestor counts only if
            // its tag is the grouping tag, so an item directly under some other container reports
            // no group.
            return (GetParent(grp, 2) && grp.DocTag == GroupingDoc.TAG_NAME);
        }

        public bool GetNextSibling(out ItemDoc doc)
        {
            doc = null;
            // The parent is read through an ItemsDoc wrapper; if this item has no such parent
            // there are no siblings and the out value stays null.
            ItemsDoc itemsDoc = new ItemsDoc(0);

            if ( !GetParent(itemsDoc))
                return false;

            return itemsDoc.GetNext(this, out doc);
        }

        /// <summary>
        /// This method will search for the next sibling in itsparent's child collection
        /// that is not attached to the parent object.
        /// </summary>
        public bool GetNextSiblingNotAttached(out ItemDoc doc)
        {
            doc = null;
            ItemDoc lastItem = new ItemDoc(0);
            // Works on a copy of this element reference so that walking the siblings moves the
            // copy and leaves this instance pointing at the same element.
            lastItem.CloneReferenceFrom(this);

            // Only SummaryRef items skip over attached followers; any other type simply returns
            // the immediate next sibling, attached or not.
            if (lastItem.Type == ItemType.SummaryRef)
            {
                // Attached siblings that follow a SummaryRef belong to it, so they are passed over
                // until the first unattached item is found. Result is false when the list ends
                // first.
                while (lastItem.GetNextSibling(out lastItem))
                {
                    if (lastItem.Attached)
                        continue;
                    else
                    {
                        doc = lastItem;
                        break;
                    }
                }
                return doc != null;
            }
            else
            {
                return GetNextSibling(out doc);
            }
        }

        /// <summary>
        /// Returns the total number of siblings following this item
        /// that are attached to it. Returns zero if this is not a SummaryRef
        /// item type.
        /// </summary>
        public int GetNumAttachments()
        {
            int counter = 0;
            ItemDoc lastItem = new ItemDoc(0);
            lastItem.CloneReferenceFrom(this);

            // Attachments are counted only for SummaryRef items; every other type returns zero.
            if( lastItem.Type == ItemType.SummaryRef )
            {
                while (lastItem.GetNextSibling( out lastItem))
                {
                    // The attached items form one contiguous run right after the SummaryRef, so
                    // counting stops at the first unattached sibling. For example S, attached,
                    // attached, unattached gives 2.
                    if( ! lastItem.Attached )
                        break;

                    counter++;
                }
            }
            return counter;
        }

        /// <summary>
        /// Returns the siblings following this item that are attached to it (the items
        /// GetNumAttachments counts); empty if this is not a SummaryRef item type.
        /// </summary>
        [NotNull]
        public List<ItemDoc> GetAttachments()
        {
            var attachments = new List<ItemDoc>();
            ItemDoc lastItem = new ItemDoc(0);
            lastItem.CloneReferenceFrom(this);

            if (lastItem.Type == ItemType.SummaryRef)
            {
                while (lastItem.GetNextSibling(out lastItem) && lastItem.Attached)
                {
                    attachments.Add(lastItem);
                }
            }
            return attachments;
        }

        public bool GetPrevSibling(out ItemDoc doc)
        {
            doc = null;
            ItemsDoc itemsDoc = new ItemsDoc(0);

            if (!GetParent(itemsDoc))
                return false;

            return itemsDoc.GetPrev(this, out doc);
        }

        /// <summary>
        /// This method will search for the previous sibling in itsparent's child collection
        /// that is not attached to the parent object.
        /// </summary>
        public bool GetPrevSiblingNotAttached(out ItemDoc doc)
        {
            doc = null;
            ItemDoc lastItem = new ItemDoc(0);
            lastItem.CloneReferenceFrom(this);

            if (lastItem.Type == ItemType.SummaryRef)
            {
                // Mirrors the forward search: attached items before a SummaryRef are skipped until
                // an unattached one is found.
                while (lastItem.GetPrevSibling(out lastItem))
                {
                    if (lastItem.Attached)
                        continue;
                    else
                    {
                        doc = lastItem;
                        break;
                    }
                }
                return doc != null;
            }
            else
            {
                return GetPrevSibling(out doc);
            }
        }

        /// <summary>
        /// Returns the SummaryRef item that heads up this list
        /// of attached items.
        /// </summary>
        /// <returns></returns>
        public bool GetItemAttachedTo(out ItemDoc doc)
        {
            doc = this;

            // An item that is not attached has no heading SummaryRef; the out value is then this
            // item, not null.
            if (!doc.Attached)
                return false;

            // Walks backwards to the nearest preceding SummaryRef, which heads the run of attached
            // items. Reaching the start of the list without one yields false and a null out value.
            while (doc.GetPrevSibling(out doc))
            {
                if (doc.Type == ItemType.SummaryRef)
                    return true;
            }

            doc = null;
            return false;
        }

        #endregion

        /// <summary>
        /// Clearing the cached history wrapper forces the next History read to bind to the current
        /// element again.
        /// </summary>
        protected override void DestroySubElements()
        {
            _history = null;
        }

        #region XML Tag and Attribute references

		/// <summary>
		/// The element tag, the ID prefix and the single-letter type codes are part of the stored
		/// document format; changing any of them stops existing documents from reading back the
		/// same values.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");
        const String ID_PREFIX = "ITM";

        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        const String ATTR_NAME_TYPE_SUMMARY_REF = "S";
        const String ATTR_NAME_TYPE_NOTE = "N";
        const String ATTR_NAME_TYPE_IMAGE = "I";
        const String ATTR_NAME_TYPE_SOUND = "V";

        private static readonly XMLTag ATTR_DATE_TIME_STAMP = XMLTagStrings.GetTag("dateTimeStamp");
        private static readonly XMLTag ATTR_ADDED_BY_USER = XMLTagStrings.GetTag("addedByUser");
        private static readonly XMLTag ATTR_USER = XMLTagStrings.GetTag("user");
        private static readonly XMLTag ATTR_BOLD = XMLTagStrings.GetTag("bold");
        private static readonly XMLTag ATTR_UNDERLINE = XMLTagStrings.GetTag("underline");
        private static readonly XMLTag ATTR_INSP_EXCLUSION_SETTING = XMLTagStrings.GetTag("inspExclusionSetting");
        private static readonly XMLTag ATTR_AVAILABILITY = XMLTagStrings.GetTag("excluded");
        private static readonly XMLTag ATTR_ATTACHED = XMLTagStrings.GetTag("attached");
        private static readonly XMLTag ATTR_AUTO_CREATED = XMLTagStrings.GetTag("autoCreated");
        private static readonly XMLTag ATTR_SKETCH_ALGORITHM_TYPE = XMLTagStrings.GetTag("skAType");
        /// <summary>
        /// ItemOptions is stored under the "skOptions" attribute name, not a name matching the
        /// property.
        /// </summary>
        private static readonly XMLTag ATTR_ITEM_OPTIONS = XMLTagStrings.GetTag("skOptions");
        private static readonly XMLTag ATTR_ITEM_SKU = XMLTagStrings.GetTag("itemSKU");
        private static readonly XMLTag ATTR_REPLACES = XMLTagStrings.GetTag("replaces");
        private static readonly XMLTag ATTR_SCENARIO = XMLTagStrings.GetTag("scenario");
        private static readonly XMLTag ATTR_CAN_BE_REPLACED = XMLTagStrings.GetTag("canRepl");
        private static readonly XMLTag ATTR_MARKED_FOR_REPLACEMENT = XMLTagStrings.GetTag("mRepl");
        private static readonly XMLTag ATTR_MANAGEMENT_INFORMATION_REVIEWED = XMLTagStrings.GetTag("miReviewed");
        private static readonly XMLTag ATTR_TASK_PROJ_GUID = XMLTagStrings.GetTag("taskProjGuid");
        private static readonly XMLTag ATTR_RECIEVED_STAMP = XMLTagStrings.GetTag("recievedStamp");
        private static readonly XMLTag ATTR_LAST_MOD_PRICE_USER = XMLTagStrings.GetTag("lastModifiedPriceUser");
        private static readonly XMLTag ATTR_LAST_MOD_SESSION_ID = XMLTagStrings.GetTag("lastModifiedSessionID");
        private static readonly XMLTag ATTR_OWNER = XMLTagStrings.GetTag("owner");
        private static readonly XMLTag ATTR_SKIPPED_USER = XMLTagStrings.GetTag("skippedUser");
        private static readonly XMLTag ATTR_SKIPPED = XMLTagStrings.GetTag("skipped");
        private static readonly XMLTag ATTR_TAG_COLLECTION = XMLTagStrings.GetTag("tagCol");
        private static readonly XMLTag ATTR_DISTRIBUTED = XMLTagStrings.GetTag("distributed");
        private static readonly XMLTag ATTR_CUSTOM_1 = XMLTagStrings.GetTag("custom1");
        private static readonly XMLTag ATTR_CUSTOM_2 = XMLTagStrings.GetTag("custom2");
        private static readonly XMLTag ATTR_CUSTOM_3 = XMLTagStrings.GetTag("custom3");
        private static readonly XMLTag ATTR_CUSTOM_4 = XMLTagStrings.GetTag("custom4");
        #endregion

    }
}
