/*
 * Exposes a run of static string properties, each of which passes a fixed key to RC.GetStr and
 * returns whatever that call gives back. Each getter's key literal spells out the property's own
 * name, so a caller uses a compile-checked member in place of a bare string key. The properties
 * hold no state and share none with each other, so they can be read in any order and any number of
 * times, and each read makes a fresh GetStr call. RS is declared partial, so these members are
 * merged with any other declarations of RS in the same namespace and assembly, and a name repeated
 * across them fails to compile.
 */
namespace Core.Rpt.Res {
	using Core.Sys;
	public static partial class RS {
		/// <summary>
		/// The key handed to GetStr is a separate literal from the property name. Renaming the
		/// property leaves the key as it was, and editing the literal leaves the name as it was, so
		/// both must change together for callers to keep reaching the same entry. The getter
		/// returns GetStr's result unchanged, so the [NotNull] promise on each property holds only
		/// as far as GetStr returns non-null for that key.
		/// </summary>
		[NotNull]public static string	RES_TOK_16157	{get {return RC.GetStr("RES_TOK_16157");}}
		[NotNull]public static string	RES_TOK_16158	{get {return RC.GetStr("RES_TOK_16158");}}
		[NotNull]public static string	RES_TOK_16159	{get {return RC.GetStr("RES_TOK_16159");}}
		/// <summary>
		/// Members follow the ordinal string order of their keys, not numeric order, which is why
		/// RES_TOK_1616 sits here. Compare "RES_TOK_16159" with "RES_TOK_1616" character by
		/// character: both share "RES_TOK_161", then '5' is less than '6', so 16159 comes first.
		/// "RES_TOK_1616" is also a prefix of "RES_TOK_16160", so the shorter key sorts before the
		/// longer one. A new member should be placed by the same rule to keep the list in one
		/// predictable order.
		/// </summary>
		[NotNull]public static string	RES_TOK_1616	{get {return RC.GetStr("RES_TOK_1616");}}
		/// <summary>
		/// Five-digit keys resume here. Every key from 16160 to 16169 begins with "RES_TOK_1616",
		/// so each sorts after the four-digit 1616 and before 1617, where the next shorter key
		/// breaks in again.
		/// </summary>
		[NotNull]public static string	RES_TOK_16160	{get {return RC.GetStr("RES_TOK_16160");}}
		[NotNull]public static string	RES_TOK_16161	{get {return RC.GetStr("RES_TOK_16161");}}
		[NotNull]public static string	RES_TOK_16162	{get {return RC.GetStr("RES_TOK_16162");}}
		[NotNull]public static string	RES_TOK_16163	{get {return RC.GetStr("RES_TOK_16163");}}
		[NotNull]public static string	RES_TOK_16164	{get {return RC.GetStr("RES_TOK_16164");}}
		[NotNull]public static string	RES_TOK_16165	{get {return RC.GetStr("RES_TOK_16165");}}
		[NotNull]public static string	RES_TOK_16166	{get {return RC.GetStr("RES_TOK_16166");}}
		[NotNull]public static string	RES_TOK_16167	{get {return RC.GetStr("RES_TOK_16167");}}
		[NotNull]public static string	RES_TOK_16168	{get {return RC.GetStr("RES_TOK_16168");}}
		[NotNull]public static string	RES_TOK_16169	{get {return RC.GetStr("RES_TOK_16169");}}
		[NotNull]public static string	RES_TOK_1617	{get {return RC.GetStr("RES_TOK_1617");}}
		[NotNull]public static string	RES_TOK_16170	{get {return RC.GetStr("RES_TOK_16170");}}
		[NotNull]public static string	RES_TOK_16171	{get {return RC.GetStr("RES_TOK_16171");}}
		[NotNull]public static string	RES_TOK_16172	{get {return RC.GetStr("RES_TOK_16172");}}
		[NotNull]public static string	RES_TOK_16173	{get {return RC.GetStr("RES_TOK_16173");}}
		[NotNull]public static string	RES_TOK_16174	{get {return RC.GetStr("RES_TOK_16174");}}
		[NotNull]public static string	RES_TOK_16175	{get {return RC.GetStr("RES_TOK_16175");}}
		[NotNull]public static string	RES_TOK_16176	{get {return RC.GetStr("RES_TOK_16176");}}
		[NotNull]public static string	RES_TOK_16177	{get {return RC.GetStr("RES_TOK_16177");}}
		[NotNull]public static string	RES_TOK_16178	{get {return RC.GetStr("RES_TOK_16178");}}
		[NotNull]public static string	RES_TOK_16179	{get {return RC.GetStr("RES_TOK_16179");}}
		/// <summary>
		/// 1618 lands between 16179 and 16180 for the same reason as 1616. After the shared
		/// "RES_TOK_161", '7' is less than '8', and "RES_TOK_1618" is a prefix of "RES_TOK_16180".
		/// </summary>
		[NotNull]public static string	RES_TOK_1618	{get {return RC.GetStr("RES_TOK_1618");}}
		[NotNull]public static string	RES_TOK_16180	{get {return RC.GetStr("RES_TOK_16180");}}
		[NotNull]public static string	RES_TOK_16181	{get {return RC.GetStr("RES_TOK_16181");}}
		[NotNull]public static string	RES_TOK_16182	{get {return RC.GetStr("RES_TOK_16182");}}
		[NotNull]public static string	RES_TOK_16183	{get {return RC.GetStr("RES_TOK_16183");}}
		[NotNull]public static string	RES_TOK_16184	{get {return RC.GetStr("RES_TOK_16184");}}
		[NotNull]public static string	RES_TOK_16185	{get {return RC.GetStr("RES_TOK_16185");}}
		[NotNull]public static string	RES_TOK_16186	{get {return RC.GetStr("RES_TOK_16186");}}
		[NotNull]public static string	RES_TOK_16187	{get {return RC.GetStr("RES_TOK_16187");}}
		[NotNull]public static string	RES_TOK_16188	{get {return RC.GetStr("RES_TOK_16188");}}
		[NotNull]public static string	RES_TOK_16189	{get {return RC.GetStr("RES_TOK_16189");}}
		[NotNull]public static string	RES_TOK_1619	{get {return RC.GetStr("RES_TOK_1619");}}
		[NotNull]public static string	RES_TOK_16190	{get {return RC.GetStr("RES_TOK_16190");}}
		[NotNull]public static string	RES_TOK_16191	{get {return RC.GetStr("RES_TOK_16191");}}
		[NotNull]public static string	RES_TOK_16192	{get {return RC.GetStr("RES_TOK_16192");}}
		[NotNull]public static string	RES_TOK_16193	{get {return RC.GetStr("RES_TOK_16193");}}
		[NotNull]public static string	RES_TOK_16194	{get {return RC.GetStr("RES_TOK_16194");}}
		[NotNull]public static string	RES_TOK_16195	{get {return RC.GetStr("RES_TOK_16195");}}
		[NotNull]public static string	RES_TOK_16196	{get {return RC.GetStr("RES_TOK_16196");}}
		[NotNull]public static string	RES_TOK_16197	{get {return RC.GetStr("RES_TOK_16197");}}
		[NotNull]public static string	RES_TOK_16198	{get {return RC.GetStr("RES_TOK_16198");}}
		[NotNull]public static string	RES_TOK_16199	{get {return RC.GetStr("RES_TOK_16199");}}
		/// <summary>
		/// The three-digit key RES_TOK_162 sorts after 16199 and before 1620. After "RES_TOK_16",
		/// '1' is less than '2', so every 161xx key precedes it. "RES_TOK_162" is then a prefix of
		/// both "RES_TOK_1620" and "RES_TOK_16200", so it comes before each of them.
		/// </summary>
		[NotNull]public static string	RES_TOK_162	{get {return RC.GetStr("RES_TOK_162");}}
		/// <summary>
		/// 1620 precedes 16200 because "RES_TOK_1620" is a prefix of "RES_TOK_16200". The pattern
		/// seen at 1616 then repeats for each four-digit key from 1620 through 1629, one per run of
		/// ten five-digit keys.
		/// </summary>
		[NotNull]public static string	RES_TOK_1620	{get {return RC.GetStr("RES_TOK_1620");}}
		/// <summary>
		/// Each property has only a getter, so assigning to it fails to compile and no caller can
		/// replace the string it yields. Because every read calls GetStr again, a caller that needs
		/// the value several times in a loop can keep the returned string in a local instead of
		/// re-reading the property.
		/// </summary>
		[NotNull]public static string	RES_TOK_16200	{get {return RC.GetStr("RES_TOK_16200");}}
		[NotNull]public static string	RES_TOK_16201	{get {return RC.GetStr("RES_TOK_16201");}}
		[NotNull]public static string	RES_TOK_16202	{get {return RC.GetStr("RES_TOK_16202");}}
		[NotNull]public static string	RES_TOK_16203	{get {return RC.GetStr("RES_TOK_16203");}}
		[NotNull]public static string	RES_TOK_16204	{get {return RC.GetStr("RES_TOK_16204");}}
		[NotNull]public static string	RES_TOK_16205	{get {return RC.GetStr("RES_TOK_16205");}}
		[NotNull]public static string	RES_TOK_16206	{get {return RC.GetStr("RES_TOK_16206");}}
		[NotNull]public static string	RES_TOK_16207	{get {return RC.GetStr("RES_TOK_16207");}}
		[NotNull]public static string	RES_TOK_16208	{get {return RC.GetStr("RES_TOK_16208");}}
		[NotNull]public static string	RES_TOK_16209	{get {return RC.GetStr("RES_TOK_16209");}}
		[NotNull]public static string	RES_TOK_1621	{get {return RC.GetStr("RES_TOK_1621");}}
		[NotNull]public static string	RES_TOK_16210	{get {return RC.GetStr("RES_TOK_16210");}}
		[NotNull]public static string	RES_TOK_16211	{get {return RC.GetStr("RES_TOK_16211");}}
		[NotNull]public static string	RES_TOK_16212	{get {return RC.GetStr("RES_TOK_16212");}}
		[NotNull]public static string	RES_TOK_16213	{get {return RC.GetStr("RES_TOK_16213");}}
		[NotNull]public static string	RES_TOK_16214	{get {return RC.GetStr("RES_TOK_16214");}}
		[NotNull]public static string	RES_TOK_16215	{get {return RC.GetStr("RES_TOK_16215");}}
		[NotNull]public static string	RES_TOK_16216	{get {return RC.GetStr("RES_TOK_16216");}}
		[NotNull]public static string	RES_TOK_16217	{get {return RC.GetStr("RES_TOK_16217");}}
		[NotNull]public static string	RES_TOK_16218	{get {return RC.GetStr("RES_TOK_16218");}}
		[NotNull]public static string	RES_TOK_16219	{get {return RC.GetStr("RES_TOK_16219");}}
		[NotNull]public static string	RES_TOK_1622	{get {return RC.GetStr("RES_TOK_1622");}}
		[NotNull]public static string	RES_TOK_16220	{get {return RC.GetStr("RES_TOK_16220");}}
		[NotNull]public static string	RES_TOK_16221	{get {return RC.GetStr("RES_TOK_16221");}}
		[NotNull]public static string	RES_TOK_16222	{get {return RC.GetStr("RES_TOK_16222");}}
		[NotNull]public static string	RES_TOK_16223	{get {return RC.GetStr("RES_TOK_16223");}}
		[NotNull]public static string	RES_TOK_16224	{get {return RC.GetStr("RES_TOK_16224");}}
		[NotNull]public static string	RES_TOK_16225	{get {return RC.GetStr("RES_TOK_16225");}}
		[NotNull]public static string	RES_TOK_16226	{get {return RC.GetStr("RES_TOK_16226");}}
		[NotNull]public static string	RES_TOK_16227	{get {return RC.GetStr("RES_TOK_16227");}}
		[NotNull]public static string	RES_TOK_16228	{get {return RC.GetStr("RES_TOK_16228");}}
		[NotNull]public static string	RES_TOK_16229	{get {return RC.GetStr("RES_TOK_16229");}}
		[NotNull]public static string	RES_TOK_1623	{get {return RC.GetStr("RES_TOK_1623");}}
		[NotNull]public static string	RES_TOK_16230	{get {return RC.GetStr("RES_TOK_16230");}}
		[NotNull]public static string	RES_TOK_16231	{get {return RC.GetStr("RES_TOK_16231");}}
		[NotNull]public static string	RES_TOK_16232	{get {return RC.GetStr("RES_TOK_16232");}}
		[NotNull]public static string	RES_TOK_16233	{get {return RC.GetStr("RES_TOK_16233");}}
		[NotNull]public static string	RES_TOK_16234	{get {return RC.GetStr("RES_TOK_16234");}}
		[NotNull]public static string	RES_TOK_16235	{get {return RC.GetStr("RES_TOK_16235");}}
		[NotNull]public static string	RES_TOK_16236	{get {return RC.GetStr("RES_TOK_16236");}}
		[NotNull]public static string	RES_TOK_16237	{get {return RC.GetStr("RES_TOK_16237");}}
		[NotNull]public static string	RES_TOK_16238	{get {return RC.GetStr("RES_TOK_16238");}}
		[NotNull]public static string	RES_TOK_16239	{get {return RC.GetStr("RES_TOK_16239");}}
		[NotNull]public static string	RES_TOK_1624	{get {return RC.GetStr("RES_TOK_1624");}}
		[NotNull]public static string	RES_TOK_16240	{get {return RC.GetStr("RES_TOK_16240");}}
		[NotNull]public static string	RES_TOK_16241	{get {return RC.GetStr("RES_TOK_16241");}}
		[NotNull]public static string	RES_TOK_16242	{get {return RC.GetStr("RES_TOK_16242");}}
		[NotNull]public static string	RES_TOK_16243	{get {return RC.GetStr("RES_TOK_16243");}}
		[NotNull]public static string	RES_TOK_16244	{get {return RC.GetStr("RES_TOK_16244");}}
		[NotNull]public static string	RES_TOK_16245	{get {return RC.GetStr("RES_TOK_16245");}}
		[NotNull]public static string	RES_TOK_16246	{get {return RC.GetStr("RES_TOK_16246");}}
		[NotNull]public static string	RES_TOK_16247	{get {return RC.GetStr("RES_TOK_16247");}}
		[NotNull]public static string	RES_TOK_16248	{get {return RC.GetStr("RES_TOK_16248");}}
		[NotNull]public static string	RES_TOK_16249	{get {return RC.GetStr("RES_TOK_16249");}}
		[NotNull]public static string	RES_TOK_1625	{get {return RC.GetStr("RES_TOK_1625");}}
		[NotNull]public static string	RES_TOK_16250	{get {return RC.GetStr("RES_TOK_16250");}}
		/// <summary>
		/// The getters take no arguments, so the key each one passes is fixed at compile time.
		/// Nothing a caller supplies can change which entry is requested, and two reads of the same
		/// property always pass the same key.
		/// </summary>
		[NotNull]public static string	RES_TOK_16251	{get {return RC.GetStr("RES_TOK_16251");}}
		[NotNull]public static string	RES_TOK_16252	{get {return RC.GetStr("RES_TOK_16252");}}
		[NotNull]public static string	RES_TOK_16253	{get {return RC.GetStr("RES_TOK_16253");}}
		[NotNull]public static string	RES_TOK_16254	{get {return RC.GetStr("RES_TOK_16254");}}
		[NotNull]public static string	RES_TOK_16255	{get {return RC.GetStr("RES_TOK_16255");}}
		[NotNull]public static string	RES_TOK_16256	{get {return RC.GetStr("RES_TOK_16256");}}
		[NotNull]public static string	RES_TOK_16257	{get {return RC.GetStr("RES_TOK_16257");}}
		[NotNull]public static string	RES_TOK_16258	{get {return RC.GetStr("RES_TOK_16258");}}
		[NotNull]public static string	RES_TOK_16259	{get {return RC.GetStr("RES_TOK_16259");}}
		[NotNull]public static string	RES_TOK_1626	{get {return RC.GetStr("RES_TOK_1626");}}
		[NotNull]public static string	RES_TOK_16260	{get {return RC.GetStr("RES_TOK_16260");}}
		[NotNull]public static string	RES_TOK_16261	{get {return RC.GetStr("RES_TOK_16261");}}
		[NotNull]public static string	RES_TOK_16262	{get {return RC.GetStr("RES_TOK_16262");}}
		[NotNull]public static string	RES_TOK_16263	{get {return RC.GetStr("RES_TOK_16263");}}
		[NotNull]public static string	RES_TOK_16264	{get {return RC.GetStr("RES_TOK_16264");}}
		[NotNull]public static string	RES_TOK_16265	{get {return RC.GetStr("RES_TOK_16265");}}
		[NotNull]public static string	RES_TOK_16266	{get {return RC.GetStr("RES_TOK_16266");}}
		[NotNull]public static string	RES_TOK_16267	{get {return RC.GetStr("RES_TOK_16267");}}
		[NotNull]public static string	RES_TOK_16268	{get {return RC.GetStr("RES_TOK_16268");}}
		[NotNull]public static string	RES_TOK_16269	{get {return RC.GetStr("RES_TOK_16269");}}
		[NotNull]public static string	RES_TOK_1627	{get {return RC.GetStr("RES_TOK_1627");}}
		[NotNull]public static string	RES_TOK_16270	{get {return RC.GetStr("RES_TOK_16270");}}
		[NotNull]public static string	RES_TOK_16271	{get {return RC.GetStr("RES_TOK_16271");}}
		[NotNull]public static string	RES_TOK_16272	{get {return RC.GetStr("RES_TOK_16272");}}
		[NotNull]public static string	RES_TOK_16273	{get {return RC.GetStr("RES_TOK_16273");}}
		[NotNull]public static string	RES_TOK_16274	{get {return RC.GetStr("RES_TOK_16274");}}
		[NotNull]public static string	RES_TOK_16275	{get {return RC.GetStr("RES_TOK_16275");}}
		[NotNull]public static string	RES_TOK_16276	{get {return RC.GetStr("RES_TOK_16276");}}
		[NotNull]public static string	RES_TOK_16277	{get {return RC.GetStr("RES_TOK_16277");}}
		[NotNull]public static string	RES_TOK_16278	{get {return RC.GetStr("RES_TOK_16278");}}
		[NotNull]public static string	RES_TOK_16279	{get {return RC.GetStr("RES_TOK_16279");}}
		[NotNull]public static string	RES_TOK_1628	{get {return RC.GetStr("RES_TOK_1628");}}
		[NotNull]public static string	RES_TOK_16280	{get {return RC.GetStr("RES_TOK_16280");}}
		[NotNull]public static string	RES_TOK_16281	{get {return RC.GetStr("RES_TOK_16281");}}
		[NotNull]public static string	RES_TOK_16282	{get {return RC.GetStr("RES_TOK_16282");}}
		[NotNull]public static string	RES_TOK_16283	{get {return RC.GetStr("RES_TOK_16283");}}
		[NotNull]public static string	RES_TOK_16284	{get {return RC.GetStr("RES_TOK_16284");}}
		[NotNull]public static string	RES_TOK_16285	{get {return RC.GetStr("RES_TOK_16285");}}
		[NotNull]public static string	RES_TOK_16286	{get {return RC.GetStr("RES_TOK_16286");}}
		[NotNull]public static string	RES_TOK_16287	{get {return RC.GetStr("RES_TOK_16287");}}
		[NotNull]public static string	RES_TOK_16288	{get {return RC.GetStr("RES_TOK_16288");}}
		[NotNull]public static string	RES_TOK_16289	{get {return RC.GetStr("RES_TOK_16289");}}
		[NotNull]public static string	RES_TOK_1629	{get {return RC.GetStr("RES_TOK_1629");}}
		[NotNull]public static string	RES_TOK_16290	{get {return RC.GetStr("RES_TOK_16290");}}
		[NotNull]public static string	RES_TOK_16291	{get {return RC.GetStr("RES_TOK_16291");}}
		[NotNull]public static string	RES_TOK_16292	{get {return RC.GetStr("RES_TOK_16292");}}
		[NotNull]public static string	RES_TOK_16293	{get {return RC.GetStr("RES_TOK_16293");}}
		[NotNull]public static string	RES_TOK_16294	{get {return RC.GetStr("RES_TOK_16294");}}
		[NotNull]public static string	RES_TOK_16295	{get {return RC.GetStr("RES_TOK_16295");}}
		[NotNull]public static string	RES_TOK_16296	{get {return RC.GetStr("RES_TOK_16296");}}
		[NotNull]public static string	RES_TOK_16297	{get {return RC.GetStr("RES_TOK_16297");}}
		[NotNull]public static string	RES_TOK_16298	{get {return RC.GetStr("RES_TOK_16298");}}
		[NotNull]public static string	RES_TOK_16299	{get {return RC.GetStr("RES_TOK_16299");}}
		/// <summary>
		/// The three-digit key RES_TOK_163 falls between 16299 and 1630. After "RES_TOK_16", '2' is
		/// less than '3', so 16299 comes first. "RES_TOK_163" is a prefix of "RES_TOK_1630", so it
		/// precedes that key and every 163xx key after it.
		/// </summary>
		[NotNull]public static string	RES_TOK_163	{get {return RC.GetStr("RES_TOK_163");}}
		/// <summary>
		/// 1630 opens the 163 run the same way 1620 opened the 162 run. Its five-digit followers
		/// 16300 to 16309 share "RES_TOK_1630" as a prefix and so come after it.
		/// </summary>
		[NotNull]public static string	RES_TOK_1630	{get {return RC.GetStr("RES_TOK_1630");}}
		[NotNull]public static string	RES_TOK_16300	{get {return RC.GetStr("RES_TOK_16300");}}
		[NotNull]public static string	RES_TOK_16301	{get {return RC.GetStr("RES_TOK_16301");}}
		[NotNull]public static string	RES_TOK_16302	{get {return RC.GetStr("RES_TOK_16302");}}
		[NotNull]public static string	RES_TOK_16303	{get {return RC.GetStr("RES_TOK_16303");}}
		[NotNull]public static string	RES_TOK_16304	{get {return RC.GetStr("RES_TOK_16304");}}
		[NotNull]public static string	RES_TOK_16305	{get {return RC.GetStr("RES_TOK_16305");}}
		[NotNull]public static string	RES_TOK_16306	{get {return RC.GetStr("RES_TOK_16306");}}
		[NotNull]public static string	RES_TOK_16307	{get {return RC.GetStr("RES_TOK_16307");}}
		[NotNull]public static string	RES_TOK_16308	{get {return RC.GetStr("RES_TOK_16308");}}
		[NotNull]public static string	RES_TOK_16309	{get {return RC.GetStr("RES_TOK_16309");}}
		[NotNull]public static string	RES_TOK_1631	{get {return RC.GetStr("RES_TOK_1631");}}
		[NotNull]public static string	RES_TOK_16310	{get {return RC.GetStr("RES_TOK_16310");}}
		[NotNull]public static string	RES_TOK_16311	{get {return RC.GetStr("RES_TOK_16311");}}
		[NotNull]public static string	RES_TOK_16312	{get {return RC.GetStr("RES_TOK_16312");}}
		[NotNull]public static string	RES_TOK_16313	{get {return RC.GetStr("RES_TOK_16313");}}
		[NotNull]public static string	RES_TOK_16314	{get {return RC.GetStr("RES_TOK_16314");}}
		[NotNull]public static string	RES_TOK_16315	{get {return RC.GetStr("RES_TOK_16315");}}
		[NotNull]public static string	RES_TOK_16316	{get {return RC.GetStr("RES_TOK_16316");}}
		[NotNull]public static string	RES_TOK_16317	{get {return RC.GetStr("RES_TOK_16317");}}
		[NotNull]public static string	RES_TOK_16318	{get {return RC.GetStr("RES_TOK_16318");}}
		[NotNull]public static string	RES_TOK_16319	{get {return RC.GetStr("RES_TOK_16319");}}
		/// <summary>
		/// 1632 sits between 16319 and 16320. With "RES_TOK_163" in common, '1' is less than '2',
		/// and "RES_TOK_1632" is a prefix of "RES_TOK_16320", so the shorter key goes first.
		/// </summary>
		[NotNull]public static string	RES_TOK_1632	{get {return RC.GetStr("RES_TOK_1632");}}
		[NotNull]public static string	RES_TOK_16320	{get {return RC.GetStr("RES_TOK_16320");}}
		[NotNull]public static string	RES_TOK_16321	{get {return RC.GetStr("RES_TOK_16321");}}
		[NotNull]public static string	RES_TOK_16322	{get {return RC.GetStr("RES_TOK_16322");}}
		[NotNull]public static string	RES_TOK_16323	{get {return RC.GetStr("RES_TOK_16323");}}
		[NotNull]public static string	RES_TOK_16324	{get {return RC.GetStr("RES_TOK_16324");}}
		[NotNull]public static string	RES_TOK_16325	{get {return RC.GetStr("RES_TOK_16325");}}
		[NotNull]public static string	RES_TOK_16326	{get {return RC.GetStr("RES_TOK_16326");}}
		[NotNull]public static string	RES_TOK_16327	{get {return RC.GetStr("RES_TOK_16327");}}
		[NotNull]public static string	RES_TOK_16328	{get {return RC.GetStr("RES_TOK_16328");}}
		[NotNull]public static string	RES_TOK_16329	{get {return RC.GetStr("RES_TOK_16329");}}
		[NotNull]public static string	RES_TOK_1633	{get {return RC.GetStr("RES_TOK_1633");}}
		[NotNull]public static string	RES_TOK_16330	{get {return RC.GetStr("RES_TOK_16330");}}
		[NotNull]public static string	RES_TOK_16331	{get {return RC.GetStr("RES_TOK_16331");}}
		[NotNull]public static string	RES_TOK_16332	{get {return RC.GetStr("RES_TOK_16332");}}
		[NotNull]public static string	RES_TOK_16333	{get {return RC.GetStr("RES_TOK_16333");}}
		[NotNull]public static string	RES_TOK_16334	{get {return RC.GetStr("RES_TOK_16334");}}
		[NotNull]public static string	RES_TOK_16335	{get {return RC.GetStr("RES_TOK_16335");}}
		[NotNull]public static string	RES_TOK_16336	{get {return RC.GetStr("RES_TOK_16336");}}
		/// <summary>
		/// This is the last member in ordinal order. A key added after it in that order, such as
		/// RES_TOK_16338, belongs below this line. RES_TOK_1634 would come after 16338 rather than
		/// before it: after "RES_TOK_163", '3' is less than '4', so 16338 still precedes 1634.
		/// </summary>
		[NotNull]public static string	RES_TOK_16337	{get {return RC.GetStr("RES_TOK_16337");}}
	}
}
