/*
 * Exposes a fixed set of strings as static members of RS. Each member passes a key spelled exactly
 * like its own name to RC.GetStr and returns the result. Entries with no arguments are read-only
 * properties; entries with one or two object arguments are methods that pass those arguments after
 * the key, in declared order. Nothing is stored here, so every read calls RC.GetStr again. The
 * warning suppression has no matching restore, so it stays in force to the end of the file and
 * covers every member below.
 */
#pragma warning disable 436 // The type '{0}' in '{1}' conflicts with  the imported type '{2}' in '{3}'. Using the type defined in '{1}'.


namespace Ixrerio.Data.Res {
  public static partial class RS {

          /// <summary>
          /// The getter calls RC.GetStr on every access and keeps no copy. Code that needs one
          /// stable value across a long operation has to read it once into a local. The key literal
          /// is the only link to the stored text, so it must keep the property's exact spelling.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PHASE_95_DESC { get { return RC.GetStr ("PHASE_95_DESC"); } }

          /// <summary>
          /// The compiler treats the key literal and the property name as unrelated. A rename that
          /// skips string literals would leave the new name requesting the old key, and nothing
          /// here reports the mismatch.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PHASE_99_DESC { get { return RC.GetStr ("PHASE_99_DESC"); } }

          [Core.Sys.NotNull]
          public static string PHASE_NAME { get { return RC.GetStr ("PHASE_NAME"); } }

          /// <summary>
          /// As a parameterless property, it passes only the key, so RC.GetStr gets no value to
          /// place into the text. A caller that wants to show extra detail next to this string has
          /// to combine the two itself.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PHONE_NUMBER_IS_NOT_FORMATTED_CORRECTLY { get { return RC.GetStr ("PHONE_NUMBER_IS_NOT_FORMATTED_CORRECTLY"); } }

          [Core.Sys.NotNull]
          public static string PHOTOS { get { return RC.GetStr ("PHOTOS"); } }

          /// <summary>
          /// This entry and PICKLIST_LABEL_SELECTED below differ only in their keys. Each is
          /// resolved on its own when read, and no state is shared between them.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PICKLIST_LABEL_AVAILABLE { get { return RC.GetStr ("PICKLIST_LABEL_AVAILABLE"); } }

          [Core.Sys.NotNull]
          public static string PICKLIST_LABEL_SELECTED { get { return RC.GetStr ("PICKLIST_LABEL_SELECTED"); } }

          /// <summary>
          /// The PIERS_ and PILES_ entries are static members of a static class. They are read as
          /// RS.PIERS_BRICK and so on, with no instance, and RS itself cannot be instantiated.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PIERS_BRICK { get { return RC.GetStr ("PIERS_BRICK"); } }

          [Core.Sys.NotNull]
          public static string PIERS_REINF_BLOCK { get { return RC.GetStr ("PIERS_REINF_BLOCK"); } }

          [Core.Sys.NotNull]
          public static string PIERS_REINF_CONCRETE { get { return RC.GetStr ("PIERS_REINF_CONCRETE"); } }

          [Core.Sys.NotNull]
          public static string PIERS_UNREINF_BLOCK { get { return RC.GetStr ("PIERS_UNREINF_BLOCK"); } }

          [Core.Sys.NotNull]
          public static string PILES_CONCRETE { get { return RC.GetStr ("PILES_CONCRETE"); } }

          [Core.Sys.NotNull]
          public static string PILES_CONCRETE_SLAB { get { return RC.GetStr ("PILES_CONCRETE_SLAB"); } }

          [Core.Sys.NotNull]
          public static string PILES_STEEL { get { return RC.GetStr ("PILES_STEEL"); } }

          [Core.Sys.NotNull]
          public static string PILES_WOOD { get { return RC.GetStr ("PILES_WOOD"); } }

          [Core.Sys.NotNull]
          public static string PILES_WOOD_POST { get { return RC.GetStr ("PILES_WOOD_POST"); } }

          [Core.Sys.NotNull]
          public static string PL_AUDIT_RPT_FAILED { get { return RC.GetStr ("PL_AUDIT_RPT_FAILED"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_CONTINUE_WO_MERGE { get { return RC.GetStr ("PL_COMP_CONTINUE_WO_MERGE"); } }

          /// <summary>
          /// This parameterless key and PL_COMP_MERGE_ITEMS_FOUND, which takes arg0, are separate
          /// entries. Nothing here chooses between them, so a caller picking by a number must
          /// branch itself before calling one or the other.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_1_ITEM_FOUND { get { return RC.GetStr ("PL_COMP_MERGE_1_ITEM_FOUND"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_AMOUNT { get { return RC.GetStr ("PL_COMP_MERGE_AMOUNT"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_BSC_HOURS { get { return RC.GetStr ("PL_COMP_MERGE_BSC_HOURS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_BURDEN { get { return RC.GetStr ("PL_COMP_MERGE_BURDEN"); } }

          /// <summary>
          /// Entries that take an argument are methods rather than properties. arg0 is typed
          /// object, so a string, a boxed number or an enum value is accepted and passed on
          /// unconverted after the key. The attribute on arg0 is only metadata; this body does no
          /// null check, so a null is passed on as is.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_CANT_OPEN_SRC_PL ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_CANT_OPEN_SRC_PL", arg0 ); } 

          /// <summary>
          /// Same shape as the entry above, but with its own key. Both take a plain object, so an
          /// argument meant for one compiles just as well in the other; only the choice of method
          /// tells the two cases apart.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_CANT_OPEN_TGT_PL ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_CANT_OPEN_TGT_PL", arg0 ); } 

          /// <summary>
          /// Unlike the two entries before it, this one has no parameter, and RC.GetStr receives
          /// the key alone. Turning it into a method would change every call site from a property
          /// read to a call.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_CANT_SAVE_PL { get { return RC.GetStr ("PL_COMP_MERGE_CANT_SAVE_PL"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_CHOOSE_OTHER_NAME ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_CHOOSE_OTHER_NAME", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_CLOSE_WIZARD { get { return RC.GetStr ("PL_COMP_MERGE_CLOSE_WIZARD"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_COMPONENTS { get { return RC.GetStr ("PL_COMP_MERGE_COMPONENTS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_CONT_SUP { get { return RC.GetStr ("PL_COMP_MERGE_CONT_SUP"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_DESC { get { return RC.GetStr ("PL_COMP_MERGE_DESC"); } }

          /// <summary>
          /// PL_COMP_MERGE_DESC above and this PL_COMP_MERGE_DESCRIPTION are distinct keys despite
          /// the similar names. Which one a caller gets depends only on the member it names;
          /// nothing here links the two.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_DESCRIPTION { get { return RC.GetStr ("PL_COMP_MERGE_DESCRIPTION"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_EDIT_ACT_INFO ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_EDIT_ACT_INFO", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_EDIT_INFO ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_EDIT_INFO", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_EQU { get { return RC.GetStr ("PL_COMP_MERGE_EQU"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_EXEMPT { get { return RC.GetStr ("PL_COMP_MERGE_EXEMPT"); } }

          /// <summary>
          /// The _SRC and _TGT pair each pass their own key and take no input. Swapping them at a
          /// call site compiles silently, because both are string properties of the same shape.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_FILL_IN_SRC { get { return RC.GetStr ("PL_COMP_MERGE_FILL_IN_SRC"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_FILL_IN_TGT { get { return RC.GetStr ("PL_COMP_MERGE_FILL_IN_TGT"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_FILLING { get { return RC.GetStr ("PL_COMP_MERGE_FILLING"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_FILLING_DATA { get { return RC.GetStr ("PL_COMP_MERGE_FILLING_DATA"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_FINISH { get { return RC.GetStr ("PL_COMP_MERGE_FINISH"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_FRINGE_BENEFITS { get { return RC.GetStr ("PL_COMP_MERGE_FRINGE_BENEFITS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_GENERAL_LIAB { get { return RC.GetStr ("PL_COMP_MERGE_GENERAL_LIAB"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_HIDE_TREE { get { return RC.GetStr ("PL_COMP_MERGE_HIDE_TREE"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_INVALID_TASK ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_INVALID_TASK", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_ITEM { get { return RC.GetStr ("PL_COMP_MERGE_ITEM"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_ITEMS { get { return RC.GetStr ("PL_COMP_MERGE_ITEMS"); } }

          /// <summary>
          /// A count passed here is boxed into object on the way in. For example,
          /// PL_COMP_MERGE_ITEMS_FOUND(3) results in RC.GetStr("PL_COMP_MERGE_ITEMS_FOUND", 3),
          /// with the 3 boxed and not formatted by this method.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_ITEMS_FOUND ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_ITEMS_FOUND", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_LAB { get { return RC.GetStr ("PL_COMP_MERGE_LAB"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_LABOR_MINIMUMS { get { return RC.GetStr ("PL_COMP_MERGE_LABOR_MINIMUMS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_LABOR_TAXES { get { return RC.GetStr ("PL_COMP_MERGE_LABOR_TAXES"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_LOADING { get { return RC.GetStr ("PL_COMP_MERGE_LOADING"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_LOADING_PLS { get { return RC.GetStr ("PL_COMP_MERGE_LOADING_PLS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_MAT { get { return RC.GetStr ("PL_COMP_MERGE_MAT"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_MERGE_COMPLETE { get { return RC.GetStr ("PL_COMP_MERGE_MERGE_COMPLETE"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_MULTIPLE { get { return RC.GetStr ("PL_COMP_MERGE_MULTIPLE"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_NAME_PL { get { return RC.GetStr ("PL_COMP_MERGE_NAME_PL"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_NEXT { get { return RC.GetStr ("PL_COMP_MERGE_NEXT"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_NO_VARIATIONS { get { return RC.GetStr ("PL_COMP_MERGE_NO_VARIATIONS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_OP { get { return RC.GetStr ("PL_COMP_MERGE_OP"); } }

          /// <summary>
          /// arg0 is handed over without ToString or any other conversion. Whatever turns it into
          /// text, and how, happens inside RC.GetStr, not here.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_PL_EXISTS ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_PL_EXISTS", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_PL_RO { get { return RC.GetStr ("PL_COMP_MERGE_PL_RO"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_PRICE { get { return RC.GetStr ("PL_COMP_MERGE_PRICE"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_REM_MERGES { get { return RC.GetStr ("PL_COMP_MERGE_REM_MERGES"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_SHOW_TREE { get { return RC.GetStr ("PL_COMP_MERGE_SHOW_TREE"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_SOURCE_DESTINATION_PROFILE_MISMATCH { get { return RC.GetStr ("PL_COMP_MERGE_SOURCE_DESTINATION_PROFILE_MISMATCH"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_SRC_TGT_SAME { get { return RC.GetStr ("PL_COMP_MERGE_SRC_TGT_SAME"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_SUP_EVENTS { get { return RC.GetStr ("PL_COMP_MERGE_SUP_EVENTS"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_TARGET_DESTINATION_PROFILE_MISMATCH { get { return RC.GetStr ("PL_COMP_MERGE_TARGET_DESTINATION_PROFILE_MISMATCH"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_TAXABLE { get { return RC.GetStr ("PL_COMP_MERGE_TAXABLE"); } }

          /// <summary>
          /// Any object can be supplied as arg0, including an exception instance. This method
          /// passes the reference itself, so any message extraction is left to RC.GetStr.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_UNEXPECTED_ERROR ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_COMP_MERGE_UNEXPECTED_ERROR", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_UNIT_PRICE { get { return RC.GetStr ("PL_COMP_MERGE_UNIT_PRICE"); } }

          [Core.Sys.NotNull]
          public static string PL_COMP_MERGE_WORKERS_COMP { get { return RC.GetStr ("PL_COMP_MERGE_WORKERS_COMP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONST_DEF { get { return RC.GetStr ("PL_CONST_DEF"); } }

          [Core.Sys.NotNull]
          public static string PL_CONST_EQU { get { return RC.GetStr ("PL_CONST_EQU"); } }

          [Core.Sys.NotNull]
          public static string PL_CONST_LAB { get { return RC.GetStr ("PL_CONST_LAB"); } }

          [Core.Sys.NotNull]
          public static string PL_CONST_MAT { get { return RC.GetStr ("PL_CONST_MAT"); } }

          /// <summary>
          /// Both arguments are passed after the key in declared order, arg0 then arg1. Both are
          /// object, so swapping them at a call site compiles without error but swaps what
          /// RC.GetStr receives in each position. PL_CONTROLS__AT_(x, y) becomes
          /// RC.GetStr("PL_CONTROLS__AT_", x, y). The doubled underscore is part of the key and
          /// must be kept in both the name and the literal.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS__AT_ ([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) { return RC.GetStr ("PL_CONTROLS__AT_", arg0, arg1 ); } 

          /// <summary>
          /// The key keeps the doubled underscore of the member name. Dropping one underscore from
          /// the literal would request a different key, even though the member would still compile.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS__HAS_NO_DATA ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS__HAS_NO_DATA", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS__PRICE ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS__PRICE", arg0 ); } 

          /// <summary>
          /// Every PL_CONTROLS_ABBREV_ entry is a parameterless property with its own key. Adding
          /// another one here only adds the request for that key; the text it returns depends
          /// entirely on RC.GetStr.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_ACT { get { return RC.GetStr ("PL_CONTROLS_ABBREV_ACT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_CAT { get { return RC.GetStr ("PL_CONTROLS_ABBREV_CAT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_EQU_COMP { get { return RC.GetStr ("PL_CONTROLS_ABBREV_EQU_COMP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_EQU_SUP_EV { get { return RC.GetStr ("PL_CONTROLS_ABBREV_EQU_SUP_EV"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_GLOBAL_BURDEN { get { return RC.GetStr ("PL_CONTROLS_ABBREV_GLOBAL_BURDEN"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_HEADING { get { return RC.GetStr ("PL_CONTROLS_ABBREV_HEADING"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_HEADING_ACT { get { return RC.GetStr ("PL_CONTROLS_ABBREV_HEADING_ACT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_ITEM { get { return RC.GetStr ("PL_CONTROLS_ABBREV_ITEM"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_JURIS { get { return RC.GetStr ("PL_CONTROLS_ABBREV_JURIS"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_LAB_COMP { get { return RC.GetStr ("PL_CONTROLS_ABBREV_LAB_COMP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_LAB_SUP_EV { get { return RC.GetStr ("PL_CONTROLS_ABBREV_LAB_SUP_EV"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_MAT_COMP { get { return RC.GetStr ("PL_CONTROLS_ABBREV_MAT_COMP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_MAT_SUP_EV { get { return RC.GetStr ("PL_CONTROLS_ABBREV_MAT_SUP_EV"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_PL_INFO { get { return RC.GetStr ("PL_CONTROLS_ABBREV_PL_INFO"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_SALES_TAX { get { return RC.GetStr ("PL_CONTROLS_ABBREV_SALES_TAX"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_TAX_LIST { get { return RC.GetStr ("PL_CONTROLS_ABBREV_TAX_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ABBREV_TRADE_BURDEN { get { return RC.GetStr ("PL_CONTROLS_ABBREV_TRADE_BURDEN"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ACT { get { return RC.GetStr ("PL_CONTROLS_ACT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ACTIVITIES { get { return RC.GetStr ("PL_CONTROLS_ACTIVITIES"); } }

          /// <summary>
          /// arg0 is the only value passed along with the key. Passing null compiles despite the
          /// attribute, because nothing in this body tests it.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ACTS_FOR ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_ACTS_FOR", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ADD { get { return RC.GetStr ("PL_CONTROLS_ADD"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ADVANCED { get { return RC.GetStr ("PL_CONTROLS_ADVANCED"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ALL { get { return RC.GetStr ("PL_CONTROLS_ALL"); } }

          /// <summary>
          /// Like PL_CONTROLS__AT_, this takes two object parameters, both marked with the
          /// attribute. Neither is checked or converted before being passed on in the order arg0,
          /// arg1.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ASM_TABLE ([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) { return RC.GetStr ("PL_CONTROLS_ASM_TABLE", arg0, arg1 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_ASSEMBLY { get { return RC.GetStr ("PL_CONTROLS_ASSEMBLY"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BAD_FORMAT_NUM { get { return RC.GetStr ("PL_CONTROLS_BAD_FORMAT_NUM"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BASE { get { return RC.GetStr ("PL_CONTROLS_BASE"); } }

          /// <summary>
          /// Reading any of the BUILDING_ properties inside a loop calls RC.GetStr once per pass.
          /// For example, 100 passes make 100 calls, because nothing here caches the result.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_CAT_LIST { get { return RC.GetStr ("PL_CONTROLS_BUILDING_CAT_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_COMP_LIST { get { return RC.GetStr ("PL_CONTROLS_BUILDING_COMP_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_ITEM_LIST { get { return RC.GetStr ("PL_CONTROLS_BUILDING_ITEM_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_LAB_MIN_GROUP_LIST { get { return RC.GetStr ("PL_CONTROLS_BUILDING_LAB_MIN_GROUP_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_LABOR_LIST { get { return RC.GetStr ("PL_CONTROLS_BUILDING_LABOR_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_SUP_EV { get { return RC.GetStr ("PL_CONTROLS_BUILDING_SUP_EV"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_BUILDING_TAX_LIST { get { return RC.GetStr ("PL_CONTROLS_BUILDING_TAX_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CALC { get { return RC.GetStr ("PL_CONTROLS_CALC"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANCEL { get { return RC.GetStr ("PL_CONTROLS_CANCEL"); } }

          /// <summary>
          /// Of the CANT_ADD_ entries, only this one takes an argument; the ones after it are
          /// properties. Converting one of those to take a value would change its call syntax at
          /// every use.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_ASSEMB ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_ADD_ASSEMB", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_CAT { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_CAT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_COMP { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_COMP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_JURIS { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_JURIS"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_LAB_MIN_GRP { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_LAB_MIN_GRP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_LABOR_TAX { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_LABOR_TAX"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_SUP_EV { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_SUP_EV"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_TAX { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_TAX"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_ADD_TAX_LIST { get { return RC.GetStr ("PL_CONTROLS_CANT_ADD_TAX_LIST"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_CHANGE_AMNT_LAB_MIN_GRP { get { return RC.GetStr ("PL_CONTROLS_CANT_CHANGE_AMNT_LAB_MIN_GRP"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_CHANGE_CAT { get { return RC.GetStr ("PL_CONTROLS_CANT_CHANGE_CAT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_CHANGE_CAT_LAB_MIN_GRP { get { return RC.GetStr ("PL_CONTROLS_CANT_CHANGE_CAT_LAB_MIN_GRP"); } }

          /// <summary>
          /// Most CANT_DUP_ entries take arg0, but PL_CONTROLS_CANT_DUP_JURIS further down is a
          /// property. Code that expects one signature for the whole group will not compile against
          /// that member.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_CAT ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_CAT", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_COMP ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_COMP", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_COMPS ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_COMPS", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_ITEM ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_ITEM", arg0 ); } 

          /// <summary>
          /// The only CANT_DUP_ entry with no parameter. It passes the key alone, so a caller
          /// cannot hand it the duplicate value.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_JURIS { get { return RC.GetStr ("PL_CONTROLS_CANT_DUP_JURIS"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_LAB_MIN ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_LAB_MIN", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_SUP_EV ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_SUP_EV", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CANT_DUP_TAX_LIST ([Core.Sys.NotNull] object arg0) { return RC.GetStr ("PL_CONTROLS_CANT_DUP_TAX_LIST", arg0 ); } 

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CAT { get { return RC.GetStr ("PL_CONTROLS_CAT"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CATEGORIES { get { return RC.GetStr ("PL_CONTROLS_CATEGORIES"); } }

          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CATEGORY { get { return RC.GetStr ("PL_CONTROLS_CATEGORY"); } }

          /// <summary>
          /// A parameterless property, so any percentage shown with this text has to be combined
          /// with it by the caller.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CHANGE_SUP_EVENT_PCTG { get { return RC.GetStr ("PL_CONTROLS_CHANGE_SUP_EVENT_PCTG"); } }

          /// <summary>
          /// Like every other member in the class, this static getter does no work beyond the
          /// single RC.GetStr call. Its cost, and any exception it raises, come from that call
          /// alone.
          /// </summary>
          [Core.Sys.NotNull]
          public static string PL_CONTROLS_CHG_DMO { get { return RC.GetStr ("PL_CONTROLS_CHG_DMO"); } }
  }
}
