/*
 * Exposes a fixed set of read-only string properties on the static partial class RS. Each property
 * passes one string key to RC.GetStr and returns whatever that call gives back. Every key literal
 * spells exactly the same text as its property name, so callers write RS.TAX_TYPE instead of
 * repeating the literal in their own code. The class declares no fields, so nothing is kept
 * between reads: each access makes a fresh call, no state is shared among the properties, and
 * there is no order of calls to follow.
 */
namespace Ixrerio.Data.Res                 {
public static partial class RS                                             {
 /// <summary>
 /// Every getter has the same shape: no parameter, no local state, and a single return of RC.GetStr
 /// applied to a compile-time literal. Reading RS.EXCEPTION_ITEMS therefore passes
 /// "EXCEPTION_ITEMS" and hands back the result unchanged. The property name and the literal are
 /// separate pieces of text. Renaming the property does not change the key that is passed, and
 /// editing the literal does not change the name callers use, so a change to one must be copied
 /// into the other by hand.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EXCEPTION_ITEMS        {get{return                                                     RC.GetStr                                                                  ("EXCEPTION_ITEMS"                                                     );}}
 /// <summary>
 /// TAXABLE_TYPE and TAX_TYPE (a few properties below) pass different literals. The two names
 /// differ only by the letters "ABLE", so a caller that picks the wrong property still compiles. It
 /// simply receives the result for the other key, and no check here catches the mix-up.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string TAXABLE_TYPE           {get{return                                                     RC.GetStr                                                                  ("TAXABLE_TYPE"                                                        );}}
 /// <summary>
 /// The trailing digit belongs to the literal itself. It is not an index, an argument, or a count.
 /// The getter passes the full text "TAXABLE_ONLY_IF_GREATER_THAN1". Dropping the digit from the
 /// literal would change the key asked for while the property name stayed the same.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string TAXABLE_ONLY_IF_GREATER_THAN1{get{return                                              RC.GetStr                                                                  ("TAXABLE_ONLY_IF_GREATER_THAN1"                                       );}}
 /// <summary>
 /// Like every getter in this class, this one carries Core.Sys.NotNull and has no null check or
 /// fallback of its own. Whatever RC.GetStr returns for "FULL_OR_EXCESS_TAXABLE" is what the caller
 /// receives.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string FULL_OR_EXCESS_TAXABLE {get{return                                                     RC.GetStr                                                                  ("FULL_OR_EXCESS_TAXABLE"                                              );}}
 [Core.Sys.NotNull                             ]public static string ESTIMATE_SALES_TAX     {get{return                                                     RC.GetStr                                                                  ("ESTIMATE_SALES_TAX"                                                  );}}
 [Core.Sys.NotNull                             ]public static string TAX_TYPE               {get{return                                                     RC.GetStr                                                                  ("TAX_TYPE"                                                            );}}
 /// <summary>
 /// ITEMS_LIST, SELECTORS and SELECTOR_LIST are three separate keys even though their names
 /// overlap. SELECTORS is not derived from SELECTOR_LIST by trimming or pluralising. Each getter
 /// passes only its own literal, so each result is whatever RC.GetStr returns for that exact text.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ITEMS_LIST             {get{return                                                     RC.GetStr                                                                  ("ITEMS_LIST"                                                          );}}
 [Core.Sys.NotNull                             ]public static string SELECTORS              {get{return                                                     RC.GetStr                                                                  ("SELECTORS"                                                           );}}
 [Core.Sys.NotNull                             ]public static string SELECTOR_LIST          {get{return                                                     RC.GetStr                                                                  ("SELECTOR_LIST"                                                       );}}
 /// <summary>
 /// The suffix 1 is part of the key "FREQUENTLY_USED_ITEMS1". MOST_POPULAR_ITEMS on the next line
 /// is an unrelated literal, and the two properties share nothing in code.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string FREQUENTLY_USED_ITEMS1 {get{return                                                     RC.GetStr                                                                  ("FREQUENTLY_USED_ITEMS1"                                              );}}
 [Core.Sys.NotNull                             ]public static string MOST_POPULAR_ITEMS     {get{return                                                     RC.GetStr                                                                  ("MOST_POPULAR_ITEMS"                                                  );}}
 /// <summary>
 /// The key text ends at "_TO", and the getter takes no value to append. Any count that belongs
 /// beside this string must be joined to it by the caller, because nothing here formats or
 /// concatenates a number.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string TOP_NUMBER_OF_ITEMS_TO {get{return                                                     RC.GetStr                                                                  ("TOP_NUMBER_OF_ITEMS_TO"                                              );}}
 [Core.Sys.NotNull                             ]public static string USAGE_COUNT            {get{return                                                     RC.GetStr                                                                  ("USAGE_COUNT"                                                         );}}
 /// <summary>
 /// USED_THIS_MANY_TIMES_OR_MORE, like WITHIN_THIS_MANY_MONTHS below, takes no threshold. The
 /// numeric limit a caller uses never reaches RC.GetStr through this property. Only the fixed key
 /// is passed, so the returned string cannot depend on that number unless the caller combines the
 /// two afterwards.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string USED_THIS_MANY_TIMES_OR_MORE{get{return                                                RC.GetStr                                                                  ("USED_THIS_MANY_TIMES_OR_MORE"                                        );}}
 [Core.Sys.NotNull                             ]public static string RECENTLY_USED_ITEMS    {get{return                                                     RC.GetStr                                                                  ("RECENTLY_USED_ITEMS"                                                 );}}
 [Core.Sys.NotNull                             ]public static string WITHIN_THIS_MANY_MONTHS{get{return                                                     RC.GetStr                                                                  ("WITHIN_THIS_MANY_MONTHS"                                             );}}
 /// <summary>
 /// SOURCE_PRICE_LIST and TARGET_PRICE_LIST are a matched pair that differ only in their first
 /// word. If the two literals were swapped, the code would still compile and each property would
 /// return the other's result. Keep each literal in step with its own property name.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SOURCE_PRICE_LIST      {get{return                                                     RC.GetStr                                                                  ("SOURCE_PRICE_LIST"                                                   );}}
 [Core.Sys.NotNull                             ]public static string TARGET_PRICE_LIST      {get{return                                                     RC.GetStr                                                                  ("TARGET_PRICE_LIST"                                                   );}}
 /// <summary>
 /// GENERATE_LIST, CREATE_PRICE_LIST1 and CREATE_REPORT pass three independent literals.
 /// CREATE_PRICE_LIST1 keeps its digit in both the name and the key, and no getter here strips or
 /// adds digits.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string GENERATE_LIST          {get{return                                                     RC.GetStr                                                                  ("GENERATE_LIST"                                                       );}}
 [Core.Sys.NotNull                             ]public static string CREATE_PRICE_LIST1     {get{return                                                     RC.GetStr                                                                  ("CREATE_PRICE_LIST1"                                                  );}}
 [Core.Sys.NotNull                             ]public static string CREATE_REPORT          {get{return                                                     RC.GetStr                                                                  ("CREATE_REPORT"                                                       );}}
 /// <summary>
 /// The key is the two-letter literal "SF", the same text as the property name. It goes through
 /// RC.GetStr exactly as the longer keys do, with nothing added or altered.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SF                     {get{return                                                     RC.GetStr                                                                  ("SF"                                                                  );}}
 /// <summary>
 /// The leading underscore is part of both the property name and the key "_RESTORED". It is what
 /// separates this member from RESTORED a few lines down. Removing the underscore from the name
 /// would give the class two members called RESTORED, which C# rejects at compile time.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string _RESTORED              {get{return                                                     RC.GetStr                                                                  ("_RESTORED"                                                           );}}
 /// <summary>
 /// TOTAL_RESTORED, NOT_RESTORED, _RESTORED and RESTORED are four distinct keys that share a word.
 /// None is built from another, and each getter passes only its own complete literal.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string TOTAL_RESTORED         {get{return                                                     RC.GetStr                                                                  ("TOTAL_RESTORED"                                                      );}}
 /// <summary>
 /// SALVOR and ABANDONED are single-word keys that are passed unchanged. A read returns RC.GetStr's
 /// result for that one word and nothing more.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SALVOR                 {get{return                                                     RC.GetStr                                                                  ("SALVOR"                                                              );}}
 [Core.Sys.NotNull                             ]public static string ABANDONED              {get{return                                                     RC.GetStr                                                                  ("ABANDONED"                                                           );}}
 [Core.Sys.NotNull                             ]public static string NOT_RESTORED           {get{return                                                     RC.GetStr                                                                  ("NOT_RESTORED"                                                        );}}
 /// <summary>
 /// RESTORED here differs from RESTORE further down by a single letter. Both are separate literals,
 /// so choosing the wrong one compiles without complaint and simply returns the other key's result.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string RESTORED               {get{return                                                     RC.GetStr                                                                  ("RESTORED"                                                            );}}
 /// <summary>
 /// SALVAGE_AMOUNT1 and RESTORED_MATERIAL1 end in 1 in both name and literal. The getters take no
 /// amount or material value; any figure shown next to these strings has to be added by the caller.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SALVAGE_AMOUNT1        {get{return                                                     RC.GetStr                                                                  ("SALVAGE_AMOUNT1"                                                     );}}
 [Core.Sys.NotNull                             ]public static string RESTORED_MATERIAL1     {get{return                                                     RC.GetStr                                                                  ("RESTORED_MATERIAL1"                                                  );}}
 [Core.Sys.NotNull                             ]public static string REINSPECTION           {get{return                                                     RC.GetStr                                                                  ("REINSPECTION"                                                        );}}
 [Core.Sys.NotNull                             ]public static string ITEM_NAME              {get{return                                                     RC.GetStr                                                                  ("ITEM_NAME"                                                           );}}
 [Core.Sys.NotNull                             ]public static string MAPPED                 {get{return                                                     RC.GetStr                                                                  ("MAPPED"                                                              );}}
 /// <summary>
 /// QUALITY_REVIEW_WIZARD and THE_QUALITY_REVIEW_WIZARD differ only by the leading "THE_". They are
 /// separate keys passed separately, and neither getter falls back to the other.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string QUALITY_REVIEW_WIZARD  {get{return                                                     RC.GetStr                                                                  ("QUALITY_REVIEW_WIZARD"                                               );}}
 [Core.Sys.NotNull                             ]public static string THE_QUALITY_REVIEW_WIZARD{get{return                                                   RC.GetStr                                                                  ("THE_QUALITY_REVIEW_WIZARD"                                           );}}
 [Core.Sys.NotNull                             ]public static string QUALITY_REVIEW_REPORTS {get{return                                                     RC.GetStr                                                                  ("QUALITY_REVIEW_REPORTS"                                              );}}
 /// <summary>
 /// REPORT is a one-word key that shares text with CREATE_REPORT and QUALITY_REVIEW_REPORTS. No
 /// getter here matches by prefix or suffix, so only the exact literal "REPORT" is passed.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string REPORT                 {get{return                                                     RC.GetStr                                                                  ("REPORT"                                                              );}}
 [Core.Sys.NotNull                             ]public static string PRINT_SELECTION        {get{return                                                     RC.GetStr                                                                  ("PRINT_SELECTION"                                                     );}}
 /// <summary>
 /// REINSPECTOR, REINSPECTED_ONSITE, DATE_CONTACTED and DATE_REINSPECTED return strings only. The
 /// DATE_ keys carry no date value, so any date shown with them must come from the caller, not from
 /// this property.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string REINSPECTOR            {get{return                                                     RC.GetStr                                                                  ("REINSPECTOR"                                                         );}}
 [Core.Sys.NotNull                             ]public static string REINSPECTED_ONSITE     {get{return                                                     RC.GetStr                                                                  ("REINSPECTED_ONSITE"                                                  );}}
 [Core.Sys.NotNull                             ]public static string DATE_CONTACTED         {get{return                                                     RC.GetStr                                                                  ("DATE_CONTACTED"                                                      );}}
 [Core.Sys.NotNull                             ]public static string DATE_REINSPECTED       {get{return                                                     RC.GetStr                                                                  ("DATE_REINSPECTED"                                                    );}}
 /// <summary>
 /// The digit 2 is part of the key "REASON2", just as the digit 1 is part of other keys in this
 /// class.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string REASON2                {get{return                                                     RC.GetStr                                                                  ("REASON2"                                                             );}}
 /// <summary>
 /// Despite its name, EMPTY does not return string.Empty. It passes the five-letter literal "EMPTY"
 /// to RC.GetStr and returns that call's result, exactly like every other getter here.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EMPTY                  {get{return                                                     RC.GetStr                                                                  ("EMPTY"                                                               );}}
 /// <summary>
 /// RESTORE and ERROR_LOG are plain keys, passed as written. RESTORE is unrelated in code to
 /// RESTORED and the other RESTORED variants above.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string RESTORE                {get{return                                                     RC.GetStr                                                                  ("RESTORE"                                                             );}}
 [Core.Sys.NotNull                             ]public static string ERROR_LOG              {get{return                                                     RC.GetStr                                                                  ("ERROR_LOG"                                                           );}}
 /// <summary>
 /// ADD_DEPRECIATION_OPTIONS and DEPRECIATION_OPTIONS1 further down are distinct literals. The
 /// second is not produced by adding a prefix to or removing one from the first.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ADD_DEPRECIATION_OPTIONS{get{return                                                     RC.GetStr                                                                  ("ADD_DEPRECIATION_OPTIONS"                                            );}}
 /// <summary>
 /// FOLDER1, COPY_PROFILE, VERSION_TREE and FEATURE_FLAGS are independent keys. The 1 in FOLDER1
 /// belongs to the key itself, and no property named FOLDER is referred to here.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string FOLDER1                {get{return                                                     RC.GetStr                                                                  ("FOLDER1"                                                             );}}
 [Core.Sys.NotNull                             ]public static string COPY_PROFILE           {get{return                                                     RC.GetStr                                                                  ("COPY_PROFILE"                                                        );}}
 [Core.Sys.NotNull                             ]public static string VERSION_TREE           {get{return                                                     RC.GetStr                                                                  ("VERSION_TREE"                                                        );}}
 [Core.Sys.NotNull                             ]public static string FEATURE_FLAGS          {get{return                                                     RC.GetStr                                                                  ("FEATURE_FLAGS"                                                       );}}
 /// <summary>
 /// The AGRICULTURAL_ keys, like the COMMERCIAL_ and RESIDENTIAL_ ones further on, sit next to each
 /// other but are not linked in code. Each getter reads nothing from its neighbours, so one can be
 /// moved or removed without changing what the others return.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string AGRICULTURAL_VALUATION {get{return                                                     RC.GetStr                                                                  ("AGRICULTURAL_VALUATION"                                              );}}
 [Core.Sys.NotNull                             ]public static string AGRICULTURAL_PRICING_OPTIONS{get{return                                                RC.GetStr                                                                  ("AGRICULTURAL_PRICING_OPTIONS"                                        );}}
 /// <summary>
 /// USE_ARCHITECT_S_FEES_AS_A and the shorter USE_ARCHITECT_S_FEES near the end of the class are
 /// two separate literals. RC.GetStr receives the full text in each case, so the longer key is not
 /// a lookup of the shorter one plus a suffix.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string USE_ARCHITECT_S_FEES_AS_A{get{return                                                   RC.GetStr                                                                  ("USE_ARCHITECT_S_FEES_AS_A"                                           );}}
 /// <summary>
 /// ADDITIONAL_ITEMS_TO_INCLUDE and ADDITIONAL_ITEMS_TO_INCLUDE1 near the end differ only by the
 /// trailing digit. They are two keys, and the compiler will not point out if a caller uses one
 /// where the other was meant.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ADDITIONAL_ITEMS_TO_INCLUDE{get{return                                                 RC.GetStr                                                                  ("ADDITIONAL_ITEMS_TO_INCLUDE"                                         );}}
 /// <summary>
 /// PROFIT1, PERMITS and ADDITIONAL_FEATURES return only their own strings. PROFIT1 keeps the digit
 /// in its literal, and there is no PROFIT key passed from this getter.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string PROFIT1                {get{return                                                     RC.GetStr                                                                  ("PROFIT1"                                                             );}}
 [Core.Sys.NotNull                             ]public static string PERMITS                {get{return                                                     RC.GetStr                                                                  ("PERMITS"                                                             );}}
 [Core.Sys.NotNull                             ]public static string ADDITIONAL_FEATURES    {get{return                                                     RC.GetStr                                                                  ("ADDITIONAL_FEATURES"                                                 );}}
 /// <summary>
 /// EDIT_ARCHITECT_S_FEES, EDIT_PROFIT and EDIT_PERMIT follow the same EDIT_ naming but share no
 /// code beyond the getter pattern. Each one's result depends only on its own literal.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EDIT_ARCHITECT_S_FEES  {get{return                                                     RC.GetStr                                                                  ("EDIT_ARCHITECT_S_FEES"                                               );}}
 /// <summary>
 /// USE_PROFIT_AS_A_PERCENTAGE and USE_PERMITS_AS_A_PERCENTAGE take no percentage value. The
 /// getters return text only, so any rate shown with them is supplied elsewhere and never reaches
 /// RC.GetStr from here.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string USE_PROFIT_AS_A_PERCENTAGE{get{return                                                  RC.GetStr                                                                  ("USE_PROFIT_AS_A_PERCENTAGE"                                          );}}
 [Core.Sys.NotNull                             ]public static string EDIT_PROFIT            {get{return                                                     RC.GetStr                                                                  ("EDIT_PROFIT"                                                         );}}
 [Core.Sys.NotNull                             ]public static string USE_PERMITS_AS_A_PERCENTAGE{get{return                                                 RC.GetStr                                                                  ("USE_PERMITS_AS_A_PERCENTAGE"                                         );}}
 /// <summary>
 /// EDIT_PERMIT is singular, while PERMITS above is plural. The literal passed is exactly
 /// "EDIT_PERMIT", so adding an S to the property name alone would leave the key unchanged.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EDIT_PERMIT            {get{return                                                     RC.GetStr                                                                  ("EDIT_PERMIT"                                                         );}}
 /// <summary>
 /// ALLOW_NEGATIVE_USER_DEFINED and USE_DEFAULTS return strings only. Neither getter reads or
 /// stores a flag, so no setting is allowed or defaulted by this code itself.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ALLOW_NEGATIVE_USER_DEFINED{get{return                                                 RC.GetStr                                                                  ("ALLOW_NEGATIVE_USER_DEFINED"                                         );}}
 [Core.Sys.NotNull                             ]public static string USE_DEFAULTS           {get{return                                                     RC.GetStr                                                                  ("USE_DEFAULTS"                                                        );}}
 /// <summary>
 /// AGRICULTURAL_ACV_OPTIONS, COMMERCIAL_ACV_OPTIONS and MANUFACTURED_HOMES_ACV_OPTIONS are three
 /// parallel keys with their own literals. Changing one leaves the results of the others untouched.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string AGRICULTURAL_ACV_OPTIONS{get{return                                                    RC.GetStr                                                                  ("AGRICULTURAL_ACV_OPTIONS"                                            );}}
 /// <summary>
 /// COMMERCIAL_VALUATION and COMMERCIAL_PRICING_OPTIONS mirror the AGRICULTURAL_ pair above, with
 /// separate literals. A copy-paste edit that forgets to change the prefix in the literal would
 /// make the property ask for the other group's key.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string COMMERCIAL_VALUATION   {get{return                                                    RC.GetStr                                                                  ("COMMERCIAL_VALUATION"                                                );}}
 [Core.Sys.NotNull                             ]public static string COMMERCIAL_PRICING_OPTIONS{get{return                                                 RC.GetStr                                                                  ("COMMERCIAL_PRICING_OPTIONS"                                          );}}
 [Core.Sys.NotNull                             ]public static string COMMERCIAL_ACV_OPTIONS {get{return                                                     RC.GetStr                                                                  ("COMMERCIAL_ACV_OPTIONS"                                              );}}
 /// <summary>
 /// The CONDO_ and INCLUDE_ keys from here through CONDO_BARE_WALLS_IN_ACV are passed one by one.
 /// No getter loops over them or builds a key from a prefix, so adding another INCLUDE_ entry means
 /// writing another property in the same shape.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string CONDO_VALUATION_PREFERENCES{get{return                                                 RC.GetStr                                                                  ("CONDO_VALUATION_PREFERENCES"                                         );}}
 /// <summary>
 /// CONDO_BARE_WALLS_IN_COVERAGE and CONDO_BARE_WALLS_IN_ACV differ only in their last word. Each
 /// passes its full literal, and neither is derived from a shared CONDO_BARE_WALLS_IN_ stem.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string CONDO_BARE_WALLS_IN_COVERAGE{get{return                                                RC.GetStr                                                                  ("CONDO_BARE_WALLS_IN_COVERAGE"                                        );}}
 [Core.Sys.NotNull                             ]public static string USE_THE_FOLLOWING_DEFAULTS{get{return                                                  RC.GetStr                                                                  ("USE_THE_FOLLOWING_DEFAULTS"                                          );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_EXTERIOR_DOORS {get{return                                                     RC.GetStr                                                                  ("INCLUDE_EXTERIOR_DOORS"                                              );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_WINDOWS        {get{return                                                     RC.GetStr                                                                  ("INCLUDE_WINDOWS"                                                     );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_INTERIOR_WALL  {get{return                                                     RC.GetStr                                                                  ("INCLUDE_INTERIOR_WALL"                                               );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_LIGHT_FIXTURES {get{return                                                     RC.GetStr                                                                  ("INCLUDE_LIGHT_FIXTURES"                                              );}}
 /// <summary>
 /// The letters AMP are part of the key "INCLUDE_DOORS_AMP_MOLDINGS" as written. The getter passes
 /// them unchanged and does no substitution or escaping on the literal.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string INCLUDE_DOORS_AMP_MOLDINGS{get{return                                                  RC.GetStr                                                                  ("INCLUDE_DOORS_AMP_MOLDINGS"                                          );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_APPLIANCES      {get{return                                                    RC.GetStr                                                                  ("INCLUDE_APPLIANCES"                                                  );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_CABINETS_COUNTERTOPS{get{return                                                RC.GetStr                                                                  ("INCLUDE_CABINETS_COUNTERTOPS"                                        );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_PLUMBING_FIXTURES{get{return                                                   RC.GetStr                                                                  ("INCLUDE_PLUMBING_FIXTURES"                                           );}}
 /// <summary>
 /// INCLUDE_INTERIOR_FINISH_FOR and INCLUDE_INTERIOR_FINISH_FOR1 share every character except the
 /// trailing digit. They are two keys with two results, and the digit is part of the text, not an
 /// index into a list.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string INCLUDE_INTERIOR_FINISH_FOR{get{return                                                RC.GetStr                                                                  ("INCLUDE_INTERIOR_FINISH_FOR"                                         );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_INTERIOR_FINISH_FOR1{get{return                                               RC.GetStr                                                                  ("INCLUDE_INTERIOR_FINISH_FOR1"                                        );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_ELECTRICAL_ROUGH{get{return                                                    RC.GetStr                                                                  ("INCLUDE_ELECTRICAL_ROUGH"                                            );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_PLUMBING_ROUGH {get{return                                                     RC.GetStr                                                                  ("INCLUDE_PLUMBING_ROUGH"                                              );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_HEATING_AND_COOLING{get{return                                                 RC.GetStr                                                                  ("INCLUDE_HEATING_AND_COOLING"                                         );}}
 [Core.Sys.NotNull                             ]public static string CONDO_BARE_WALLS_IN_ACV{get{return                                                     RC.GetStr                                                                  ("CONDO_BARE_WALLS_IN_ACV"                                             );}}
 /// <summary>
 /// USE_ACV_MODULE returns a string only. Reading it does not switch anything on or off, because
 /// the getter does nothing but call RC.GetStr with its literal.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string USE_ACV_MODULE         {get{return                                                     RC.GetStr                                                                  ("USE_ACV_MODULE"                                                      );}}
 /// <summary>
 /// DEPRECIATION_TYPE1, COMPONENT_BASED, STRAIGHT_LINE and DEFINE_DEPRECIATION_BY are independent
 /// keys. A caller that shows them together has to read each property separately, since nothing
 /// here groups them.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string DEPRECIATION_TYPE1     {get{return                                                     RC.GetStr                                                                  ("DEPRECIATION_TYPE1"                                                  );}}
 [Core.Sys.NotNull                             ]public static string COMPONENT_BASED        {get{return                                                     RC.GetStr                                                                  ("COMPONENT_BASED"                                                     );}}
 [Core.Sys.NotNull                             ]public static string STRAIGHT_LINE          {get{return                                                     RC.GetStr                                                                  ("STRAIGHT_LINE"                                                       );}}
 [Core.Sys.NotNull                             ]public static string DEFINE_DEPRECIATION_BY {get{return                                                     RC.GetStr                                                                  ("DEFINE_DEPRECIATION_BY"                                              );}}
 /// <summary>
 /// EFFECTIVE_AGE and CONDITION pass one-word or two-word keys. The getters take no age or
 /// condition value, so the returned string does not vary with any input from the caller.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EFFECTIVE_AGE          {get{return                                                     RC.GetStr                                                                  ("EFFECTIVE_AGE"                                                       );}}
 [Core.Sys.NotNull                             ]public static string CONDITION              {get{return                                                     RC.GetStr                                                                  ("CONDITION"                                                           );}}
 [Core.Sys.NotNull                             ]public static string INCLUDE_PERCENTAGE     {get{return                                                     RC.GetStr                                                                  ("INCLUDE_PERCENTAGE"                                                  );}}
 /// <summary>
 /// MAXIMUM_DEPRECIATION_PERCENT carries no number. Whatever maximum a caller applies, this
 /// property passes only the key and returns RC.GetStr's result.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string MAXIMUM_DEPRECIATION_PERCENT{get{return                                                RC.GetStr                                                                  ("MAXIMUM_DEPRECIATION_PERCENT"                                        );}}
 [Core.Sys.NotNull                             ]public static string PROFILE_DEFINED_DEPRECIATION{get{return                                                RC.GetStr                                                                  ("PROFILE_DEFINED_DEPRECIATION"                                        );}}
 /// <summary>
 /// STATE_PROV_DEFAULTS, DEPRECIATION_DEFAULTS_NOT and STATE1 are unrelated literals. STATE1 keeps
 /// its digit, so the key passed is "STATE1", not "STATE".
 /// </summary>
 [Core.Sys.NotNull                             ]public static string STATE_PROV_DEFAULTS    {get{return                                                     RC.GetStr                                                                  ("STATE_PROV_DEFAULTS"                                                 );}}
 [Core.Sys.NotNull                             ]public static string DEPRECIATION_DEFAULTS_NOT{get{return                                                   RC.GetStr                                                                  ("DEPRECIATION_DEFAULTS_NOT"                                           );}}
 [Core.Sys.NotNull                             ]public static string STATE1                 {get{return                                                     RC.GetStr                                                                  ("STATE1"                                                              );}}
 [Core.Sys.NotNull                             ]public static string DEPRECIATION_OPTIONS1  {get{return                                                     RC.GetStr                                                                  ("DEPRECIATION_OPTIONS1"                                               );}}
 /// <summary>
 /// LOSS_DEFAULTS, DEFAULT_COUNTRY_SELECTOR_IN and the keys that follow are read on demand. As with
 /// every property here, nothing is loaded in advance, so a read costs one RC.GetStr call each
 /// time.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string LOSS_DEFAULTS          {get{return                                                     RC.GetStr                                                                  ("LOSS_DEFAULTS"                                                       );}}
 [Core.Sys.NotNull                             ]public static string DEFAULT_COUNTRY_SELECTOR_IN{get{return                                                 RC.GetStr                                                                  ("DEFAULT_COUNTRY_SELECTOR_IN"                                         );}}
 [Core.Sys.NotNull                             ]public static string MANUFACTURED_HOMES_ACV_OPTIONS{get{return                                              RC.GetStr                                                                  ("MANUFACTURED_HOMES_ACV_OPTIONS"                                      );}}
 /// <summary>
 /// PROFILE_INSPECTION_RULE, RULE, RUN_ON_COMPLETE and RUN_ON_PRINT return strings only. The RUN_
 /// getters run nothing beyond the RC.GetStr call.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string PROFILE_INSPECTION_RULE{get{return                                                     RC.GetStr                                                                  ("PROFILE_INSPECTION_RULE"                                             );}}
 [Core.Sys.NotNull                             ]public static string RULE                   {get{return                                                     RC.GetStr                                                                  ("RULE"                                                                );}}
 [Core.Sys.NotNull                             ]public static string RUN_ON_COMPLETE        {get{return                                                     RC.GetStr                                                                  ("RUN_ON_COMPLETE"                                                     );}}
 [Core.Sys.NotNull                             ]public static string RUN_ON_PRINT           {get{return                                                     RC.GetStr                                                                  ("RUN_ON_PRINT"                                                        );}}
 /// <summary>
 /// PROJECT_DEFAULTS, PRICE_LIST2 and DEFAULT_PRICE_LIST are separate keys. PRICE_LIST2 passes the
 /// literal with its 2, and there is no fallback to a key without the digit.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string PROJECT_DEFAULTS       {get{return                                                     RC.GetStr                                                                  ("PROJECT_DEFAULTS"                                                    );}}
 [Core.Sys.NotNull                             ]public static string PRICE_LIST2            {get{return                                                     RC.GetStr                                                                  ("PRICE_LIST2"                                                         );}}
 [Core.Sys.NotNull                             ]public static string ZIP_POSTAL_CODE_MATCHING{get{return                                                    RC.GetStr                                                                  ("ZIP_POSTAL_CODE_MATCHING"                                            );}}
 [Core.Sys.NotNull                             ]public static string DEFAULT_PRICE_LIST     {get{return                                                     RC.GetStr                                                                  ("DEFAULT_PRICE_LIST"                                                  );}}
 [Core.Sys.NotNull                             ]public static string APPLY_LABOR_MINIMUMS   {get{return                                                     RC.GetStr                                                                  ("APPLY_LABOR_MINIMUMS"                                                );}}
 /// <summary>
 /// MARGIN_OR_MARKUP, MARGIN and MARKUP are three keys, and the first is not built by joining the
 /// other two. Each getter passes only its own literal, so editing MARGIN leaves MARGIN_OR_MARKUP
 /// unchanged.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string MARGIN_OR_MARKUP       {get{return                                                     RC.GetStr                                                                  ("MARGIN_OR_MARKUP"                                                    );}}
 [Core.Sys.NotNull                             ]public static string MARGIN                 {get{return                                                     RC.GetStr                                                                  ("MARGIN"                                                              );}}
 [Core.Sys.NotNull                             ]public static string CATEGORY_SPECIFIC      {get{return                                                     RC.GetStr                                                                  ("CATEGORY_SPECIFIC"                                                   );}}
 [Core.Sys.NotNull                             ]public static string MARKUP                 {get{return                                                     RC.GetStr                                                                  ("MARKUP"                                                              );}}
 /// <summary>
 /// DEFAULT_OVERHEAD_AMP_PROFIT and OVERHEAD_AMP_PROFIT near the end differ by the DEFAULT_ prefix.
 /// They are separate literals and separate RC.GetStr calls.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string DEFAULT_OVERHEAD_AMP_PROFIT{get{return                                                 RC.GetStr                                                                  ("DEFAULT_OVERHEAD_AMP_PROFIT"                                         );}}
 [Core.Sys.NotNull                             ]public static string USE_PRICE_LIST_DEFAULTS1{get{return                                                    RC.GetStr                                                                  ("USE_PRICE_LIST_DEFAULTS1"                                            );}}
 /// <summary>
 /// The ADMINISTRATIVE_DEFAULTS keys through INSPECTION_NOT_PERFORMED carry no values of their own.
 /// A caller that needs a flag or a name alongside them must keep it elsewhere.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ADMINISTRATIVE_DEFAULTS{get{return                                                     RC.GetStr                                                                  ("ADMINISTRATIVE_DEFAULTS"                                             );}}
 [Core.Sys.NotNull                             ]public static string CONTRACTOR1            {get{return                                                     RC.GetStr                                                                  ("CONTRACTOR1"                                                         );}}
 [Core.Sys.NotNull                             ]public static string CATASTROPHE_CODE_REQUIRED{get{return                                                   RC.GetStr                                                                  ("CATASTROPHE_CODE_REQUIRED"                                           );}}
 [Core.Sys.NotNull                             ]public static string INSIDE_CLAIM_HANDLER   {get{return                                                     RC.GetStr                                                                  ("INSIDE_CLAIM_HANDLER"                                                );}}
 [Core.Sys.NotNull                             ]public static string INSIDE_REP             {get{return                                                     RC.GetStr                                                                  ("INSIDE_REP"                                                          );}}
 [Core.Sys.NotNull                             ]public static string PRESERVE_ITEM_DESCRIPTION{get{return                                                   RC.GetStr                                                                  ("PRESERVE_ITEM_DESCRIPTION"                                           );}}
 [Core.Sys.NotNull                             ]public static string PAY_ACV_PROMPT_WHEN_COMPLETING{get{return                                              RC.GetStr                                                                  ("PAY_ACV_PROMPT_WHEN_COMPLETING"                                      );}}
 [Core.Sys.NotNull                             ]public static string INSPECTION_NOT_PERFORMED{get{return                                                    RC.GetStr                                                                  ("INSPECTION_NOT_PERFORMED"                                            );}}
 /// <summary>
 /// AUTOSAVE_INTERVAL_MINUTES, like UPLOAD_TIME_INTERVAL and MINUTES further on, returns text only.
 /// No interval is read, stored or checked here, and the string does not change with any number the
 /// caller holds.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string AUTOSAVE_INTERVAL_MINUTES{get{return                                                   RC.GetStr                                                                  ("AUTOSAVE_INTERVAL_MINUTES"                                           );}}
 /// <summary>
 /// AERIAL_IMAGE_DOWNLOAD, USE_GEOCODE_TO_DOWNLOAD, AERIAL_SKETCH_HELP and
 /// SHOW_HELP_WHEN_AERIAL_SKETCH pass their literals and nothing else. Reading them downloads
 /// nothing and shows nothing.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string AERIAL_IMAGE_DOWNLOAD  {get{return                                                     RC.GetStr                                                                  ("AERIAL_IMAGE_DOWNLOAD"                                               );}}
 [Core.Sys.NotNull                             ]public static string USE_GEOCODE_TO_DOWNLOAD{get{return                                                     RC.GetStr                                                                  ("USE_GEOCODE_TO_DOWNLOAD"                                             );}}
 [Core.Sys.NotNull                             ]public static string AERIAL_SKETCH_HELP     {get{return                                                     RC.GetStr                                                                  ("AERIAL_SKETCH_HELP"                                                  );}}
 [Core.Sys.NotNull                             ]public static string SHOW_HELP_WHEN_AERIAL_SKETCH{get{return                                                RC.GetStr                                                                  ("SHOW_HELP_WHEN_AERIAL_SKETCH"                                        );}}
 /// <summary>
 /// ZIP_CODES, START1 and END are separate keys. START1 keeps its digit, while END has none, so the
 /// two are not a numbered pair in code.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ZIP_CODES              {get{return                                                     RC.GetStr                                                                  ("ZIP_CODES"                                                           );}}
 [Core.Sys.NotNull                             ]public static string START1                 {get{return                                                     RC.GetStr                                                                  ("START1"                                                              );}}
 [Core.Sys.NotNull                             ]public static string END                    {get{return                                                     RC.GetStr                                                                  ("END"                                                                 );}}
 /// <summary>
 /// REMOTE_SERVER_PREFERENCES through USE_REMOTE_INSTALL_PATH return strings only. No path or
 /// server value passes through these getters.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string REMOTE_SERVER_PREFERENCES{get{return                                                   RC.GetStr                                                                  ("REMOTE_SERVER_PREFERENCES"                                           );}}
 [Core.Sys.NotNull                             ]public static string PROJECT_UPLOAD_DEFAULTS{get{return                                                     RC.GetStr                                                                  ("PROJECT_UPLOAD_DEFAULTS"                                             );}}
 [Core.Sys.NotNull                             ]public static string UPLOAD_TIME_INTERVAL   {get{return                                                     RC.GetStr                                                                  ("UPLOAD_TIME_INTERVAL"                                                );}}
 /// <summary>
 /// MINUTES is a standalone key. It is not combined with UPLOAD_TIME_INTERVAL or
 /// AUTOSAVE_INTERVAL_MINUTES; any joining of the two strings happens in the caller.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string MINUTES                {get{return                                                     RC.GetStr                                                                  ("MINUTES"                                                             );}}
 [Core.Sys.NotNull                             ]public static string USE_REMOTE_INSTALL_PATH{get{return                                                     RC.GetStr                                                                  ("USE_REMOTE_INSTALL_PATH"                                             );}}
 [Core.Sys.NotNull                             ]public static string ARCHIVE_BACKUP_DEFAULTS{get{return                                                     RC.GetStr                                                                  ("ARCHIVE_BACKUP_DEFAULTS"                                             );}}
 /// <summary>
 /// The four _WAIT keys here are independent literals. They carry no day counts, so the number of
 /// days a caller uses never reaches RC.GetStr through them.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ESTIMATE_ARCHIVE_WAIT_DAYS{get{return                                                  RC.GetStr                                                                  ("ESTIMATE_ARCHIVE_WAIT_DAYS"                                          );}}
 [Core.Sys.NotNull                             ]public static string VALUATION_ARCHIVE_WAIT_DAYS{get{return                                                 RC.GetStr                                                                  ("VALUATION_ARCHIVE_WAIT_DAYS"                                         );}}
 [Core.Sys.NotNull                             ]public static string DELETE_ARCHIVED_PROJECTS_WAIT{get{return                                               RC.GetStr                                                                  ("DELETE_ARCHIVED_PROJECTS_WAIT"                                       );}}
 [Core.Sys.NotNull                             ]public static string PRICE_LIST_BACKUP_WAIT_DAYS{get{return                                                 RC.GetStr                                                                  ("PRICE_LIST_BACKUP_WAIT_DAYS"                                         );}}
 [Core.Sys.NotNull                             ]public static string ASSIGNMENT_DEFAULTS    {get{return                                                     RC.GetStr                                                                  ("ASSIGNMENT_DEFAULTS"                                                 );}}
 /// <summary>
 /// The key passed is exactly the property name's text, as with every getter. Read it as it stands,
 /// since nothing in this code gives the name further meaning.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SEND_TO_LORDEVEX   {get{return                                                     RC.GetStr                                                                  ("SEND_TO_LORDEVEX"                                                );}}
 /// <summary>
 /// REPORT_PREFERENCES, EMAIL_EXPORT and WHEN_REPORTS_ARE_EXPORTED_TO are plain keys. The getters
 /// send no email and export no report, because their only action is the RC.GetStr call.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string REPORT_PREFERENCES     {get{return                                                     RC.GetStr                                                                  ("REPORT_PREFERENCES"                                                  );}}
 [Core.Sys.NotNull                             ]public static string EMAIL_EXPORT           {get{return                                                     RC.GetStr                                                                  ("EMAIL_EXPORT"                                                        );}}
 [Core.Sys.NotNull                             ]public static string WHEN_REPORTS_ARE_EXPORTED_TO{get{return                                                RC.GetStr                                                                  ("WHEN_REPORTS_ARE_EXPORTED_TO"                                        );}}
 /// <summary>
 /// EMAIL_SUBJECT_LINE and EMAIL_TEXT return whatever RC.GetStr gives for those keys. Any subject
 /// or body a user types is not stored or returned through these properties.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EMAIL_SUBJECT_LINE     {get{return                                                     RC.GetStr                                                                  ("EMAIL_SUBJECT_LINE"                                                  );}}
 [Core.Sys.NotNull                             ]public static string EMAIL_TEXT             {get{return                                                     RC.GetStr                                                                  ("EMAIL_TEXT"                                                          );}}
 [Core.Sys.NotNull                             ]public static string AUTOMATICALLY_INCLUDE  {get{return                                                     RC.GetStr                                                                  ("AUTOMATICALLY_INCLUDE"                                               );}}
 /// <summary>
 /// USE_INSURED_EMAIL and REPORT_LANGUAGE pass fixed literals. REPORT_LANGUAGE takes no language
 /// argument, so the key asked for is the same for every caller.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string USE_INSURED_EMAIL      {get{return                                                     RC.GetStr                                                                  ("USE_INSURED_EMAIL"                                                   );}}
 [Core.Sys.NotNull                             ]public static string REPORT_LANGUAGE        {get{return                                                     RC.GetStr                                                                  ("REPORT_LANGUAGE"                                                     );}}
 /// <summary>
 /// EXPORT_ROUGH_DRAFT_XML and EXPORT_ROUGH_DRAFT_XML_WHEN_A share a stem but are two separate
 /// literals. The longer one is not formed by appending to the shorter at run time.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EXPORT_ROUGH_DRAFT_XML {get{return                                                     RC.GetStr                                                                  ("EXPORT_ROUGH_DRAFT_XML"                                              );}}
 [Core.Sys.NotNull                             ]public static string EXPORT_ROUGH_DRAFT_XML_WHEN_A{get{return                                               RC.GetStr                                                                  ("EXPORT_ROUGH_DRAFT_XML_WHEN_A"                                       );}}
 /// <summary>
 /// SEPARATE_AMP_LINE_ITEMS_IN keeps AMP inside its literal, just as the other AMP keys do, and
 /// passes it unchanged.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SEPARATE_AMP_LINE_ITEMS_IN{get{return                                                  RC.GetStr                                                                  ("SEPARATE_AMP_LINE_ITEMS_IN"                                          );}}
 /// <summary>
 /// EXPORT_PATH returns only a string for that key. No file-system path is read or built here, so
 /// any real path must come from elsewhere.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string EXPORT_PATH            {get{return                                                     RC.GetStr                                                                  ("EXPORT_PATH"                                                         );}}
 /// <summary>
 /// SECTIONS_TO_EXPORT and the keys from HEADER to REPORT_TOTALS are listed one per property.
 /// Nothing here enumerates them as a set, so a new section key needs its own getter in this same
 /// pattern.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SECTIONS_TO_EXPORT     {get{return                                                     RC.GetStr                                                                  ("SECTIONS_TO_EXPORT"                                                  );}}
 [Core.Sys.NotNull                             ]public static string HEADER                 {get{return                                                     RC.GetStr                                                                  ("HEADER"                                                              );}}
 [Core.Sys.NotNull                             ]public static string COVERSHEET             {get{return                                                     RC.GetStr                                                                  ("COVERSHEET"                                                          );}}
 [Core.Sys.NotNull                             ]public static string LINE_ITEM_BREAKDOWN    {get{return                                                     RC.GetStr                                                                  ("LINE_ITEM_BREAKDOWN"                                                 );}}
 /// <summary>
 /// RECAP_BY_ROOM and RECAP_BY_CATEGORY differ only in their last word. Each getter passes its own
 /// full literal, and neither calls the other.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string RECAP_BY_ROOM          {get{return                                                     RC.GetStr                                                                  ("RECAP_BY_ROOM"                                                       );}}
 [Core.Sys.NotNull                             ]public static string RECAP_BY_CATEGORY      {get{return                                                     RC.GetStr                                                                  ("RECAP_BY_CATEGORY"                                                   );}}
 [Core.Sys.NotNull                             ]public static string REPORT_TOTALS          {get{return                                                     RC.GetStr                                                                  ("REPORT_TOTALS"                                                       );}}
 /// <summary>
 /// RESIDENTIAL_VALUATION and RESIDENTIAL_PRICING_OPTIONS mirror the AGRICULTURAL_ and COMMERCIAL_
 /// pairs above. Each has its own literal and shares no code with them.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string RESIDENTIAL_VALUATION  {get{return                                                     RC.GetStr                                                                  ("RESIDENTIAL_VALUATION"                                               );}}
 [Core.Sys.NotNull                             ]public static string RESIDENTIAL_PRICING_OPTIONS{get{return                                                 RC.GetStr                                                                  ("RESIDENTIAL_PRICING_OPTIONS"                                         );}}
 [Core.Sys.NotNull                             ]public static string USE_ARCHITECT_S_FEES   {get{return                                                     RC.GetStr                                                                  ("USE_ARCHITECT_S_FEES"                                                );}}
 /// <summary>
 /// SET_FEE_AS_A_FLAT_DOLLAR and SET_FEE_AS_A_PERCENTAGE_RATE return strings only. No fee amount or
 /// rate is passed, stored or computed by these getters.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string SET_FEE_AS_A_FLAT_DOLLAR{get{return                                                    RC.GetStr                                                                  ("SET_FEE_AS_A_FLAT_DOLLAR"                                            );}}
 [Core.Sys.NotNull                             ]public static string SET_FEE_AS_A_PERCENTAGE_RATE{get{return                                                RC.GetStr                                                                  ("SET_FEE_AS_A_PERCENTAGE_RATE"                                        );}}
 /// <summary>
 /// ADDITIONAL_ITEMS_TO_INCLUDE1 is a different key from ADDITIONAL_ITEMS_TO_INCLUDE in the
 /// agricultural group, told apart only by the 1. Keep the digit in both the name and the literal
 /// when editing.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string ADDITIONAL_ITEMS_TO_INCLUDE1{get{return                                                RC.GetStr                                                                  ("ADDITIONAL_ITEMS_TO_INCLUDE1"                                        );}}
 [Core.Sys.NotNull                             ]public static string OVERHEAD_AMP_PROFIT    {get{return                                                     RC.GetStr                                                                  ("OVERHEAD_AMP_PROFIT"                                                 );}}
 /// <summary>
 /// USE_OLD_HOME_ASSUMPTIONS closes the list with the same getter shape. A new entry should copy it
 /// exactly: a Core.Sys.NotNull attribute, a get-only static string property, and a literal that
 /// matches the property name.
 /// </summary>
 [Core.Sys.NotNull                             ]public static string USE_OLD_HOME_ASSUMPTIONS{get{return                                                    RC.GetStr                                                                  ("USE_OLD_HOME_ASSUMPTIONS"                                            );}}
}
}
