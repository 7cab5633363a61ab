/*
 * Exposes a run of read-only static string properties, each of which passes a string key spelled
 * exactly like its own name to RC.GetStr and returns that call's result directly. The class holds
 * no fields, so nothing is cached here, and every read of a property makes a fresh RC.GetStr call
 * with the same constant key. The properties are independent of one another, and no order of reads
 * is required. Members are arranged by character-by-character comparison of their names rather
 * than by numeric value, so shorter tokens such as RES_TOK_1812 and RES_TOK_182 sit among the
 * five-digit ones.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using Core.Sys; namespace Core.Rpt.Res { public static partial class RS { [NotNull] public static String RES_TOK_18111 { get { return RC.GetStr("RES_TOK_18111");}}
/// <summary>
/// The quoted key has to match the property name character for character, because nothing else ties
/// a property to its entry. If a line is copied to make a new token and only the property name is
/// edited, for example renaming RES_TOK_18112 to RES_TOK_18293 but leaving the literal
/// "RES_TOK_18112", the new property silently returns the same value as RES_TOK_18112 and the
/// compiler gives no warning.
/// </summary>
[NotNull] public static String RES_TOK_18112 { get { return RC.GetStr("RES_TOK_18112");}}
[NotNull] public static String RES_TOK_18113 { get { return RC.GetStr("RES_TOK_18113");}}
[NotNull] public static String RES_TOK_18114 { get { return RC.GetStr("RES_TOK_18114");}}
[NotNull] public static String RES_TOK_18115 { get { return RC.GetStr("RES_TOK_18115");}}
[NotNull] public static String RES_TOK_18116 { get { return RC.GetStr("RES_TOK_18116");}}
[NotNull] public static String RES_TOK_18117 { get { return RC.GetStr("RES_TOK_18117");}}
[NotNull] public static String RES_TOK_18118 { get { return RC.GetStr("RES_TOK_18118");}}
[NotNull] public static String RES_TOK_18119 { get { return RC.GetStr("RES_TOK_18119");}}
/// <summary>
/// RES_TOK_1812 belongs here under character ordering. Against RES_TOK_18119, the names agree
/// through "181", and then '1' is less than '2', so 18119 comes first. Against RES_TOK_18120,
/// "1812" is a prefix of "18120", and the shorter name sorts first. A new four-digit token
/// therefore goes right after the last five-digit token that shares its first four characters.
/// </summary>
[NotNull] public static String RES_TOK_1812 { get { return RC.GetStr("RES_TOK_1812");}}
[NotNull] public static String RES_TOK_18120 { get { return RC.GetStr("RES_TOK_18120");}}
[NotNull] public static String RES_TOK_18121 { get { return RC.GetStr("RES_TOK_18121");}}
[NotNull] public static String RES_TOK_18122 { get { return RC.GetStr("RES_TOK_18122");}}
[NotNull] public static String RES_TOK_18123 { get { return RC.GetStr("RES_TOK_18123");}}
[NotNull] public static String RES_TOK_18124 { get { return RC.GetStr("RES_TOK_18124");}}
[NotNull] public static String RES_TOK_18125 { get { return RC.GetStr("RES_TOK_18125");}}
[NotNull] public static String RES_TOK_18126 { get { return RC.GetStr("RES_TOK_18126");}}
[NotNull] public static String RES_TOK_18127 { get { return RC.GetStr("RES_TOK_18127");}}
[NotNull] public static String RES_TOK_18128 { get { return RC.GetStr("RES_TOK_18128");}}
[NotNull] public static String RES_TOK_18129 { get { return RC.GetStr("RES_TOK_18129");}}
/// <summary>
/// The same rule puts RES_TOK_1813 after RES_TOK_18129 and before RES_TOK_18130. Each later
/// four-digit entry, from RES_TOK_1814 through RES_TOK_1829, follows the same pattern, one after
/// each block of ten five-digit names.
/// </summary>
[NotNull] public static String RES_TOK_1813 { get { return RC.GetStr("RES_TOK_1813");}}
[NotNull] public static String RES_TOK_18130 { get { return RC.GetStr("RES_TOK_18130");}}
[NotNull] public static String RES_TOK_18131 { get { return RC.GetStr("RES_TOK_18131");}}
[NotNull] public static String RES_TOK_18132 { get { return RC.GetStr("RES_TOK_18132");}}
[NotNull] public static String RES_TOK_18133 { get { return RC.GetStr("RES_TOK_18133");}}
[NotNull] public static String RES_TOK_18134 { get { return RC.GetStr("RES_TOK_18134");}}
[NotNull] public static String RES_TOK_18135 { get { return RC.GetStr("RES_TOK_18135");}}
[NotNull] public static String RES_TOK_18136 { get { return RC.GetStr("RES_TOK_18136");}}
[NotNull] public static String RES_TOK_18137 { get { return RC.GetStr("RES_TOK_18137");}}
[NotNull] public static String RES_TOK_18138 { get { return RC.GetStr("RES_TOK_18138");}}
[NotNull] public static String RES_TOK_18139 { get { return RC.GetStr("RES_TOK_18139");}}
[NotNull] public static String RES_TOK_1814 { get { return RC.GetStr("RES_TOK_1814");}}
[NotNull] public static String RES_TOK_18140 { get { return RC.GetStr("RES_TOK_18140");}}
[NotNull] public static String RES_TOK_18141 { get { return RC.GetStr("RES_TOK_18141");}}
[NotNull] public static String RES_TOK_18142 { get { return RC.GetStr("RES_TOK_18142");}}
[NotNull] public static String RES_TOK_18143 { get { return RC.GetStr("RES_TOK_18143");}}
[NotNull] public static String RES_TOK_18144 { get { return RC.GetStr("RES_TOK_18144");}}
[NotNull] public static String RES_TOK_18145 { get { return RC.GetStr("RES_TOK_18145");}}
[NotNull] public static String RES_TOK_18146 { get { return RC.GetStr("RES_TOK_18146");}}
[NotNull] public static String RES_TOK_18147 { get { return RC.GetStr("RES_TOK_18147");}}
[NotNull] public static String RES_TOK_18148 { get { return RC.GetStr("RES_TOK_18148");}}
[NotNull] public static String RES_TOK_18149 { get { return RC.GetStr("RES_TOK_18149");}}
[NotNull] public static String RES_TOK_1815 { get { return RC.GetStr("RES_TOK_1815");}}
[NotNull] public static String RES_TOK_18150 { get { return RC.GetStr("RES_TOK_18150");}}
[NotNull] public static String RES_TOK_18151 { get { return RC.GetStr("RES_TOK_18151");}}
[NotNull] public static String RES_TOK_18152 { get { return RC.GetStr("RES_TOK_18152");}}
[NotNull] public static String RES_TOK_18153 { get { return RC.GetStr("RES_TOK_18153");}}
[NotNull] public static String RES_TOK_18154 { get { return RC.GetStr("RES_TOK_18154");}}
[NotNull] public static String RES_TOK_18155 { get { return RC.GetStr("RES_TOK_18155");}}
[NotNull] public static String RES_TOK_18156 { get { return RC.GetStr("RES_TOK_18156");}}
[NotNull] public static String RES_TOK_18157 { get { return RC.GetStr("RES_TOK_18157");}}
[NotNull] public static String RES_TOK_18158 { get { return RC.GetStr("RES_TOK_18158");}}
[NotNull] public static String RES_TOK_18159 { get { return RC.GetStr("RES_TOK_18159");}}
/// <summary>
/// Each getter returns the reference that RC.GetStr gives back, with no null check or fallback of
/// its own. The [NotNull] attribute on the declaration does not add any check to this body, so the
/// value seen by callers depends entirely on what the lookup returns for this key.
/// </summary>
[NotNull] public static String RES_TOK_1816 { get { return RC.GetStr("RES_TOK_1816");}}
[NotNull] public static String RES_TOK_18160 { get { return RC.GetStr("RES_TOK_18160");}}
[NotNull] public static String RES_TOK_18161 { get { return RC.GetStr("RES_TOK_18161");}}
[NotNull] public static String RES_TOK_18162 { get { return RC.GetStr("RES_TOK_18162");}}
[NotNull] public static String RES_TOK_18163 { get { return RC.GetStr("RES_TOK_18163");}}
[NotNull] public static String RES_TOK_18164 { get { return RC.GetStr("RES_TOK_18164");}}
[NotNull] public static String RES_TOK_18165 { get { return RC.GetStr("RES_TOK_18165");}}
[NotNull] public static String RES_TOK_18166 { get { return RC.GetStr("RES_TOK_18166");}}
[NotNull] public static String RES_TOK_18167 { get { return RC.GetStr("RES_TOK_18167");}}
[NotNull] public static String RES_TOK_18168 { get { return RC.GetStr("RES_TOK_18168");}}
[NotNull] public static String RES_TOK_18169 { get { return RC.GetStr("RES_TOK_18169");}}
[NotNull] public static String RES_TOK_1817 { get { return RC.GetStr("RES_TOK_1817");}}
[NotNull] public static String RES_TOK_18170 { get { return RC.GetStr("RES_TOK_18170");}}
[NotNull] public static String RES_TOK_18171 { get { return RC.GetStr("RES_TOK_18171");}}
[NotNull] public static String RES_TOK_18172 { get { return RC.GetStr("RES_TOK_18172");}}
[NotNull] public static String RES_TOK_18173 { get { return RC.GetStr("RES_TOK_18173");}}
[NotNull] public static String RES_TOK_18174 { get { return RC.GetStr("RES_TOK_18174");}}
[NotNull] public static String RES_TOK_18175 { get { return RC.GetStr("RES_TOK_18175");}}
[NotNull] public static String RES_TOK_18176 { get { return RC.GetStr("RES_TOK_18176");}}
[NotNull] public static String RES_TOK_18177 { get { return RC.GetStr("RES_TOK_18177");}}
[NotNull] public static String RES_TOK_18178 { get { return RC.GetStr("RES_TOK_18178");}}
[NotNull] public static String RES_TOK_18179 { get { return RC.GetStr("RES_TOK_18179");}}
[NotNull] public static String RES_TOK_1818 { get { return RC.GetStr("RES_TOK_1818");}}
[NotNull] public static String RES_TOK_18180 { get { return RC.GetStr("RES_TOK_18180");}}
[NotNull] public static String RES_TOK_18181 { get { return RC.GetStr("RES_TOK_18181");}}
[NotNull] public static String RES_TOK_18182 { get { return RC.GetStr("RES_TOK_18182");}}
[NotNull] public static String RES_TOK_18183 { get { return RC.GetStr("RES_TOK_18183");}}
[NotNull] public static String RES_TOK_18184 { get { return RC.GetStr("RES_TOK_18184");}}
[NotNull] public static String RES_TOK_18185 { get { return RC.GetStr("RES_TOK_18185");}}
[NotNull] public static String RES_TOK_18186 { get { return RC.GetStr("RES_TOK_18186");}}
[NotNull] public static String RES_TOK_18187 { get { return RC.GetStr("RES_TOK_18187");}}
[NotNull] public static String RES_TOK_18188 { get { return RC.GetStr("RES_TOK_18188");}}
[NotNull] public static String RES_TOK_18189 { get { return RC.GetStr("RES_TOK_18189");}}
[NotNull] public static String RES_TOK_1819 { get { return RC.GetStr("RES_TOK_1819");}}
[NotNull] public static String RES_TOK_18190 { get { return RC.GetStr("RES_TOK_18190");}}
[NotNull] public static String RES_TOK_18191 { get { return RC.GetStr("RES_TOK_18191");}}
[NotNull] public static String RES_TOK_18192 { get { return RC.GetStr("RES_TOK_18192");}}
[NotNull] public static String RES_TOK_18193 { get { return RC.GetStr("RES_TOK_18193");}}
[NotNull] public static String RES_TOK_18194 { get { return RC.GetStr("RES_TOK_18194");}}
[NotNull] public static String RES_TOK_18195 { get { return RC.GetStr("RES_TOK_18195");}}
[NotNull] public static String RES_TOK_18196 { get { return RC.GetStr("RES_TOK_18196");}}
[NotNull] public static String RES_TOK_18197 { get { return RC.GetStr("RES_TOK_18197");}}
[NotNull] public static String RES_TOK_18198 { get { return RC.GetStr("RES_TOK_18198");}}
[NotNull] public static String RES_TOK_18199 { get { return RC.GetStr("RES_TOK_18199");}}
/// <summary>
/// RES_TOK_182 is the only three-digit token here, and it falls between RES_TOK_18199 and
/// RES_TOK_1820. Against "18199", the third character '2' is greater than '1', so 182 sorts after
/// it. Against "1820", "182" is a prefix, so it sorts before. Keeping this placement makes the file
/// match an ordinal sort of the names.
/// </summary>
[NotNull] public static String RES_TOK_182 { get { return RC.GetStr("RES_TOK_182");}}
/// <summary>
/// RES_TOK_1820 precedes RES_TOK_18200 because it is a prefix of that name, just as RES_TOK_1812
/// precedes RES_TOK_18120 above.
/// </summary>
[NotNull] public static String RES_TOK_1820 { get { return RC.GetStr("RES_TOK_1820");}}
[NotNull] public static String RES_TOK_18200 { get { return RC.GetStr("RES_TOK_18200");}}
[NotNull] public static String RES_TOK_18201 { get { return RC.GetStr("RES_TOK_18201");}}
[NotNull] public static String RES_TOK_18202 { get { return RC.GetStr("RES_TOK_18202");}}
[NotNull] public static String RES_TOK_18203 { get { return RC.GetStr("RES_TOK_18203");}}
[NotNull] public static String RES_TOK_18204 { get { return RC.GetStr("RES_TOK_18204");}}
[NotNull] public static String RES_TOK_18205 { get { return RC.GetStr("RES_TOK_18205");}}
[NotNull] public static String RES_TOK_18206 { get { return RC.GetStr("RES_TOK_18206");}}
[NotNull] public static String RES_TOK_18207 { get { return RC.GetStr("RES_TOK_18207");}}
[NotNull] public static String RES_TOK_18208 { get { return RC.GetStr("RES_TOK_18208");}}
[NotNull] public static String RES_TOK_18209 { get { return RC.GetStr("RES_TOK_18209");}}
[NotNull] public static String RES_TOK_1821 { get { return RC.GetStr("RES_TOK_1821");}}
[NotNull] public static String RES_TOK_18210 { get { return RC.GetStr("RES_TOK_18210");}}
[NotNull] public static String RES_TOK_18211 { get { return RC.GetStr("RES_TOK_18211");}}
[NotNull] public static String RES_TOK_18212 { get { return RC.GetStr("RES_TOK_18212");}}
[NotNull] public static String RES_TOK_18213 { get { return RC.GetStr("RES_TOK_18213");}}
[NotNull] public static String RES_TOK_18214 { get { return RC.GetStr("RES_TOK_18214");}}
[NotNull] public static String RES_TOK_18215 { get { return RC.GetStr("RES_TOK_18215");}}
[NotNull] public static String RES_TOK_18216 { get { return RC.GetStr("RES_TOK_18216");}}
[NotNull] public static String RES_TOK_18217 { get { return RC.GetStr("RES_TOK_18217");}}
[NotNull] public static String RES_TOK_18218 { get { return RC.GetStr("RES_TOK_18218");}}
[NotNull] public static String RES_TOK_18219 { get { return RC.GetStr("RES_TOK_18219");}}
[NotNull] public static String RES_TOK_1822 { get { return RC.GetStr("RES_TOK_1822");}}
[NotNull] public static String RES_TOK_18220 { get { return RC.GetStr("RES_TOK_18220");}}
[NotNull] public static String RES_TOK_18221 { get { return RC.GetStr("RES_TOK_18221");}}
[NotNull] public static String RES_TOK_18222 { get { return RC.GetStr("RES_TOK_18222");}}
[NotNull] public static String RES_TOK_18223 { get { return RC.GetStr("RES_TOK_18223");}}
[NotNull] public static String RES_TOK_18224 { get { return RC.GetStr("RES_TOK_18224");}}
[NotNull] public static String RES_TOK_18225 { get { return RC.GetStr("RES_TOK_18225");}}
[NotNull] public static String RES_TOK_18226 { get { return RC.GetStr("RES_TOK_18226");}}
[NotNull] public static String RES_TOK_18227 { get { return RC.GetStr("RES_TOK_18227");}}
[NotNull] public static String RES_TOK_18228 { get { return RC.GetStr("RES_TOK_18228");}}
[NotNull] public static String RES_TOK_18229 { get { return RC.GetStr("RES_TOK_18229");}}
[NotNull] public static String RES_TOK_1823 { get { return RC.GetStr("RES_TOK_1823");}}
[NotNull] public static String RES_TOK_18230 { get { return RC.GetStr("RES_TOK_18230");}}
[NotNull] public static String RES_TOK_18231 { get { return RC.GetStr("RES_TOK_18231");}}
[NotNull] public static String RES_TOK_18232 { get { return RC.GetStr("RES_TOK_18232");}}
[NotNull] public static String RES_TOK_18233 { get { return RC.GetStr("RES_TOK_18233");}}
[NotNull] public static String RES_TOK_18234 { get { return RC.GetStr("RES_TOK_18234");}}
[NotNull] public static String RES_TOK_18235 { get { return RC.GetStr("RES_TOK_18235");}}
[NotNull] public static String RES_TOK_18236 { get { return RC.GetStr("RES_TOK_18236");}}
[NotNull] public static String RES_TOK_18237 { get { return RC.GetStr("RES_TOK_18237");}}
[NotNull] public static String RES_TOK_18238 { get { return RC.GetStr("RES_TOK_18238");}}
[NotNull] public static String RES_TOK_18239 { get { return RC.GetStr("RES_TOK_18239");}}
/// <summary>
/// Reading any one of these properties has no effect on the others. Each getter builds no shared
/// state and only forwards its own constant key, so properties can be read in any order or
/// repeatedly with the same outcome as a single read, as far as this class is concerned.
/// </summary>
[NotNull] public static String RES_TOK_1824 { get { return RC.GetStr("RES_TOK_1824");}}
[NotNull] public static String RES_TOK_18240 { get { return RC.GetStr("RES_TOK_18240");}}
[NotNull] public static String RES_TOK_18241 { get { return RC.GetStr("RES_TOK_18241");}}
[NotNull] public static String RES_TOK_18242 { get { return RC.GetStr("RES_TOK_18242");}}
[NotNull] public static String RES_TOK_18243 { get { return RC.GetStr("RES_TOK_18243");}}
[NotNull] public static String RES_TOK_18244 { get { return RC.GetStr("RES_TOK_18244");}}
[NotNull] public static String RES_TOK_18245 { get { return RC.GetStr("RES_TOK_18245");}}
[NotNull] public static String RES_TOK_18246 { get { return RC.GetStr("RES_TOK_18246");}}
[NotNull] public static String RES_TOK_18247 { get { return RC.GetStr("RES_TOK_18247");}}
[NotNull] public static String RES_TOK_18248 { get { return RC.GetStr("RES_TOK_18248");}}
[NotNull] public static String RES_TOK_18249 { get { return RC.GetStr("RES_TOK_18249");}}
[NotNull] public static String RES_TOK_1825 { get { return RC.GetStr("RES_TOK_1825");}}
[NotNull] public static String RES_TOK_18250 { get { return RC.GetStr("RES_TOK_18250");}}
[NotNull] public static String RES_TOK_18251 { get { return RC.GetStr("RES_TOK_18251");}}
[NotNull] public static String RES_TOK_18252 { get { return RC.GetStr("RES_TOK_18252");}}
[NotNull] public static String RES_TOK_18253 { get { return RC.GetStr("RES_TOK_18253");}}
[NotNull] public static String RES_TOK_18254 { get { return RC.GetStr("RES_TOK_18254");}}
[NotNull] public static String RES_TOK_18255 { get { return RC.GetStr("RES_TOK_18255");}}
[NotNull] public static String RES_TOK_18256 { get { return RC.GetStr("RES_TOK_18256");}}
[NotNull] public static String RES_TOK_18257 { get { return RC.GetStr("RES_TOK_18257");}}
[NotNull] public static String RES_TOK_18258 { get { return RC.GetStr("RES_TOK_18258");}}
[NotNull] public static String RES_TOK_18259 { get { return RC.GetStr("RES_TOK_18259");}}
[NotNull] public static String RES_TOK_1826 { get { return RC.GetStr("RES_TOK_1826");}}
[NotNull] public static String RES_TOK_18260 { get { return RC.GetStr("RES_TOK_18260");}}
[NotNull] public static String RES_TOK_18261 { get { return RC.GetStr("RES_TOK_18261");}}
[NotNull] public static String RES_TOK_18262 { get { return RC.GetStr("RES_TOK_18262");}}
[NotNull] public static String RES_TOK_18263 { get { return RC.GetStr("RES_TOK_18263");}}
[NotNull] public static String RES_TOK_18264 { get { return RC.GetStr("RES_TOK_18264");}}
[NotNull] public static String RES_TOK_18265 { get { return RC.GetStr("RES_TOK_18265");}}
[NotNull] public static String RES_TOK_18266 { get { return RC.GetStr("RES_TOK_18266");}}
[NotNull] public static String RES_TOK_18267 { get { return RC.GetStr("RES_TOK_18267");}}
[NotNull] public static String RES_TOK_18268 { get { return RC.GetStr("RES_TOK_18268");}}
[NotNull] public static String RES_TOK_18269 { get { return RC.GetStr("RES_TOK_18269");}}
[NotNull] public static String RES_TOK_1827 { get { return RC.GetStr("RES_TOK_1827");}}
[NotNull] public static String RES_TOK_18270 { get { return RC.GetStr("RES_TOK_18270");}}
[NotNull] public static String RES_TOK_18271 { get { return RC.GetStr("RES_TOK_18271");}}
[NotNull] public static String RES_TOK_18272 { get { return RC.GetStr("RES_TOK_18272");}}
[NotNull] public static String RES_TOK_18273 { get { return RC.GetStr("RES_TOK_18273");}}
[NotNull] public static String RES_TOK_18274 { get { return RC.GetStr("RES_TOK_18274");}}
[NotNull] public static String RES_TOK_18275 { get { return RC.GetStr("RES_TOK_18275");}}
[NotNull] public static String RES_TOK_18276 { get { return RC.GetStr("RES_TOK_18276");}}
[NotNull] public static String RES_TOK_18277 { get { return RC.GetStr("RES_TOK_18277");}}
[NotNull] public static String RES_TOK_18278 { get { return RC.GetStr("RES_TOK_18278");}}
[NotNull] public static String RES_TOK_18279 { get { return RC.GetStr("RES_TOK_18279");}}
/// <summary>
/// When inserting a token, place it by comparing names as strings, not as numbers. For example, a
/// hypothetical RES_TOK_18285 would go between RES_TOK_18284 and RES_TOK_18286. That position is
/// before RES_TOK_1829, even though 1829 is numerically the smaller value.
/// </summary>
[NotNull] public static String RES_TOK_1828 { get { return RC.GetStr("RES_TOK_1828");}}
[NotNull] public static String RES_TOK_18280 { get { return RC.GetStr("RES_TOK_18280");}}
[NotNull] public static String RES_TOK_18281 { get { return RC.GetStr("RES_TOK_18281");}}
[NotNull] public static String RES_TOK_18282 { get { return RC.GetStr("RES_TOK_18282");}}
[NotNull] public static String RES_TOK_18283 { get { return RC.GetStr("RES_TOK_18283");}}
[NotNull] public static String RES_TOK_18284 { get { return RC.GetStr("RES_TOK_18284");}}
[NotNull] public static String RES_TOK_18285 { get { return RC.GetStr("RES_TOK_18285");}}
[NotNull] public static String RES_TOK_18286 { get { return RC.GetStr("RES_TOK_18286");}}
[NotNull] public static String RES_TOK_18287 { get { return RC.GetStr("RES_TOK_18287");}}
[NotNull] public static String RES_TOK_18288 { get { return RC.GetStr("RES_TOK_18288");}}
[NotNull] public static String RES_TOK_18289 { get { return RC.GetStr("RES_TOK_18289");}}
[NotNull] public static String RES_TOK_1829 { get { return RC.GetStr("RES_TOK_1829");}}
[NotNull] public static String RES_TOK_18290 { get { return RC.GetStr("RES_TOK_18290");}}
[NotNull] public static String RES_TOK_18291 { get { return RC.GetStr("RES_TOK_18291");}}
/// <summary>
/// This last property also carries the closing braces for the class and the namespace after its own
/// getter. A new token added at the end must therefore be written above this line, or those two
/// braces must be moved, or the file will not compile.
/// </summary>
[NotNull] public static String RES_TOK_18292 { get { return RC.GetStr("RES_TOK_18292");}}}}
