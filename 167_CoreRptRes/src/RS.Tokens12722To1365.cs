/*
 * Exposes a run of text resources as static read-only properties on the partial class RS. Each
 * getter passes RC.GetStr a key that is the same as its own property name, and returns that call's
 * result unchanged. No value is stored here, so every read makes a fresh call and gets whatever
 * RC.GetStr returns at that moment. The properties are sorted by comparing their names character
 * by character, not by numeric value. That is why shorter numbers such as 1273, 128 or 13 sit in
 * the middle of longer runs.
 */
using Core.Sys;

namespace Core.Rpt.Res {
public static partial class RS {
  /// <summary>
  /// Every property follows this shape. The string literal must match the property name exactly,
  /// because nothing derives one from the other. If RES_TOK_12722 is renamed without editing its
  /// literal, the new name still reads the old key. The getter itself adds no null check, so the
  /// NotNull declaration holds only as far as the value from RC.GetStr does.
  /// </summary>
  [NotNull]
  public static string RES_TOK_12722 { get { return RC.GetStr("RES_TOK_12722"); } }
  [NotNull]
  public static string RES_TOK_12723 { get { return RC.GetStr("RES_TOK_12723"); } }
  [NotNull]
  public static string RES_TOK_12724 { get { return RC.GetStr("RES_TOK_12724"); } }
  [NotNull]
  public static string RES_TOK_12725 { get { return RC.GetStr("RES_TOK_12725"); } }
  [NotNull]
  public static string RES_TOK_12726 { get { return RC.GetStr("RES_TOK_12726"); } }
  [NotNull]
  public static string RES_TOK_12727 { get { return RC.GetStr("RES_TOK_12727"); } }
  [NotNull]
  public static string RES_TOK_12728 { get { return RC.GetStr("RES_TOK_12728"); } }
  [NotNull]
  public static string RES_TOK_12729 { get { return RC.GetStr("RES_TOK_12729"); } }
  /// <summary>
  /// RES_TOK_1273 sits between 12729 and 12730 because names are compared one character at a time.
  /// Against 12729, the fourth digit decides: 2 is lower than 3, so 12729 comes first. Against
  /// 12730, 1273 is a prefix, and the shorter name sorts first.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1273 { get { return RC.GetStr("RES_TOK_1273"); } }
  [NotNull]
  public static string RES_TOK_12730 { get { return RC.GetStr("RES_TOK_12730"); } }
  [NotNull]
  public static string RES_TOK_12731 { get { return RC.GetStr("RES_TOK_12731"); } }
  [NotNull]
  public static string RES_TOK_12732 { get { return RC.GetStr("RES_TOK_12732"); } }
  [NotNull]
  public static string RES_TOK_12733 { get { return RC.GetStr("RES_TOK_12733"); } }
  [NotNull]
  public static string RES_TOK_12734 { get { return RC.GetStr("RES_TOK_12734"); } }
  [NotNull]
  public static string RES_TOK_12735 { get { return RC.GetStr("RES_TOK_12735"); } }
  [NotNull]
  public static string RES_TOK_12736 { get { return RC.GetStr("RES_TOK_12736"); } }
  [NotNull]
  public static string RES_TOK_12737 { get { return RC.GetStr("RES_TOK_12737"); } }
  [NotNull]
  public static string RES_TOK_12738 { get { return RC.GetStr("RES_TOK_12738"); } }
  [NotNull]
  public static string RES_TOK_12739 { get { return RC.GetStr("RES_TOK_12739"); } }
  /// <summary>
  /// The same rule places RES_TOK_1274 after the whole 1273x group. 12739 against 1274 differs at
  /// the fourth digit, 3 against 4. Then 1274 is a prefix of 12740, so it opens the next group.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1274 { get { return RC.GetStr("RES_TOK_1274"); } }
  [NotNull]
  public static string RES_TOK_12740 { get { return RC.GetStr("RES_TOK_12740"); } }
  [NotNull]
  public static string RES_TOK_12741 { get { return RC.GetStr("RES_TOK_12741"); } }
  [NotNull]
  public static string RES_TOK_12742 { get { return RC.GetStr("RES_TOK_12742"); } }
  [NotNull]
  public static string RES_TOK_12743 { get { return RC.GetStr("RES_TOK_12743"); } }
  [NotNull]
  public static string RES_TOK_12744 { get { return RC.GetStr("RES_TOK_12744"); } }
  [NotNull]
  public static string RES_TOK_12745 { get { return RC.GetStr("RES_TOK_12745"); } }
  [NotNull]
  public static string RES_TOK_12746 { get { return RC.GetStr("RES_TOK_12746"); } }
  [NotNull]
  public static string RES_TOK_12747 { get { return RC.GetStr("RES_TOK_12747"); } }
  [NotNull]
  public static string RES_TOK_12748 { get { return RC.GetStr("RES_TOK_12748"); } }
  [NotNull]
  public static string RES_TOK_12749 { get { return RC.GetStr("RES_TOK_12749"); } }
  /// <summary>
  /// Each group of five-digit names is therefore opened by its four-digit prefix. Here 1275 comes
  /// before 12750 through 12759. A new key should be placed by the same comparison, so that the
  /// list stays ordered.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1275 { get { return RC.GetStr("RES_TOK_1275"); } }
  [NotNull]
  public static string RES_TOK_12750 { get { return RC.GetStr("RES_TOK_12750"); } }
  [NotNull]
  public static string RES_TOK_12751 { get { return RC.GetStr("RES_TOK_12751"); } }
  [NotNull]
  public static string RES_TOK_12752 { get { return RC.GetStr("RES_TOK_12752"); } }
  [NotNull]
  public static string RES_TOK_12753 { get { return RC.GetStr("RES_TOK_12753"); } }
  [NotNull]
  public static string RES_TOK_12754 { get { return RC.GetStr("RES_TOK_12754"); } }
  [NotNull]
  public static string RES_TOK_12755 { get { return RC.GetStr("RES_TOK_12755"); } }
  [NotNull]
  public static string RES_TOK_12756 { get { return RC.GetStr("RES_TOK_12756"); } }
  [NotNull]
  public static string RES_TOK_12757 { get { return RC.GetStr("RES_TOK_12757"); } }
  [NotNull]
  public static string RES_TOK_12758 { get { return RC.GetStr("RES_TOK_12758"); } }
  [NotNull]
  public static string RES_TOK_12759 { get { return RC.GetStr("RES_TOK_12759"); } }
  [NotNull]
  public static string RES_TOK_1276 { get { return RC.GetStr("RES_TOK_1276"); } }
  [NotNull]
  public static string RES_TOK_12760 { get { return RC.GetStr("RES_TOK_12760"); } }
  [NotNull]
  public static string RES_TOK_12761 { get { return RC.GetStr("RES_TOK_12761"); } }
  [NotNull]
  public static string RES_TOK_12762 { get { return RC.GetStr("RES_TOK_12762"); } }
  [NotNull]
  public static string RES_TOK_12763 { get { return RC.GetStr("RES_TOK_12763"); } }
  [NotNull]
  public static string RES_TOK_12764 { get { return RC.GetStr("RES_TOK_12764"); } }
  [NotNull]
  public static string RES_TOK_12765 { get { return RC.GetStr("RES_TOK_12765"); } }
  [NotNull]
  public static string RES_TOK_12766 { get { return RC.GetStr("RES_TOK_12766"); } }
  [NotNull]
  public static string RES_TOK_12767 { get { return RC.GetStr("RES_TOK_12767"); } }
  [NotNull]
  public static string RES_TOK_12768 { get { return RC.GetStr("RES_TOK_12768"); } }
  [NotNull]
  public static string RES_TOK_12769 { get { return RC.GetStr("RES_TOK_12769"); } }
  /// <summary>
  /// RES_TOK_1277 leads the 1277x names by the same prefix rule. Keeping this placement means the
  /// next entry is always found by comparing characters, not by reading the numbers as values.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1277 { get { return RC.GetStr("RES_TOK_1277"); } }
  [NotNull]
  public static string RES_TOK_12770 { get { return RC.GetStr("RES_TOK_12770"); } }
  [NotNull]
  public static string RES_TOK_12771 { get { return RC.GetStr("RES_TOK_12771"); } }
  [NotNull]
  public static string RES_TOK_12772 { get { return RC.GetStr("RES_TOK_12772"); } }
  [NotNull]
  public static string RES_TOK_12773 { get { return RC.GetStr("RES_TOK_12773"); } }
  [NotNull]
  public static string RES_TOK_12774 { get { return RC.GetStr("RES_TOK_12774"); } }
  [NotNull]
  public static string RES_TOK_12775 { get { return RC.GetStr("RES_TOK_12775"); } }
  [NotNull]
  public static string RES_TOK_12776 { get { return RC.GetStr("RES_TOK_12776"); } }
  [NotNull]
  public static string RES_TOK_12777 { get { return RC.GetStr("RES_TOK_12777"); } }
  [NotNull]
  public static string RES_TOK_12778 { get { return RC.GetStr("RES_TOK_12778"); } }
  [NotNull]
  public static string RES_TOK_12781 { get { return RC.GetStr("RES_TOK_12781"); } }
  [NotNull]
  public static string RES_TOK_12782 { get { return RC.GetStr("RES_TOK_12782"); } }
  [NotNull]
  public static string RES_TOK_12783 { get { return RC.GetStr("RES_TOK_12783"); } }
  [NotNull]
  public static string RES_TOK_12784 { get { return RC.GetStr("RES_TOK_12784"); } }
  [NotNull]
  public static string RES_TOK_12785 { get { return RC.GetStr("RES_TOK_12785"); } }
  [NotNull]
  public static string RES_TOK_12786 { get { return RC.GetStr("RES_TOK_12786"); } }
  [NotNull]
  public static string RES_TOK_12787 { get { return RC.GetStr("RES_TOK_12787"); } }
  [NotNull]
  public static string RES_TOK_12788 { get { return RC.GetStr("RES_TOK_12788"); } }
  [NotNull]
  public static string RES_TOK_12789 { get { return RC.GetStr("RES_TOK_12789"); } }
  /// <summary>
  /// RES_TOK_1278 comes after 12789, not before 12781. Comparing 12789 with 1278, the first four
  /// characters match and the longer name sorts later, so the four-digit name closes this group
  /// instead of opening it.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1278 { get { return RC.GetStr("RES_TOK_1278"); } }
  /// <summary>
  /// RES_TOK_1279 follows 1278 on the fourth digit, 8 against 9. It precedes 12790 as a prefix, so
  /// 12790 through 12799 come right after it.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1279 { get { return RC.GetStr("RES_TOK_1279"); } }
  [NotNull]
  public static string RES_TOK_12790 { get { return RC.GetStr("RES_TOK_12790"); } }
  [NotNull]
  public static string RES_TOK_12791 { get { return RC.GetStr("RES_TOK_12791"); } }
  [NotNull]
  public static string RES_TOK_12792 { get { return RC.GetStr("RES_TOK_12792"); } }
  [NotNull]
  public static string RES_TOK_12793 { get { return RC.GetStr("RES_TOK_12793"); } }
  [NotNull]
  public static string RES_TOK_12794 { get { return RC.GetStr("RES_TOK_12794"); } }
  [NotNull]
  public static string RES_TOK_12795 { get { return RC.GetStr("RES_TOK_12795"); } }
  [NotNull]
  public static string RES_TOK_12796 { get { return RC.GetStr("RES_TOK_12796"); } }
  [NotNull]
  public static string RES_TOK_12797 { get { return RC.GetStr("RES_TOK_12797"); } }
  [NotNull]
  public static string RES_TOK_12798 { get { return RC.GetStr("RES_TOK_12798"); } }
  [NotNull]
  public static string RES_TOK_12799 { get { return RC.GetStr("RES_TOK_12799"); } }
  /// <summary>
  /// Comparing RES_TOK_12799 with RES_TOK_128, the third digit decides: 7 against 8. So the
  /// three-digit name 128 follows every name that starts with 127, however long.
  /// </summary>
  [NotNull]
  public static string RES_TOK_128 { get { return RC.GetStr("RES_TOK_128"); } }
  /// <summary>
  /// RES_TOK_1280 follows 128 because 128 is its prefix. It comes before 12800 for the same reason,
  /// so these three names run 128, 1280, 12800.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1280 { get { return RC.GetStr("RES_TOK_1280"); } }
  [NotNull]
  public static string RES_TOK_12800 { get { return RC.GetStr("RES_TOK_12800"); } }
  [NotNull]
  public static string RES_TOK_12801 { get { return RC.GetStr("RES_TOK_12801"); } }
  [NotNull]
  public static string RES_TOK_12802 { get { return RC.GetStr("RES_TOK_12802"); } }
  [NotNull]
  public static string RES_TOK_12803 { get { return RC.GetStr("RES_TOK_12803"); } }
  [NotNull]
  public static string RES_TOK_12804 { get { return RC.GetStr("RES_TOK_12804"); } }
  [NotNull]
  public static string RES_TOK_12805 { get { return RC.GetStr("RES_TOK_12805"); } }
  [NotNull]
  public static string RES_TOK_12806 { get { return RC.GetStr("RES_TOK_12806"); } }
  [NotNull]
  public static string RES_TOK_12807 { get { return RC.GetStr("RES_TOK_12807"); } }
  [NotNull]
  public static string RES_TOK_12808 { get { return RC.GetStr("RES_TOK_12808"); } }
  [NotNull]
  public static string RES_TOK_12809 { get { return RC.GetStr("RES_TOK_12809"); } }
  /// <summary>
  /// RES_TOK_1281 closes the 1280x run. 12809 against 1281 differs at the fourth digit, 0 against
  /// 1. Then 1281 opens 12810 through 12819 as their prefix.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1281 { get { return RC.GetStr("RES_TOK_1281"); } }
  [NotNull]
  public static string RES_TOK_12810 { get { return RC.GetStr("RES_TOK_12810"); } }
  [NotNull]
  public static string RES_TOK_12811 { get { return RC.GetStr("RES_TOK_12811"); } }
  [NotNull]
  public static string RES_TOK_12812 { get { return RC.GetStr("RES_TOK_12812"); } }
  [NotNull]
  public static string RES_TOK_12813 { get { return RC.GetStr("RES_TOK_12813"); } }
  [NotNull]
  public static string RES_TOK_12814 { get { return RC.GetStr("RES_TOK_12814"); } }
  [NotNull]
  public static string RES_TOK_12815 { get { return RC.GetStr("RES_TOK_12815"); } }
  [NotNull]
  public static string RES_TOK_12816 { get { return RC.GetStr("RES_TOK_12816"); } }
  [NotNull]
  public static string RES_TOK_12817 { get { return RC.GetStr("RES_TOK_12817"); } }
  [NotNull]
  public static string RES_TOK_12818 { get { return RC.GetStr("RES_TOK_12818"); } }
  [NotNull]
  public static string RES_TOK_12819 { get { return RC.GetStr("RES_TOK_12819"); } }
  /// <summary>
  /// RES_TOK_1282 sits between 12819 and 12820 by the same two comparisons. The fourth digit goes
  /// from 1 to 2, and then 1282 is a prefix of 12820.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1282 { get { return RC.GetStr("RES_TOK_1282"); } }
  [NotNull]
  public static string RES_TOK_12820 { get { return RC.GetStr("RES_TOK_12820"); } }
  [NotNull]
  public static string RES_TOK_12821 { get { return RC.GetStr("RES_TOK_12821"); } }
  /// <summary>
  /// RES_TOK_1283 follows 12821 on the fourth digit, 2 against 3. A new key RES_TOK_12822 would
  /// belong just above this line, not at the end of the class. From here the names are four digits
  /// wide, so the list reads in numeric order until RES_TOK_129 breaks in.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1283 { get { return RC.GetStr("RES_TOK_1283"); } }
  [NotNull]
  public static string RES_TOK_1284 { get { return RC.GetStr("RES_TOK_1284"); } }
  [NotNull]
  public static string RES_TOK_1285 { get { return RC.GetStr("RES_TOK_1285"); } }
  [NotNull]
  public static string RES_TOK_1286 { get { return RC.GetStr("RES_TOK_1286"); } }
  [NotNull]
  public static string RES_TOK_1287 { get { return RC.GetStr("RES_TOK_1287"); } }
  [NotNull]
  public static string RES_TOK_1288 { get { return RC.GetStr("RES_TOK_1288"); } }
  [NotNull]
  public static string RES_TOK_1289 { get { return RC.GetStr("RES_TOK_1289"); } }
  /// <summary>
  /// RES_TOK_129 follows 1289 on the third digit, 8 against 9. It also precedes 1290 as its prefix,
  /// so the three-digit name sits inside the four-digit sequence.
  /// </summary>
  [NotNull]
  public static string RES_TOK_129 { get { return RC.GetStr("RES_TOK_129"); } }
  [NotNull]
  public static string RES_TOK_1290 { get { return RC.GetStr("RES_TOK_1290"); } }
  [NotNull]
  public static string RES_TOK_1291 { get { return RC.GetStr("RES_TOK_1291"); } }
  [NotNull]
  public static string RES_TOK_1292 { get { return RC.GetStr("RES_TOK_1292"); } }
  [NotNull]
  public static string RES_TOK_1293 { get { return RC.GetStr("RES_TOK_1293"); } }
  [NotNull]
  public static string RES_TOK_1294 { get { return RC.GetStr("RES_TOK_1294"); } }
  [NotNull]
  public static string RES_TOK_1295 { get { return RC.GetStr("RES_TOK_1295"); } }
  [NotNull]
  public static string RES_TOK_1296 { get { return RC.GetStr("RES_TOK_1296"); } }
  [NotNull]
  public static string RES_TOK_1297 { get { return RC.GetStr("RES_TOK_1297"); } }
  [NotNull]
  public static string RES_TOK_1298 { get { return RC.GetStr("RES_TOK_1298"); } }
  [NotNull]
  public static string RES_TOK_1299 { get { return RC.GetStr("RES_TOK_1299"); } }
  /// <summary>
  /// RES_TOK_13 is the shortest key in this run. It follows 1299 on the second digit, 2 against 3.
  /// It precedes 130 because 13 is a prefix of 130, so it opens everything that starts with 13.
  /// </summary>
  [NotNull]
  public static string RES_TOK_13 { get { return RC.GetStr("RES_TOK_13"); } }
  /// <summary>
  /// RES_TOK_130 comes before 1300 through 1309 as their prefix. Each later three-digit name, such
  /// as 131, sits the same way at the head of its ten four-digit names.
  /// </summary>
  [NotNull]
  public static string RES_TOK_130 { get { return RC.GetStr("RES_TOK_130"); } }
  [NotNull]
  public static string RES_TOK_1300 { get { return RC.GetStr("RES_TOK_1300"); } }
  [NotNull]
  public static string RES_TOK_1301 { get { return RC.GetStr("RES_TOK_1301"); } }
  [NotNull]
  public static string RES_TOK_1302 { get { return RC.GetStr("RES_TOK_1302"); } }
  [NotNull]
  public static string RES_TOK_1303 { get { return RC.GetStr("RES_TOK_1303"); } }
  [NotNull]
  public static string RES_TOK_1304 { get { return RC.GetStr("RES_TOK_1304"); } }
  [NotNull]
  public static string RES_TOK_1305 { get { return RC.GetStr("RES_TOK_1305"); } }
  [NotNull]
  public static string RES_TOK_1306 { get { return RC.GetStr("RES_TOK_1306"); } }
  [NotNull]
  public static string RES_TOK_1307 { get { return RC.GetStr("RES_TOK_1307"); } }
  [NotNull]
  public static string RES_TOK_1308 { get { return RC.GetStr("RES_TOK_1308"); } }
  [NotNull]
  public static string RES_TOK_1309 { get { return RC.GetStr("RES_TOK_1309"); } }
  /// <summary>
  /// RES_TOK_131 follows 1309 on the third digit, 0 against 1. Then it leads 1310 through 1319.
  /// </summary>
  [NotNull]
  public static string RES_TOK_131 { get { return RC.GetStr("RES_TOK_131"); } }
  [NotNull]
  public static string RES_TOK_1310 { get { return RC.GetStr("RES_TOK_1310"); } }
  /// <summary>
  /// The extra space before the closing brace does not change anything. This getter passes the key
  /// RES_TOK_1311 just as its neighbours pass theirs.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1311 { get { return RC.GetStr("RES_TOK_1311");  } }
  [NotNull]
  public static string RES_TOK_1312 { get { return RC.GetStr("RES_TOK_1312"); } }
  [NotNull]
  public static string RES_TOK_1313 { get { return RC.GetStr("RES_TOK_1313"); } }
  [NotNull]
  public static string RES_TOK_1314 { get { return RC.GetStr("RES_TOK_1314"); } }
  [NotNull]
  public static string RES_TOK_1315 { get { return RC.GetStr("RES_TOK_1315"); } }
  [NotNull]
  public static string RES_TOK_1316 { get { return RC.GetStr("RES_TOK_1316"); } }
  [NotNull]
  public static string RES_TOK_1317 { get { return RC.GetStr("RES_TOK_1317"); } }
  [NotNull]
  public static string RES_TOK_1318 { get { return RC.GetStr("RES_TOK_1318"); } }
  [NotNull]
  public static string RES_TOK_1319 { get { return RC.GetStr("RES_TOK_1319"); } }
  [NotNull]
  public static string RES_TOK_132 { get { return RC.GetStr("RES_TOK_132"); } }
  [NotNull]
  public static string RES_TOK_1320 { get { return RC.GetStr("RES_TOK_1320"); } }
  [NotNull]
  public static string RES_TOK_1321 { get { return RC.GetStr("RES_TOK_1321"); } }
  [NotNull]
  public static string RES_TOK_1322 { get { return RC.GetStr("RES_TOK_1322"); } }
  [NotNull]
  public static string RES_TOK_1323 { get { return RC.GetStr("RES_TOK_1323"); } }
  [NotNull]
  public static string RES_TOK_1324 { get { return RC.GetStr("RES_TOK_1324"); } }
  [NotNull]
  public static string RES_TOK_1325 { get { return RC.GetStr("RES_TOK_1325"); } }
  [NotNull]
  public static string RES_TOK_1326 { get { return RC.GetStr("RES_TOK_1326"); } }
  [NotNull]
  public static string RES_TOK_1327 { get { return RC.GetStr("RES_TOK_1327"); } }
  [NotNull]
  public static string RES_TOK_1328 { get { return RC.GetStr("RES_TOK_1328"); } }
  [NotNull]
  public static string RES_TOK_1329 { get { return RC.GetStr("RES_TOK_1329"); } }
  [NotNull]
  public static string RES_TOK_133 { get { return RC.GetStr("RES_TOK_133"); } }
  [NotNull]
  public static string RES_TOK_1330 { get { return RC.GetStr("RES_TOK_1330"); } }
  [NotNull]
  public static string RES_TOK_1331 { get { return RC.GetStr("RES_TOK_1331"); } }
  [NotNull]
  public static string RES_TOK_1332 { get { return RC.GetStr("RES_TOK_1332"); } }
  [NotNull]
  public static string RES_TOK_1333 { get { return RC.GetStr("RES_TOK_1333"); } }
  [NotNull]
  public static string RES_TOK_1334 { get { return RC.GetStr("RES_TOK_1334"); } }
  [NotNull]
  public static string RES_TOK_1335 { get { return RC.GetStr("RES_TOK_1335"); } }
  [NotNull]
  public static string RES_TOK_1336 { get { return RC.GetStr("RES_TOK_1336"); } }
  [NotNull]
  public static string RES_TOK_1337 { get { return RC.GetStr("RES_TOK_1337"); } }
  [NotNull]
  public static string RES_TOK_1338 { get { return RC.GetStr("RES_TOK_1338"); } }
  [NotNull]
  public static string RES_TOK_1339 { get { return RC.GetStr("RES_TOK_1339"); } }
  /// <summary>
  /// RES_TOK_134 follows 1339 on the third digit, 3 against 4, and heads 1340 through 1349. This is
  /// the same pattern as RES_TOK_131 and the groups between them.
  /// </summary>
  [NotNull]
  public static string RES_TOK_134 { get { return RC.GetStr("RES_TOK_134"); } }
  [NotNull]
  public static string RES_TOK_1340 { get { return RC.GetStr("RES_TOK_1340"); } }
  [NotNull]
  public static string RES_TOK_1341 { get { return RC.GetStr("RES_TOK_1341"); } }
  [NotNull]
  public static string RES_TOK_1342 { get { return RC.GetStr("RES_TOK_1342"); } }
  [NotNull]
  public static string RES_TOK_1343 { get { return RC.GetStr("RES_TOK_1343"); } }
  [NotNull]
  public static string RES_TOK_1344 { get { return RC.GetStr("RES_TOK_1344"); } }
  [NotNull]
  public static string RES_TOK_1345 { get { return RC.GetStr("RES_TOK_1345"); } }
  [NotNull]
  public static string RES_TOK_1346 { get { return RC.GetStr("RES_TOK_1346"); } }
  [NotNull]
  public static string RES_TOK_1347 { get { return RC.GetStr("RES_TOK_1347"); } }
  [NotNull]
  public static string RES_TOK_1348 { get { return RC.GetStr("RES_TOK_1348"); } }
  [NotNull]
  public static string RES_TOK_1349 { get { return RC.GetStr("RES_TOK_1349"); } }
  /// <summary>
  /// RES_TOK_135 comes after 1349 and before 1350 by the same two comparisons: first the third
  /// digit, then the prefix.
  /// </summary>
  [NotNull]
  public static string RES_TOK_135 { get { return RC.GetStr("RES_TOK_135"); } }
  [NotNull]
  public static string RES_TOK_1350 { get { return RC.GetStr("RES_TOK_1350"); } }
  [NotNull]
  public static string RES_TOK_1351 { get { return RC.GetStr("RES_TOK_1351"); } }
  [NotNull]
  public static string RES_TOK_1352 { get { return RC.GetStr("RES_TOK_1352"); } }
  [NotNull]
  public static string RES_TOK_1353 { get { return RC.GetStr("RES_TOK_1353"); } }
  [NotNull]
  public static string RES_TOK_1354 { get { return RC.GetStr("RES_TOK_1354"); } }
  [NotNull]
  public static string RES_TOK_1355 { get { return RC.GetStr("RES_TOK_1355"); } }
  [NotNull]
  public static string RES_TOK_1356 { get { return RC.GetStr("RES_TOK_1356"); } }
  [NotNull]
  public static string RES_TOK_1357 { get { return RC.GetStr("RES_TOK_1357"); } }
  [NotNull]
  public static string RES_TOK_1358 { get { return RC.GetStr("RES_TOK_1358"); } }
  [NotNull]
  public static string RES_TOK_1359 { get { return RC.GetStr("RES_TOK_1359"); } }
  /// <summary>
  /// RES_TOK_136 follows 1359 and opens the final group, 1360 through 1365.
  /// </summary>
  [NotNull]
  public static string RES_TOK_136 { get { return RC.GetStr("RES_TOK_136"); } }
  [NotNull]
  public static string RES_TOK_1360 { get { return RC.GetStr("RES_TOK_1360"); } }
  [NotNull]
  public static string RES_TOK_1361 { get { return RC.GetStr("RES_TOK_1361"); } }
  [NotNull]
  public static string RES_TOK_1362 { get { return RC.GetStr("RES_TOK_1362"); } }
  [NotNull]
  public static string RES_TOK_1363 { get { return RC.GetStr("RES_TOK_1363"); } }
  [NotNull]
  public static string RES_TOK_1364 { get { return RC.GetStr("RES_TOK_1364"); } }
  /// <summary>
  /// RES_TOK_1365 closes this part of RS. The class is partial, so another part that declared a
  /// property with any of these names would fail to compile. Each key can therefore be declared in
  /// only one part.
  /// </summary>
  [NotNull]
  public static string RES_TOK_1365 { get { return RC.GetStr("RES_TOK_1365"); } }
}
}
