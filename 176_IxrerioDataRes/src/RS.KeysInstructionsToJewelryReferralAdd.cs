/*
 * Exposes named strings as static members of the partial class RS, each getting its text from
 * RC.GetStr with a fixed string key. Entries without parameters are read-only properties whose
 * getter calls RC.GetStr(key) on every read, so this part of the class stores and caches nothing.
 * Entries with parameters are methods: they copy their arguments, in parameter order, into a new
 * object array and pass the key and that array to RC.GetStr. Most keys are spelled exactly like
 * the member name, but three methods use a key that differs from their identifier, so the string
 * literal is what decides which entry is reached. The members share no state, and no call depends
 * on another having run first.
 */
namespace Ixrerio.Data.Res
{
    using Core.Sys;

    public static partial class RS
    {

        /// <summary>
        /// Each getter types its key out again as a literal rather than deriving it from the member
        /// name. Renaming a property therefore keeps the old lookup, and editing only the literal
        /// points the property at a different entry.
        /// </summary>
        [NotNull]
        public static string INSTRUCTIONS
        {
            // There is no backing field. Each read of RS.INSTRUCTIONS makes a new RC.GetStr call,
            // and the caller gets whatever that call returns at the moment of the read.
            get
            {
                // The [NotNull] marking is an annotation only. This getter adds no check of its
                // own and returns RC.GetStr's result as it is.
                return RC.GetStr("INSTRUCTIONS");
            }
        }

        /// <summary>
        /// This has the same shape as INSTRUCTIONS: a getter-only property. Code can read the text
        /// but has no setter for assigning a different value through RS.
        /// </summary>
        [NotNull]
        public static string INSURANCE_STANDARDS
        {
            get
            {
                return RC.GetStr("INSURANCE_STANDARDS");
            }
        }

        /// <summary>
        /// The INSURED_ group (COL, CORRESPONDENCE, INFO, NAME_IS_BLANK) sits together only because
        /// of its shared prefix. Each property makes its own RC.GetStr call with its own key.
        /// </summary>
        [NotNull]
        public static string INSURED_COL
        {
            get
            {
                return RC.GetStr("INSURED_COL");
            }
        }

        [NotNull]
        public static string INSURED_CORRESPONDENCE
        {
            get
            {
                return RC.GetStr("INSURED_CORRESPONDENCE");
            }
        }

        [NotNull]
        public static string INSURED_INFO
        {
            get
            {
                return RC.GetStr("INSURED_INFO");
            }
        }

        [NotNull]
        public static string INSURED_NAME_IS_BLANK
        {
            get
            {
                return RC.GetStr("INSURED_NAME_IS_BLANK");
            }
        }

        [NotNull]
        public static string INTERIOR
        {
            get
            {
                return RC.GetStr("INTERIOR");
            }
        }

        [NotNull]
        public static string INTERIOR_SHOVEL_FOOTING_LABEL
        {
            get
            {
                return RC.GetStr("INTERIOR_SHOVEL_FOOTING_LABEL");
            }
        }

        /// <summary>
        /// LOST and RESTORED are two unrelated keys in this code. A caller that shows one and later
        /// the other reads each property separately, and nothing here pairs them.
        /// </summary>
        [NotNull]
        public static string INTERNET_CONNECTION_LOST
        {
            get
            {
                return RC.GetStr("INTERNET_CONNECTION_LOST");
            }
        }

        [NotNull]
        public static string INTERNET_CONNECTION_RESTORED
        {
            get
            {
                return RC.GetStr("INTERNET_CONNECTION_RESTORED");
            }
        }

        [NotNull]
        public static string INTERVIEW
        {
            get
            {
                return RC.GetStr("INTERVIEW");
            }
        }

        /// <summary>
        /// INVALID_CITY_CODE, INVALID_COUNTRY_CODE, INVALID_STATE_CODE and INVALID_ZIPCODE take no
        /// argument. RC.GetStr gets only the key, so these members cannot insert the rejected value
        /// into the text.
        /// </summary>
        [NotNull]
        public static string INVALID_CITY_CODE
        {
            get
            {
                return RC.GetStr("INVALID_CITY_CODE");
            }
        }

        [NotNull]
        public static string INVALID_COUNTRY_CODE
        {
            get
            {
                return RC.GetStr("INVALID_COUNTRY_CODE");
            }
        }

        /// <summary>
        /// The parameterless INVALID_ members pass a single argument to RC.GetStr.
        /// INVALID_PROFILE_TO_CLOUD further down is the only INVALID_ member that is a method and
        /// sends values along with its key.
        /// </summary>
        [NotNull]
        public static string INVALID_DATA
        {
            get
            {
                return RC.GetStr("INVALID_DATA");
            }
        }

        [NotNull]
        public static string INVALID_DELAY_START_DATE
        {
            get
            {
                return RC.GetStr("INVALID_DELAY_START_DATE");
            }
        }

        [NotNull]
        public static string INVALID_EXCEPTION_INFORMATION
        {
            get
            {
                return RC.GetStr("INVALID_EXCEPTION_INFORMATION");
            }
        }

        /// <summary>
        /// The key embeds LANNERA, as the related LANNERA_* entries further down do. Keep the prefix when
        /// adding related messages so they stay grouped.
        /// </summary>
        [NotNull]
        public static string INVALID_LANNERA_AREA_OF_LOSS
        {
            get
            {
                return RC.GetStr("INVALID_LANNERA_AREA_OF_LOSS");
            }
        }

        [NotNull]
        public static string INVALID_PHONE_NUMBER
        {
            get
            {
                return RC.GetStr("INVALID_PHONE_NUMBER");
            }
        }

        /// <summary>
        /// INVALID_PL_NAME and ITEM_NOT_PRESENT_IN_PL below share the PL fragment only in their key
        /// text. They are separate lookups with no link in this class.
        /// </summary>
        [NotNull]
        public static string INVALID_PL_NAME
        {
            get
            {
                return RC.GetStr("INVALID_PL_NAME");
            }
        }

        /// <summary>
        /// This is a method rather than a property because it needs a value at call time, and a C#
        /// property getter cannot take parameters. INVALID_PROFILE_TO_CLOUD(p) sends the key plus a
        /// one-element array holding p.
        /// </summary>
        [NotNull]
        public static string INVALID_PROFILE_TO_CLOUD([NotNull] object arg0)
        {
            // The key is held in a local only so it can be passed as RC.GetStr's first argument.
            // Its text matches the method name exactly.
            string b = "INVALID_PROFILE_TO_CLOUD";

            // The array length equals the number of parameters, here one. A call
            // INVALID_PROFILE_TO_CLOUD(42) builds a = { 42 } and then calls
            // RC.GetStr("INVALID_PROFILE_TO_CLOUD", a).
            object[] a = new object[1];
            // arg0 is stored as given, with no null check despite its [NotNull] marking. A value
            // type such as an int is boxed when it is placed into the object array.
            a[0] = arg0;

            // Each call allocates a new array, so two calls, even concurrent ones, never write
            // into the same argument storage.
            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string INVALID_STATE_CODE
        {
            get
            {
                return RC.GetStr("INVALID_STATE_CODE");
            }
        }

        /// <summary>
        /// INVALID_TOKEN and INVALID_USER_PASS return fixed text only. No token, user name or
        /// password value passes through these members to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string INVALID_TOKEN
        {
            get
            {
                return RC.GetStr("INVALID_TOKEN");
            }
        }

        [NotNull]
        public static string INVALID_USER_PASS
        {
            get
            {
                return RC.GetStr("INVALID_USER_PASS");
            }
        }

        [NotNull]
        public static string INVALID_ZIPCODE
        {
            get
            {
                return RC.GetStr("INVALID_ZIPCODE");
            }
        }

        /// <summary>
        /// INVENTORY is a plain property. The INVENTORY_ITEM_NOT_IN_DATABASE method below has a
        /// longer key with the same prefix but is an independent lookup that needs one argument.
        /// </summary>
        [NotNull]
        public static string INVENTORY
        {
            get
            {
                return RC.GetStr("INVENTORY");
            }
        }

        /// <summary>
        /// This uses the same one-argument pattern as INVALID_PROFILE_TO_CLOUD. The caller's value
        /// becomes a[0] and is the only element RC.GetStr receives with this key.
        /// </summary>
        [NotNull]
        public static string INVENTORY_ITEM_NOT_IN_DATABASE([NotNull] object arg0)
        {
            string b = "INVENTORY_ITEM_NOT_IN_DATABASE";

            object[] a = new object[1];
            // If the caller passes null, a[0] simply holds null. The array still has length one,
            // so the argument count RC.GetStr sees does not depend on the value.
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string IS_PWD_PROTECTED
        {
            get
            {
                return RC.GetStr("IS_PWD_PROTECTED");
            }
        }

        [NotNull]
        public static string ISO_CLAIMSEARCH
        {
            get
            {
                return RC.GetStr("ISO_CLAIMSEARCH");
            }
        }

        /// <summary>
        /// The bare LANNERA key is distinct from every LANNERA_ key. This getter asks only for
        /// "LANNERA" and combines nothing with the prefixed entries.
        /// </summary>
        [NotNull]
        public static string LANNERA
        {
            get
            {
                return RC.GetStr("LANNERA");
            }
        }

        [NotNull]
        public static string LANNERA_ADJUSTER
        {
            get
            {
                return RC.GetStr("LANNERA_ADJUSTER");
            }
        }

        /// <summary>
        /// This label key and INVALID_LANNERA_AREA_OF_LOSS above both mention the area of loss, but
        /// they are separate keys. Changing one entry does not affect what the other property
        /// returns.
        /// </summary>
        [NotNull]
        public static string LANNERA_APPROX_AREA_OF_LOSS_LABEL
        {
            get
            {
                return RC.GetStr("LANNERA_APPROX_AREA_OF_LOSS_LABEL");
            }
        }

        [NotNull]
        public static string LANNERA_CAT_SEL
        {
            get
            {
                return RC.GetStr("LANNERA_CAT_SEL");
            }
        }

        /// <summary>
        /// CAT, CAT_SERVICES, FIRE and WATER are four separate claim-type keys.
        /// LANNERA_CLAIM_TYPE_CAT_SERVICES is a complete literal of its own, not CAT with a suffix
        /// added at run time.
        /// </summary>
        [NotNull]
        public static string LANNERA_CLAIM_TYPE_CAT
        {
            get
            {
                return RC.GetStr("LANNERA_CLAIM_TYPE_CAT");
            }
        }

        [NotNull]
        public static string LANNERA_CLAIM_TYPE_CAT_SERVICES
        {
            get
            {
                return RC.GetStr("LANNERA_CLAIM_TYPE_CAT_SERVICES");
            }
        }

        [NotNull]
        public static string LANNERA_CLAIM_TYPE_FIRE
        {
            get
            {
                return RC.GetStr("LANNERA_CLAIM_TYPE_FIRE");
            }
        }

        [NotNull]
        public static string LANNERA_CLAIM_TYPE_WATER
        {
            get
            {
                return RC.GetStr("LANNERA_CLAIM_TYPE_WATER");
            }
        }

        /// <summary>
        /// LANNERA_COLOR and LANNERA_SAMPLE_COLOR_LABEL further down are two keys. Reading one
        /// property never reads the other entry.
        /// </summary>
        [NotNull]
        public static string LANNERA_COLOR
        {
            get
            {
                return RC.GetStr("LANNERA_COLOR");
            }
        }

        [NotNull]
        public static string LANNERA_DESC
        {
            get
            {
                return RC.GetStr("LANNERA_DESC");
            }
        }

        [NotNull]
        public static string LANNERA_ITEMS
        {
            get
            {
                return RC.GetStr("LANNERA_ITEMS");
            }
        }

        [NotNull]
        public static string LANNERA_PRICE_UNIT
        {
            get
            {
                return RC.GetStr("LANNERA_PRICE_UNIT");
            }
        }

        /// <summary>
        /// The LANNERA_REASON_* keys form one family of reason texts. Adding a reason means adding
        /// both a property here and a resource entry with the same key.
        /// </summary>
        [NotNull]
        public static string LANNERA_REASON_CONTAMINATED
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_CONTAMINATED");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_COURTESY
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_COURTESY");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_DOESNT_TEST
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_DOESNT_TEST");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_FLOORING_NOT_REPLACED
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_FLOORING_NOT_REPLACED");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_LOSS
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_LOSS");
            }
        }

        /// <summary>
        /// LANNERA_REASON_OTHER is one member of the reason family like the rest. This class has no
        /// ordering or default among the reasons, so any selection or fallback is up to the caller.
        /// </summary>
        [NotNull]
        public static string LANNERA_REASON_OTHER
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_OTHER");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_RECEIPT
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_RECEIPT");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_REFUSED
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_REFUSED");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_REMOVED
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_REMOVED");
            }
        }

        /// <summary>
        /// There are separate siding reasons (not replaced, too small) alongside the general
        /// LANNERA_REASON_TOO_SMALL. Each is its own key, even though the texts may look alike.
        /// </summary>
        [NotNull]
        public static string LANNERA_REASON_SIDING_NOT_REPLACED
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_SIDING_NOT_REPLACED");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_SIDING_TOO_SMALL
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_SIDING_TOO_SMALL");
            }
        }

        /// <summary>
        /// This general key is read independently of the siding-specific variant above. Callers
        /// decide which of the two to show, and this class has no rule that maps a sample type to a
        /// reason.
        /// </summary>
        [NotNull]
        public static string LANNERA_REASON_TOO_SMALL
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_TOO_SMALL");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_UNABLE_TO_PRICE
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_UNABLE_TO_PRICE");
            }
        }

        [NotNull]
        public static string LANNERA_REASON_WAIVED
        {
            get
            {
                return RC.GetStr("LANNERA_REASON_WAIVED");
            }
        }

        [NotNull]
        public static string LANNERA_ROOM
        {
            get
            {
                return RC.GetStr("LANNERA_ROOM");
            }
        }

        [NotNull]
        public static string LANNERA_SAMPLE_COLOR_LABEL
        {
            get
            {
                return RC.GetStr("LANNERA_SAMPLE_COLOR_LABEL");
            }
        }

        [NotNull]
        public static string LANNERA_SAMPLE_TYPE_AND_DESCRIPTION
        {
            get
            {
                return RC.GetStr("LANNERA_SAMPLE_TYPE_AND_DESCRIPTION");
            }
        }

        /// <summary>
        /// LANNERA_SUBMIT_FORM and LANNERA_SUBMIT_SAMPLE are separate parameterless keys. Neither
        /// is built from the other, and both return fixed text with no inserted values.
        /// </summary>
        [NotNull]
        public static string LANNERA_SUBMIT_FORM
        {
            get
            {
                return RC.GetStr("LANNERA_SUBMIT_FORM");
            }
        }

        [NotNull]
        public static string LANNERA_SUBMIT_SAMPLE
        {
            get
            {
                return RC.GetStr("LANNERA_SUBMIT_SAMPLE");
            }
        }

        [NotNull]
        public static string LANNERA_TEST_FOR_ASBESTOS
        {
            get
            {
                return RC.GetStr("LANNERA_TEST_FOR_ASBESTOS");
            }
        }

        [NotNull]
        public static string LANNERA_THIRD_PARTY
        {
            get
            {
                return RC.GetStr("LANNERA_THIRD_PARTY");
            }
        }

        /// <summary>
        /// The LANNERA_TYPE_* keys cover the sample material types. Each type needs a matching
        /// resource entry, or the lookup for it fails.
        /// </summary>
        [NotNull]
        public static string LANNERA_TYPE_CARPET
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_CARPET");
            }
        }

        /// <summary>
        /// LANNERA_TYPE_CARPET_PAD is its own full key, not a CARPET lookup with a suffix. Reading
        /// LANNERA_TYPE_CARPET never returns the pad text.
        /// </summary>
        [NotNull]
        public static string LANNERA_TYPE_CARPET_PAD
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_CARPET_PAD");
            }
        }

        [NotNull]
        public static string LANNERA_TYPE_LAMINATE
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_LAMINATE");
            }
        }

        [NotNull]
        public static string LANNERA_TYPE_SIDING
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_SIDING");
            }
        }

        [NotNull]
        public static string LANNERA_TYPE_TILE
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_TILE");
            }
        }

        [NotNull]
        public static string LANNERA_TYPE_VINYL
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_VINYL");
            }
        }

        [NotNull]
        public static string LANNERA_TYPE_WOOD
        {
            get
            {
                return RC.GetStr("LANNERA_TYPE_WOOD");
            }
        }

        /// <summary>
        /// The key literal contains {0}, which a C# identifier cannot, so the method name ends in
        /// _0 instead. The string actually passed is ITEM_ADDED_TO_{0}, braces included, and that
        /// exact text is the key RC.GetStr receives.
        /// </summary>
        [NotNull]
        public static string ITEM_ADDED_TO_0([NotNull] object arg0)
        {
            // The braces are part of the key itself. This method does not replace {0} in the key
            // with arg0; it only passes arg0 next to the key inside the array a.
            string b = "ITEM_ADDED_TO_{0}";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// This is the two-argument form. ITEM_ASSOC_INFO("A", "B") builds a = { "A", "B" }, so the
        /// order of arguments at the call site is the order in which RC.GetStr receives them.
        /// </summary>
        [NotNull]
        public static string ITEM_ASSOC_INFO([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "ITEM_ASSOC_INFO";

            // The length 2 matches the two parameters. Both slots are filled before RC.GetStr is
            // called, so the array it receives never has a slot left at its default.
            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string ITEM_ATTRIBUTES
        {
            get
            {
                return RC.GetStr("ITEM_ATTRIBUTES");
            }
        }

        /// <summary>
        /// Swapping arg0 and arg1 at a call site swaps a[0] and a[1]. Nothing here checks which
        /// value goes into which slot, so callers must keep the order the entry expects.
        /// </summary>
        [NotNull]
        public static string ITEM_AVAILABLE_UPDATED([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "ITEM_AVAILABLE_UPDATED";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string ITEM_DESCRIPTION_AND_SEARCH
        {
            get
            {
                return RC.GetStr("ITEM_DESCRIPTION_AND_SEARCH");
            }
        }

        [NotNull]
        public static string ITEM_FEATURE_COMPARISON
        {
            get
            {
                return RC.GetStr("ITEM_FEATURE_COMPARISON");
            }
        }

        /// <summary>
        /// ITEM_FOUND follows the same two-slot pattern. The values keep their runtime types, and
        /// an int argument arrives in the array as a boxed int, not as text.
        /// </summary>
        [NotNull]
        public static string ITEM_FOUND([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "ITEM_FOUND";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string ITEM_INFORMATION
        {
            get
            {
                return RC.GetStr("ITEM_INFORMATION");
            }
        }

        [NotNull]
        public static string ITEM_NAME_COLUMN
        {
            get
            {
                return RC.GetStr("ITEM_NAME_COLUMN");
            }
        }

        [NotNull]
        public static string ITEM_NOT_AVAILABLE
        {
            get
            {
                return RC.GetStr("ITEM_NOT_AVAILABLE");
            }
        }

        [NotNull]
        public static string ITEM_NOT_PRESENT_IN_PL
        {
            get
            {
                return RC.GetStr("ITEM_NOT_PRESENT_IN_PL");
            }
        }

        [NotNull]
        public static string ITEM_PRICED
        {
            get
            {
                return RC.GetStr("ITEM_PRICED");
            }
        }

        /// <summary>
        /// ITEM_PROGRESS(3, 10) passes a = { 3, 10 } as boxed ints. Any conversion of those numbers
        /// to text happens past this call; none happens in this method.
        /// </summary>
        [NotNull]
        public static string ITEM_PROGRESS([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "ITEM_PROGRESS";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string ITEM_PROP_EDITOR
        {
            get
            {
                return RC.GetStr("ITEM_PROP_EDITOR");
            }
        }

        /// <summary>
        /// ITEM_PROPERTIES_DIFFER takes no arguments, so its text cannot name which properties
        /// differ. That detail would need a parameterised member like the methods in this class.
        /// </summary>
        [NotNull]
        public static string ITEM_PROPERTIES_DIFFER
        {
            get
            {
                return RC.GetStr("ITEM_PROPERTIES_DIFFER");
            }
        }

        [NotNull]
        public static string ITEM_QUALITY_AVERAGE
        {
            get
            {
                return RC.GetStr("ITEM_QUALITY_AVERAGE");
            }
        }

        [NotNull]
        public static string ITEMS_NOT_COMPLETED
        {
            get
            {
                return RC.GetStr("ITEMS_NOT_COMPLETED");
            }
        }

        [NotNull]
        public static string ITEMS_NOT_PRICED
        {
            get
            {
                return RC.GetStr("ITEMS_NOT_PRICED");
            }
        }

        /// <summary>
        /// The key is ITEMS_OWNED_BY_'{0}', with single quotes around {0}. The method name drops
        /// both the quotes and the braces, so building a key from the name alone would not match
        /// this literal.
        /// </summary>
        [NotNull]
        public static string ITEMS_OWNED_BY_0([NotNull] object arg0)
        {
            // The quotes and braces are plain characters of the key string. This method
            // substitutes nothing into the key; arg0 travels only inside a.
            string b = "ITEMS_OWNED_BY_'{0}'";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// This uses the same quoted-placeholder key shape as ITEMS_OWNED_BY_0. Adding another
        /// member of this kind means writing out the full literal, including the quotes and braces,
        /// by hand.
        /// </summary>
        [NotNull]
        public static string ITEMS_PRICED_BY_0([NotNull] object arg0)
        {
            string b = "ITEMS_PRICED_BY_'{0}'";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string ITEMS_UNCATEGORIZED
        {
            get
            {
                return RC.GetStr("ITEMS_UNCATEGORIZED");
            }
        }

        /// <summary>
        /// The JEWELRY_ members from here on include item kinds, cuts and, further down, the
        /// JEWELRY_ITEM_MUST_HAVE_ methods. Each property is an independent read, and this class
        /// keeps no list of them.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ANNIVERSARY_BAND
        {
            get
            {
                return RC.GetStr("JEWELRY_ANNIVERSARY_BAND");
            }
        }

        /// <summary>
        /// The double underscore between BRACELET and STANDARD_BANGLE is part of the key text. A
        /// spelling with a single underscore would be a different key and would not reach this
        /// entry.
        /// </summary>
        [NotNull]
        public static string JEWELRY_BRACELET__STANDARD_BANGLE
        {
            get
            {
                return RC.GetStr("JEWELRY_BRACELET__STANDARD_BANGLE");
            }
        }

        [NotNull]
        public static string JEWELRY_BRACELET__TENNIS
        {
            get
            {
                return RC.GetStr("JEWELRY_BRACELET__TENNIS");
            }
        }

        [NotNull]
        public static string JEWELRY_BRIDAL_SET
        {
            get
            {
                return RC.GetStr("JEWELRY_BRIDAL_SET");
            }
        }

        [NotNull]
        public static string JEWELRY_COCKTAIL_OR_FASHION_RING
        {
            get
            {
                return RC.GetStr("JEWELRY_COCKTAIL_OR_FASHION_RING");
            }
        }

        [NotNull]
        public static string JEWELRY_COMFORT_FIT
        {
            get
            {
                return RC.GetStr("JEWELRY_COMFORT_FIT");
            }
        }

        /// <summary>
        /// Each JEWELRY_CUT_ property holds one fixed key, and nothing in this class enumerates the
        /// cuts. A new cut therefore needs its own property and a matching entry.
        /// </summary>
        [NotNull]
        public static string JEWELRY_CUT_ASSCHER
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_ASSCHER");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_BAGUETTE
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_BAGUETTE");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_CUSHION
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_CUSHION");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_EMERALD
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_EMERALD");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_HEART
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_HEART");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_MARQUISE
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_MARQUISE");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_OLD_EUROPEAN
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_OLD_EUROPEAN");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_OLD_MINE
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_OLD_MINE");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_OVAL
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_OVAL");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_PEAR
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_PEAR");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_PRINCESS
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_PRINCESS");
            }
        }

        /// <summary>
        /// This key is separate from JEWELRY_CUT_PRINCESS even though it starts with that text.
        /// Reading either property never returns the other's string.
        /// </summary>
        [NotNull]
        public static string JEWELRY_CUT_PRINCESS_INVISIBLE_SET
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_PRINCESS_INVISIBLE_SET");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_RADIANT
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_RADIANT");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_ROUND
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_ROUND");
            }
        }

        [NotNull]
        public static string JEWELRY_CUT_TRILLIANT
        {
            get
            {
                return RC.GetStr("JEWELRY_CUT_TRILLIANT");
            }
        }

        [NotNull]
        public static string JEWELRY_EARRINGS
        {
            get
            {
                return RC.GetStr("JEWELRY_EARRINGS");
            }
        }

        [NotNull]
        public static string JEWELRY_ENGAGEMENT_RING
        {
            get
            {
                return RC.GetStr("JEWELRY_ENGAGEMENT_RING");
            }
        }

        [NotNull]
        public static string JEWELRY_GUARD_OR_WRAP
        {
            get
            {
                return RC.GetStr("JEWELRY_GUARD_OR_WRAP");
            }
        }

        /// <summary>
        /// The JEWELRY_ITEM_MUST_HAVE_ methods each have a fixed number of parameters, one or two
        /// depending on the key. RC.GetStr always receives exactly that many array elements, so a
        /// caller cannot supply more.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_AT_LEAST_ONE_STONE([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_AT_LEAST_ONE_STONE";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// The two-argument members of this family are CLARITY, COLOR, CUT, NUMBER_OF_STONES,
        /// QUALITY, STONE_TYPE and TOTAL_CARAT_WEIGHT. Every other JEWELRY_ITEM_MUST_HAVE_ method
        /// takes one.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_CLARITY([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_CLARITY";

            object[] a = new object[2];
            a[0] = arg0;
            // For a call such as JEWELRY_ITEM_MUST_HAVE_CLARITY("x", 2), a[0] is "x" and a[1] is
            // the boxed 2. Both are set before RC.GetStr runs.
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_COLOR([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_COLOR";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_CUT([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_CUT";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// DESCRIPTION takes a single value. Like the other one-argument members, it allocates a
        /// one-slot array on every call.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_DESCRIPTION([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_DESCRIPTION";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// EXACT_WEIGHT stands alone here, while GENDER_OR_EXACT_WEIGHT,
        /// METAL_STYLE_OR_EXACT_WEIGHT and METAL_WEIGHT_OR_EXACT_WEIGHT below are separate keys.
        /// The "or" exists only in the key text, and this code makes no choice between the
        /// alternatives.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_EXACT_WEIGHT([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_EXACT_WEIGHT";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_FITTING([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_FITTING";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_GENDER_OR_EXACT_WEIGHT([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_GENDER_OR_EXACT_WEIGHT";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_JEWELRY_TYPE([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_JEWELRY_TYPE";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_LENGTH([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_LENGTH";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_METAL_STYLE_OR_EXACT_WEIGHT([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_METAL_STYLE_OR_EXACT_WEIGHT";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_METAL_WEIGHT_OR_EXACT_WEIGHT([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_METAL_WEIGHT_OR_EXACT_WEIGHT";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// NUMBER_OF_STONES takes two values where AT_LEAST_ONE_STONE above takes one. Mixing the
        /// two up at a call site changes both the key and the number of values sent.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_NUMBER_OF_STONES([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_NUMBER_OF_STONES";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_QUALITY([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_QUALITY";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_SETTING_METAL_TYPE([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_SETTING_METAL_TYPE";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_SHAPE([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_SHAPE";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// STONE_SETTING and SETTING_METAL_TYPE share the word SETTING but are distinct keys. Each
        /// has its own single-argument method.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_STONE_SETTING([NotNull] object arg0)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_STONE_SETTING";

            object[] a = new object[1];
            a[0] = arg0;

            return RC.GetStr(b, a);
        }

        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_STONE_TYPE([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_STONE_TYPE";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// This is the last two-argument member of the family. Like the others, it allocates a new
        /// two-slot array on each call and passes it unchanged.
        /// </summary>
        [NotNull]
        public static string JEWELRY_ITEM_MUST_HAVE_TOTAL_CARAT_WEIGHT([NotNull] object arg0, [NotNull] object arg1)
        {
            string b = "JEWELRY_ITEM_MUST_HAVE_TOTAL_CARAT_WEIGHT";

            object[] a = new object[2];
            a[0] = arg0;
            a[1] = arg1;

            return RC.GetStr(b, a);
        }

        /// <summary>
        /// Parameterless jewelry kinds resume here after the MUST_HAVE methods. The position of a
        /// member in this file has no effect on which key it reads.
        /// </summary>
        [NotNull]
        public static string JEWELRY_MENS_RING
        {
            get
            {
                return RC.GetStr("JEWELRY_MENS_RING");
            }
        }

        [NotNull]
        public static string JEWELRY_NECKLACE
        {
            get
            {
                return RC.GetStr("JEWELRY_NECKLACE");
            }
        }

        [NotNull]
        public static string JEWELRY_PENDANT
        {
            get
            {
                return RC.GetStr("JEWELRY_PENDANT");
            }
        }

        /// <summary>
        /// JEWELRY_REFERRAL and the three JEWELRY_REFERRAL_ADD_ keys are independent literals. None
        /// is formed by appending to another at run time.
        /// </summary>
        [NotNull]
        public static string JEWELRY_REFERRAL
        {
            get
            {
                return RC.GetStr("JEWELRY_REFERRAL");
            }
        }

        [NotNull]
        public static string JEWELRY_REFERRAL_ADD_ITEM
        {
            get
            {
                return RC.GetStr("JEWELRY_REFERRAL_ADD_ITEM");
            }
        }

        [NotNull]
        public static string JEWELRY_REFERRAL_ADD_ITEM_TO_GROUPING
        {
            get
            {
                return RC.GetStr("JEWELRY_REFERRAL_ADD_ITEM_TO_GROUPING");
            }
        }

        /// <summary>
        /// ADD_ITEMS_TO_ESTIMATE has the plural ITEMS, unlike ADD_ITEM above. Picking the wrong
        /// property sends a different key and returns the other entry's text.
        /// </summary>
        [NotNull]
        public static string JEWELRY_REFERRAL_ADD_ITEMS_TO_ESTIMATE
        {
            get
            {
                return RC.GetStr("JEWELRY_REFERRAL_ADD_ITEMS_TO_ESTIMATE");
            }
        }
    }
}
