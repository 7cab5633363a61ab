/*
 * Exposes read-only static string properties on the partial class RS, each of which passes one
 * fixed key to RC.GetStr and returns that call's result unchanged. Reading RS.RES_TOK_14103 goes
 * straight into RC.GetStr("RES_TOK_14103"), and the value comes straight back to the caller. The
 * class declares no fields, so nothing is stored or shared here and every read repeats the call.
 * Each key is the property's own name written as a string literal. The properties are ordered by
 * ordinal string comparison of their names, not by numeric value.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The getter has no setter and no backing field, so callers can only read. Each access
        /// calls RC.GetStr again instead of reusing an earlier result. The key is the literal
        /// "RES_TOK_14103", which is the property name character for character. The compiler does
        /// not check that literal against the property name, so a typo in either one still compiles
        /// and only changes which key is looked up.
        /// </summary>
        public static string RES_TOK_14103 { get { return RC.GetStr("RES_TOK_14103"); } }
        /// <summary>
        /// The whole key string goes to RC.GetStr as one value, so "RES_TOK_14104" and
        /// "RES_TOK_14103" are unrelated keys as far as this code is concerned. Their numeric
        /// closeness plays no part in the lookup.
        /// </summary>
        public static string RES_TOK_14104 { get { return RC.GetStr("RES_TOK_14104"); } }
        public static string RES_TOK_14105 { get { return RC.GetStr("RES_TOK_14105"); } }
        public static string RES_TOK_14106 { get { return RC.GetStr("RES_TOK_14106"); } }
        /// <summary>
        /// Renaming this property changes only the name callers use in C#. The key sent at runtime
        /// stays "RES_TOK_14107" unless the literal is edited too. Keeping the two identical is
        /// what keeps the name-to-key mapping readable across the whole file.
        /// </summary>
        public static string RES_TOK_14107 { get { return RC.GetStr("RES_TOK_14107"); } }
        public static string RES_TOK_14108 { get { return RC.GetStr("RES_TOK_14108"); } }
        public static string RES_TOK_14109 { get { return RC.GetStr("RES_TOK_14109"); } }
        /// <summary>
        /// RES_TOK_1411 sits after RES_TOK_14109 because names are compared character by character.
        /// Both start with "RES_TOK_141", and the next character is '1' for this name and '0' for
        /// the earlier one, so this name sorts later. Its key is the 12-character string
        /// "RES_TOK_1411", not "RES_TOK_14110", which is the next property down.
        /// </summary>
        public static string RES_TOK_1411 { get { return RC.GetStr("RES_TOK_1411"); } }
        /// <summary>
        /// This key and the previous one share the prefix "RES_TOK_1411". The lookup uses the full
        /// literal, so "RES_TOK_14110" and "RES_TOK_1411" reach RC.GetStr as different strings, and
        /// neither one stands in for the other.
        /// </summary>
        public static string RES_TOK_14110 { get { return RC.GetStr("RES_TOK_14110"); } }
        public static string RES_TOK_14111 { get { return RC.GetStr("RES_TOK_14111"); } }
        public static string RES_TOK_14112 { get { return RC.GetStr("RES_TOK_14112"); } }
        public static string RES_TOK_14113 { get { return RC.GetStr("RES_TOK_14113"); } }
        public static string RES_TOK_14114 { get { return RC.GetStr("RES_TOK_14114"); } }
        public static string RES_TOK_14115 { get { return RC.GetStr("RES_TOK_14115"); } }
        public static string RES_TOK_14116 { get { return RC.GetStr("RES_TOK_14116"); } }
        public static string RES_TOK_14117 { get { return RC.GetStr("RES_TOK_14117"); } }
        public static string RES_TOK_14118 { get { return RC.GetStr("RES_TOK_14118"); } }
        public static string RES_TOK_14119 { get { return RC.GetStr("RES_TOK_14119"); } }
        /// <summary>
        /// Ordinal ordering again puts a four-digit name after the five-digit run it prefixes.
        /// "RES_TOK_1412" comes after "RES_TOK_14119" because the character after "141" is '2' here
        /// and '1' there. In every case the position in the file does not affect the key.
        /// </summary>
        public static string RES_TOK_1412 { get { return RC.GetStr("RES_TOK_1412"); } }
        public static string RES_TOK_14120 { get { return RC.GetStr("RES_TOK_14120"); } }
        public static string RES_TOK_14121 { get { return RC.GetStr("RES_TOK_14121"); } }
        public static string RES_TOK_14122 { get { return RC.GetStr("RES_TOK_14122"); } }
        public static string RES_TOK_14123 { get { return RC.GetStr("RES_TOK_14123"); } }
        public static string RES_TOK_14124 { get { return RC.GetStr("RES_TOK_14124"); } }
        public static string RES_TOK_14125 { get { return RC.GetStr("RES_TOK_14125"); } }
        public static string RES_TOK_14126 { get { return RC.GetStr("RES_TOK_14126"); } }
        public static string RES_TOK_14127 { get { return RC.GetStr("RES_TOK_14127"); } }
        public static string RES_TOK_14128 { get { return RC.GetStr("RES_TOK_14128"); } }
        public static string RES_TOK_14129 { get { return RC.GetStr("RES_TOK_14129"); } }
        /// <summary>
        /// Same pattern as the 1411 and 1412 entries. The four-digit name "RES_TOK_1413" follows
        /// all names beginning "RES_TOK_1412", then the five-digit names "RES_TOK_1413x" follow it.
        /// </summary>
        public static string RES_TOK_1413 { get { return RC.GetStr("RES_TOK_1413"); } }
        public static string RES_TOK_14130 { get { return RC.GetStr("RES_TOK_14130"); } }
        public static string RES_TOK_14131 { get { return RC.GetStr("RES_TOK_14131"); } }
        public static string RES_TOK_14132 { get { return RC.GetStr("RES_TOK_14132"); } }
        public static string RES_TOK_14133 { get { return RC.GetStr("RES_TOK_14133"); } }
        public static string RES_TOK_14134 { get { return RC.GetStr("RES_TOK_14134"); } }
        public static string RES_TOK_14135 { get { return RC.GetStr("RES_TOK_14135"); } }
        public static string RES_TOK_14136 { get { return RC.GetStr("RES_TOK_14136"); } }
        public static string RES_TOK_14137 { get { return RC.GetStr("RES_TOK_14137"); } }
        public static string RES_TOK_14138 { get { return RC.GetStr("RES_TOK_14138"); } }
        public static string RES_TOK_14139 { get { return RC.GetStr("RES_TOK_14139"); } }
        /// <summary>
        /// "RES_TOK_1414" opens its group, and the five-digit "RES_TOK_1414x" names come after it.
        /// A shorter name that is a prefix of a longer one always sorts first under ordinal
        /// comparison.
        /// </summary>
        public static string RES_TOK_1414 { get { return RC.GetStr("RES_TOK_1414"); } }
        public static string RES_TOK_14140 { get { return RC.GetStr("RES_TOK_14140"); } }
        public static string RES_TOK_14141 { get { return RC.GetStr("RES_TOK_14141"); } }
        public static string RES_TOK_14142 { get { return RC.GetStr("RES_TOK_14142"); } }
        public static string RES_TOK_14143 { get { return RC.GetStr("RES_TOK_14143"); } }
        public static string RES_TOK_14144 { get { return RC.GetStr("RES_TOK_14144"); } }
        public static string RES_TOK_14145 { get { return RC.GetStr("RES_TOK_14145"); } }
        public static string RES_TOK_14146 { get { return RC.GetStr("RES_TOK_14146"); } }
        public static string RES_TOK_14147 { get { return RC.GetStr("RES_TOK_14147"); } }
        public static string RES_TOK_14148 { get { return RC.GetStr("RES_TOK_14148"); } }
        /// <summary>
        /// After "RES_TOK_14148" the next name in ordinal order here is "RES_TOK_1415". Comparing
        /// the fourth digit, '4' against '5', decides the order. From this point the run continues
        /// with four-digit names.
        /// </summary>
        public static string RES_TOK_1415 { get { return RC.GetStr("RES_TOK_1415"); } }
        public static string RES_TOK_1416 { get { return RC.GetStr("RES_TOK_1416"); } }
        public static string RES_TOK_1417 { get { return RC.GetStr("RES_TOK_1417"); } }
        public static string RES_TOK_1418 { get { return RC.GetStr("RES_TOK_1418"); } }
        public static string RES_TOK_1419 { get { return RC.GetStr("RES_TOK_1419"); } }
        /// <summary>
        /// "RES_TOK_142" has only three digits but appears after "RES_TOK_1419". Comparing "142"
        /// with "1419", the third characters are '2' and '1', so "1419" sorts first. A numeric
        /// reading would place 142 far earlier, so file position is not a guide to numeric value.
        /// </summary>
        public static string RES_TOK_142 { get { return RC.GetStr("RES_TOK_142"); } }
        public static string RES_TOK_1420 { get { return RC.GetStr("RES_TOK_1420"); } }
        public static string RES_TOK_1421 { get { return RC.GetStr("RES_TOK_1421"); } }
        public static string RES_TOK_1422 { get { return RC.GetStr("RES_TOK_1422"); } }
        public static string RES_TOK_1423 { get { return RC.GetStr("RES_TOK_1423"); } }
        public static string RES_TOK_1424 { get { return RC.GetStr("RES_TOK_1424"); } }
        public static string RES_TOK_1425 { get { return RC.GetStr("RES_TOK_1425"); } }
        public static string RES_TOK_1426 { get { return RC.GetStr("RES_TOK_1426"); } }
        public static string RES_TOK_1427 { get { return RC.GetStr("RES_TOK_1427"); } }
        public static string RES_TOK_1428 { get { return RC.GetStr("RES_TOK_1428"); } }
        public static string RES_TOK_1429 { get { return RC.GetStr("RES_TOK_1429"); } }
        /// <summary>
        /// The three-digit key "RES_TOK_143" follows "RES_TOK_1429" for the same reason: at the
        /// third digit, '3' is greater than '2'. The getter still forwards exactly this literal and
        /// nothing derived from its position.
        /// </summary>
        public static string RES_TOK_143 { get { return RC.GetStr("RES_TOK_143"); } }
        public static string RES_TOK_1430 { get { return RC.GetStr("RES_TOK_1430"); } }
        public static string RES_TOK_1431 { get { return RC.GetStr("RES_TOK_1431"); } }
        public static string RES_TOK_1432 { get { return RC.GetStr("RES_TOK_1432"); } }
        public static string RES_TOK_1433 { get { return RC.GetStr("RES_TOK_1433"); } }
        public static string RES_TOK_1434 { get { return RC.GetStr("RES_TOK_1434"); } }
        public static string RES_TOK_1435 { get { return RC.GetStr("RES_TOK_1435"); } }
        public static string RES_TOK_1436 { get { return RC.GetStr("RES_TOK_1436"); } }
        public static string RES_TOK_1437 { get { return RC.GetStr("RES_TOK_1437"); } }
        public static string RES_TOK_1438 { get { return RC.GetStr("RES_TOK_1438"); } }
        public static string RES_TOK_1439 { get { return RC.GetStr("RES_TOK_1439"); } }
        /// <summary>
        /// "RES_TOK_144" begins a group that holds four-digit names such as "RES_TOK_1440" and
        /// five-digit names such as "RES_TOK_14400". Each of these is its own key passed verbatim
        /// to RC.GetStr.
        /// </summary>
        public static string RES_TOK_144 { get { return RC.GetStr("RES_TOK_144"); } }
        public static string RES_TOK_1440 { get { return RC.GetStr("RES_TOK_1440"); } }
        /// <summary>
        /// "RES_TOK_14400" follows "RES_TOK_1440" because the shorter name is a prefix of the
        /// longer one. The five-digit run then continues up to "RES_TOK_14409" before
        /// "RES_TOK_1441" appears.
        /// </summary>
        public static string RES_TOK_14400 { get { return RC.GetStr("RES_TOK_14400"); } }
        public static string RES_TOK_14401 { get { return RC.GetStr("RES_TOK_14401"); } }
        public static string RES_TOK_14402 { get { return RC.GetStr("RES_TOK_14402"); } }
        public static string RES_TOK_14403 { get { return RC.GetStr("RES_TOK_14403"); } }
        public static string RES_TOK_14404 { get { return RC.GetStr("RES_TOK_14404"); } }
        public static string RES_TOK_14405 { get { return RC.GetStr("RES_TOK_14405"); } }
        public static string RES_TOK_14406 { get { return RC.GetStr("RES_TOK_14406"); } }
        public static string RES_TOK_14407 { get { return RC.GetStr("RES_TOK_14407"); } }
        public static string RES_TOK_14408 { get { return RC.GetStr("RES_TOK_14408"); } }
        public static string RES_TOK_14409 { get { return RC.GetStr("RES_TOK_14409"); } }
        /// <summary>
        /// "RES_TOK_1441" comes after "RES_TOK_14409": both share "RES_TOK_144", and then '1' is
        /// greater than '0'. The next line returns to five-digit names that begin with this same
        /// prefix.
        /// </summary>
        public static string RES_TOK_1441 { get { return RC.GetStr("RES_TOK_1441"); } }
        public static string RES_TOK_14410 { get { return RC.GetStr("RES_TOK_14410"); } }
        public static string RES_TOK_14411 { get { return RC.GetStr("RES_TOK_14411"); } }
        public static string RES_TOK_14412 { get { return RC.GetStr("RES_TOK_14412"); } }
        public static string RES_TOK_14413 { get { return RC.GetStr("RES_TOK_14413"); } }
        public static string RES_TOK_14414 { get { return RC.GetStr("RES_TOK_14414"); } }
        public static string RES_TOK_14415 { get { return RC.GetStr("RES_TOK_14415"); } }
        public static string RES_TOK_14416 { get { return RC.GetStr("RES_TOK_14416"); } }
        public static string RES_TOK_14417 { get { return RC.GetStr("RES_TOK_14417"); } }
        public static string RES_TOK_14418 { get { return RC.GetStr("RES_TOK_14418"); } }
        public static string RES_TOK_14419 { get { return RC.GetStr("RES_TOK_14419"); } }
        public static string RES_TOK_14420 { get { return RC.GetStr("RES_TOK_14420"); } }
        public static string RES_TOK_14421 { get { return RC.GetStr("RES_TOK_14421"); } }
        public static string RES_TOK_14422 { get { return RC.GetStr("RES_TOK_14422"); } }
        public static string RES_TOK_14423 { get { return RC.GetStr("RES_TOK_14423"); } }
        public static string RES_TOK_14424 { get { return RC.GetStr("RES_TOK_14424"); } }
        public static string RES_TOK_14425 { get { return RC.GetStr("RES_TOK_14425"); } }
        public static string RES_TOK_14426 { get { return RC.GetStr("RES_TOK_14426"); } }
        public static string RES_TOK_14427 { get { return RC.GetStr("RES_TOK_14427"); } }
        public static string RES_TOK_14428 { get { return RC.GetStr("RES_TOK_14428"); } }
        public static string RES_TOK_14429 { get { return RC.GetStr("RES_TOK_14429"); } }
        /// <summary>
        /// The key here is "RES_TOK_1443", and it comes after "RES_TOK_14429" in ordinal order. As
        /// with every entry, the string given to RC.GetStr matches the property name exactly.
        /// </summary>
        public static string RES_TOK_1443 { get { return RC.GetStr("RES_TOK_1443"); } }
        public static string RES_TOK_14430 { get { return RC.GetStr("RES_TOK_14430"); } }
        public static string RES_TOK_14431 { get { return RC.GetStr("RES_TOK_14431"); } }
        public static string RES_TOK_14432 { get { return RC.GetStr("RES_TOK_14432"); } }
        public static string RES_TOK_14433 { get { return RC.GetStr("RES_TOK_14433"); } }
        public static string RES_TOK_14434 { get { return RC.GetStr("RES_TOK_14434"); } }
        public static string RES_TOK_14435 { get { return RC.GetStr("RES_TOK_14435"); } }
        public static string RES_TOK_14436 { get { return RC.GetStr("RES_TOK_14436"); } }
        public static string RES_TOK_14437 { get { return RC.GetStr("RES_TOK_14437"); } }
        public static string RES_TOK_14438 { get { return RC.GetStr("RES_TOK_14438"); } }
        public static string RES_TOK_14439 { get { return RC.GetStr("RES_TOK_14439"); } }
        /// <summary>
        /// "RES_TOK_1444" and "RES_TOK_14440" through "RES_TOK_14449" share a prefix but are
        /// separate keys. Changing the digits of any one literal would make that property fetch a
        /// different entry.
        /// </summary>
        public static string RES_TOK_1444 { get { return RC.GetStr("RES_TOK_1444"); } }
        public static string RES_TOK_14440 { get { return RC.GetStr("RES_TOK_14440"); } }
        public static string RES_TOK_14441 { get { return RC.GetStr("RES_TOK_14441"); } }
        public static string RES_TOK_14442 { get { return RC.GetStr("RES_TOK_14442"); } }
        public static string RES_TOK_14443 { get { return RC.GetStr("RES_TOK_14443"); } }
        public static string RES_TOK_14444 { get { return RC.GetStr("RES_TOK_14444"); } }
        public static string RES_TOK_14445 { get { return RC.GetStr("RES_TOK_14445"); } }
        public static string RES_TOK_14446 { get { return RC.GetStr("RES_TOK_14446"); } }
        public static string RES_TOK_14447 { get { return RC.GetStr("RES_TOK_14447"); } }
        public static string RES_TOK_14448 { get { return RC.GetStr("RES_TOK_14448"); } }
        public static string RES_TOK_14449 { get { return RC.GetStr("RES_TOK_14449"); } }
        public static string RES_TOK_1445 { get { return RC.GetStr("RES_TOK_1445"); } }
        public static string RES_TOK_14450 { get { return RC.GetStr("RES_TOK_14450"); } }
        public static string RES_TOK_14451 { get { return RC.GetStr("RES_TOK_14451"); } }
        public static string RES_TOK_14452 { get { return RC.GetStr("RES_TOK_14452"); } }
        public static string RES_TOK_14453 { get { return RC.GetStr("RES_TOK_14453"); } }
        public static string RES_TOK_14454 { get { return RC.GetStr("RES_TOK_14454"); } }
        public static string RES_TOK_14455 { get { return RC.GetStr("RES_TOK_14455"); } }
        public static string RES_TOK_14456 { get { return RC.GetStr("RES_TOK_14456"); } }
        public static string RES_TOK_14457 { get { return RC.GetStr("RES_TOK_14457"); } }
        public static string RES_TOK_14458 { get { return RC.GetStr("RES_TOK_14458"); } }
        public static string RES_TOK_14459 { get { return RC.GetStr("RES_TOK_14459"); } }
        /// <summary>
        /// This getter keeps the same shape as the others: one call, no branching and no handling
        /// of the result. Whatever RC.GetStr returns for "RES_TOK_1446", including any unusual
        /// value, reaches the caller unchanged.
        /// </summary>
        public static string RES_TOK_1446 { get { return RC.GetStr("RES_TOK_1446"); } }
        public static string RES_TOK_14460 { get { return RC.GetStr("RES_TOK_14460"); } }
        public static string RES_TOK_14461 { get { return RC.GetStr("RES_TOK_14461"); } }
        public static string RES_TOK_14462 { get { return RC.GetStr("RES_TOK_14462"); } }
        public static string RES_TOK_14463 { get { return RC.GetStr("RES_TOK_14463"); } }
        public static string RES_TOK_14464 { get { return RC.GetStr("RES_TOK_14464"); } }
        public static string RES_TOK_14465 { get { return RC.GetStr("RES_TOK_14465"); } }
        public static string RES_TOK_14466 { get { return RC.GetStr("RES_TOK_14466"); } }
        public static string RES_TOK_14467 { get { return RC.GetStr("RES_TOK_14467"); } }
        public static string RES_TOK_14468 { get { return RC.GetStr("RES_TOK_14468"); } }
        public static string RES_TOK_14469 { get { return RC.GetStr("RES_TOK_14469"); } }
        public static string RES_TOK_1447 { get { return RC.GetStr("RES_TOK_1447"); } }
        public static string RES_TOK_14470 { get { return RC.GetStr("RES_TOK_14470"); } }
        public static string RES_TOK_14471 { get { return RC.GetStr("RES_TOK_14471"); } }
        public static string RES_TOK_14472 { get { return RC.GetStr("RES_TOK_14472"); } }
        public static string RES_TOK_14473 { get { return RC.GetStr("RES_TOK_14473"); } }
        public static string RES_TOK_14474 { get { return RC.GetStr("RES_TOK_14474"); } }
        public static string RES_TOK_14475 { get { return RC.GetStr("RES_TOK_14475"); } }
        public static string RES_TOK_14476 { get { return RC.GetStr("RES_TOK_14476"); } }
        public static string RES_TOK_14477 { get { return RC.GetStr("RES_TOK_14477"); } }
        public static string RES_TOK_14478 { get { return RC.GetStr("RES_TOK_14478"); } }
        public static string RES_TOK_14479 { get { return RC.GetStr("RES_TOK_14479"); } }
        public static string RES_TOK_1448 { get { return RC.GetStr("RES_TOK_1448"); } }
        public static string RES_TOK_14480 { get { return RC.GetStr("RES_TOK_14480"); } }
        public static string RES_TOK_14481 { get { return RC.GetStr("RES_TOK_14481"); } }
        public static string RES_TOK_14482 { get { return RC.GetStr("RES_TOK_14482"); } }
        public static string RES_TOK_14483 { get { return RC.GetStr("RES_TOK_14483"); } }
        /// <summary>
        /// The getter forwards "RES_TOK_14486" exactly as written. Because the property name and
        /// the literal are separate tokens, each one has to be updated by hand if the key ever
        /// changes.
        /// </summary>
        public static string RES_TOK_14486 { get { return RC.GetStr("RES_TOK_14486"); } }
        public static string RES_TOK_14487 { get { return RC.GetStr("RES_TOK_14487"); } }
        public static string RES_TOK_14488 { get { return RC.GetStr("RES_TOK_14488"); } }
        public static string RES_TOK_14489 { get { return RC.GetStr("RES_TOK_14489"); } }
        public static string RES_TOK_1449 { get { return RC.GetStr("RES_TOK_1449"); } }
        public static string RES_TOK_14490 { get { return RC.GetStr("RES_TOK_14490"); } }
        public static string RES_TOK_14491 { get { return RC.GetStr("RES_TOK_14491"); } }
        public static string RES_TOK_14492 { get { return RC.GetStr("RES_TOK_14492"); } }
        public static string RES_TOK_14493 { get { return RC.GetStr("RES_TOK_14493"); } }
        public static string RES_TOK_14494 { get { return RC.GetStr("RES_TOK_14494"); } }
        public static string RES_TOK_14495 { get { return RC.GetStr("RES_TOK_14495"); } }
        public static string RES_TOK_14496 { get { return RC.GetStr("RES_TOK_14496"); } }
        public static string RES_TOK_14497 { get { return RC.GetStr("RES_TOK_14497"); } }
        public static string RES_TOK_14498 { get { return RC.GetStr("RES_TOK_14498"); } }
        public static string RES_TOK_14499 { get { return RC.GetStr("RES_TOK_14499"); } }
        /// <summary>
        /// "RES_TOK_145" appears after "RES_TOK_14499": at the third digit, '5' is greater than
        /// '4'. It then opens a group containing "RES_TOK_1450" and the five-digit "RES_TOK_1450x"
        /// names.
        /// </summary>
        public static string RES_TOK_145 { get { return RC.GetStr("RES_TOK_145"); } }
        public static string RES_TOK_1450 { get { return RC.GetStr("RES_TOK_1450"); } }
        /// <summary>
        /// "RES_TOK_14500" follows its prefix "RES_TOK_1450" under ordinal comparison. Its key is a
        /// separate string passed in full, so the shared prefix does not link the two lookups.
        /// </summary>
        public static string RES_TOK_14500 { get { return RC.GetStr("RES_TOK_14500"); } }
        public static string RES_TOK_14501 { get { return RC.GetStr("RES_TOK_14501"); } }
        public static string RES_TOK_14502 { get { return RC.GetStr("RES_TOK_14502"); } }
        public static string RES_TOK_14503 { get { return RC.GetStr("RES_TOK_14503"); } }
        public static string RES_TOK_14504 { get { return RC.GetStr("RES_TOK_14504"); } }
        public static string RES_TOK_14505 { get { return RC.GetStr("RES_TOK_14505"); } }
        public static string RES_TOK_14506 { get { return RC.GetStr("RES_TOK_14506"); } }
        public static string RES_TOK_14507 { get { return RC.GetStr("RES_TOK_14507"); } }
        public static string RES_TOK_14508 { get { return RC.GetStr("RES_TOK_14508"); } }
        public static string RES_TOK_14509 { get { return RC.GetStr("RES_TOK_14509"); } }
        /// <summary>
        /// "RES_TOK_1451" follows "RES_TOK_14509" because the character after "RES_TOK_145" is '1'
        /// here and '0' there. The interleaving of four- and five-digit names continues in this way
        /// through the 1455x group.
        /// </summary>
        public static string RES_TOK_1451 { get { return RC.GetStr("RES_TOK_1451"); } }
        public static string RES_TOK_14510 { get { return RC.GetStr("RES_TOK_14510"); } }
        public static string RES_TOK_14511 { get { return RC.GetStr("RES_TOK_14511"); } }
        public static string RES_TOK_14512 { get { return RC.GetStr("RES_TOK_14512"); } }
        public static string RES_TOK_14513 { get { return RC.GetStr("RES_TOK_14513"); } }
        public static string RES_TOK_14514 { get { return RC.GetStr("RES_TOK_14514"); } }
        public static string RES_TOK_14515 { get { return RC.GetStr("RES_TOK_14515"); } }
        public static string RES_TOK_14516 { get { return RC.GetStr("RES_TOK_14516"); } }
        public static string RES_TOK_14517 { get { return RC.GetStr("RES_TOK_14517"); } }
        public static string RES_TOK_14518 { get { return RC.GetStr("RES_TOK_14518"); } }
        public static string RES_TOK_14519 { get { return RC.GetStr("RES_TOK_14519"); } }
        public static string RES_TOK_1452 { get { return RC.GetStr("RES_TOK_1452"); } }
        public static string RES_TOK_14520 { get { return RC.GetStr("RES_TOK_14520"); } }
        public static string RES_TOK_14521 { get { return RC.GetStr("RES_TOK_14521"); } }
        public static string RES_TOK_14522 { get { return RC.GetStr("RES_TOK_14522"); } }
        public static string RES_TOK_14523 { get { return RC.GetStr("RES_TOK_14523"); } }
        public static string RES_TOK_14524 { get { return RC.GetStr("RES_TOK_14524"); } }
        public static string RES_TOK_14525 { get { return RC.GetStr("RES_TOK_14525"); } }
        public static string RES_TOK_14526 { get { return RC.GetStr("RES_TOK_14526"); } }
        public static string RES_TOK_14527 { get { return RC.GetStr("RES_TOK_14527"); } }
        public static string RES_TOK_14528 { get { return RC.GetStr("RES_TOK_14528"); } }
        public static string RES_TOK_14529 { get { return RC.GetStr("RES_TOK_14529"); } }
        public static string RES_TOK_1453 { get { return RC.GetStr("RES_TOK_1453"); } }
        public static string RES_TOK_14530 { get { return RC.GetStr("RES_TOK_14530"); } }
        public static string RES_TOK_14531 { get { return RC.GetStr("RES_TOK_14531"); } }
        public static string RES_TOK_14532 { get { return RC.GetStr("RES_TOK_14532"); } }
        public static string RES_TOK_14533 { get { return RC.GetStr("RES_TOK_14533"); } }
        public static string RES_TOK_14534 { get { return RC.GetStr("RES_TOK_14534"); } }
        public static string RES_TOK_14535 { get { return RC.GetStr("RES_TOK_14535"); } }
        public static string RES_TOK_14536 { get { return RC.GetStr("RES_TOK_14536"); } }
        public static string RES_TOK_14537 { get { return RC.GetStr("RES_TOK_14537"); } }
        public static string RES_TOK_14538 { get { return RC.GetStr("RES_TOK_14538"); } }
        public static string RES_TOK_14539 { get { return RC.GetStr("RES_TOK_14539"); } }
        public static string RES_TOK_1454 { get { return RC.GetStr("RES_TOK_1454"); } }
        public static string RES_TOK_14540 { get { return RC.GetStr("RES_TOK_14540"); } }
        public static string RES_TOK_14541 { get { return RC.GetStr("RES_TOK_14541"); } }
        public static string RES_TOK_14542 { get { return RC.GetStr("RES_TOK_14542"); } }
        public static string RES_TOK_14543 { get { return RC.GetStr("RES_TOK_14543"); } }
        public static string RES_TOK_14544 { get { return RC.GetStr("RES_TOK_14544"); } }
        public static string RES_TOK_14545 { get { return RC.GetStr("RES_TOK_14545"); } }
        public static string RES_TOK_14546 { get { return RC.GetStr("RES_TOK_14546"); } }
        public static string RES_TOK_14547 { get { return RC.GetStr("RES_TOK_14547"); } }
        public static string RES_TOK_14548 { get { return RC.GetStr("RES_TOK_14548"); } }
        public static string RES_TOK_14549 { get { return RC.GetStr("RES_TOK_14549"); } }
        public static string RES_TOK_1455 { get { return RC.GetStr("RES_TOK_1455"); } }
        public static string RES_TOK_14550 { get { return RC.GetStr("RES_TOK_14550"); } }
        public static string RES_TOK_14551 { get { return RC.GetStr("RES_TOK_14551"); } }
        public static string RES_TOK_14552 { get { return RC.GetStr("RES_TOK_14552"); } }
        public static string RES_TOK_14553 { get { return RC.GetStr("RES_TOK_14553"); } }
        public static string RES_TOK_14554 { get { return RC.GetStr("RES_TOK_14554"); } }
        public static string RES_TOK_14555 { get { return RC.GetStr("RES_TOK_14555"); } }
        public static string RES_TOK_14556 { get { return RC.GetStr("RES_TOK_14556"); } }
        /// <summary>
        /// After "RES_TOK_14556" the next entry is "RES_TOK_1456". The fourth digits, '5' and '6',
        /// decide the order, and from here the entries run as four-digit names again.
        /// </summary>
        public static string RES_TOK_1456 { get { return RC.GetStr("RES_TOK_1456"); } }
        public static string RES_TOK_1457 { get { return RC.GetStr("RES_TOK_1457"); } }
        public static string RES_TOK_1458 { get { return RC.GetStr("RES_TOK_1458"); } }
        public static string RES_TOK_1459 { get { return RC.GetStr("RES_TOK_1459"); } }
        /// <summary>
        /// "RES_TOK_146" follows "RES_TOK_1459" because the third character '6' is greater than
        /// '5'. This three-digit key is passed to RC.GetStr as written, with no padding or
        /// conversion.
        /// </summary>
        public static string RES_TOK_146 { get { return RC.GetStr("RES_TOK_146"); } }
        public static string RES_TOK_1460 { get { return RC.GetStr("RES_TOK_1460"); } }
        public static string RES_TOK_1461 { get { return RC.GetStr("RES_TOK_1461"); } }
        public static string RES_TOK_1462 { get { return RC.GetStr("RES_TOK_1462"); } }
        public static string RES_TOK_1463 { get { return RC.GetStr("RES_TOK_1463"); } }
        public static string RES_TOK_1464 { get { return RC.GetStr("RES_TOK_1464"); } }
        public static string RES_TOK_1465 { get { return RC.GetStr("RES_TOK_1465"); } }
        public static string RES_TOK_1466 { get { return RC.GetStr("RES_TOK_1466"); } }
        public static string RES_TOK_1467 { get { return RC.GetStr("RES_TOK_1467"); } }
        public static string RES_TOK_1468 { get { return RC.GetStr("RES_TOK_1468"); } }
        public static string RES_TOK_1469 { get { return RC.GetStr("RES_TOK_1469"); } }
        public static string RES_TOK_147 { get { return RC.GetStr("RES_TOK_147"); } }
        public static string RES_TOK_1470 { get { return RC.GetStr("RES_TOK_1470"); } }
        /// <summary>
        /// "RES_TOK_14700" sits between "RES_TOK_1470" and "RES_TOK_1471". It follows
        /// "RES_TOK_1470" because that name is its prefix. It precedes "RES_TOK_1471" because the
        /// fourth digit '0' is less than '1'.
        /// </summary>
        public static string RES_TOK_14700 { get { return RC.GetStr("RES_TOK_14700"); } }
        public static string RES_TOK_1471 { get { return RC.GetStr("RES_TOK_1471"); } }
        public static string RES_TOK_1472 { get { return RC.GetStr("RES_TOK_1472"); } }
        public static string RES_TOK_1473 { get { return RC.GetStr("RES_TOK_1473"); } }
        public static string RES_TOK_1474 { get { return RC.GetStr("RES_TOK_1474"); } }
        public static string RES_TOK_1475 { get { return RC.GetStr("RES_TOK_1475"); } }
        public static string RES_TOK_1476 { get { return RC.GetStr("RES_TOK_1476"); } }
        public static string RES_TOK_1477 { get { return RC.GetStr("RES_TOK_1477"); } }
        public static string RES_TOK_1478 { get { return RC.GetStr("RES_TOK_1478"); } }
        public static string RES_TOK_1479 { get { return RC.GetStr("RES_TOK_1479"); } }
        /// <summary>
        /// "RES_TOK_148" follows "RES_TOK_1479" by the same rule as the 143 and 146 entries: the
        /// third character '8' is greater than '7'.
        /// </summary>
        public static string RES_TOK_148 { get { return RC.GetStr("RES_TOK_148"); } }
        public static string RES_TOK_1480 { get { return RC.GetStr("RES_TOK_1480"); } }
        public static string RES_TOK_1481 { get { return RC.GetStr("RES_TOK_1481"); } }
        public static string RES_TOK_1482 { get { return RC.GetStr("RES_TOK_1482"); } }
        public static string RES_TOK_1483 { get { return RC.GetStr("RES_TOK_1483"); } }
        /// <summary>
        /// "RES_TOK_1484" is the last entry in ordinal order within this declaration of RS. Because
        /// RS is partial, its members can be declared across several partial declarations that
        /// compile into one type, so every property name must be unique across all of them.
        /// </summary>
        public static string RES_TOK_1484 { get { return RC.GetStr("RES_TOK_1484"); } }

    }
}
