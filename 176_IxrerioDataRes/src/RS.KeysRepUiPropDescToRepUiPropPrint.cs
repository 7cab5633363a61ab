/*
 * Exposes a fixed set of named strings as static read-only properties of RS, each looked up by key
 * at the moment it is read. Every getter passes a string literal identical to its own property
 * name to RC.GetStr and returns that call's result unchanged. Nothing is cached and RS keeps no
 * fields of its own here, so each read makes a fresh call. Whatever RC.GetStr depends on lies
 * outside this code. The keys form two families, REP_UI_PROP_DESC_* and plain REP_UI_PROP_*,
 * declared in one partial class that the compiler merges with any other RS declarations.
 */
using System;
using System.Resources;

using Core.Sys;

namespace Ixrerio.Data.Res
{
   public static partial class RS
   {
      /// <summary>
      /// Every property in this class repeats one pattern: a NotNull attribute from Core.Sys, then
      /// a getter that returns RC.GetStr called with the property's own name as the key. The
      /// attribute states the non-null contract for callers. The getter adds no null check,
      /// fallback or trimming, so the caller gets exactly what RC.GetStr returns.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_DATAPATH { get { return RC.GetStr( "REP_UI_PROP_DESC_DATAPATH" ); } }
      /// <summary>
      /// The key is written as a string literal rather than with nameof. Renaming a property
      /// therefore leaves its key unchanged, and editing the literal alone changes the lookup
      /// without any compile error. When adding an entry, copy the property name into the literal
      /// character for character so the name and key stay identical, as they are for every entry
      /// here.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_DECIMAL_PLACES { get { return RC.GetStr( "REP_UI_PROP_DESC_DECIMAL_PLACES" ); } }
      /// <summary>
      /// Here the DESC segment appears twice. The first DESC_ marks the family, and the trailing
      /// DESC is part of the key's own suffix. Matching on a prefix must therefore anchor at the
      /// start of the name, not search for DESC anywhere in it.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_DESC { get { return RC.GetStr( "REP_UI_PROP_DESC_DESC" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_DO_NOT_WRAP_ON { get { return RC.GetStr( "REP_UI_PROP_DESC_DO_NOT_WRAP_ON" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_DRAW_BORDER { get { return RC.GetStr( "REP_UI_PROP_DESC_DRAW_BORDER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_EMBEDDED_PDF { get { return RC.GetStr( "REP_UI_PROP_DESC_EMBEDDED_PDF" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_FILL_SECTION { get { return RC.GetStr( "REP_UI_PROP_DESC_FILL_SECTION" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_FONT_COLOR { get { return RC.GetStr( "REP_UI_PROP_DESC_FONT_COLOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_FORCE_UPPER { get { return RC.GetStr( "REP_UI_PROP_DESC_FORCE_UPPER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_GROUP_ID { get { return RC.GetStr( "REP_UI_PROP_DESC_GROUP_ID" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_HEIGHT { get { return RC.GetStr( "REP_UI_PROP_DESC_HEIGHT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_HELP { get { return RC.GetStr( "REP_UI_PROP_DESC_HELP" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_IMAGE { get { return RC.GetStr( "REP_UI_PROP_DESC_IMAGE" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_INCLUDE_PROFILES { get { return RC.GetStr( "REP_UI_PROP_DESC_INCLUDE_PROFILES" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_EBRCB { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_EBRCB" ); } }
      /// <summary>
      /// This entry and REP_UI_PROP_IS_EST_ONLY differ only by the DESC_ segment. Many other pairs
      /// in the class follow that shape, but not all do, as the entries below show. Code must not
      /// build one key from the other by inserting or removing DESC_.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_EST_ONLY { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_EST_ONLY" ); } }
      /// <summary>
      /// The plain counterpart of this key is REP_UI_PROP_HORIZ_ITER, without the IS_ segment. This
      /// is one case where stripping DESC_ gives a name that is not declared here.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_HORIZ_ITER { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_HORIZ_ITER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_ITER { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_ITER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_PROJ_COMP { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_PROJ_COMP" ); } }
      /// <summary>
      /// The suffix is abbreviated here as VAL_ONLY, while the plain key spells it out as
      /// REP_UI_PROP_IS_VALUATION_ONLY. The two names are not mechanically related, so any mapping
      /// between them has to be written out explicitly.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_VAL_ONLY { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_VAL_ONLY" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_IS_VARIATION { get { return RC.GetStr( "REP_UI_PROP_DESC_IS_VARIATION" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_KEEP_TOGETHER { get { return RC.GetStr( "REP_UI_PROP_DESC_KEEP_TOGETHER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_LEFT { get { return RC.GetStr( "REP_UI_PROP_DESC_LEFT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_LINE_COLOR { get { return RC.GetStr( "REP_UI_PROP_DESC_LINE_COLOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_LINE_DIRECTION { get { return RC.GetStr( "REP_UI_PROP_DESC_LINE_DIRECTION" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_LINE_THICKNESS { get { return RC.GetStr( "REP_UI_PROP_DESC_LINE_THICKNESS" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_MARK_TYPE { get { return RC.GetStr( "REP_UI_PROP_DESC_MARK_TYPE" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_NAME { get { return RC.GetStr( "REP_UI_PROP_DESC_NAME" ); } }
      /// <summary>
      /// NEG_SYM here corresponds in spelling to REP_UI_PROP_NEGATIVE_SYMBOL further down. As with
      /// the valuation pair, dropping DESC_ from this name gives REP_UI_PROP_NEG_SYM, which is not
      /// declared in this class.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_NEG_SYM { get { return RC.GetStr( "REP_UI_PROP_DESC_NEG_SYM" ); } }
      /// <summary>
      /// The plain keys that parallel this entry and the next one are REP_UI_PROP_PB_AFTER and
      /// REP_UI_PROP_PB_BEFORE. A separate REP_UI_PROP_PAGE_BREAK also exists. Matching these
      /// families by suffix text would not pair them.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_PAGE_BREAK_AFTER { get { return RC.GetStr( "REP_UI_PROP_DESC_PAGE_BREAK_AFTER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PAGE_BREAK_BEFORE { get { return RC.GetStr( "REP_UI_PROP_DESC_PAGE_BREAK_BEFORE" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PAGE_FOOTER { get { return RC.GetStr( "REP_UI_PROP_DESC_PAGE_FOOTER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PAGE_HEADER { get { return RC.GetStr( "REP_UI_PROP_DESC_PAGE_HEADER" ); } }
      /// <summary>
      /// PERC_OF and PERC_SYM here sit beside REP_UI_PROP_PERCENTAGE_OF and REP_UI_PROP_PERCT_SYM.
      /// Each family abbreviates differently, and the two symbol keys even abbreviate PERC
      /// differently from each other. Use each name exactly as declared.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_PERC_OF { get { return RC.GetStr( "REP_UI_PROP_DESC_PERC_OF" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PERC_SYM { get { return RC.GetStr( "REP_UI_PROP_DESC_PERC_SYM" ); } }
      /// <summary>
      /// Both append-symbol keys in this family end in _SYM. The plain REP_UI_PROP_POST_APPEND and
      /// REP_UI_PROP_PRE_APPEND drop that ending.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_POST_APPEND_SYM { get { return RC.GetStr( "REP_UI_PROP_DESC_POST_APPEND_SYM" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRE_APPEND_SYM { get { return RC.GetStr( "REP_UI_PROP_DESC_PRE_APPEND_SYM" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_DATE_FORMAT { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_DATE_FORMAT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_IF_EMPTY { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_IF_EMPTY" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_IF_ZERO { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_IF_ZERO" ); } }
      /// <summary>
      /// This key ends in _TOK, and the plain REP_UI_PROP_PRINT_ON_ASSOC carries no such ending. It
      /// is another pair where the DESC_ and plain names differ by more than the prefix.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_ON_ASSOC_TOK { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_ON_ASSOC_TOK" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_ONLY_IF { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_ONLY_IF" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_ONLY_TOKEN { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_ONLY_TOKEN" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_SEC_HEADER_EACH_ITER { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_SEC_HEADER_EACH_ITER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_SEC_HEADER_FIRST_ITER { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_SEC_HEADER_FIRST_ITER" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_TIME_FIRST { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_TIME_FIRST" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_PRINT_TIME_FORMAT { get { return RC.GetStr( "REP_UI_PROP_DESC_PRINT_TIME_FORMAT" ); } }
      /// <summary>
      /// Every getter is a static expression-bodied-style accessor with no parameters, so any
      /// caller can read it without an instance or setup call. Each read re-enters RC.GetStr. A
      /// caller that needs the same value many times in a loop can hold it in a local to avoid
      /// repeated lookups.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESC_REVERSE_VALUE { get { return RC.GetStr( "REP_UI_PROP_DESC_REVERSE_VALUE" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_RIGHT { get { return RC.GetStr( "REP_UI_PROP_DESC_RIGHT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_SECTION_FONT { get { return RC.GetStr( "REP_UI_PROP_DESC_SECTION_FONT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_SHOW_ON_UI { get { return RC.GetStr( "REP_UI_PROP_DESC_SHOW_ON_UI" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_SIZE_MODE { get { return RC.GetStr( "REP_UI_PROP_DESC_SIZE_MODE" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_SIZE_TO_CONTENTS { get { return RC.GetStr( "REP_UI_PROP_DESC_SIZE_TO_CONTENTS" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_STRIP_TRAILING_ZEROS { get { return RC.GetStr( "REP_UI_PROP_DESC_STRIP_TRAILING_ZEROS" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_SUPPRESS_IF_EMPTY { get { return RC.GetStr( "REP_UI_PROP_DESC_SUPPRESS_IF_EMPTY" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_SUPPRESS_W_LETTERHEAD { get { return RC.GetStr( "REP_UI_PROP_DESC_SUPPRESS_W_LETTERHEAD" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TABLE_CONTENT { get { return RC.GetStr( "REP_UI_PROP_DESC_TABLE_CONTENT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TEXT { get { return RC.GetStr( "REP_UI_PROP_DESC_TEXT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TEXT_FORMATTED { get { return RC.GetStr( "REP_UI_PROP_DESC_TEXT_FORMATTED" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TOK_BG_COLOR { get { return RC.GetStr( "REP_UI_PROP_DESC_TOK_BG_COLOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TOKEN_FONT { get { return RC.GetStr( "REP_UI_PROP_DESC_TOKEN_FONT" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TOP { get { return RC.GetStr( "REP_UI_PROP_DESC_TOP" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TREAT_AS_DATA { get { return RC.GetStr( "REP_UI_PROP_DESC_TREAT_AS_DATA" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_TYPE { get { return RC.GetStr( "REP_UI_PROP_DESC_TYPE" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_UNDERLINE_ONLY_IF { get { return RC.GetStr( "REP_UI_PROP_DESC_UNDERLINE_ONLY_IF" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_USE_COMMAS { get { return RC.GetStr( "REP_UI_PROP_DESC_USE_COMMAS" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_WIDTH { get { return RC.GetStr( "REP_UI_PROP_DESC_WIDTH" ); } }
      [NotNull]
      public static String REP_UI_PROP_DESC_WRAP_STYLE { get { return RC.GetStr( "REP_UI_PROP_DESC_WRAP_STYLE" ); } }
      /// <summary>
      /// REP_UI_PROP_DESCRIPTION begins with the letters DESC but belongs to the plain family. A
      /// prefix test on REP_UI_PROP_DESC would wrongly include it, while a test on
      /// REP_UI_PROP_DESC_ with the trailing underscore correctly excludes it.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_DESCRIPTION { get { return RC.GetStr( "REP_UI_PROP_DESCRIPTION" ); } }
      [NotNull]
      public static String REP_UI_PROP_DO_NOT_WRAP_ON { get { return RC.GetStr( "REP_UI_PROP_DO_NOT_WRAP_ON" ); } }
      [NotNull]
      public static String REP_UI_PROP_DRAW_BORDER { get { return RC.GetStr( "REP_UI_PROP_DRAW_BORDER" ); } }
      [NotNull]
      public static String REP_UI_PROP_EMBEDDED_PDF { get { return RC.GetStr( "REP_UI_PROP_EMBEDDED_PDF" ); } }
      /// <summary>
      /// Plain keys such as EQUIPMENT, the LABOR group, MARKUP and OVERHEAD have no DESC_
      /// counterpart in this declaration. The DESC_ family is not a complete mirror of the plain
      /// keys, and code must not assume every plain key has a description key.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_EQUIPMENT { get { return RC.GetStr( "REP_UI_PROP_EQUIPMENT" ); } }
      [NotNull]
      public static String REP_UI_PROP_EST_ITEM_COUNT { get { return RC.GetStr( "REP_UI_PROP_EST_ITEM_COUNT" ); } }
      [NotNull]
      public static String REP_UI_PROP_EXPR_ERROR { get { return RC.GetStr( "REP_UI_PROP_EXPR_ERROR" ); } }
      [NotNull]
      public static String REP_UI_PROP_FILL_SECTION { get { return RC.GetStr( "REP_UI_PROP_FILL_SECTION" ); } }
      [NotNull]
      public static String REP_UI_PROP_FONT { get { return RC.GetStr( "REP_UI_PROP_FONT" ); } }
      [NotNull]
      public static String REP_UI_PROP_FONT_COLOR { get { return RC.GetStr( "REP_UI_PROP_FONT_COLOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_FORCE_UPPER { get { return RC.GetStr( "REP_UI_PROP_FORCE_UPPER" ); } }
      [NotNull]
      public static String REP_UI_PROP_FORMATTING { get { return RC.GetStr( "REP_UI_PROP_FORMATTING" ); } }
      [NotNull]
      public static String REP_UI_PROP_GROUP_ID { get { return RC.GetStr( "REP_UI_PROP_GROUP_ID" ); } }
      [NotNull]
      public static String REP_UI_PROP_HEIGHT { get { return RC.GetStr( "REP_UI_PROP_HEIGHT" ); } }
      [NotNull]
      public static String REP_UI_PROP_HOMEOWNER { get { return RC.GetStr( "REP_UI_PROP_HOMEOWNER" ); } }
      [NotNull]
      public static String REP_UI_PROP_HOMEOWNER_ADJ { get { return RC.GetStr( "REP_UI_PROP_HOMEOWNER_ADJ" ); } }
      /// <summary>
      /// REP_UI_PROP_HORIZ and REP_UI_PROP_HORIZ_ITER are distinct keys with separate getters, even
      /// though one name is a prefix of the other. The same holds for pairs such as LABOR and
      /// LABOR_BASE, MARGIN and MARGIN_BASE, and MARKUP and MARKUP_BASE below.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_HORIZ { get { return RC.GetStr( "REP_UI_PROP_HORIZ" ); } }
      [NotNull]
      public static String REP_UI_PROP_HORIZ_ITER { get { return RC.GetStr( "REP_UI_PROP_HORIZ_ITER" ); } }
      [NotNull]
      public static String REP_UI_PROP_IMAGE { get { return RC.GetStr( "REP_UI_PROP_IMAGE" ); } }
      [NotNull]
      public static String REP_UI_PROP_IMAGE_ALIGN { get { return RC.GetStr( "REP_UI_PROP_IMAGE_ALIGN" ); } }
      [NotNull]
      public static String REP_UI_PROP_INCLUDE_PROFILES { get { return RC.GetStr( "REP_UI_PROP_INCLUDE_PROFILES" ); } }
      [NotNull]
      public static String REP_UI_PROP_IS_EBRCB { get { return RC.GetStr( "REP_UI_PROP_IS_EBRCB" ); } }
      [NotNull]
      public static String REP_UI_PROP_IS_EST_ONLY { get { return RC.GetStr( "REP_UI_PROP_IS_EST_ONLY" ); } }
      [NotNull]
      public static String REP_UI_PROP_IS_ITER { get { return RC.GetStr( "REP_UI_PROP_IS_ITER" ); } }
      [NotNull]
      public static String REP_UI_PROP_IS_PROJ_COMP { get { return RC.GetStr( "REP_UI_PROP_IS_PROJ_COMP" ); } }
      [NotNull]
      public static String REP_UI_PROP_IS_VALUATION_ONLY { get { return RC.GetStr( "REP_UI_PROP_IS_VALUATION_ONLY" ); } }
      [NotNull]
      public static String REP_UI_PROP_IS_VARIATION { get { return RC.GetStr( "REP_UI_PROP_IS_VARIATION" ); } }
      [NotNull]
      public static String REP_UI_PROP_ITEM_COUNT_TYPE { get { return RC.GetStr( "REP_UI_PROP_ITEM_COUNT_TYPE" ); } }
      [NotNull]
      public static String REP_UI_PROP_KEEP_TOGETHER { get { return RC.GetStr( "REP_UI_PROP_KEEP_TOGETHER" ); } }
      [NotNull]
      public static String REP_UI_PROP_LABOR { get { return RC.GetStr( "REP_UI_PROP_LABOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_LABOR_BASE { get { return RC.GetStr( "REP_UI_PROP_LABOR_BASE" ); } }
      [NotNull]
      public static String REP_UI_PROP_LABOR_BURDEN { get { return RC.GetStr( "REP_UI_PROP_LABOR_BURDEN" ); } }
      [NotNull]
      public static String REP_UI_PROP_LABOR_OVERHEAD { get { return RC.GetStr( "REP_UI_PROP_LABOR_OVERHEAD" ); } }
      [NotNull]
      public static String REP_UI_PROP_LAYOUT { get { return RC.GetStr( "REP_UI_PROP_LAYOUT" ); } }
      [NotNull]
      public static String REP_UI_PROP_LEFT { get { return RC.GetStr( "REP_UI_PROP_LEFT" ); } }
      [NotNull]
      public static String REP_UI_PROP_LIMIT { get { return RC.GetStr( "REP_UI_PROP_LIMIT" ); } }
      [NotNull]
      public static String REP_UI_PROP_LINE_COLOR { get { return RC.GetStr( "REP_UI_PROP_LINE_COLOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_LINE_DIRECTION { get { return RC.GetStr( "REP_UI_PROP_LINE_DIRECTION" ); } }
      [NotNull]
      public static String REP_UI_PROP_LINE_THICKNESS { get { return RC.GetStr( "REP_UI_PROP_LINE_THICKNESS" ); } }
      [NotNull]
      public static String REP_UI_PROP_LONG_DATE { get { return RC.GetStr( "REP_UI_PROP_LONG_DATE" ); } }
      [NotNull]
      public static String REP_UI_PROP_LONG_TIME_FORMAT { get { return RC.GetStr( "REP_UI_PROP_LONG_TIME_FORMAT" ); } }
      [NotNull]
      public static String REP_UI_PROP_MAIN_PROGRESS { get { return RC.GetStr( "REP_UI_PROP_MAIN_PROGRESS" ); } }
      [NotNull]
      public static String REP_UI_PROP_MARGIN { get { return RC.GetStr( "REP_UI_PROP_MARGIN" ); } }
      [NotNull]
      public static String REP_UI_PROP_MARGIN_BASE { get { return RC.GetStr( "REP_UI_PROP_MARGIN_BASE" ); } }
      [NotNull]
      public static String REP_UI_PROP_MARK_TYPE { get { return RC.GetStr( "REP_UI_PROP_MARK_TYPE" ); } }
      [NotNull]
      public static String REP_UI_PROP_MARKET_CONDITIONS { get { return RC.GetStr( "REP_UI_PROP_MARKET_CONDITIONS" ); } }
      [NotNull]
      public static String REP_UI_PROP_MARKUP { get { return RC.GetStr( "REP_UI_PROP_MARKUP" ); } }
      [NotNull]
      public static String REP_UI_PROP_MARKUP_BASE { get { return RC.GetStr( "REP_UI_PROP_MARKUP_BASE" ); } }
      [NotNull]
      public static String REP_UI_PROP_MATERIAL { get { return RC.GetStr( "REP_UI_PROP_MATERIAL" ); } }
      [NotNull]
      public static String REP_UI_PROP_MISC { get { return RC.GetStr( "REP_UI_PROP_MISC" ); } }
      [NotNull]
      public static String REP_UI_PROP_NAME { get { return RC.GetStr( "REP_UI_PROP_NAME" ); } }
      /// <summary>
      /// The name here ends with NUMERIC and sits beside REP_UI_PROP_NAME. Like the other prefix
      /// pairs, it is its own entry with its own key literal.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_NAME_END_NUMERIC { get { return RC.GetStr( "REP_UI_PROP_NAME_END_NUMERIC" ); } }
      [NotNull]
      public static String REP_UI_PROP_NEGATIVE_SYMBOL { get { return RC.GetStr( "REP_UI_PROP_NEGATIVE_SYMBOL" ); } }
      [NotNull]
      public static String REP_UI_PROP_NO_WRAPPING { get { return RC.GetStr( "REP_UI_PROP_NO_WRAPPING" ); } }
      [NotNull]
      public static String REP_UI_PROP_NON_CONTRACTOR { get { return RC.GetStr( "REP_UI_PROP_NON_CONTRACTOR" ); } }
      [NotNull]
      public static String REP_UI_PROP_NONE { get { return RC.GetStr( "REP_UI_PROP_NONE" ); } }
      [NotNull]
      public static String REP_UI_PROP_NORMAL { get { return RC.GetStr( "REP_UI_PROP_NORMAL" ); } }
      [NotNull]
      public static String REP_UI_PROP_NOT_VIS_PROD { get { return RC.GetStr( "REP_UI_PROP_NOT_VIS_PROD" ); } }
      [NotNull]
      public static String REP_UI_PROP_NOT_VISIBLE { get { return RC.GetStr( "REP_UI_PROP_NOT_VISIBLE" ); } }
      [NotNull]
      public static String REP_UI_PROP_NUM_SALES_TAX { get { return RC.GetStr( "REP_UI_PROP_NUM_SALES_TAX" ); } }
      /// <summary>
      /// This key is used exactly as spelled, with single-letter segments separated by underscores.
      /// The literal must keep the underscores, because the getter passes the name through
      /// verbatim.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_O_P { get { return RC.GetStr( "REP_UI_PROP_O_P" ); } }
      [NotNull]
      public static String REP_UI_PROP_OVERHEAD { get { return RC.GetStr( "REP_UI_PROP_OVERHEAD" ); } }
      [NotNull]
      public static String REP_UI_PROP_OVERHEAD_BASE { get { return RC.GetStr( "REP_UI_PROP_OVERHEAD_BASE" ); } }
      [NotNull]
      public static String REP_UI_PROP_PAGE_BREAK { get { return RC.GetStr( "REP_UI_PROP_PAGE_BREAK" ); } }
      [NotNull]
      public static String REP_UI_PROP_PAY_IF_INCURRED { get { return RC.GetStr( "REP_UI_PROP_PAY_IF_INCURRED" ); } }
      [NotNull]
      public static String REP_UI_PROP_PB_AFTER { get { return RC.GetStr( "REP_UI_PROP_PB_AFTER" ); } }
      [NotNull]
      public static String REP_UI_PROP_PB_BEFORE { get { return RC.GetStr( "REP_UI_PROP_PB_BEFORE" ); } }
      [NotNull]
      public static String REP_UI_PROP_PERCENTAGE_OF { get { return RC.GetStr( "REP_UI_PROP_PERCENTAGE_OF" ); } }
      [NotNull]
      public static String REP_UI_PROP_PERCT_SYM { get { return RC.GetStr( "REP_UI_PROP_PERCT_SYM" ); } }
      /// <summary>
      /// The getters perform no formatting themselves. If a value returned through any of these
      /// properties contains placeholders, filling them in is up to the caller, since each getter
      /// returns RC.GetStr's result as is.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_PLACE_HOLDER { get { return RC.GetStr( "REP_UI_PROP_PLACE_HOLDER" ); } }
      [NotNull]
      public static String REP_UI_PROP_POSITION { get { return RC.GetStr( "REP_UI_PROP_POSITION" ); } }
      [NotNull]
      public static String REP_UI_PROP_POST_APPEND { get { return RC.GetStr( "REP_UI_PROP_POST_APPEND" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRE_APPEND { get { return RC.GetStr( "REP_UI_PROP_PRE_APPEND" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRINT_BARCODE { get { return RC.GetStr( "REP_UI_PROP_PRINT_BARCODE" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRINT_DATE_FORMAT { get { return RC.GetStr( "REP_UI_PROP_PRINT_DATE_FORMAT" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRINT_IF_EMPTY { get { return RC.GetStr( "REP_UI_PROP_PRINT_IF_EMPTY" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRINT_IF_ZERO { get { return RC.GetStr( "REP_UI_PROP_PRINT_IF_ZERO" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRINT_ON_ASSOC { get { return RC.GetStr( "REP_UI_PROP_PRINT_ON_ASSOC" ); } }
      [NotNull]
      public static String REP_UI_PROP_PRINT_ONLY_IF { get { return RC.GetStr( "REP_UI_PROP_PRINT_ONLY_IF" ); } }
      /// <summary>
      /// This is the last entry in this declaration of RS. New keys can be added anywhere in the
      /// partial class as long as they follow the same attribute-and-getter pattern with a literal
      /// matching the property name.
      /// </summary>
      [NotNull]
      public static String REP_UI_PROP_PRINT_ONLY_TOKEN { get { return RC.GetStr( "REP_UI_PROP_PRINT_ONLY_TOKEN" ); } }
   }
}
