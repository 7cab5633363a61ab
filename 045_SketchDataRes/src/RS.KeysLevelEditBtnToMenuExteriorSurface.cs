/*
 * Exposes a block of named text entries as static members of the partial class RS, each of which
 * fetches its value by a fixed string key through Sketch.Data.Res.RC.GetStr and returns whatever
 * that call returns. Entries that need no value are read-only properties; entries that take a
 * value are methods with one object argument, which is passed to GetStr together with the key. No
 * member stores a result or keeps state, so every read is a fresh lookup and the members can be
 * used in any order from anywhere.
 */
using System.Windows.Forms;

namespace Sketch.Data.Res
  {
public static partial class RS
{ 
  /// <summary>
  /// The key passed to GetStr is a literal copy of the property name, so renaming the property
  /// changes how callers reach the text but not which entry is fetched; keep the literal as it is
  /// unless the entry behind it is renamed too.
  /// </summary>
  public static string LEVEL_EDIT_BTN_TIP_DELETE
  { 
   // The getter has no backing field, so each access runs the lookup again; code that shows the
   // same text in several places during one update can read it once into a local and reuse it.
   get 
    {
     // The result of GetStr is handed back as it is, with no check, trimming or fallback in
     // between, so callers see exactly what that call yields for this key.
     return Sketch.Data.Res.RC.GetStr("LEVEL_EDIT_BTN_TIP_DELETE");
    }
  }
  /// <summary>
  /// The insert-above and insert-below tips are two separate keys, one per property, and the class
  /// never chooses between them; the caller decides which one fits the button it is labelling.
  /// </summary>
  public static string LEVEL_EDIT_BTN_TIP_INSERT_ABOVE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_EDIT_BTN_TIP_INSERT_ABOVE");
    }
  }
  public static string LEVEL_EDIT_BTN_TIP_INSERT_BELOW
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_EDIT_BTN_TIP_INSERT_BELOW");
    }
  }
  /// <summary>
  /// This entry is a method rather than a property because it takes a value; arg0 goes unchanged to
  /// GetStr as the second argument, and because the parameter type is object, a value type such as
  /// an int is boxed on the way.
  /// </summary>
  public static string LEVEL_EXISTING
(
    object arg0)
  {
     // Only the one argument is forwarded, so a text that needs two values cannot be produced
     // through this member; it would need another method with a second parameter.
     return Sketch.Data.Res.RC.GetStr("LEVEL_EXISTING", arg0);
  }
  public static string LEVEL_INFORMATION
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_INFORMATION");
    }
  }
  /// <summary>
  /// Names ending in _COLON are their own keys, separate from the entry without the suffix, so the
  /// plain and colon forms are fetched independently and can differ.
  /// </summary>
  public static string LEVEL_NAME_COLON
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_NAME_COLON");
    }
  }
  /// <summary>
  /// LEVEL_NAME_REQUIRED and LEVEL_PROPERTIES_LEVEL_UNIQUE take no value, while this one takes
  /// arg0, so the unique-name texts live under separate keys; callers with a value to pass use this
  /// method and the others use the properties.
  /// </summary>
  public static string LEVEL_NAME_MUST_BE_UNIQUE
(
    object arg0)
  {
     return Sketch.Data.Res.RC.GetStr("LEVEL_NAME_MUST_BE_UNIQUE", arg0);
  }
  /// <summary>
  /// A property, not a method, so it cannot carry a value into the text; the key is fetched the
  /// same way on every read.
  /// </summary>
  public static string LEVEL_NAME_REQUIRED
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_NAME_REQUIRED");
    }
  }
  public static string LEVEL_NAME_TO_IMAGE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_NAME_TO_IMAGE");
    }
  }
  public static string LEVEL_PROPERTIES
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_PROPERTIES");
    }
  }
  /// <summary>
  /// The LEVEL_PROPERTIES_ group shares only a name prefix; each member looks up its own full key,
  /// and nothing here groups or enumerates them.
  /// </summary>
  public static string LEVEL_PROPERTIES_ENTER_CODE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_PROPERTIES_ENTER_CODE");
    }
  }
  public static string LEVEL_PROPERTIES_ENTER_NAME
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_PROPERTIES_ENTER_NAME");
    }
  }
  public static string LEVEL_PROPERTIES_LEVEL_UNIQUE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_PROPERTIES_LEVEL_UNIQUE");
    }
  }
  public static string LEVEL_PROPERTIES_SAVE_CURRENT_LEVEL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_PROPERTIES_SAVE_CURRENT_LEVEL");
    }
  }
  /// <summary>
  /// Same one-argument pattern as LEVEL_EXISTING, but under a different key, so the two texts are
  /// stored and fetched independently even when a caller passes the same arg0 to both.
  /// </summary>
  public static string LEVEL_PROPOSED
(
    object arg0)
  {
     return Sketch.Data.Res.RC.GetStr("LEVEL_PROPOSED", arg0);
  }
  /// <summary>
  /// The tab texts for inserting above and below are keys apart from the button tips near the top
  /// of this class, so changing one pair has no effect on the other.
  /// </summary>
  public static string LEVEL_TAB_INSERT_ABOVE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_TAB_INSERT_ABOVE");
    }
  }
  public static string LEVEL_TAB_INSERT_BELOW
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL_TAB_INSERT_BELOW");
    }
  }
  /// <summary>
  /// LEVEL1 and LEVEL2 are two fixed keys with no indexed form; code that picks one by a number
  /// maps the number to the property itself, and any further number needs a new member.
  /// </summary>
  public static string LEVEL1
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL1");
    }
  }
  public static string LEVEL2
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVEL2");
    }
  }
  public static string LEVELS_TO_ADD_COLON
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LEVELS_TO_ADD_COLON");
    }
  }
  /// <summary>
  /// LF, like every two-letter member here, is fetched by exactly the key spelled in the literal,
  /// with nothing added to the result.
  /// </summary>
  public static string LF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LF");
    }
  }
  public static string LIGHT_FIXTURE_ITEMS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LIGHT_FIXTURE_ITEMS");
    }
  }
  public static string LIGHTWEIGHT_BLOCK
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LIGHTWEIGHT_BLOCK");
    }
  }
  public static string LIME
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LIME");
    }
  }
  public static string LINE_TYPE_AUTO
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LINE_TYPE_AUTO");
    }
  }
  /// <summary>
  /// The feet and meters versions of the footing and wall totals are four separate keys; this class
  /// does not look at any unit setting, so the caller chooses which property to read.
  /// </summary>
  public static string LINEAL_FEET_OF_FOOTINGS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LINEAL_FEET_OF_FOOTINGS");
    }
  }
  public static string LINEAL_FEET_OF_WALLS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LINEAL_FEET_OF_WALLS");
    }
  }
  public static string LINEAL_METERS_OF_FOOTINGS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LINEAL_METERS_OF_FOOTINGS");
    }
  }
  public static string LINEAL_METERS_OF_WALLS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LINEAL_METERS_OF_WALLS");
    }
  }
  public static string LINEITEM
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LINEITEM");
    }
  }
  /// <summary>
  /// LINING_SIDE and LINING_SIDES take the same single argument but are different keys; nothing
  /// here inspects arg0 to choose between them, so the caller picks the member that suits its
  /// value.
  /// </summary>
  public static string LINING_SIDE
(
    object arg0)
  {
     return Sketch.Data.Res.RC.GetStr("LINING_SIDE", arg0);
  }
  public static string LINING_SIDES
(
    object arg0)
  {
     return Sketch.Data.Res.RC.GetStr("LINING_SIDES", arg0);
  }
  /// <summary>
  /// LITAV and its _MINUS, _PLUS and _PLUS_PLUS variants are four independent keys; here the suffix
  /// words appear spelled out in both the property name and the key, unlike the MASBRK entries
  /// further down.
  /// </summary>
  public static string LITAV
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITAV");
    }
  }
  public static string LITAV_MINUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITAV_MINUS");
    }
  }
  public static string LITAV_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITAV_PLUS");
    }
  }
  public static string LITAV_PLUS_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITAV_PLUS_PLUS");
    }
  }
  /// <summary>
  /// Each LITBAR number has a plain key and a _PLUS key; there is no lookup by number in this
  /// class, so a caller holding a number must map it to the right property itself.
  /// </summary>
  public static string LITBAR2
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR2");
    }
  }
  public static string LITBAR2_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR2_PLUS");
    }
  }
  /// <summary>
  /// Every member in this run follows the same shape, and the key always equals the property name,
  /// so a new number is added by copying a pair and changing both the name and the literal
  /// together.
  /// </summary>
  public static string LITBAR3
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR3");
    }
  }
  public static string LITBAR3_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR3_PLUS");
    }
  }
  public static string LITBAR4
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR4");
    }
  }
  public static string LITBAR4_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR4_PLUS");
    }
  }
  public static string LITBAR5
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR5");
    }
  }
  public static string LITBAR5_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR5_PLUS");
    }
  }
  public static string LITBAR6
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR6");
    }
  }
  public static string LITBAR6_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR6_PLUS");
    }
  }
  public static string LITBAR8
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR8");
    }
  }
  public static string LITBAR8_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITBAR8_PLUS");
    }
  }
  public static string LITFL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL");
    }
  }
  public static string LITFL_MINUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL_MINUS");
    }
  }
  public static string LITFL_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL_PLUS");
    }
  }
  public static string LITFL_PLUS_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL_PLUS_PLUS");
    }
  }
  /// <summary>
  /// In keys such as LITFL1_2 the underscore between digits is part of the key text, so the literal
  /// must keep it exactly as written for the lookup to match the same entry.
  /// </summary>
  public static string LITFL1_2
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_2");
    }
  }
  public static string LITFL1_2_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_2_PLUS");
    }
  }
  public static string LITFL1_4
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_4");
    }
  }
  public static string LITFL1_4_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_4_PLUS");
    }
  }
  public static string LITFL1_6
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_6");
    }
  }
  public static string LITFL1_6_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_6_PLUS");
    }
  }
  public static string LITFL1_8
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_8");
    }
  }
  public static string LITFL1_8_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL1_8_PLUS");
    }
  }
  /// <summary>
  /// The LITFL number pairs from here on repeat the plain-and-_PLUS pattern; each pair is two
  /// lookups with no shared state, so reading one never affects the other.
  /// </summary>
  public static string LITFL2_4
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL2_4");
    }
  }
  public static string LITFL2_4_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL2_4_PLUS");
    }
  }
  public static string LITFL2_6
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL2_6");
    }
  }
  public static string LITFL2_6_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL2_6_PLUS");
    }
  }
  public static string LITFL2_8
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL2_8");
    }
  }
  public static string LITFL2_8_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL2_8_PLUS");
    }
  }
  public static string LITFL4_4
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL4_4");
    }
  }
  public static string LITFL4_4_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL4_4_PLUS");
    }
  }
  public static string LITFL4_6
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL4_6");
    }
  }
  public static string LITFL4_6_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL4_6_PLUS");
    }
  }
  public static string LITFL4_8
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL4_8");
    }
  }
  public static string LITFL4_8_PLUS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFL4_8_PLUS");
    }
  }
  /// <summary>
  /// LITFLACT, LITFLACT2 and LITFLACT4 are three separate keys; the trailing digit is part of the
  /// key and is not read as a parameter.
  /// </summary>
  public static string LITFLACT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFLACT");
    }
  }
  public static string LITFLACT2
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFLACT2");
    }
  }
  public static string LITFLACT4
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFLACT4");
    }
  }
  public static string LITFLC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LITFLC");
    }
  }
  public static string LIVING_AREA
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LIVING_AREA");
    }
  }
  /// <summary>
  /// LL and LM are fetched by their literal two-letter keys and returned unchanged, like every
  /// other entry in this class.
  /// </summary>
  public static string LL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LL");
    }
  }
  public static string LM
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LM");
    }
  }
  /// <summary>
  /// LOAD, LOAD_ESTIMATE and LOAD_VIEW_MENU share a prefix only; GetStr receives the full key in
  /// each case, so a shorter key never matches a longer one here.
  /// </summary>
  public static string LOAD
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOAD");
    }
  }
  public static string LOAD_ESTIMATE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOAD_ESTIMATE");
    }
  }
  public static string LOAD_VIEW_MENU
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOAD_VIEW_MENU");
    }
  }
  public static string LOCATION_INITIAL_CAPS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOCATION_INITIAL_CAPS");
    }
  }
  public static string LOCKSET
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOCKSET");
    }
  }
  public static string LONG_WALL_LENGTH
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LONG_WALL_LENGTH");
    }
  }
  public static string LONGEST_ANSWER
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LONGEST_ANSWER");
    }
  }
  public static string LONGEST_QUESTION
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LONGEST_QUESTION");
    }
  }
  /// <summary>
  /// The value arrives as object, so a double or other number passed here is boxed before the call;
  /// whatever is done with it happens inside GetStr, not in this method.
  /// </summary>
  public static string LONGITUDE_PARAM
(
    object arg0)
  {
     return Sketch.Data.Res.RC.GetStr("LONGITUDE_PARAM", arg0);
  }
  public static string LOWER_CASE_NAME
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOWER_CASE_NAME");
    }
  }
  public static string LOWER_RAFTER_LENGTH_LABEL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOWER_RAFTER_LENGTH_LABEL");
    }
  }
  public static string LOWER_RIDGE_POSITIONED_LABEL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOWER_RIDGE_POSITIONED_LABEL");
    }
  }
  public static string LOWER_RIDGE_RISES_LABEL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOWER_RIDGE_RISES_LABEL");
    }
  }
  public static string LOWER_STAIRS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LOWER_STAIRS");
    }
  }
  /// <summary>
  /// Font-name entries come back through the same lookup as any other text; this class does not
  /// check that the result names a font that is installed.
  /// </summary>
  public static string LUCIDA_GRANDE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LUCIDA_GRANDE");
    }
  }
  public static string LUCIDA_SANS_UNICODE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("LUCIDA_SANS_UNICODE");
    }
  }
  /// <summary>
  /// M2 and M3 are fetched by their literal keys and returned as is, with nothing appended to the
  /// result.
  /// </summary>
  public static string M2
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("M2");
    }
  }
  public static string M3
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("M3");
    }
  }
  public static string MACRO_LIST
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MACRO_LIST");
    }
  }
  /// <summary>
  /// The name here is read only as key text; the property adds nothing beyond forwarding the
  /// literal.
  /// </summary>
  public static string MAIN_ROOM_DIM_IN_CLIENT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MAIN_ROOM_DIM_IN_CLIENT");
    }
  }
  public static string MAIN_SY
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MAIN_SY");
    }
  }
  public static string MANUAL_CALCULATION_AND_TOTALS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MANUAL_CALCULATION_AND_TOTALS");
    }
  }
  public static string MANUAL_PLACEMENT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MANUAL_PLACEMENT");
    }
  }
  public static string MANUAL_ROOF_PROPERTIES
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MANUAL_ROOF_PROPERTIES");
    }
  }
  /// <summary>
  /// A single fixed message with no argument, so it cannot say which cuts changed; a version that
  /// includes such detail would need a one-argument method like LEVEL_EXISTING.
  /// </summary>
  public static string MANUALLY_PLACED_CUTS_WERE_MODIFIED
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MANUALLY_PLACED_CUTS_WERE_MODIFIED");
    }
  }
  public static string MARBLE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MARBLE");
    }
  }
  public static string MAROON
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MAROON");
    }
  }
  /// <summary>
  /// The MASBL entries differ only in the digits inside the key, and each is its own lookup; a
  /// caller that selects by size maps the size to a property itself.
  /// </summary>
  public static string MASBL100_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL100_DESC");
    }
  }
  public static string MASBL150_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL150_DESC");
    }
  }
  public static string MASBL215_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL215_DESC");
    }
  }
  /// <summary>
  /// MASBL215G_DESC is a separate key from MASBL215_DESC; the extra letter is part of the key and
  /// does not change how the lookup is done.
  /// </summary>
  public static string MASBL215G_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL215G_DESC");
    }
  }
  public static string MASBL250_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL250_DESC");
    }
  }
  public static string MASBL300_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL300_DESC");
    }
  }
  public static string MASBL75_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBL75_DESC");
    }
  }
  /// <summary>
  /// MASBRK_DESC, with one underscore, and MASBRK__DESC below are different entries; MASBRK__DESC
  /// reads the key "MASBRK-_DESC", not a key with two underscores.
  /// </summary>
  public static string MASBRK_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBRK_DESC");
    }
  }
  /// <summary>
  /// A hyphen cannot appear in a C# identifier, so the property name puts a second underscore where
  /// the key has "-"; searching the source for the property name will not find the literal key.
  /// </summary>
  public static string MASBRK__DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBRK-_DESC");
    }
  }
  /// <summary>
  /// This key is literally "MASBRK_PP_DESC" and is a different entry from "MASBRK+_DESC" read by
  /// MASBRKPLUS_DESC, even though the property names look alike.
  /// </summary>
  public static string MASBRK_PP_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBRK_PP_DESC");
    }
  }
  /// <summary>
  /// "+" is not allowed in an identifier, so the property spells it as PLUS while the key keeps the
  /// "+" character; editing the literal to match the property name would make it look up a
  /// different key.
  /// </summary>
  public static string MASBRKPLUS_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBRK+_DESC");
    }
  }
  public static string MASBRKE_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBRKE_DESC");
    }
  }
  /// <summary>
  /// Same mapping as MASBRKPLUS_DESC: PLUS in the name stands for "+" in the key "MASBRKE+_DESC".
  /// </summary>
  public static string MASBRKEPLUS_DESC
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASBRKE+_DESC");
    }
  }
  public static string MASONRY_FINISH
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MASONRY_FINISH");
    }
  }
  public static string MATERIAL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MATERIAL");
    }
  }
  public static string MATERIAL_COLOR_DIALOG_CUSTOM
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MATERIAL_COLOR_DIALOG_CUSTOM");
    }
  }
  public static string MATERIAL_TEXTURE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MATERIAL_TEXTURE");
    }
  }
  public static string MATERIAL_TEXTURES
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MATERIAL_TEXTURES");
    }
  }
  public static string MATERIAL_TYPE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MATERIAL_TYPE");
    }
  }
  public static string MATERIAL_WIDTH
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MATERIAL_WIDTH");
    }
  }
  public static string MAXIMUM_SCALE_DISTANCE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MAXIMUM_SCALE_DISTANCE");
    }
  }
  public static string MDF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MDF");
    }
  }
  /// <summary>
  /// The four MEASURE_TYPE_UI_NAMES_ members are separate keys numbered from 0 to 3, with no array
  /// or indexer here; code that picks a name by index maps 0 to 3 onto these properties, and any
  /// other index has no member.
  /// </summary>
  public static string MEASURE_TYPE_UI_NAMES_0
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASURE_TYPE_UI_NAMES_0");
    }
  }
  public static string MEASURE_TYPE_UI_NAMES_1
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASURE_TYPE_UI_NAMES_1");
    }
  }
  public static string MEASURE_TYPE_UI_NAMES_2
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASURE_TYPE_UI_NAMES_2");
    }
  }
  public static string MEASURE_TYPE_UI_NAMES_3
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASURE_TYPE_UI_NAMES_3");
    }
  }
  public static string MEASUREMENT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENT");
    }
  }
  public static string MEASUREMENT_FONT_SIZE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENT_FONT_SIZE");
    }
  }
  /// <summary>
  /// MEASUREMENT_FONT_SIZE1 is its own key, not a second read of MEASUREMENT_FONT_SIZE; the
  /// trailing digit makes it a separate entry, as with MEASUREMENT_ROUNDING1 below.
  /// </summary>
  public static string MEASUREMENT_FONT_SIZE1
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENT_FONT_SIZE1");
    }
  }
  public static string MEASUREMENT_LOCKS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENT_LOCKS");
    }
  }
  public static string MEASUREMENT_ROUNDING
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENT_ROUNDING");
    }
  }
  public static string MEASUREMENT_ROUNDING1
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENT_ROUNDING1");
    }
  }
  public static string MEASUREMENTS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENTS");
    }
  }
  public static string MEASUREMENTS_SHIFT_M
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MEASUREMENTS_SHIFT_M");
    }
  }
  /// <summary>
  /// The MENU_ entries are fetched like any other key; this class does not build menus or know
  /// which command a text belongs to.
  /// </summary>
  public static string MENU_ABOUT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ABOUT");
    }
  }
  public static string MENU_ADD_FENCE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_FENCE");
    }
  }
  public static string MENU_ADD_LEV_ABOVE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_LEV_ABOVE");
    }
  }
  public static string MENU_ADD_LEV_BELOW
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_LEV_BELOW");
    }
  }
  public static string MENU_ADD_LINE_ITEM
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_LINE_ITEM");
    }
  }
  public static string MENU_ADD_NEW_SKETCH
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_NEW_SKETCH");
    }
  }
  public static string MENU_ADD_ROOF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_ROOF");
    }
  }
  public static string MENU_ADD_VERTEX
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ADD_VERTEX");
    }
  }
  /// <summary>
  /// The menu text and its _TIP text are separate keys, so showing both costs two lookups and each
  /// can change without the other.
  /// </summary>
  public static string MENU_AERIAL_IMAGE_SKYNET
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_AERIAL_IMAGE_SKYNET");
    }
  }
  public static string MENU_AERIAL_IMAGE_SKYNET_TIP
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_AERIAL_IMAGE_SKYNET_TIP");
    }
  }
  public static string MENU_ARROW
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ARROW");
    }
  }
  public static string MENU_ATTACH_TO_HEADER
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ATTACH_TO_HEADER");
    }
  }
  public static string MENU_BACK_LEFT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_BACK_LEFT");
    }
  }
  public static string MENU_BACK_RIGHT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_BACK_RIGHT");
    }
  }
  public static string MENU_BREAK
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_BREAK");
    }
  }
  public static string MENU_CAMERA_VIEW
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CAMERA_VIEW");
    }
  }
  public static string MENU_CEILING_SURFACES
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CEILING_SURFACES");
    }
  }
  /// <summary>
  /// Nothing in this class expands short forms such as EXT in the names; the key is passed exactly
  /// as written in the literal.
  /// </summary>
  public static string MENU_CHANGE_EXT_WALL_WIDTH
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CHANGE_EXT_WALL_WIDTH");
    }
  }
  public static string MENU_COMBINE_ROOMS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_COMBINE_ROOMS");
    }
  }
  public static string MENU_CONVERT_WIREFRAME_TO_ROOF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CONVERT_WIREFRAME_TO_ROOF");
    }
  }
  public static string MENU_COPY
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_COPY");
    }
  }
  public static string MENU_COPY_EXISTING
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_COPY_EXISTING");
    }
  }
  public static string MENU_CREATE_EXTERIORSURFACES_FROM_WIREFRAME
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CREATE_EXTERIORSURFACES_FROM_WIREFRAME");
    }
  }
  public static string MENU_CUSTOM_ROOF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CUSTOM_ROOF");
    }
  }
  public static string MENU_CUT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_CUT");
    }
  }
  /// <summary>
  /// The MENU_DEBUG_ entries are ordinary keys; nothing in this class hides them or checks a build
  /// setting, so whether they appear is decided by the code that reads them.
  /// </summary>
  public static string MENU_DEBUG_ATTACHED
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_ATTACHED");
    }
  }
  public static string MENU_DEBUG_CULL_BACK
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_CULL_BACK");
    }
  }
  public static string MENU_DEBUG_DUMP_ITEM_DEFS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_DUMP_ITEM_DEFS");
    }
  }
  public static string MENU_DEBUG_DUMP_SYMBOLS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_DUMP_SYMBOLS");
    }
  }
  public static string MENU_DEBUG_IDS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_IDS");
    }
  }
  public static string MENU_DEBUG_LINE_ITEMS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_LINE_ITEMS");
    }
  }
  public static string MENU_DEBUG_NORMALS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_NORMALS");
    }
  }
  public static string MENU_DEBUG_POLYS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_POLYS");
    }
  }
  public static string MENU_DEBUG_RECORD
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_RECORD");
    }
  }
  /// <summary>
  /// Each debug entry, this one included, is a separate lookup; none reads from or writes to
  /// another member's result.
  /// </summary>
  public static string MENU_DEBUG_RENUMBER_IDS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_RENUMBER_IDS");
    }
  }
  public static string MENU_DEBUG_SHOW_GROUPING
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_SHOW_GROUPING");
    }
  }
  public static string MENU_DEBUG_VERT_POINTS
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_VERT_POINTS");
    }
  }
  public static string MENU_DEBUG_VERTEX_SNAP
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEBUG_VERTEX_SNAP");
    }
  }
  public static string MENU_DECK
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DECK");
    }
  }
  public static string MENU_DEL_LEV
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEL_LEV");
    }
  }
  public static string MENU_DELETE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DELETE");
    }
  }
  public static string MENU_DELETE_UNDERLAY_IMAGE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DELETE_UNDERLAY_IMAGE");
    }
  }
  public static string MENU_DEMOLITION
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DEMOLITION");
    }
  }
  public static string MENU_DISPLAY_TIP
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DISPLAY_TIP");
    }
  }
  public static string MENU_DOC_PREFERENCES
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DOC_PREFERENCES");
    }
  }
  public static string MENU_DOORWAY
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DOORWAY");
    }
  }
  public static string MENU_DORMER
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_DORMER");
    }
  }
  public static string MENU_ELEVATION_VIEW
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ELEVATION_VIEW");
    }
  }
  public static string MENU_ELLIPSE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_ELLIPSE");
    }
  }
  public static string MENU_EXIT_SPLIT
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXIT_SPLIT");
    }
  }
  public static string MENU_EXPORT_BMP
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_BMP");
    }
  }
  public static string MENU_EXPORT_DXF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_DXF");
    }
  }
  /// <summary>
  /// The three EXPORT_IMPORT_ROOF keys share a prefix but are looked up one by one; GetStr always
  /// gets the full literal, so a shorter key never stands in for a longer one.
  /// </summary>
  public static string MENU_EXPORT_IMPORT_ROOF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_IMPORT_ROOF");
    }
  }
  public static string MENU_EXPORT_IMPORT_ROOF_AS_LINES
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_IMPORT_ROOF_AS_LINES");
    }
  }
  public static string MENU_EXPORT_IMPORT_ROOF_XML
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_IMPORT_ROOF_XML");
    }
  }
  public static string MENU_EXPORT_ROOF
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_ROOF");
    }
  }
  public static string MENU_EXPORT_ROOF_ANNOTATION_TO_EXCEL
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_ROOF_ANNOTATION_TO_EXCEL");
    }
  }
  public static string MENU_EXPORT_XAML
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXPORT_XAML");
    }
  }
  /// <summary>
  /// The exterior clear and exterior-surface debug entries are independent keys even though their
  /// names overlap.
  /// </summary>
  public static string MENU_EXTERIOR_CLEAR
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXTERIOR_CLEAR");
    }
  }
  public static string MENU_EXTERIOR_SURFACE_DEBUG_CLEAR
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXTERIOR_SURFACE_DEBUG_CLEAR");
    }
  }
  /// <summary>
  /// The last member follows the same pattern as the rest: no argument, no stored value, and a key
  /// that equals the property name exactly.
  /// </summary>
  public static string MENU_EXTERIOR_SURFACE_DEBUG_ONLY_ONE
  { 
   get 
    {
     return Sketch.Data.Res.RC.GetStr("MENU_EXTERIOR_SURFACE_DEBUG_ONLY_ONE");
    }
  }
}
}
