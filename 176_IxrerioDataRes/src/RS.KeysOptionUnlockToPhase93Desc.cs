namespace Ixrerio.Data.Res
{
    using Core.Sys;

    public static partial class RS
    {
        ///<summary>Returns a string of resource value: OPTION_UNLOCK.</summary>
        [NotNull]
        public static string OPTION_UNLOCK
        {
            // Every accessor in this class hands its literal key to RC.GetStr on each read and
            // keeps nothing itself. A caller that saves the returned string keeps the text as it
            // was when it read it. Only the quoted key decides the lookup. Renaming a property
            // leaves the text unchanged, but editing the quoted key does not.
            get { return RC.GetStr("OPTION_UNLOCK"); }
        }

        ///<summary>Returns a string of resource value: OPTION_VIEW.</summary>
        [NotNull]
        public static string OPTION_VIEW
        {
            // OPTION_VIEW and OPTIONS_VIEW below differ by one letter and are separate keys. The
            // same holds for OPTION_UNLOCK and OPTIONS, so copying a key between them needs care.
            get { return RC.GetStr("OPTION_VIEW"); }
        }

        ///<summary>Returns a string of resource value: OPTIONS.</summary>
        [NotNull]
        public static string OPTIONS
        {
            // The [NotNull] on the return depends on RC.GetStr. These members return its result as
            // is and add no check or fallback of their own, so whether the result can be null
            // follows from RC.GetStr alone.
            get { return RC.GetStr("OPTIONS"); }
        }

        ///<summary>Returns a string of resource value: OPTIONS_ADD.</summary>
        [NotNull]
        public static string OPTIONS_ADD
        {
            get { return RC.GetStr("OPTIONS_ADD"); }
        }

        ///<summary>Returns a string of resource value: OPTIONS_EDIT.</summary>
        [NotNull]
        public static string OPTIONS_EDIT
        {
            get { return RC.GetStr("OPTIONS_EDIT"); }
        }

        ///<summary>Returns a string of resource value: OPTIONS_VIEW.</summary>
        [NotNull]
        public static string OPTIONS_VIEW
        {
            // OPTIONS_VIEW is not the same key as OPTION_VIEW above. A change to one entry in the
            // store leaves the other untouched.
            get { return RC.GetStr("OPTIONS_VIEW"); }
        }

        ///<summary>Returns a string of resource value: ORDER_DATE.</summary>
        [NotNull]
        public static string ORDER_DATE([NotNull] object arg0)
        {
            // This is a method, not a property, because the text takes one value. arg0 goes to
            // RC.GetStr as given, typed as object, so a value type such as a date or a number is
            // boxed on the way in. Changing it to a property or adding a second argument changes
            // the call shape for every caller.
            return RC.GetStr("ORDER_DATE", arg0);
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_ACCOUNT_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_ACCOUNT_ERROR
        {
            // The ORDER_FULFILMENT_ keys are matched exactly as spelled here, with a single L in
            // FULFILMENT. Respelling the quoted key looks up another entry, even if the property
            // name is kept the same.
            get { return RC.GetStr("ORDER_FULFILMENT_ACCOUNT_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_ACCOUNT_NOT_AVAILABLE.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_ACCOUNT_NOT_AVAILABLE
        {
            get { return RC.GetStr("ORDER_FULFILMENT_ACCOUNT_NOT_AVAILABLE"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_CLOSE_WARNING.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_CLOSE_WARNING
        {
            get { return RC.GetStr("ORDER_FULFILMENT_CLOSE_WARNING"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_DELIVERY_CONTACT_CITY_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_DELIVERY_CONTACT_CITY_ERROR
        {
            // The delivery contact messages are split by field: city, country, county, name,
            // postcode and street. Each field has its own key, so a new field needs its own member
            // and key rather than a shared message.
            get { return RC.GetStr("ORDER_FULFILMENT_DELIVERY_CONTACT_CITY_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTRY_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTRY_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTRY_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTY_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTY_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_DELIVERY_CONTACT_COUNTY_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_DELIVERY_CONTACT_NAME_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_DELIVERY_CONTACT_NAME_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_DELIVERY_CONTACT_NAME_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_DELIVERY_CONTACT_POSTCODE_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_DELIVERY_CONTACT_POSTCODE_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_DELIVERY_CONTACT_POSTCODE_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_DELIVERY_CONTACT_STREET_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_DELIVERY_CONTACT_STREET_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_DELIVERY_CONTACT_STREET_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_ITEM_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_ITEM_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_ITEM_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_NO_INTERNET.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_NO_INTERNET
        {
            get { return RC.GetStr("ORDER_FULFILMENT_NO_INTERNET"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_NO_RETAILER_ITEMS.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_NO_RETAILER_ITEMS
        {
            get { return RC.GetStr("ORDER_FULFILMENT_NO_RETAILER_ITEMS"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_ORDER_CONTACT_EMAIL_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_ORDER_CONTACT_EMAIL_ERROR
        {
            // The order contact messages have their own keys, separate from the delivery contact
            // ones above. The two groups share no text, so editing the order contact name text
            // does not change the delivery contact name text.
            get { return RC.GetStr("ORDER_FULFILMENT_ORDER_CONTACT_EMAIL_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_ORDER_CONTACT_NAME_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_ORDER_CONTACT_NAME_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_ORDER_CONTACT_NAME_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_ORDER_CONTACT_PHONE_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_ORDER_CONTACT_PHONE_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_ORDER_CONTACT_PHONE_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_PO_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_PO_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_PO_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_FULFILMENT_RETAILER_ERROR.</summary>
        [NotNull]
        public static string ORDER_FULFILMENT_RETAILER_ERROR
        {
            get { return RC.GetStr("ORDER_FULFILMENT_RETAILER_ERROR"); }
        }

        ///<summary>Returns a string of resource value: ORDER_NUMBER.</summary>
        [NotNull]
        public static string ORDER_NUMBER([NotNull] object arg0)
        {
            // The [NotNull] on arg0 states the contract. Nothing in this method checks it, so a
            // null passed here reaches RC.GetStr unchanged. How a null or an unusual value is
            // rendered depends on RC.GetStr and the stored text, not on this member.
            return RC.GetStr("ORDER_NUMBER", arg0);
        }

        ///<summary>Returns a string of resource value: ORIGINAL_DESC.</summary>
        [NotNull]
        public static string ORIGINAL_DESC([NotNull] object arg0)
        {
            // ORIGINAL_DESC takes one value, while ORIGINAL_DESCRIPTION below takes none. They are
            // separate keys with separate texts. Using one where the other was meant changes both
            // the wording and whether the caller has to supply a value.
            return RC.GetStr("ORIGINAL_DESC", arg0);
        }

        ///<summary>Returns a string of resource value: ORIGINAL_DESCRIPTION.</summary>
        [NotNull]
        public static string ORIGINAL_DESCRIPTION
        {
            // ORIGINAL_DESCRIPTION has no value slot in its call shape, unlike ORIGINAL_DESC
            // above. A caller that needs a value in the text must use the other member, not append
            // the value itself.
            get { return RC.GetStr("ORIGINAL_DESCRIPTION"); }
        }

        ///<summary>Returns a string of resource value: OTHER.</summary>
        [NotNull]
        public static string OTHER
        {
            get { return RC.GetStr("OTHER"); }
        }

        ///<summary>Returns a string of resource value: OTHER_HEADER.</summary>
        [NotNull]
        public static string OTHER_HEADER
        {
            get { return RC.GetStr("OTHER_HEADER"); }
        }

        ///<summary>Returns a string of resource value: OTHER_OPTIONS.</summary>
        [NotNull]
        public static string OTHER_OPTIONS
        {
            get { return RC.GetStr("OTHER_OPTIONS"); }
        }

        ///<summary>Returns a string of resource value: OTHER_PROFILES_FOUND.</summary>
        [NotNull]
        public static string OTHER_PROFILES_FOUND
        {
            get { return RC.GetStr("OTHER_PROFILES_FOUND"); }
        }

        ///<summary>Returns a string of resource value: OTHER_STONE_S.</summary>
        [NotNull]
        public static string OTHER_STONE_S([NotNull] object arg0)
        {
            // OTHER_STONE_S takes one value, and its trailing _S is part of the key as written.
            // Dropping it asks the store for OTHER_STONE instead.
            return RC.GetStr("OTHER_STONE_S", arg0);
        }

        ///<summary>Returns a string of resource value: OUTBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK.</summary>
        [NotNull]
        public static string OUTBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK
        {
            // This message takes no value, so any count or detail shown alongside it is supplied
            // by the caller.
            get { return RC.GetStr("OUTBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK"); }
        }

        ///<summary>Returns a string of resource value: OVER.</summary>
        [NotNull]
        public static string OVER
        {
            get { return RC.GetStr("OVER"); }
        }

        ///<summary>Returns a string of resource value: OVER_PLASTER_WITH_LIGHT_TEXTURE..</summary>
        [NotNull]
        public static string OVER_PLASTER_WITH_LIGHT_TEXTUREDOT
        {
            // The key ends in a period, which C# does not allow in an identifier, so the property
            // spells it as DOT while the literal keeps the period. RC.GetStr is given the literal,
            // not the property name, so removing the period or replacing it with DOT inside the
            // quotes would look up a different key.
            get { return RC.GetStr("OVER_PLASTER_WITH_LIGHT_TEXTURE."); }
        }

        ///<summary>Returns a string of resource value: OVERAGE.</summary>
        [NotNull]
        public static string OVERAGE
        {
            get { return RC.GetStr("OVERAGE"); }
        }

        ///<summary>Returns a string of resource value: OVERDUE_MILESTONES_EXISTS.</summary>
        [NotNull]
        public static string OVERDUE_MILESTONES_EXISTS
        {
            get { return RC.GetStr("OVERDUE_MILESTONES_EXISTS"); }
        }

        ///<summary>Returns a string of resource value: OVERHEAD_DESC.</summary>
        [NotNull]
        public static string OVERHEAD_DESC
        {
            // OVERHEAD_DESC takes no value, while OVERHEAD_DESC_AND_PCT below takes one. If a
            // percentage has to appear in the text, it is the second member that carries it.
            get { return RC.GetStr("OVERHEAD_DESC"); }
        }

        ///<summary>Returns a string of resource value: OVERHEAD_DESC_AND_PCT.</summary>
        [NotNull]
        public static string OVERHEAD_DESC_AND_PCT([NotNull] object arg0)
        {
            // The single value is passed as object. For example, passing the number 10 boxes it
            // before RC.GetStr combines it with the stored text. Any number formatting comes from
            // RC.GetStr and that text, not from this method.
            return RC.GetStr("OVERHEAD_DESC_AND_PCT", arg0);
        }

        ///<summary>Returns a string of resource value: OVERRIDE_CALC.</summary>
        [NotNull]
        public static string OVERRIDE_CALC
        {
            get { return RC.GetStr("OVERRIDE_CALC"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_DEFERRED_AMOUNT.</summary>
        [NotNull]
        public static string OVERRIDE_DEFERRED_AMOUNT
        {
            get { return RC.GetStr("OVERRIDE_DEFERRED_AMOUNT"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_ADDITIONAL_TAX.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_ADDITIONAL_TAX
        {
            // Each override reason has its own OVERRIDE_REASON_ key. A new reason needs its own
            // member here, with a quoted key that matches the entry in the store exactly.
            get { return RC.GetStr("OVERRIDE_REASON_ADDITIONAL_TAX"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_APPROVED_UPGRADE.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_APPROVED_UPGRADE
        {
            get { return RC.GetStr("OVERRIDE_REASON_APPROVED_UPGRADE"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_ASSEMBLY_OR_SET_UP.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_ASSEMBLY_OR_SET_UP
        {
            get { return RC.GetStr("OVERRIDE_REASON_ASSEMBLY_OR_SET_UP"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_INITIAL_AMOUNT_NOT_SUFFICIENT.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_INITIAL_AMOUNT_NOT_SUFFICIENT
        {
            get { return RC.GetStr("OVERRIDE_REASON_INITIAL_AMOUNT_NOT_SUFFICIENT"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_OTHER.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_OTHER
        {
            get { return RC.GetStr("OVERRIDE_REASON_OTHER"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_OVERRIDE_WITHIN_APPROVED_TOLERANCE.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_OVERRIDE_WITHIN_APPROVED_TOLERANCE
        {
            // The words OVERRIDE appear twice in this key, once as the group prefix and once
            // inside the reason. Both are part of the literal, so the doubled word must stay.
            get { return RC.GetStr("OVERRIDE_REASON_OVERRIDE_WITHIN_APPROVED_TOLERANCE"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_PURCHASED_FROM_ALTERNATE_LOCATION.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_PURCHASED_FROM_ALTERNATE_LOCATION
        {
            get { return RC.GetStr("OVERRIDE_REASON_PURCHASED_FROM_ALTERNATE_LOCATION"); }
        }

        ///<summary>Returns a string of resource value: OVERRIDE_REASON_SHIPPING_AND_HANDLING.</summary>
        [NotNull]
        public static string OVERRIDE_REASON_SHIPPING_AND_HANDLING
        {
            get { return RC.GetStr("OVERRIDE_REASON_SHIPPING_AND_HANDLING"); }
        }

        ///<summary>Returns a string of resource value: OVERWRITE.</summary>
        [NotNull]
        public static string OVERWRITE
        {
            // OVERWRITE, OVERWRITE_DISCLAIMER and OVERWRITE_FORM are three separate keys, so an
            // edit to one text leaves the other two unchanged.
            get { return RC.GetStr("OVERWRITE"); }
        }

        ///<summary>Returns a string of resource value: OVERWRITE_DISCLAIMER.</summary>
        [NotNull]
        public static string OVERWRITE_DISCLAIMER
        {
            get { return RC.GetStr("OVERWRITE_DISCLAIMER"); }
        }

        ///<summary>Returns a string of resource value: OVERWRITE_FORM.</summary>
        [NotNull]
        public static string OVERWRITE_FORM
        {
            get { return RC.GetStr("OVERWRITE_FORM"); }
        }

        ///<summary>Returns a string of resource value: OWN_CONTRACTOR.</summary>
        [NotNull]
        public static string OWN_CONTRACTOR
        {
            get { return RC.GetStr("OWN_CONTRACTOR"); }
        }

        ///<summary>Returns a string of resource value: PA_FLOOR_FRAMING.</summary>
        [NotNull]
        public static string PA_FLOOR_FRAMING
        {
            // The PA_ keys sort before PARAMS_ and PARTICIPANT because the underscore sorts ahead
            // of letters in this listing. Their place in the list has no effect on the lookup.
            get { return RC.GetStr("PA_FLOOR_FRAMING"); }
        }

        ///<summary>Returns a string of resource value: PA_FOUNDATION.</summary>
        [NotNull]
        public static string PA_FOUNDATION
        {
            get { return RC.GetStr("PA_FOUNDATION"); }
        }

        ///<summary>Returns a string of resource value: PA_FRAMED_WALL.</summary>
        [NotNull]
        public static string PA_FRAMED_WALL
        {
            get { return RC.GetStr("PA_FRAMED_WALL"); }
        }

        ///<summary>Returns a string of resource value: PA_HEIGHT.</summary>
        [NotNull]
        public static string PA_HEIGHT
        {
            // PA_HEIGHT and PA_WIDTH take no value, so any measurement shown beside them is added
            // by the caller, not by this class.
            get { return RC.GetStr("PA_HEIGHT"); }
        }

        ///<summary>Returns a string of resource value: PA_NAME.</summary>
        [NotNull]
        public static string PA_NAME
        {
            get { return RC.GetStr("PA_NAME"); }
        }

        ///<summary>Returns a string of resource value: PA_NUMBER.</summary>
        [NotNull]
        public static string PA_NUMBER
        {
            get { return RC.GetStr("PA_NUMBER"); }
        }

        ///<summary>Returns a string of resource value: PA_ROOFING.</summary>
        [NotNull]
        public static string PA_ROOFING
        {
            get { return RC.GetStr("PA_ROOFING"); }
        }

        ///<summary>Returns a string of resource value: PA_WIDTH.</summary>
        [NotNull]
        public static string PA_WIDTH
        {
            get { return RC.GetStr("PA_WIDTH"); }
        }

        ///<summary>Returns a string of resource value: PARAMS_EXISTING_WITH_EMPTY.</summary>
        [NotNull]
        public static string PARAMS_EXISTING_WITH_EMPTY
        {
            get { return RC.GetStr("PARAMS_EXISTING_WITH_EMPTY"); }
        }

        ///<summary>Returns a string of resource value: PART_REPUDIATED.</summary>
        [NotNull]
        public static string PART_REPUDIATED
        {
            get { return RC.GetStr("PART_REPUDIATED"); }
        }

        ///<summary>Returns a string of resource value: PARTICIPANT.</summary>
        [NotNull]
        public static string PARTICIPANT
        {
            get { return RC.GetStr("PARTICIPANT"); }
        }

        ///<summary>Returns a string of resource value: PARTICIPANT_TYPE.</summary>
        [NotNull]
        public static string PARTICIPANT_TYPE
        {
            get { return RC.GetStr("PARTICIPANT_TYPE"); }
        }

        ///<summary>Returns a string of resource value: PARTICLE_BOARD.</summary>
        [NotNull]
        public static string PARTICLE_BOARD
        {
            get { return RC.GetStr("PARTICLE_BOARD"); }
        }

        ///<summary>Returns a string of resource value: PASSWORD_INCORRECT.</summary>
        [NotNull]
        public static string PASSWORD_INCORRECT
        {
            get { return RC.GetStr("PASSWORD_INCORRECT"); }
        }

        ///<summary>Returns a string of resource value: PASTE_ROOMS.</summary>
        [NotNull]
        public static string PASTE_ROOMS
        {
            get { return RC.GetStr("PASTE_ROOMS"); }
        }

        ///<summary>Returns a string of resource value: PAY_ALL_RC_BENEFITS.</summary>
        [NotNull]
        public static string PAY_ALL_RC_BENEFITS
        {
            // PAY_ALL_RC_BENEFITS and PAY_RC_BENEFITS below differ only by ALL_. They are separate
            // keys, so choosing between them selects a different text and does not change any
            // amount.
            get { return RC.GetStr("PAY_ALL_RC_BENEFITS"); }
        }

        ///<summary>Returns a string of resource value: PAY_RC_BENEFITS.</summary>
        [NotNull]
        public static string PAY_RC_BENEFITS
        {
            get { return RC.GetStr("PAY_RC_BENEFITS"); }
        }

        ///<summary>Returns a string of resource value: PAYMENT_TYPE_ADVANCED.</summary>
        [NotNull]
        public static string PAYMENT_TYPE_ADVANCED
        {
            // The payment type keys join their words without underscores after PAYMENT_TYPE_, as
            // in LOSSOFUSE and RCDEFERRED. They are matched exactly as written, so adding
            // underscores names a different key.
            get { return RC.GetStr("PAYMENT_TYPE_ADVANCED"); }
        }

        ///<summary>Returns a string of resource value: PAYMENT_TYPE_LOSSOFUSE.</summary>
        [NotNull]
        public static string PAYMENT_TYPE_LOSSOFUSE
        {
            get { return RC.GetStr("PAYMENT_TYPE_LOSSOFUSE"); }
        }

        ///<summary>Returns a string of resource value: PAYMENT_TYPE_RCDEFERRED.</summary>
        [NotNull]
        public static string PAYMENT_TYPE_RCDEFERRED
        {
            get { return RC.GetStr("PAYMENT_TYPE_RCDEFERRED"); }
        }

        ///<summary>Returns a string of resource value: PC.</summary>
        [NotNull]
        public static string PC
        {
            // PC and PF are keys of two letters, each with a matching _DESC key. The short key and
            // its _DESC key are separate entries, and neither is derived from the other.
            get { return RC.GetStr("PC"); }
        }

        ///<summary>Returns a string of resource value: PC_DESC.</summary>
        [NotNull]
        public static string PC_DESC
        {
            get { return RC.GetStr("PC_DESC"); }
        }

        ///<summary>Returns a string of resource value: PCA_AGREE_EMPTY.</summary>
        [NotNull]
        public static string PCA_AGREE_EMPTY
        {
            // PCA_AGREE_EMPTY and PCA_EMPTY below are separate keys. Both take no value, so any
            // wording that differs between the two cases comes only from the store.
            get { return RC.GetStr("PCA_AGREE_EMPTY"); }
        }

        ///<summary>Returns a string of resource value: PCA_EMPTY.</summary>
        [NotNull]
        public static string PCA_EMPTY
        {
            get { return RC.GetStr("PCA_EMPTY"); }
        }

        ///<summary>Returns a string of resource value: PCA_FRAUD_NAME.</summary>
        [NotNull]
        public static string PCA_FRAUD_NAME
        {
            get { return RC.GetStr("PCA_FRAUD_NAME"); }
        }

        ///<summary>Returns a string of resource value: PCA_MENU.</summary>
        [NotNull]
        public static string PCA_MENU
        {
            get { return RC.GetStr("PCA_MENU"); }
        }

        ///<summary>Returns a string of resource value: PCA_SL_NAME.</summary>
        [NotNull]
        public static string PCA_SL_NAME
        {
            get { return RC.GetStr("PCA_SL_NAME"); }
        }

        ///<summary>Returns a string of resource value: PCA_USED.</summary>
        [NotNull]
        public static string PCA_USED
        {
            get { return RC.GetStr("PCA_USED"); }
        }

        ///<summary>Returns a string of resource value: PCF_BEAM.</summary>
        [NotNull]
        public static string PCF_BEAM
        {
            // Each PCF_ entry has its own key, and the letter groups inside those keys are matched
            // as written. Expanding or respelling a group inside the quotes looks up a different
            // key.
            get { return RC.GetStr("PCF_BEAM"); }
        }

        ///<summary>Returns a string of resource value: PCF_BRD_MEM.</summary>
        [NotNull]
        public static string PCF_BRD_MEM
        {
            get { return RC.GetStr("PCF_BRD_MEM"); }
        }

        ///<summary>Returns a string of resource value: PCF_CIRC_ROOF.</summary>
        [NotNull]
        public static string PCF_CIRC_ROOF
        {
            get { return RC.GetStr("PCF_CIRC_ROOF"); }
        }

        ///<summary>Returns a string of resource value: PCF_COL_FNTG.</summary>
        [NotNull]
        public static string PCF_COL_FNTG
        {
            get { return RC.GetStr("PCF_COL_FNTG"); }
        }

        ///<summary>Returns a string of resource value: PCF_CON_ROOF.</summary>
        [NotNull]
        public static string PCF_CON_ROOF
        {
            get { return RC.GetStr("PCF_CON_ROOF"); }
        }

        ///<summary>Returns a string of resource value: PCF_DECK.</summary>
        [NotNull]
        public static string PCF_DECK
        {
            get { return RC.GetStr("PCF_DECK"); }
        }

        ///<summary>Returns a string of resource value: PCF_DORMER.</summary>
        [NotNull]
        public static string PCF_DORMER
        {
            get { return RC.GetStr("PCF_DORMER"); }
        }

        ///<summary>Returns a string of resource value: PCF_FTNG.</summary>
        [NotNull]
        public static string PCF_FTNG
        {
            get { return RC.GetStr("PCF_FTNG"); }
        }

        ///<summary>Returns a string of resource value: PCF_GAM_ROOF.</summary>
        [NotNull]
        public static string PCF_GAM_ROOF
        {
            get { return RC.GetStr("PCF_GAM_ROOF"); }
        }

        ///<summary>Returns a string of resource value: PCF_GBL_ROOF.</summary>
        [NotNull]
        public static string PCF_GBL_ROOF
        {
            get { return RC.GetStr("PCF_GBL_ROOF"); }
        }

        ///<summary>Returns a string of resource value: PCF_HIP_ROOF.</summary>
        [NotNull]
        public static string PCF_HIP_ROOF
        {
            get { return RC.GetStr("PCF_HIP_ROOF"); }
        }

        ///<summary>Returns a string of resource value: PCF_JST_SYS.</summary>
        [NotNull]
        public static string PCF_JST_SYS
        {
            get { return RC.GetStr("PCF_JST_SYS"); }
        }

        ///<summary>Returns a string of resource value: PCF_MAS_WALL.</summary>
        [NotNull]
        public static string PCF_MAS_WALL
        {
            get { return RC.GetStr("PCF_MAS_WALL"); }
        }

        ///<summary>Returns a string of resource value: PCF_ROOF.</summary>
        [NotNull]
        public static string PCF_ROOF
        {
            get { return RC.GetStr("PCF_ROOF"); }
        }

        ///<summary>Returns a string of resource value: PCF_SLAB.</summary>
        [NotNull]
        public static string PCF_SLAB
        {
            get { return RC.GetStr("PCF_SLAB"); }
        }

        ///<summary>Returns a string of resource value: PCF_STAIR.</summary>
        [NotNull]
        public static string PCF_STAIR
        {
            get { return RC.GetStr("PCF_STAIR"); }
        }

        ///<summary>Returns a string of resource value: PCF_TRAY.</summary>
        [NotNull]
        public static string PCF_TRAY
        {
            get { return RC.GetStr("PCF_TRAY"); }
        }

        ///<summary>Returns a string of resource value: PCF_TRS_SYS.</summary>
        [NotNull]
        public static string PCF_TRS_SYS
        {
            get { return RC.GetStr("PCF_TRS_SYS"); }
        }

        ///<summary>Returns a string of resource value: PCF_WALL.</summary>
        [NotNull]
        public static string PCF_WALL
        {
            get { return RC.GetStr("PCF_WALL"); }
        }

        ///<summary>Returns a string of resource value: PCV_ASGN_REF.</summary>
        [NotNull]
        public static string PCV_ASGN_REF
        {
            // The PCV_ keys follow the same rule as the others: the quoted literal alone selects
            // the text, and its letter groups must match the store exactly.
            get { return RC.GetStr("PCV_ASGN_REF"); }
        }

        ///<summary>Returns a string of resource value: PCV_PRELIM_RPT.</summary>
        [NotNull]
        public static string PCV_PRELIM_RPT
        {
            get { return RC.GetStr("PCV_PRELIM_RPT"); }
        }

        ///<summary>Returns a string of resource value: PEAKED.</summary>
        [NotNull]
        public static string PEAKED
        {
            get { return RC.GetStr("PEAKED"); }
        }

        ///<summary>Returns a string of resource value: PENDING.</summary>
        [NotNull]
        public static string PENDING
        {
            get { return RC.GetStr("PENDING"); }
        }

        ///<summary>Returns a string of resource value: PER_TREAD.</summary>
        [NotNull]
        public static string PER_TREAD
        {
            get { return RC.GetStr("PER_TREAD"); }
        }

        ///<summary>Returns a string of resource value: PER_YEAR.</summary>
        [NotNull]
        public static string PER_YEAR([NotNull] object arg0)
        {
            // PER_YEAR takes one value. For example, passing 3 boxes it as an object and hands it
            // to RC.GetStr. The surrounding wording, and where the number appears in it, come from
            // the stored text.
            return RC.GetStr("PER_YEAR", arg0);
        }

        ///<summary>Returns a string of resource value: PERCENT.</summary>
        [NotNull]
        public static string PERCENT
        {
            // PERCENT, PERCENT_RESTORED and PERCENT_SYMBOL_COMPLETE take no value. A percentage
            // shown with any of them has to be composed by the caller.
            get { return RC.GetStr("PERCENT"); }
        }

        ///<summary>Returns a string of resource value: PERCENT_RESTORED.</summary>
        [NotNull]
        public static string PERCENT_RESTORED
        {
            get { return RC.GetStr("PERCENT_RESTORED"); }
        }

        ///<summary>Returns a string of resource value: PERCENT_SYMBOL_COMPLETE.</summary>
        [NotNull]
        public static string PERCENT_SYMBOL_COMPLETE
        {
            get { return RC.GetStr("PERCENT_SYMBOL_COMPLETE"); }
        }

        ///<summary>Returns a string of resource value: PERM_ADDED.</summary>
        [NotNull]
        public static string PERM_ADDED
        {
            // PERM_ADDED and PERM_REMOVED take no value, unlike PERM_REPLACED and PERM_REPLACES,
            // so they cannot name the item involved.
            get { return RC.GetStr("PERM_ADDED"); }
        }

        ///<summary>Returns a string of resource value: PERM_REMOVED.</summary>
        [NotNull]
        public static string PERM_REMOVED
        {
            get { return RC.GetStr("PERM_REMOVED"); }
        }

        ///<summary>Returns a string of resource value: PERM_REPLACED.</summary>
        [NotNull]
        public static string PERM_REPLACED([NotNull] object arg0)
        {
            // PERM_REPLACED and PERM_REPLACES below differ only in their last letter, and both
            // take one value. Using the wrong one compiles without complaint and shows the other
            // text.
            return RC.GetStr("PERM_REPLACED", arg0);
        }

        ///<summary>Returns a string of resource value: PERM_REPLACES.</summary>
        [NotNull]
        public static string PERM_REPLACES([NotNull] object arg0)
        {
            // This member takes one value like PERM_REPLACED above, but it is a separate key. Its
            // text changes independently in the store.
            return RC.GetStr("PERM_REPLACES", arg0);
        }

        ///<summary>Returns a string of resource value: PERMITS_SCHEDULE.</summary>
        [NotNull]
        public static string PERMITS_SCHEDULE
        {
            get { return RC.GetStr("PERMITS_SCHEDULE"); }
        }

        ///<summary>Returns a string of resource value: PF.</summary>
        [NotNull]
        public static string PF
        {
            get { return RC.GetStr("PF"); }
        }

        ///<summary>Returns a string of resource value: PF_DESC.</summary>
        [NotNull]
        public static string PF_DESC
        {
            get { return RC.GetStr("PF_DESC"); }
        }

        ///<summary>Returns a string of resource value: PFD_CURR_PROFILE.</summary>
        [NotNull]
        public static string PFD_CURR_PROFILE
        {
            get { return RC.GetStr("PFD_CURR_PROFILE"); }
        }

        ///<summary>Returns a string of resource value: PFD_DATE_RANGE.</summary>
        [NotNull]
        public static string PFD_DATE_RANGE
        {
            get { return RC.GetStr("PFD_DATE_RANGE"); }
        }

        ///<summary>Returns a string of resource value: PFD_NO_CRITERIA.</summary>
        [NotNull]
        public static string PFD_NO_CRITERIA
        {
            get { return RC.GetStr("PFD_NO_CRITERIA"); }
        }

        ///<summary>Returns a string of resource value: PFD_OFF.</summary>
        [NotNull]
        public static string PFD_OFF
        {
            get { return RC.GetStr("PFD_OFF"); }
        }

        ///<summary>Returns a string of resource value: PFD_PAST_DAYS.</summary>
        [NotNull]
        public static string PFD_PAST_DAYS([NotNull] object arg0)
        {
            // PFD_PAST_DAYS takes one value. For example, passing 30 boxes it to object for
            // RC.GetStr. The method does not check the range, so zero or a negative count is
            // passed on as it is.
            return RC.GetStr("PFD_PAST_DAYS", arg0);
        }

        ///<summary>Returns a string of resource value: PFD_PROJ_TYPE.</summary>
        [NotNull]
        public static string PFD_PROJ_TYPE
        {
            // PFD_PROJ_TYPE and PFD_PROJ_TYPE_CLN below are separate keys. Neither text is derived
            // from the other.
            get { return RC.GetStr("PFD_PROJ_TYPE"); }
        }

        ///<summary>Returns a string of resource value: PFD_PROJ_TYPE_CLN.</summary>
        [NotNull]
        public static string PFD_PROJ_TYPE_CLN
        {
            get { return RC.GetStr("PFD_PROJ_TYPE_CLN"); }
        }

        ///<summary>Returns a string of resource value: PFD_REASGN.</summary>
        [NotNull]
        public static string PFD_REASGN
        {
            get { return RC.GetStr("PFD_REASGN"); }
        }

        ///<summary>Returns a string of resource value: PFD_SEARCH.</summary>
        [NotNull]
        public static string PFD_SEARCH
        {
            get { return RC.GetStr("PFD_SEARCH"); }
        }

        ///<summary>Returns a string of resource value: PFD_SEL_PROFILES.</summary>
        [NotNull]
        public static string PFD_SEL_PROFILES
        {
            get { return RC.GetStr("PFD_SEL_PROFILES"); }
        }

        ///<summary>Returns a string of resource value: PFD_USR.</summary>
        [NotNull]
        public static string PFD_USR
        {
            get { return RC.GetStr("PFD_USR"); }
        }

        ///<summary>Returns a string of resource value: PFD_WO.</summary>
        [NotNull]
        public static string PFD_WO
        {
            get { return RC.GetStr("PFD_WO"); }
        }

        ///<summary>Returns a string of resource value: PFD_XINFOS.</summary>
        [NotNull]
        public static string PFD_XINFOS
        {
            // PFD_XINFOS is matched as written, including the letter casing in the literal.
            get { return RC.GetStr("PFD_XINFOS"); }
        }

        ///<summary>Returns a string of resource value: PHASE_10_DESC.</summary>
        [NotNull]
        public static string PHASE_10_DESC
        {
            // The phase keys are listed in text order, not numeric order. That is why PHASE_101
            // through PHASE_112 come between PHASE_10 and PHASE_20, and why PHASE_3 follows
            // PHASE_27 and PHASE_5 follows PHASE_47. Placement has no effect on the lookup. The
            // digits are matched as written, so padding them, for example turning PHASE_5_DESC
            // into PHASE_05_DESC, names a different key.
            get { return RC.GetStr("PHASE_10_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_101_DESC.</summary>
        [NotNull]
        public static string PHASE_101_DESC
        {
            // The PHASE_1xx keys follow the same pattern as the two-digit ones. Only the numbers
            // listed here have a member, so a phase number without a property cannot be read
            // through a typed accessor of this class.
            get { return RC.GetStr("PHASE_101_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_103_DESC.</summary>
        [NotNull]
        public static string PHASE_103_DESC
        {
            get { return RC.GetStr("PHASE_103_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_104_DESC.</summary>
        [NotNull]
        public static string PHASE_104_DESC
        {
            get { return RC.GetStr("PHASE_104_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_105_DESC.</summary>
        [NotNull]
        public static string PHASE_105_DESC
        {
            get { return RC.GetStr("PHASE_105_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_106_DESC.</summary>
        [NotNull]
        public static string PHASE_106_DESC
        {
            get { return RC.GetStr("PHASE_106_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_107_DESC.</summary>
        [NotNull]
        public static string PHASE_107_DESC
        {
            get { return RC.GetStr("PHASE_107_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_108_DESC.</summary>
        [NotNull]
        public static string PHASE_108_DESC
        {
            get { return RC.GetStr("PHASE_108_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_109_DESC.</summary>
        [NotNull]
        public static string PHASE_109_DESC
        {
            get { return RC.GetStr("PHASE_109_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_11_DESC.</summary>
        [NotNull]
        public static string PHASE_11_DESC
        {
            get { return RC.GetStr("PHASE_11_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_110_DESC.</summary>
        [NotNull]
        public static string PHASE_110_DESC
        {
            get { return RC.GetStr("PHASE_110_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_112_DESC.</summary>
        [NotNull]
        public static string PHASE_112_DESC
        {
            get { return RC.GetStr("PHASE_112_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_20_DESC.</summary>
        [NotNull]
        public static string PHASE_20_DESC
        {
            get { return RC.GetStr("PHASE_20_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_21_DESC.</summary>
        [NotNull]
        public static string PHASE_21_DESC
        {
            get { return RC.GetStr("PHASE_21_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_22_DESC.</summary>
        [NotNull]
        public static string PHASE_22_DESC
        {
            get { return RC.GetStr("PHASE_22_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_23_DESC.</summary>
        [NotNull]
        public static string PHASE_23_DESC
        {
            get { return RC.GetStr("PHASE_23_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_24_DESC.</summary>
        [NotNull]
        public static string PHASE_24_DESC
        {
            get { return RC.GetStr("PHASE_24_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_25_DESC.</summary>
        [NotNull]
        public static string PHASE_25_DESC
        {
            get { return RC.GetStr("PHASE_25_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_27_DESC.</summary>
        [NotNull]
        public static string PHASE_27_DESC
        {
            get { return RC.GetStr("PHASE_27_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_3_DESC.</summary>
        [NotNull]
        public static string PHASE_3_DESC
        {
            // PHASE_3_DESC and PHASE_5_DESC have single-digit numbers but still follow the text
            // ordering described above. The digit in each key stays exactly as written.
            get { return RC.GetStr("PHASE_3_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_34_DESC.</summary>
        [NotNull]
        public static string PHASE_34_DESC
        {
            get { return RC.GetStr("PHASE_34_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_36_DESC.</summary>
        [NotNull]
        public static string PHASE_36_DESC
        {
            get { return RC.GetStr("PHASE_36_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_37_DESC.</summary>
        [NotNull]
        public static string PHASE_37_DESC
        {
            get { return RC.GetStr("PHASE_37_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_39_DESC.</summary>
        [NotNull]
        public static string PHASE_39_DESC
        {
            get { return RC.GetStr("PHASE_39_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_40_DESC.</summary>
        [NotNull]
        public static string PHASE_40_DESC
        {
            get { return RC.GetStr("PHASE_40_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_42_DESC.</summary>
        [NotNull]
        public static string PHASE_42_DESC
        {
            get { return RC.GetStr("PHASE_42_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_44_DESC.</summary>
        [NotNull]
        public static string PHASE_44_DESC
        {
            get { return RC.GetStr("PHASE_44_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_47_DESC.</summary>
        [NotNull]
        public static string PHASE_47_DESC
        {
            get { return RC.GetStr("PHASE_47_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_5_DESC.</summary>
        [NotNull]
        public static string PHASE_5_DESC
        {
            get { return RC.GetStr("PHASE_5_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_50_DESC.</summary>
        [NotNull]
        public static string PHASE_50_DESC
        {
            get { return RC.GetStr("PHASE_50_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_51_DESC.</summary>
        [NotNull]
        public static string PHASE_51_DESC
        {
            get { return RC.GetStr("PHASE_51_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_59_DESC.</summary>
        [NotNull]
        public static string PHASE_59_DESC
        {
            get { return RC.GetStr("PHASE_59_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_61_DESC.</summary>
        [NotNull]
        public static string PHASE_61_DESC
        {
            get { return RC.GetStr("PHASE_61_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_64_DESC.</summary>
        [NotNull]
        public static string PHASE_64_DESC
        {
            get { return RC.GetStr("PHASE_64_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_66_DESC.</summary>
        [NotNull]
        public static string PHASE_66_DESC
        {
            get { return RC.GetStr("PHASE_66_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_69_DESC.</summary>
        [NotNull]
        public static string PHASE_69_DESC
        {
            get { return RC.GetStr("PHASE_69_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_70_DESC.</summary>
        [NotNull]
        public static string PHASE_70_DESC
        {
            get { return RC.GetStr("PHASE_70_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_73_DESC.</summary>
        [NotNull]
        public static string PHASE_73_DESC
        {
            get { return RC.GetStr("PHASE_73_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_74_DESC.</summary>
        [NotNull]
        public static string PHASE_74_DESC
        {
            get { return RC.GetStr("PHASE_74_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_76_DESC.</summary>
        [NotNull]
        public static string PHASE_76_DESC
        {
            get { return RC.GetStr("PHASE_76_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_78_DESC.</summary>
        [NotNull]
        public static string PHASE_78_DESC
        {
            get { return RC.GetStr("PHASE_78_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_79_DESC.</summary>
        [NotNull]
        public static string PHASE_79_DESC
        {
            get { return RC.GetStr("PHASE_79_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_81_DESC.</summary>
        [NotNull]
        public static string PHASE_81_DESC
        {
            get { return RC.GetStr("PHASE_81_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_86_DESC.</summary>
        [NotNull]
        public static string PHASE_86_DESC
        {
            get { return RC.GetStr("PHASE_86_DESC"); }
        }

        ///<summary>Returns a string of resource value: PHASE_93_DESC.</summary>
        [NotNull]
        public static string PHASE_93_DESC
        {
            // PHASE_93_DESC is the last phase key in text order. A new phase key belongs wherever
            // its text sorts, not at the end of the numbers.
            get { return RC.GetStr("PHASE_93_DESC"); }
        }
    }
}
