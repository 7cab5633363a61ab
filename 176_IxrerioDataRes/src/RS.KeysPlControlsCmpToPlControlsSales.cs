/*
 * Exposes a fixed set of strings through static members of RS. Each member hands one hard-coded
 * key to RC.GetStr and returns that call's result unchanged. Members without arguments are
 * read-only properties whose getter passes only the key. Members with arguments are methods that
 * pack those arguments, in parameter order, into a new object array and pass it after the key.
 * Every key is the member's own name spelled character for character, so the member a caller picks
 * fixes the key that is used. Nothing is stored here, so each read or call goes back to RC.GetStr.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The NotNull attribute marks the returned string here and on every member below. The
        /// getter does no null check of its own and passes back whatever RC.GetStr returns.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CMP
        {
            get
            {
                // RC.GetStr runs again on every read of the property, so two reads make two calls.
                // RS keeps no copy of the result.
                return RC.GetStr("PL_CONTROLS_CMP");
            }
        }
        
        /// <summary>
        /// Its key extends the one above with a suffix and is a separate key. Changing the literal
        /// in one getter does not affect the other.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CMP_DELETE
        {
            get
            {
                // The literal must keep matching the property name exactly. The compiler does not
                // tie the two together, so renaming only one of them silently changes which key is
                // asked for.
                return RC.GetStr("PL_CONTROLS_CMP_DELETE");
            }
        }
        
        /// <summary>
        /// This key uses COMP where the two above use CMP. Keys are matched as written, so the
        /// spelling cannot be changed here without changing the key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_COMP_CHANGE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COMP_CHANGE");
            }
        }
        
        /// <summary>
        /// An entry that takes arguments cannot be a property, so it is a method that follows the
        /// same rule: its name is its key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_COMP_DELETION([NotNull] object arg0)
        {
            // The local holds the same literal as the method name and is passed first to
            // RC.GetStr.
            string s = "PL_CONTROLS_COMP_DELETION";
            // A new one-element array is built on every call, with arg0 at index 0. Because the
            // parameter type is object, a value type passed as arg0 is boxed into the array.
            object[] os = new object[] {
                    arg0};
            // This uses the two-argument form of RC.GetStr, key then array, rather than the
            // key-only call the properties make. Nothing here checks arg0 for null, so a null is
            // passed on in the array as it is.
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_COMP_PRICE_CHANGE([NotNull] object arg0)
        {
            // Same shape as the method above: only the key literal differs, and arg0 again goes in
            // at index 0.
            string s = "PL_CONTROLS_COMP_PRICE_CHANGE";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This key extends COMP with ONENTS, unlike the COMP_ keys around it, and is a separate
        /// key from all of them.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_COMPONENTS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COMPONENTS");
            }
        }
        
        /// <summary>
        /// The getter passes just the key. Callers that need to insert values must use a method
        /// entry instead, because the properties never pass an array.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CONTINUE_COMP_MESSAGE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CONTINUE_COMP_MESSAGE");
            }
        }
        
        /// <summary>
        /// This is the same getter pattern as its neighbours. The key names SUP_EVENT in full,
        /// while the entries below use SUP_EV.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CONTINUE_SUP_EVENT_MESSAGE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CONTINUE_SUP_EVENT_MESSAGE");
            }
        }
        
        /// <summary>
        /// This is the first of a run of COPYING_ properties that follow the same key-only pattern.
        /// Each one is looked up on its own.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_COPYING_CAT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_CAT");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_COMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_COMP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_COMPS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_JURIS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_JURIS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_LAB_MIN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_LAB_MIN");
            }
        }
        
        /// <summary>
        /// The singular SUP_EV and the plural SUP_EVS just below are two separate keys, each read
        /// by its own property.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_COPYING_SUP_EV
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_SUP_EV");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_COPYING_TAX_LISTS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_COPYING_TAX_LISTS");
            }
        }
        
        /// <summary>
        /// This takes one argument, which goes at index 0 of the array passed with the key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CREATE_NEW_ALT_NAME([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_CREATE_NEW_ALT_NAME";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This takes two arguments, so the order of the parameters decides the order of the array.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CREATE_NEW_NAMED([NotNull] object arg0, [NotNull] object arg1)
        {
            string s = "PL_CONTROLS_CREATE_NEW_NAMED";
            // Positions follow the parameters. A call with ("a", "b") passes the key with the
            // array {"a", "b"}, so swapping the arguments at a call site swaps index 0 and index 1
            // in what RC.GetStr receives.
            object[] os = new object[] {
                    arg0,
                    arg1};
            // The key and the two-element array are passed together. The array length always
            // equals the method's parameter count, which here is 2.
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_CREATING_ITEM_LIST
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CREATING_ITEM_LIST");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CREATING_PRICE_TABLE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CREATING_PRICE_TABLE");
            }
        }
        
        /// <summary>
        /// This is the one-argument pattern: key literal, then a one-element array holding arg0.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CUR_IN_USE([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_CUR_IN_USE";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This starts a run of CUTTING_ properties that mirror the COPYING_ run above key for key.
        /// Each is still a distinct key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_CUTTING_CAT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_CAT");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_COMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_COMP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_COMPS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_JURIS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_JURIS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_LAB_MIN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_LAB_MIN");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_SUP_EV
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_SUP_EV");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_CUTTING_TAX_LISTS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_CUTTING_TAX_LISTS");
            }
        }
        
        /// <summary>
        /// The trailing underscore is part of both the method name and the key literal. Dropping it
        /// in one place only would pass a different key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DEF_VALS_FOR_ALL_([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_DEF_VALS_FOR_ALL_";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This takes two arguments, in the order arg0 then arg1. The array built below has length
        /// 2.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DEFAULT_ACT([NotNull] object arg0, [NotNull] object arg1)
        {
            string s = "PL_CONTROLS_DEFAULT_ACT";
            object[] os = new object[] {
                    arg0,
                    arg1};
            // The key and the array go to RC.GetStr in that order, matching every other method
            // entry.
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This singular entry takes an argument, while the plural DEL_COMPS below is a property
        /// that passes the key alone.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DEL_COMP([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_DEL_COMP";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_DEL_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DEL_COMPS");
            }
        }
        
        /// <summary>
        /// The same pairing applies here: DEL_ITEM takes one argument and DEL_ITEMS below takes
        /// none.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DEL_ITEM([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_DEL_ITEM";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_DEL_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DEL_ITEMS");
            }
        }
        
        /// <summary>
        /// The key ends with an underscore, exactly as the method name does.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DEL_SUP_EV_([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_DEL_SUP_EV_";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This is the argument-free plural counterpart of the method above, with its own key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DEL_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DEL_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_BURDEN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_BURDEN");
            }
        }
        
        /// <summary>
        /// A property and a method cannot share a name in one C# class. This property and the
        /// method below are kept apart only by the trailing underscore, and they pass different
        /// keys.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DELETING_CAT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_CAT");
            }
        }
        
        /// <summary>
        /// This is the method form beside the property above. Its key has the trailing underscore
        /// and it also passes the one-element array.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DELETING_CAT_([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_DELETING_CAT_";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_COMPS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_JURIS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_JURIS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_LAB_MIN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_LAB_MIN");
            }
        }
        
        /// <summary>
        /// This name and key use LBR_MIN_GRP, while the nearby entries use LAB_MIN. A search for
        /// one spelling will not find the other.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DELETING_LBR_MIN_GRP_([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_DELETING_LBR_MIN_GRP_";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This follows the key-only getter pattern. STAX appears only in this key among the
        /// members shown.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DELETING_STAX
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_STAX");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_SUP_EV
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_SUP_EV");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DELETING_TAX_LISTS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DELETING_TAX_LISTS");
            }
        }
        
        /// <summary>
        /// This is a plain getter: the key goes to RC.GetStr and its result is returned as is.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DETACH_RESET
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DETACH_RESET");
            }
        }
        
        /// <summary>
        /// Two arguments are placed at index 0 and index 1 of the array, in parameter order.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DOESNT_EXIST_ADD([NotNull] object arg0, [NotNull] object arg1)
        {
            string s = "PL_CONTROLS_DOESNT_EXIST_ADD";
            object[] os = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This is another two-argument entry built the same way. A call site that swaps the two
        /// values swaps their positions in the array.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DUP_TITLE([NotNull] object arg0, [NotNull] object arg1)
        {
            string s = "PL_CONTROLS_DUP_TITLE";
            object[] os = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This starts the DUPING_ properties, which again mirror the COPYING_ and CUTTING_ runs
        /// key for key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_DUPING_COMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_COMP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_COMPS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_JURIS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_JURIS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_LAB_MIN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_LAB_MIN");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_SUP_EV
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_SUP_EV");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_DUPING_TAX_LISTS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_DUPING_TAX_LISTS");
            }
        }
        
        /// <summary>
        /// This key has no subject after the prefix and is passed as written.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_EDIT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_EDIT");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_EQUIP_COMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_EQUIP_COMP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_EQUIP_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_EQUIP_COMPS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_EQUIP_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_EQUIP_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_EQUIPMENT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_EQUIPMENT");
            }
        }
        
        /// <summary>
        /// The key is spelled as the property name is. Keeping the two identical is the only link
        /// between them.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_EQUP_SUP_EVENT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_EQUP_SUP_EVENT");
            }
        }
        
        /// <summary>
        /// This follows the key-only getter pattern, with no argument array.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_FRINGE_BENEFITS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_FRINGE_BENEFITS");
            }
        }
        
        /// <summary>
        /// The singular and plural BURDEN entries are separate keys, each read by its own property.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_GLOBAL_BURDEN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_GLOBAL_BURDEN");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_GLOBAL_BURDENS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_GLOBAL_BURDENS");
            }
        }
        
        /// <summary>
        /// HEADING takes an argument, while HEADINGS, HEADING_ACT and HEADING_ACTS below are
        /// properties. They differ by suffix and by whether an array is passed.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_HEADING([NotNull] object arg0)
        {
            // The key is the exact method name, with no trailing underscore in this case.
            string s = "PL_CONTROLS_HEADING";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_HEADING_ACT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_HEADING_ACT");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_HEADING_ACTS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_HEADING_ACTS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_HEADINGS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_HEADINGS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_INFORMATION
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_INFORMATION");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_INSTALL
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_INSTALL");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_INSTALL_ONLY
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_INSTALL_ONLY");
            }
        }
        
        /// <summary>
        /// This property passes only the key. ITEM_0_1 below is a different key that also passes
        /// arguments.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_ITEM
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_ITEM");
            }
        }
        
        /// <summary>
        /// This entry takes two arguments. A call with (x, y) sends the key "PL_CONTROLS_ITEM_0_1"
        /// with the array {x, y}, x at index 0 and y at index 1.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_ITEM_0_1([NotNull] object arg0, [NotNull] object arg1)
        {
            string s = "PL_CONTROLS_ITEM_0_1";
            object[] os = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_ITEM_HEADING
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_ITEM_HEADING");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_ITEMS");
            }
        }
        
        /// <summary>
        /// This starts a group of one-argument entries. Each builds a fresh one-element array, so
        /// no array is shared between calls.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_ITEMS_IN_CAT_([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_ITEMS_IN_CAT_";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This is a one-argument entry: the key is passed with arg0 at index 0.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_ITEMS_IN_LABOR_MIN_GROUP([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_ITEMS_IN_LABOR_MIN_GROUP";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// This is a one-argument entry like its neighbours. A null arg0 is not rejected here.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_ITEMS_USING_COMP([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_ITEMS_USING_COMP";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// The key uses SUP_EV, matching the method name exactly.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_ITEMS_USING_SUP_EV([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_ITEMS_USING_SUP_EV";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// The key is passed alone, even though the key name suggests a message about something in
        /// use. Any such detail would need a method entry with arguments.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_JOBTYPE_IN_USE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_JOBTYPE_IN_USE");
            }
        }
        
        /// <summary>
        /// The singular and plural JURISDICTION entries are separate keys, each read by its own
        /// property.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_JURISDICTION
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_JURISDICTION");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_JURISDICTIONS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_JURISDICTIONS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_LABOR
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_LABOR");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_LABOR_COMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_LABOR_COMP");
            }
        }
        
        /// <summary>
        /// This follows the key-only getter pattern, with the LABOR_MIN spelling.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_LABOR_MIN_GROUP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_LABOR_MIN_GROUP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_LABOR_SUP_EVENT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_LABOR_SUP_EVENT");
            }
        }
        
        /// <summary>
        /// This takes one argument and has no trailing underscore, so the key matches the name
        /// exactly as shown.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_LEAVE_DONT_COPY([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_LEAVE_DONT_COPY";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_LIABILITY
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_LIABILITY");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_LINK
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_LINK");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_MAKE_READ_ONLY
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MAKE_READ_ONLY");
            }
        }
        
        /// <summary>
        /// This takes two arguments. The order of arg0 and arg1 in the array is fixed by the
        /// parameter list.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_MARKET_CONDITIONS([NotNull] object arg0, [NotNull] object arg1)
        {
            string s = "PL_CONTROLS_MARKET_CONDITIONS";
            object[] os = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(s, os);
        }
        
        /// <summary>
        /// MAT_COMP and MAT_COMPS are separate keys. Neither passes any arguments.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_MAT_COMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MAT_COMP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_MAT_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MAT_COMPS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_MAT_ONLY
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MAT_ONLY");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_MAT_SUP_EVENT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MAT_SUP_EVENT");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_MAT_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MAT_SUP_EVS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_MATERIAL
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MATERIAL");
            }
        }
        
        /// <summary>
        /// MOD_COMP takes an argument, while MOD_COMPS below is an argument-free property with its
        /// own key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_MOD_COMP([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_MOD_COMP";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_MOD_COMPS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MOD_COMPS");
            }
        }
        
        /// <summary>
        /// The trailing underscore is part of the key, as with the other SUP_EV_ methods.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_MOD_SUP_EV_([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_MOD_SUP_EV_";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_MOD_SUP_EVS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_MOD_SUP_EVS");
            }
        }
        
        /// <summary>
        /// This is a long key passed whole as one literal. The getter does nothing else.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_NEW_EXCEPTION_ITEM_LIST
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEW_EXCEPTION_ITEM_LIST");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEW_EXCEPTION_LIST
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEW_EXCEPTION_LIST");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEW_JURIS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEW_JURIS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEW_LABOR_TAX
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEW_LABOR_TAX");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEW_TAX
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEW_TAX");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEW_TAX_LIST
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEW_TAX_LIST");
            }
        }
        
        /// <summary>
        /// This key has no underscore after NEW, unlike NEW_JURIS and the other NEW_ keys above. It
        /// is looked up exactly as written.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_NEWCMP
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEWCMP");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEWITM
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEWITM");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEWLBRMIN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEWLBRMIN");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NEWSPT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NEWSPT");
            }
        }
        
        /// <summary>
        /// This follows the key-only getter pattern, with the LAB_MIN spelling.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_NO_LAB_MIN
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NO_LAB_MIN");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NO_SPT
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NO_SPT");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_NO_TAX_AVAIL
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NO_TAX_AVAIL");
            }
        }
        
        /// <summary>
        /// This is a plain getter. Its result comes from RC.GetStr with this key alone.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_NONE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_NONE");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_PASTE_TREE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_PASTE_TREE");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_PL_INFO
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_PL_INFO");
            }
        }
        
        /// <summary>
        /// This is a getter like the others. Reading it twice calls RC.GetStr twice.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_REFRESH_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REFRESH_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_REFRESHING
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REFRESHING");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_REMOVE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REMOVE");
            }
        }
        
        /// <summary>
        /// This is the first of four REMOVING_ properties. Each passes a different key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_REMOVING_COMPS_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REMOVING_COMPS_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_REMOVING_COMPS_LIST
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REMOVING_COMPS_LIST");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_REMOVING_SUP_EV_ITEMS
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REMOVING_SUP_EV_ITEMS");
            }
        }
        
        [NotNull]
        public static string PL_CONTROLS_REMOVING_SUP_EV_PL
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REMOVING_SUP_EV_PL");
            }
        }
        
        /// <summary>
        /// REPLACE is a property, and REPLACE_EXISTING below is a separate key that also passes an
        /// argument.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_REPLACE
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_REPLACE");
            }
        }
        
        /// <summary>
        /// This takes one argument, which goes at index 0 of the array passed after the key.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_REPLACE_EXISTING([NotNull] object arg0)
        {
            string s = "PL_CONTROLS_REPLACE_EXISTING";
            object[] os = new object[] {
                    arg0};
            return RC.GetStr(s, os);
        }
        
        [NotNull]
        public static string PL_CONTROLS_RESET
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_RESET");
            }
        }
        
        /// <summary>
        /// SALES_TAX and SALES_TAX_LIST are two keys that differ only by the _LIST suffix. Each is
        /// read by its own property.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_SALES_TAX
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_SALES_TAX");
            }
        }
        
        /// <summary>
        /// This property closes the class. It follows the same rule as every other member: the key
        /// matches the name and goes straight to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string PL_CONTROLS_SALES_TAX_LIST
        {
            get
            {
                return RC.GetStr("PL_CONTROLS_SALES_TAX_LIST");
            }
        }
    }
}
