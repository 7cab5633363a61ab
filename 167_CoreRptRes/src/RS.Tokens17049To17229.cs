/*
 * Exposes a block of read-only static string properties on RS, each of which passes RC.GetStr a
 * key that is the exact text of its own name and returns whatever that call gives back. No field,
 * cache or other state is held in these members, so every read makes a fresh call and the caller
 * gets the value RC.GetStr returns at that moment. The properties do not depend on one another and
 * can be read in any order. They are listed in ordinal string order of their keys, not numeric
 * order, which is why short keys such as RES_TOK_1705 and RES_TOK_171 sit among the five-digit
 * ones.
 */
using Core.Sys;

namespace Core.Rpt.Res{
public static partial class RS{

/// <summary>
/// Only the string literal ties this property to its lookup, since the getter does nothing but make
/// the call. In every property of this block the literal and the property name are identical.
/// Renaming the property alone leaves the lookup key unchanged, and editing the literal alone
/// changes what the property returns while its name stays the same. The NotNull attribute is
/// metadata: it adds no check to this getter, so the non-null promise rests on what RC.GetStr
/// returns.
/// </summary>
[NotNull]public static string RES_TOK_17049{get{return RC.GetStr("RES_TOK_17049");}}
/// <summary>
/// RES_TOK_1705 comes straight after RES_TOK_17049 because ordering compares characters left to
/// right. After the shared prefix, 1704 and 1705 differ at the fourth digit, so the four-digit key
/// sorts after every key starting with 1704. It also sorts before RES_TOK_17050, because a string
/// that is a prefix of a longer one comes first.
/// </summary>
[NotNull]public static string RES_TOK_1705{get{return RC.GetStr("RES_TOK_1705");}}
/// <summary>
/// This is a property rather than a static readonly field, so nothing is captured when the type
/// initialises. RC.GetStr runs each time the getter is read, so two reads can return different
/// strings if that call's result changes between them.
/// </summary>
[NotNull]public static string RES_TOK_17050{get{return RC.GetStr("RES_TOK_17050");}}
[NotNull]public static string RES_TOK_17051{get{return RC.GetStr("RES_TOK_17051");}}
[NotNull]public static string RES_TOK_17052{get{return RC.GetStr("RES_TOK_17052");}}
[NotNull]public static string RES_TOK_17053{get{return RC.GetStr("RES_TOK_17053");}}
[NotNull]public static string RES_TOK_17054{get{return RC.GetStr("RES_TOK_17054");}}
[NotNull]public static string RES_TOK_17055{get{return RC.GetStr("RES_TOK_17055");}}
[NotNull]public static string RES_TOK_17056{get{return RC.GetStr("RES_TOK_17056");}}
[NotNull]public static string RES_TOK_17057{get{return RC.GetStr("RES_TOK_17057");}}
[NotNull]public static string RES_TOK_17058{get{return RC.GetStr("RES_TOK_17058");}}
[NotNull]public static string RES_TOK_17059{get{return RC.GetStr("RES_TOK_17059");}}
/// <summary>
/// The same rule repeats here. RES_TOK_1706 follows RES_TOK_17059 because 1706 beats 1705 at the
/// fourth digit, and it precedes RES_TOK_17060 because it is that key's prefix.
/// </summary>
[NotNull]public static string RES_TOK_1706{get{return RC.GetStr("RES_TOK_1706");}}
[NotNull]public static string RES_TOK_17060{get{return RC.GetStr("RES_TOK_17060");}}
[NotNull]public static string RES_TOK_17061{get{return RC.GetStr("RES_TOK_17061");}}
[NotNull]public static string RES_TOK_17062{get{return RC.GetStr("RES_TOK_17062");}}
[NotNull]public static string RES_TOK_17063{get{return RC.GetStr("RES_TOK_17063");}}
[NotNull]public static string RES_TOK_17064{get{return RC.GetStr("RES_TOK_17064");}}
[NotNull]public static string RES_TOK_17065{get{return RC.GetStr("RES_TOK_17065");}}
[NotNull]public static string RES_TOK_17066{get{return RC.GetStr("RES_TOK_17066");}}
[NotNull]public static string RES_TOK_17067{get{return RC.GetStr("RES_TOK_17067");}}
[NotNull]public static string RES_TOK_17068{get{return RC.GetStr("RES_TOK_17068");}}
[NotNull]public static string RES_TOK_17069{get{return RC.GetStr("RES_TOK_17069");}}
/// <summary>
/// The pattern holds for each four-digit key: RES_TOK_1707 sits after RES_TOK_17069 and before
/// RES_TOK_17070, just as 1708 and 1709 do further down.
/// </summary>
[NotNull]public static string RES_TOK_1707{get{return RC.GetStr("RES_TOK_1707");}}
[NotNull]public static string RES_TOK_17070{get{return RC.GetStr("RES_TOK_17070");}}
[NotNull]public static string RES_TOK_17071{get{return RC.GetStr("RES_TOK_17071");}}
[NotNull]public static string RES_TOK_17072{get{return RC.GetStr("RES_TOK_17072");}}
[NotNull]public static string RES_TOK_17073{get{return RC.GetStr("RES_TOK_17073");}}
[NotNull]public static string RES_TOK_17074{get{return RC.GetStr("RES_TOK_17074");}}
[NotNull]public static string RES_TOK_17075{get{return RC.GetStr("RES_TOK_17075");}}
[NotNull]public static string RES_TOK_17076{get{return RC.GetStr("RES_TOK_17076");}}
[NotNull]public static string RES_TOK_17077{get{return RC.GetStr("RES_TOK_17077");}}
[NotNull]public static string RES_TOK_17078{get{return RC.GetStr("RES_TOK_17078");}}
[NotNull]public static string RES_TOK_17079{get{return RC.GetStr("RES_TOK_17079");}}
[NotNull]public static string RES_TOK_1708{get{return RC.GetStr("RES_TOK_1708");}}
[NotNull]public static string RES_TOK_17080{get{return RC.GetStr("RES_TOK_17080");}}
[NotNull]public static string RES_TOK_17081{get{return RC.GetStr("RES_TOK_17081");}}
[NotNull]public static string RES_TOK_17082{get{return RC.GetStr("RES_TOK_17082");}}
[NotNull]public static string RES_TOK_17083{get{return RC.GetStr("RES_TOK_17083");}}
[NotNull]public static string RES_TOK_17084{get{return RC.GetStr("RES_TOK_17084");}}
[NotNull]public static string RES_TOK_17085{get{return RC.GetStr("RES_TOK_17085");}}
[NotNull]public static string RES_TOK_17086{get{return RC.GetStr("RES_TOK_17086");}}
[NotNull]public static string RES_TOK_17087{get{return RC.GetStr("RES_TOK_17087");}}
[NotNull]public static string RES_TOK_17088{get{return RC.GetStr("RES_TOK_17088");}}
[NotNull]public static string RES_TOK_17089{get{return RC.GetStr("RES_TOK_17089");}}
[NotNull]public static string RES_TOK_1709{get{return RC.GetStr("RES_TOK_1709");}}
[NotNull]public static string RES_TOK_17090{get{return RC.GetStr("RES_TOK_17090");}}
[NotNull]public static string RES_TOK_17091{get{return RC.GetStr("RES_TOK_17091");}}
[NotNull]public static string RES_TOK_17092{get{return RC.GetStr("RES_TOK_17092");}}
[NotNull]public static string RES_TOK_17093{get{return RC.GetStr("RES_TOK_17093");}}
[NotNull]public static string RES_TOK_17094{get{return RC.GetStr("RES_TOK_17094");}}
[NotNull]public static string RES_TOK_17095{get{return RC.GetStr("RES_TOK_17095");}}
[NotNull]public static string RES_TOK_17096{get{return RC.GetStr("RES_TOK_17096");}}
[NotNull]public static string RES_TOK_17097{get{return RC.GetStr("RES_TOK_17097");}}
[NotNull]public static string RES_TOK_17098{get{return RC.GetStr("RES_TOK_17098");}}
[NotNull]public static string RES_TOK_17099{get{return RC.GetStr("RES_TOK_17099");}}
/// <summary>
/// RES_TOK_171 falls between RES_TOK_17099 and RES_TOK_1710. Compared with 17099, the third
/// character 1 beats 0, so 171 sorts after it, and 171 is a prefix of 1710, so it sorts before
/// that. A new property keeps this ordering only if it is placed by this character comparison, not
/// by numeric size.
/// </summary>
[NotNull]public static string RES_TOK_171{get{return RC.GetStr("RES_TOK_171");}}
[NotNull]public static string RES_TOK_1710{get{return RC.GetStr("RES_TOK_1710");}}
/// <summary>
/// From here the keys run RES_TOK_17100 to RES_TOK_17109, then RES_TOK_1711 before RES_TOK_17110,
/// and so on. Each run of ten five-digit keys is preceded by its four-digit prefix, as with
/// RES_TOK_1710 just above.
/// </summary>
[NotNull]public static string RES_TOK_17100{get{return RC.GetStr("RES_TOK_17100");}}
[NotNull]public static string RES_TOK_17101{get{return RC.GetStr("RES_TOK_17101");}}
[NotNull]public static string RES_TOK_17102{get{return RC.GetStr("RES_TOK_17102");}}
[NotNull]public static string RES_TOK_17103{get{return RC.GetStr("RES_TOK_17103");}}
[NotNull]public static string RES_TOK_17104{get{return RC.GetStr("RES_TOK_17104");}}
[NotNull]public static string RES_TOK_17105{get{return RC.GetStr("RES_TOK_17105");}}
[NotNull]public static string RES_TOK_17106{get{return RC.GetStr("RES_TOK_17106");}}
[NotNull]public static string RES_TOK_17107{get{return RC.GetStr("RES_TOK_17107");}}
[NotNull]public static string RES_TOK_17108{get{return RC.GetStr("RES_TOK_17108");}}
[NotNull]public static string RES_TOK_17109{get{return RC.GetStr("RES_TOK_17109");}}
[NotNull]public static string RES_TOK_1711{get{return RC.GetStr("RES_TOK_1711");}}
[NotNull]public static string RES_TOK_17110{get{return RC.GetStr("RES_TOK_17110");}}
[NotNull]public static string RES_TOK_17111{get{return RC.GetStr("RES_TOK_17111");}}
[NotNull]public static string RES_TOK_17112{get{return RC.GetStr("RES_TOK_17112");}}
[NotNull]public static string RES_TOK_17113{get{return RC.GetStr("RES_TOK_17113");}}
[NotNull]public static string RES_TOK_17114{get{return RC.GetStr("RES_TOK_17114");}}
[NotNull]public static string RES_TOK_17115{get{return RC.GetStr("RES_TOK_17115");}}
[NotNull]public static string RES_TOK_17116{get{return RC.GetStr("RES_TOK_17116");}}
[NotNull]public static string RES_TOK_17117{get{return RC.GetStr("RES_TOK_17117");}}
[NotNull]public static string RES_TOK_17118{get{return RC.GetStr("RES_TOK_17118");}}
[NotNull]public static string RES_TOK_17119{get{return RC.GetStr("RES_TOK_17119");}}
[NotNull]public static string RES_TOK_1712{get{return RC.GetStr("RES_TOK_1712");}}
[NotNull]public static string RES_TOK_17120{get{return RC.GetStr("RES_TOK_17120");}}
[NotNull]public static string RES_TOK_17121{get{return RC.GetStr("RES_TOK_17121");}}
[NotNull]public static string RES_TOK_17122{get{return RC.GetStr("RES_TOK_17122");}}
[NotNull]public static string RES_TOK_17123{get{return RC.GetStr("RES_TOK_17123");}}
[NotNull]public static string RES_TOK_17124{get{return RC.GetStr("RES_TOK_17124");}}
[NotNull]public static string RES_TOK_17125{get{return RC.GetStr("RES_TOK_17125");}}
[NotNull]public static string RES_TOK_17126{get{return RC.GetStr("RES_TOK_17126");}}
[NotNull]public static string RES_TOK_17127{get{return RC.GetStr("RES_TOK_17127");}}
[NotNull]public static string RES_TOK_17128{get{return RC.GetStr("RES_TOK_17128");}}
[NotNull]public static string RES_TOK_17129{get{return RC.GetStr("RES_TOK_17129");}}
[NotNull]public static string RES_TOK_1713{get{return RC.GetStr("RES_TOK_1713");}}
[NotNull]public static string RES_TOK_17130{get{return RC.GetStr("RES_TOK_17130");}}
[NotNull]public static string RES_TOK_17131{get{return RC.GetStr("RES_TOK_17131");}}
/// <summary>
/// Each getter is static and reads no field of RS, so it needs no earlier call or setup inside this
/// class before use. Whether the lookup succeeds at that point depends only on RC.GetStr.
/// </summary>
[NotNull]public static string RES_TOK_17132{get{return RC.GetStr("RES_TOK_17132");}}
[NotNull]public static string RES_TOK_17133{get{return RC.GetStr("RES_TOK_17133");}}
[NotNull]public static string RES_TOK_17134{get{return RC.GetStr("RES_TOK_17134");}}
[NotNull]public static string RES_TOK_17135{get{return RC.GetStr("RES_TOK_17135");}}
[NotNull]public static string RES_TOK_17136{get{return RC.GetStr("RES_TOK_17136");}}
[NotNull]public static string RES_TOK_17137{get{return RC.GetStr("RES_TOK_17137");}}
[NotNull]public static string RES_TOK_17138{get{return RC.GetStr("RES_TOK_17138");}}
[NotNull]public static string RES_TOK_17139{get{return RC.GetStr("RES_TOK_17139");}}
[NotNull]public static string RES_TOK_1714{get{return RC.GetStr("RES_TOK_1714");}}
[NotNull]public static string RES_TOK_17140{get{return RC.GetStr("RES_TOK_17140");}}
[NotNull]public static string RES_TOK_17141{get{return RC.GetStr("RES_TOK_17141");}}
[NotNull]public static string RES_TOK_17142{get{return RC.GetStr("RES_TOK_17142");}}
[NotNull]public static string RES_TOK_17143{get{return RC.GetStr("RES_TOK_17143");}}
[NotNull]public static string RES_TOK_17144{get{return RC.GetStr("RES_TOK_17144");}}
[NotNull]public static string RES_TOK_17145{get{return RC.GetStr("RES_TOK_17145");}}
[NotNull]public static string RES_TOK_17146{get{return RC.GetStr("RES_TOK_17146");}}
[NotNull]public static string RES_TOK_17147{get{return RC.GetStr("RES_TOK_17147");}}
[NotNull]public static string RES_TOK_17148{get{return RC.GetStr("RES_TOK_17148");}}
[NotNull]public static string RES_TOK_17149{get{return RC.GetStr("RES_TOK_17149");}}
[NotNull]public static string RES_TOK_1715{get{return RC.GetStr("RES_TOK_1715");}}
[NotNull]public static string RES_TOK_17150{get{return RC.GetStr("RES_TOK_17150");}}
[NotNull]public static string RES_TOK_17151{get{return RC.GetStr("RES_TOK_17151");}}
[NotNull]public static string RES_TOK_17152{get{return RC.GetStr("RES_TOK_17152");}}
[NotNull]public static string RES_TOK_17153{get{return RC.GetStr("RES_TOK_17153");}}
[NotNull]public static string RES_TOK_17154{get{return RC.GetStr("RES_TOK_17154");}}
[NotNull]public static string RES_TOK_17155{get{return RC.GetStr("RES_TOK_17155");}}
[NotNull]public static string RES_TOK_17156{get{return RC.GetStr("RES_TOK_17156");}}
[NotNull]public static string RES_TOK_17157{get{return RC.GetStr("RES_TOK_17157");}}
[NotNull]public static string RES_TOK_17158{get{return RC.GetStr("RES_TOK_17158");}}
[NotNull]public static string RES_TOK_17159{get{return RC.GetStr("RES_TOK_17159");}}
/// <summary>
/// RES_TOK_1716 precedes RES_TOK_17160 to RES_TOK_17169 by the prefix rule. A property added for a
/// key in this range goes in the run that shares its first four digits.
/// </summary>
[NotNull]public static string RES_TOK_1716{get{return RC.GetStr("RES_TOK_1716");}}
[NotNull]public static string RES_TOK_17160{get{return RC.GetStr("RES_TOK_17160");}}
[NotNull]public static string RES_TOK_17161{get{return RC.GetStr("RES_TOK_17161");}}
[NotNull]public static string RES_TOK_17162{get{return RC.GetStr("RES_TOK_17162");}}
[NotNull]public static string RES_TOK_17163{get{return RC.GetStr("RES_TOK_17163");}}
[NotNull]public static string RES_TOK_17164{get{return RC.GetStr("RES_TOK_17164");}}
[NotNull]public static string RES_TOK_17165{get{return RC.GetStr("RES_TOK_17165");}}
[NotNull]public static string RES_TOK_17166{get{return RC.GetStr("RES_TOK_17166");}}
[NotNull]public static string RES_TOK_17167{get{return RC.GetStr("RES_TOK_17167");}}
[NotNull]public static string RES_TOK_17168{get{return RC.GetStr("RES_TOK_17168");}}
[NotNull]public static string RES_TOK_17169{get{return RC.GetStr("RES_TOK_17169");}}
[NotNull]public static string RES_TOK_1717{get{return RC.GetStr("RES_TOK_1717");}}
[NotNull]public static string RES_TOK_17170{get{return RC.GetStr("RES_TOK_17170");}}
[NotNull]public static string RES_TOK_17171{get{return RC.GetStr("RES_TOK_17171");}}
[NotNull]public static string RES_TOK_17172{get{return RC.GetStr("RES_TOK_17172");}}
[NotNull]public static string RES_TOK_17173{get{return RC.GetStr("RES_TOK_17173");}}
[NotNull]public static string RES_TOK_17174{get{return RC.GetStr("RES_TOK_17174");}}
[NotNull]public static string RES_TOK_17175{get{return RC.GetStr("RES_TOK_17175");}}
[NotNull]public static string RES_TOK_17176{get{return RC.GetStr("RES_TOK_17176");}}
[NotNull]public static string RES_TOK_17177{get{return RC.GetStr("RES_TOK_17177");}}
[NotNull]public static string RES_TOK_17178{get{return RC.GetStr("RES_TOK_17178");}}
[NotNull]public static string RES_TOK_17179{get{return RC.GetStr("RES_TOK_17179");}}
[NotNull]public static string RES_TOK_1718{get{return RC.GetStr("RES_TOK_1718");}}
[NotNull]public static string RES_TOK_17180{get{return RC.GetStr("RES_TOK_17180");}}
[NotNull]public static string RES_TOK_17181{get{return RC.GetStr("RES_TOK_17181");}}
[NotNull]public static string RES_TOK_17182{get{return RC.GetStr("RES_TOK_17182");}}
[NotNull]public static string RES_TOK_17183{get{return RC.GetStr("RES_TOK_17183");}}
[NotNull]public static string RES_TOK_17184{get{return RC.GetStr("RES_TOK_17184");}}
[NotNull]public static string RES_TOK_17185{get{return RC.GetStr("RES_TOK_17185");}}
[NotNull]public static string RES_TOK_17186{get{return RC.GetStr("RES_TOK_17186");}}
[NotNull]public static string RES_TOK_17187{get{return RC.GetStr("RES_TOK_17187");}}
[NotNull]public static string RES_TOK_17188{get{return RC.GetStr("RES_TOK_17188");}}
[NotNull]public static string RES_TOK_17189{get{return RC.GetStr("RES_TOK_17189");}}
[NotNull]public static string RES_TOK_1719{get{return RC.GetStr("RES_TOK_1719");}}
[NotNull]public static string RES_TOK_17190{get{return RC.GetStr("RES_TOK_17190");}}
[NotNull]public static string RES_TOK_17191{get{return RC.GetStr("RES_TOK_17191");}}
[NotNull]public static string RES_TOK_17192{get{return RC.GetStr("RES_TOK_17192");}}
[NotNull]public static string RES_TOK_17193{get{return RC.GetStr("RES_TOK_17193");}}
[NotNull]public static string RES_TOK_17194{get{return RC.GetStr("RES_TOK_17194");}}
[NotNull]public static string RES_TOK_17195{get{return RC.GetStr("RES_TOK_17195");}}
[NotNull]public static string RES_TOK_17196{get{return RC.GetStr("RES_TOK_17196");}}
[NotNull]public static string RES_TOK_17197{get{return RC.GetStr("RES_TOK_17197");}}
[NotNull]public static string RES_TOK_17198{get{return RC.GetStr("RES_TOK_17198");}}
[NotNull]public static string RES_TOK_17199{get{return RC.GetStr("RES_TOK_17199");}}
/// <summary>
/// RES_TOK_172 follows RES_TOK_17199 because 172 beats 171 at the third character, and it precedes
/// RES_TOK_1720 because it is that key's prefix. The same two comparisons place RES_TOK_1720 before
/// RES_TOK_17200.
/// </summary>
[NotNull]public static string RES_TOK_172{get{return RC.GetStr("RES_TOK_172");}}
[NotNull]public static string RES_TOK_1720{get{return RC.GetStr("RES_TOK_1720");}}
[NotNull]public static string RES_TOK_17200{get{return RC.GetStr("RES_TOK_17200");}}
[NotNull]public static string RES_TOK_17201{get{return RC.GetStr("RES_TOK_17201");}}
[NotNull]public static string RES_TOK_17202{get{return RC.GetStr("RES_TOK_17202");}}
[NotNull]public static string RES_TOK_17203{get{return RC.GetStr("RES_TOK_17203");}}
[NotNull]public static string RES_TOK_17204{get{return RC.GetStr("RES_TOK_17204");}}
[NotNull]public static string RES_TOK_17205{get{return RC.GetStr("RES_TOK_17205");}}
[NotNull]public static string RES_TOK_17206{get{return RC.GetStr("RES_TOK_17206");}}
[NotNull]public static string RES_TOK_17207{get{return RC.GetStr("RES_TOK_17207");}}
[NotNull]public static string RES_TOK_17208{get{return RC.GetStr("RES_TOK_17208");}}
[NotNull]public static string RES_TOK_17209{get{return RC.GetStr("RES_TOK_17209");}}
/// <summary>
/// RES_TOK_1721 heads the keys RES_TOK_17210 to RES_TOK_17219 by the same prefix rule.
/// </summary>
[NotNull]public static string RES_TOK_1721{get{return RC.GetStr("RES_TOK_1721");}}
[NotNull]public static string RES_TOK_17210{get{return RC.GetStr("RES_TOK_17210");}}
[NotNull]public static string RES_TOK_17211{get{return RC.GetStr("RES_TOK_17211");}}
[NotNull]public static string RES_TOK_17212{get{return RC.GetStr("RES_TOK_17212");}}
[NotNull]public static string RES_TOK_17213{get{return RC.GetStr("RES_TOK_17213");}}
[NotNull]public static string RES_TOK_17214{get{return RC.GetStr("RES_TOK_17214");}}
[NotNull]public static string RES_TOK_17215{get{return RC.GetStr("RES_TOK_17215");}}
[NotNull]public static string RES_TOK_17216{get{return RC.GetStr("RES_TOK_17216");}}
[NotNull]public static string RES_TOK_17217{get{return RC.GetStr("RES_TOK_17217");}}
[NotNull]public static string RES_TOK_17218{get{return RC.GetStr("RES_TOK_17218");}}
[NotNull]public static string RES_TOK_17219{get{return RC.GetStr("RES_TOK_17219");}}
/// <summary>
/// RES_TOK_1722 sits before RES_TOK_17220 to RES_TOK_17229, which end the list. A key RES_TOK_1723
/// would sort after RES_TOK_17229, because 1723 beats 1722 at the fourth character, so it belongs
/// after the last property here and not among the 1722x keys.
/// </summary>
[NotNull]public static string RES_TOK_1722{get{return RC.GetStr("RES_TOK_1722");}}
[NotNull]public static string RES_TOK_17220{get{return RC.GetStr("RES_TOK_17220");}}
[NotNull]public static string RES_TOK_17221{get{return RC.GetStr("RES_TOK_17221");}}
[NotNull]public static string RES_TOK_17222{get{return RC.GetStr("RES_TOK_17222");}}
[NotNull]public static string RES_TOK_17223{get{return RC.GetStr("RES_TOK_17223");}}
[NotNull]public static string RES_TOK_17224{get{return RC.GetStr("RES_TOK_17224");}}
[NotNull]public static string RES_TOK_17225{get{return RC.GetStr("RES_TOK_17225");}}
[NotNull]public static string RES_TOK_17226{get{return RC.GetStr("RES_TOK_17226");}}
[NotNull]public static string RES_TOK_17227{get{return RC.GetStr("RES_TOK_17227");}}
[NotNull]public static string RES_TOK_17228{get{return RC.GetStr("RES_TOK_17228");}}
/// <summary>
/// This is the last property of the block, so every key listed lies between RES_TOK_17049 and
/// RES_TOK_17229 in ordinal order. As with each other getter, nothing here catches, checks or
/// replaces the result of RC.GetStr. If a key is not known to that method, the caller gets whatever
/// that method does, whether it returns a value or throws.
/// </summary>
[NotNull]public static string RES_TOK_17229{get{return RC.GetStr("RES_TOK_17229");}}
} // RS
} // Core.Rpt.Res
