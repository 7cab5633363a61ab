/*
 * Exposes string-valued static members on RS, each of which passes a fixed text key, spelled
 * exactly like its own name, to RC.GetStr and returns that call's result unchanged. Nothing is
 * stored in RS: every access runs the lookup again, so members share no state and can be read in
 * any order. All but one member are parameterless properties. RES_TOK_191510 is a method that also
 * forwards a single argument. Members are listed in ordinal string order of their names rather
 * than numeric order, which is why shorter keys appear between longer ones.
 */
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Expression-bodied, so the getter calls RC.GetStr each time it is read and keeps no copy
        /// between reads. The key is a plain string literal and is not tied to the property name by
        /// the compiler. Renaming the property leaves the key "RES_TOK_19123" as it was. Editing
        /// only the literal changes which entry is fetched while callers keep compiling. Both
        /// spellings must be changed together to keep the one-to-one match this file follows.
        /// </summary>
        public static string RES_TOK_19123 => RC.GetStr("RES_TOK_19123");
        public static string RES_TOK_19124 => RC.GetStr("RES_TOK_19124");
        public static string RES_TOK_19125 => RC.GetStr("RES_TOK_19125");
        public static string RES_TOK_19126 => RC.GetStr("RES_TOK_19126");
        public static string RES_TOK_19127 => RC.GetStr("RES_TOK_19127");
        public static string RES_TOK_19128 => RC.GetStr("RES_TOK_19128");
        public static string RES_TOK_19129 => RC.GetStr("RES_TOK_19129");
        /// <summary>
        /// RES_TOK_1913 sits between 19129 and 19130 because names are compared character by
        /// character. After the shared prefix "1912" the next characters are '9' for 19129 and '3'
        /// for 1913, and '3' sorts after '2' and before '9'... more precisely, "1913" matches the
        /// first four characters of "19130" and is shorter, so it comes right before it. A new key
        /// should go where this ordering puts it, not where its numeric value would.
        /// </summary>
        public static string RES_TOK_1913 => RC.GetStr("RES_TOK_1913");
        public static string RES_TOK_19130 => RC.GetStr("RES_TOK_19130");
        public static string RES_TOK_19131 => RC.GetStr("RES_TOK_19131");
        public static string RES_TOK_19132 => RC.GetStr("RES_TOK_19132");
        public static string RES_TOK_19133 => RC.GetStr("RES_TOK_19133");
        public static string RES_TOK_19134 => RC.GetStr("RES_TOK_19134");
        public static string RES_TOK_19135 => RC.GetStr("RES_TOK_19135");
        public static string RES_TOK_19136 => RC.GetStr("RES_TOK_19136");
        public static string RES_TOK_19137 => RC.GetStr("RES_TOK_19137");
        public static string RES_TOK_19138 => RC.GetStr("RES_TOK_19138");
        public static string RES_TOK_19139 => RC.GetStr("RES_TOK_19139");
        /// <summary>
        /// The same ordering rule places the four-digit RES_TOK_1914 right before RES_TOK_19140,
        /// since "1914" is a prefix of "19140" and a shorter prefix sorts first.
        /// </summary>
        public static string RES_TOK_1914 => RC.GetStr("RES_TOK_1914");
        public static string RES_TOK_19140 => RC.GetStr("RES_TOK_19140");
        public static string RES_TOK_19141 => RC.GetStr("RES_TOK_19141");
        public static string RES_TOK_19142 => RC.GetStr("RES_TOK_19142");
        public static string RES_TOK_19143 => RC.GetStr("RES_TOK_19143");
        public static string RES_TOK_19144 => RC.GetStr("RES_TOK_19144");
        public static string RES_TOK_19145 => RC.GetStr("RES_TOK_19145");
        public static string RES_TOK_19146 => RC.GetStr("RES_TOK_19146");
        public static string RES_TOK_19147 => RC.GetStr("RES_TOK_19147");
        public static string RES_TOK_19148 => RC.GetStr("RES_TOK_19148");
        /// <summary>
        /// Six-digit keys such as 191480 through 191487 follow 19148 and come before 19149, because
        /// each begins with "19148". Numerically they are about ten times larger than their
        /// neighbours, so the numbers here cannot be read as one continuous range.
        /// </summary>
        public static string RES_TOK_191480 => RC.GetStr("RES_TOK_191480");
        public static string RES_TOK_191481 => RC.GetStr("RES_TOK_191481");
        public static string RES_TOK_191482 => RC.GetStr("RES_TOK_191482");
        public static string RES_TOK_191483 => RC.GetStr("RES_TOK_191483");
        public static string RES_TOK_191484 => RC.GetStr("RES_TOK_191484");
        public static string RES_TOK_191485 => RC.GetStr("RES_TOK_191485");
        public static string RES_TOK_191486 => RC.GetStr("RES_TOK_191486");
        public static string RES_TOK_191487 => RC.GetStr("RES_TOK_191487");
        public static string RES_TOK_19149 => RC.GetStr("RES_TOK_19149");
        public static string RES_TOK_1915 => RC.GetStr("RES_TOK_1915");
        public static string RES_TOK_19150 => RC.GetStr("RES_TOK_19150");
        public static string RES_TOK_19151 => RC.GetStr("RES_TOK_19151");
        /// <summary>
        /// The only member in this file that takes input, and so it is a method rather than a
        /// property. Callers must write RES_TOK_191510(value), and a value type passed in is boxed
        /// to object. Each call builds a new one-element object array holding arg0 and passes it
        /// with the key. The array length is always one, and a null argument is stored as a null
        /// element. What GetStr does with the array is decided inside RC, not here.
        /// </summary>
        public static string RES_TOK_191510(object arg0) => RC.GetStr("RES_TOK_191510", new object[] { arg0 });
        public static string RES_TOK_19152 => RC.GetStr("RES_TOK_19152");
        public static string RES_TOK_19153 => RC.GetStr("RES_TOK_19153");
        /// <summary>
        /// RES_TOK_191530 through RES_TOK_191534 start with "19153", so they follow 19153 and
        /// precede 19154, by the same prefix rule as the 19148 group.
        /// </summary>
        public static string RES_TOK_191530 => RC.GetStr("RES_TOK_191530");
        public static string RES_TOK_191531 => RC.GetStr("RES_TOK_191531");
        public static string RES_TOK_191532 => RC.GetStr("RES_TOK_191532");
        public static string RES_TOK_191533 => RC.GetStr("RES_TOK_191533");
        public static string RES_TOK_191534 => RC.GetStr("RES_TOK_191534");
        public static string RES_TOK_19154 => RC.GetStr("RES_TOK_19154");
        public static string RES_TOK_19155 => RC.GetStr("RES_TOK_19155");
        public static string RES_TOK_19156 => RC.GetStr("RES_TOK_19156");
        public static string RES_TOK_19157 => RC.GetStr("RES_TOK_19157");
        public static string RES_TOK_19158 => RC.GetStr("RES_TOK_19158");
        public static string RES_TOK_19159 => RC.GetStr("RES_TOK_19159");
        public static string RES_TOK_1916 => RC.GetStr("RES_TOK_1916");
        public static string RES_TOK_19160 => RC.GetStr("RES_TOK_19160");
        public static string RES_TOK_19161 => RC.GetStr("RES_TOK_19161");
        public static string RES_TOK_19162 => RC.GetStr("RES_TOK_19162");
        public static string RES_TOK_19163 => RC.GetStr("RES_TOK_19163");
        public static string RES_TOK_19164 => RC.GetStr("RES_TOK_19164");
        public static string RES_TOK_19165 => RC.GetStr("RES_TOK_19165");
        public static string RES_TOK_19166 => RC.GetStr("RES_TOK_19166");
        public static string RES_TOK_19167 => RC.GetStr("RES_TOK_19167");
        public static string RES_TOK_19168 => RC.GetStr("RES_TOK_19168");
        public static string RES_TOK_19169 => RC.GetStr("RES_TOK_19169");
        public static string RES_TOK_1917 => RC.GetStr("RES_TOK_1917");
        public static string RES_TOK_19170 => RC.GetStr("RES_TOK_19170");
        public static string RES_TOK_19171 => RC.GetStr("RES_TOK_19171");
        public static string RES_TOK_19172 => RC.GetStr("RES_TOK_19172");
        public static string RES_TOK_19173 => RC.GetStr("RES_TOK_19173");
        public static string RES_TOK_19174 => RC.GetStr("RES_TOK_19174");
        public static string RES_TOK_19175 => RC.GetStr("RES_TOK_19175");
        public static string RES_TOK_19176 => RC.GetStr("RES_TOK_19176");
        public static string RES_TOK_19177 => RC.GetStr("RES_TOK_19177");
        public static string RES_TOK_19178 => RC.GetStr("RES_TOK_19178");
        public static string RES_TOK_19179 => RC.GetStr("RES_TOK_19179");
        public static string RES_TOK_1918 => RC.GetStr("RES_TOK_1918");
        public static string RES_TOK_19180 => RC.GetStr("RES_TOK_19180");
        public static string RES_TOK_19181 => RC.GetStr("RES_TOK_19181");
        public static string RES_TOK_19182 => RC.GetStr("RES_TOK_19182");
        public static string RES_TOK_19183 => RC.GetStr("RES_TOK_19183");
        public static string RES_TOK_19184 => RC.GetStr("RES_TOK_19184");
        public static string RES_TOK_19185 => RC.GetStr("RES_TOK_19185");
        public static string RES_TOK_19186 => RC.GetStr("RES_TOK_19186");
        public static string RES_TOK_19187 => RC.GetStr("RES_TOK_19187");
        public static string RES_TOK_19188 => RC.GetStr("RES_TOK_19188");
        /// <summary>
        /// RES_TOK_1919 follows 19188 because "1919" is greater than every name starting with
        /// "1918". The five-digit keys here run only up to 19188, and the next five-digit key is
        /// 19200.
        /// </summary>
        public static string RES_TOK_1919 => RC.GetStr("RES_TOK_1919");
        /// <summary>
        /// The three-digit RES_TOK_192 sorts after every name starting with "1919" and before
        /// "1920", because it is a prefix of "1920".
        /// </summary>
        public static string RES_TOK_192 => RC.GetStr("RES_TOK_192");
        public static string RES_TOK_1920 => RC.GetStr("RES_TOK_1920");
        /// <summary>
        /// The five-digit sequence continues at 19200 and then runs without a break to 19299, with
        /// each four-digit key such as 1921 placed just before its ten five-digit extensions.
        /// </summary>
        public static string RES_TOK_19200 => RC.GetStr("RES_TOK_19200");
        public static string RES_TOK_19201 => RC.GetStr("RES_TOK_19201");
        public static string RES_TOK_19202 => RC.GetStr("RES_TOK_19202");
        public static string RES_TOK_19203 => RC.GetStr("RES_TOK_19203");
        public static string RES_TOK_19204 => RC.GetStr("RES_TOK_19204");
        public static string RES_TOK_19205 => RC.GetStr("RES_TOK_19205");
        public static string RES_TOK_19206 => RC.GetStr("RES_TOK_19206");
        public static string RES_TOK_19207 => RC.GetStr("RES_TOK_19207");
        public static string RES_TOK_19208 => RC.GetStr("RES_TOK_19208");
        public static string RES_TOK_19209 => RC.GetStr("RES_TOK_19209");
        public static string RES_TOK_1921 => RC.GetStr("RES_TOK_1921");
        public static string RES_TOK_19210 => RC.GetStr("RES_TOK_19210");
        public static string RES_TOK_19211 => RC.GetStr("RES_TOK_19211");
        public static string RES_TOK_19212 => RC.GetStr("RES_TOK_19212");
        public static string RES_TOK_19213 => RC.GetStr("RES_TOK_19213");
        public static string RES_TOK_19214 => RC.GetStr("RES_TOK_19214");
        public static string RES_TOK_19215 => RC.GetStr("RES_TOK_19215");
        public static string RES_TOK_19216 => RC.GetStr("RES_TOK_19216");
        public static string RES_TOK_19217 => RC.GetStr("RES_TOK_19217");
        public static string RES_TOK_19218 => RC.GetStr("RES_TOK_19218");
        public static string RES_TOK_19219 => RC.GetStr("RES_TOK_19219");
        public static string RES_TOK_1922 => RC.GetStr("RES_TOK_1922");
        public static string RES_TOK_19220 => RC.GetStr("RES_TOK_19220");
        public static string RES_TOK_19221 => RC.GetStr("RES_TOK_19221");
        public static string RES_TOK_19222 => RC.GetStr("RES_TOK_19222");
        public static string RES_TOK_19223 => RC.GetStr("RES_TOK_19223");
        public static string RES_TOK_19224 => RC.GetStr("RES_TOK_19224");
        public static string RES_TOK_19225 => RC.GetStr("RES_TOK_19225");
        public static string RES_TOK_19226 => RC.GetStr("RES_TOK_19226");
        public static string RES_TOK_19227 => RC.GetStr("RES_TOK_19227");
        public static string RES_TOK_19228 => RC.GetStr("RES_TOK_19228");
        public static string RES_TOK_19229 => RC.GetStr("RES_TOK_19229");
        public static string RES_TOK_1923 => RC.GetStr("RES_TOK_1923");
        public static string RES_TOK_19230 => RC.GetStr("RES_TOK_19230");
        public static string RES_TOK_19231 => RC.GetStr("RES_TOK_19231");
        public static string RES_TOK_19232 => RC.GetStr("RES_TOK_19232");
        public static string RES_TOK_19233 => RC.GetStr("RES_TOK_19233");
        public static string RES_TOK_19234 => RC.GetStr("RES_TOK_19234");
        public static string RES_TOK_19235 => RC.GetStr("RES_TOK_19235");
        public static string RES_TOK_19236 => RC.GetStr("RES_TOK_19236");
        public static string RES_TOK_19237 => RC.GetStr("RES_TOK_19237");
        public static string RES_TOK_19238 => RC.GetStr("RES_TOK_19238");
        public static string RES_TOK_19239 => RC.GetStr("RES_TOK_19239");
        public static string RES_TOK_1924 => RC.GetStr("RES_TOK_1924");
        public static string RES_TOK_19240 => RC.GetStr("RES_TOK_19240");
        public static string RES_TOK_19241 => RC.GetStr("RES_TOK_19241");
        public static string RES_TOK_19242 => RC.GetStr("RES_TOK_19242");
        public static string RES_TOK_19243 => RC.GetStr("RES_TOK_19243");
        public static string RES_TOK_19244 => RC.GetStr("RES_TOK_19244");
        public static string RES_TOK_19245 => RC.GetStr("RES_TOK_19245");
        public static string RES_TOK_19246 => RC.GetStr("RES_TOK_19246");
        public static string RES_TOK_19247 => RC.GetStr("RES_TOK_19247");
        public static string RES_TOK_19248 => RC.GetStr("RES_TOK_19248");
        public static string RES_TOK_19249 => RC.GetStr("RES_TOK_19249");
        public static string RES_TOK_1925 => RC.GetStr("RES_TOK_1925");
        public static string RES_TOK_19250 => RC.GetStr("RES_TOK_19250");
        public static string RES_TOK_19251 => RC.GetStr("RES_TOK_19251");
        public static string RES_TOK_19252 => RC.GetStr("RES_TOK_19252");
        public static string RES_TOK_19253 => RC.GetStr("RES_TOK_19253");
        public static string RES_TOK_19254 => RC.GetStr("RES_TOK_19254");
        public static string RES_TOK_19255 => RC.GetStr("RES_TOK_19255");
        public static string RES_TOK_19256 => RC.GetStr("RES_TOK_19256");
        public static string RES_TOK_19257 => RC.GetStr("RES_TOK_19257");
        public static string RES_TOK_19258 => RC.GetStr("RES_TOK_19258");
        public static string RES_TOK_19259 => RC.GetStr("RES_TOK_19259");
        public static string RES_TOK_1926 => RC.GetStr("RES_TOK_1926");
        public static string RES_TOK_19260 => RC.GetStr("RES_TOK_19260");
        public static string RES_TOK_19261 => RC.GetStr("RES_TOK_19261");
        public static string RES_TOK_19262 => RC.GetStr("RES_TOK_19262");
        public static string RES_TOK_19263 => RC.GetStr("RES_TOK_19263");
        public static string RES_TOK_19264 => RC.GetStr("RES_TOK_19264");
        public static string RES_TOK_19265 => RC.GetStr("RES_TOK_19265");
        public static string RES_TOK_19266 => RC.GetStr("RES_TOK_19266");
        public static string RES_TOK_19267 => RC.GetStr("RES_TOK_19267");
        public static string RES_TOK_19268 => RC.GetStr("RES_TOK_19268");
        public static string RES_TOK_19269 => RC.GetStr("RES_TOK_19269");
        public static string RES_TOK_1927 => RC.GetStr("RES_TOK_1927");
        public static string RES_TOK_19270 => RC.GetStr("RES_TOK_19270");
        public static string RES_TOK_19271 => RC.GetStr("RES_TOK_19271");
        public static string RES_TOK_19272 => RC.GetStr("RES_TOK_19272");
        public static string RES_TOK_19273 => RC.GetStr("RES_TOK_19273");
        public static string RES_TOK_19274 => RC.GetStr("RES_TOK_19274");
        public static string RES_TOK_19275 => RC.GetStr("RES_TOK_19275");
        public static string RES_TOK_19276 => RC.GetStr("RES_TOK_19276");
        public static string RES_TOK_19277 => RC.GetStr("RES_TOK_19277");
        public static string RES_TOK_19278 => RC.GetStr("RES_TOK_19278");
        public static string RES_TOK_19279 => RC.GetStr("RES_TOK_19279");
        public static string RES_TOK_1928 => RC.GetStr("RES_TOK_1928");
        public static string RES_TOK_19280 => RC.GetStr("RES_TOK_19280");
        public static string RES_TOK_19281 => RC.GetStr("RES_TOK_19281");
        public static string RES_TOK_19282 => RC.GetStr("RES_TOK_19282");
        public static string RES_TOK_19283 => RC.GetStr("RES_TOK_19283");
        public static string RES_TOK_19284 => RC.GetStr("RES_TOK_19284");
        public static string RES_TOK_19285 => RC.GetStr("RES_TOK_19285");
        public static string RES_TOK_19286 => RC.GetStr("RES_TOK_19286");
        public static string RES_TOK_19287 => RC.GetStr("RES_TOK_19287");
        public static string RES_TOK_19288 => RC.GetStr("RES_TOK_19288");
        public static string RES_TOK_19289 => RC.GetStr("RES_TOK_19289");
        public static string RES_TOK_1929 => RC.GetStr("RES_TOK_1929");
        public static string RES_TOK_19290 => RC.GetStr("RES_TOK_19290");
        public static string RES_TOK_19291 => RC.GetStr("RES_TOK_19291");
        public static string RES_TOK_19292 => RC.GetStr("RES_TOK_19292");
        public static string RES_TOK_19293 => RC.GetStr("RES_TOK_19293");
        public static string RES_TOK_19294 => RC.GetStr("RES_TOK_19294");
        public static string RES_TOK_19295 => RC.GetStr("RES_TOK_19295");
        public static string RES_TOK_19296 => RC.GetStr("RES_TOK_19296");
        public static string RES_TOK_19297 => RC.GetStr("RES_TOK_19297");
        public static string RES_TOK_19298 => RC.GetStr("RES_TOK_19298");
        public static string RES_TOK_19299 => RC.GetStr("RES_TOK_19299");
        /// <summary>
        /// RES_TOK_193 follows 19299 for the same reason RES_TOK_192 followed 1919: "193" is a
        /// prefix of "1930" and greater than any name beginning "192".
        /// </summary>
        public static string RES_TOK_193 => RC.GetStr("RES_TOK_193");
        public static string RES_TOK_1930 => RC.GetStr("RES_TOK_1930");
        public static string RES_TOK_19300 => RC.GetStr("RES_TOK_19300");
        public static string RES_TOK_19301 => RC.GetStr("RES_TOK_19301");
        public static string RES_TOK_19302 => RC.GetStr("RES_TOK_19302");
        public static string RES_TOK_19303 => RC.GetStr("RES_TOK_19303");
        public static string RES_TOK_19304 => RC.GetStr("RES_TOK_19304");
        public static string RES_TOK_19305 => RC.GetStr("RES_TOK_19305");
        public static string RES_TOK_19306 => RC.GetStr("RES_TOK_19306");
        public static string RES_TOK_19307 => RC.GetStr("RES_TOK_19307");
        public static string RES_TOK_19308 => RC.GetStr("RES_TOK_19308");
        public static string RES_TOK_19309 => RC.GetStr("RES_TOK_19309");
        public static string RES_TOK_1931 => RC.GetStr("RES_TOK_1931");
        public static string RES_TOK_19310 => RC.GetStr("RES_TOK_19310");
        public static string RES_TOK_19311 => RC.GetStr("RES_TOK_19311");
        public static string RES_TOK_19312 => RC.GetStr("RES_TOK_19312");
        public static string RES_TOK_19313 => RC.GetStr("RES_TOK_19313");
        public static string RES_TOK_19314 => RC.GetStr("RES_TOK_19314");
        public static string RES_TOK_19315 => RC.GetStr("RES_TOK_19315");
        public static string RES_TOK_19316 => RC.GetStr("RES_TOK_19316");
        public static string RES_TOK_19317 => RC.GetStr("RES_TOK_19317");
        public static string RES_TOK_19318 => RC.GetStr("RES_TOK_19318");
        public static string RES_TOK_19319 => RC.GetStr("RES_TOK_19319");
        public static string RES_TOK_1932 => RC.GetStr("RES_TOK_1932");
        public static string RES_TOK_19320 => RC.GetStr("RES_TOK_19320");
        public static string RES_TOK_19321 => RC.GetStr("RES_TOK_19321");
        public static string RES_TOK_19322 => RC.GetStr("RES_TOK_19322");
        public static string RES_TOK_19323 => RC.GetStr("RES_TOK_19323");
        public static string RES_TOK_19324 => RC.GetStr("RES_TOK_19324");
        public static string RES_TOK_19325 => RC.GetStr("RES_TOK_19325");
        public static string RES_TOK_19326 => RC.GetStr("RES_TOK_19326");
        public static string RES_TOK_19327 => RC.GetStr("RES_TOK_19327");
        public static string RES_TOK_19328 => RC.GetStr("RES_TOK_19328");
        public static string RES_TOK_19329 => RC.GetStr("RES_TOK_19329");
        public static string RES_TOK_1933 => RC.GetStr("RES_TOK_1933");
        public static string RES_TOK_19330 => RC.GetStr("RES_TOK_19330");
        public static string RES_TOK_19331 => RC.GetStr("RES_TOK_19331");
        public static string RES_TOK_19332 => RC.GetStr("RES_TOK_19332");
        public static string RES_TOK_19333 => RC.GetStr("RES_TOK_19333");
        public static string RES_TOK_19334 => RC.GetStr("RES_TOK_19334");
        public static string RES_TOK_19335 => RC.GetStr("RES_TOK_19335");
        public static string RES_TOK_19336 => RC.GetStr("RES_TOK_19336");
        public static string RES_TOK_19337 => RC.GetStr("RES_TOK_19337");
        public static string RES_TOK_19338 => RC.GetStr("RES_TOK_19338");
        public static string RES_TOK_19339 => RC.GetStr("RES_TOK_19339");
        public static string RES_TOK_1934 => RC.GetStr("RES_TOK_1934");
        public static string RES_TOK_19340 => RC.GetStr("RES_TOK_19340");
        public static string RES_TOK_19341 => RC.GetStr("RES_TOK_19341");
        public static string RES_TOK_19342 => RC.GetStr("RES_TOK_19342");
        public static string RES_TOK_19343 => RC.GetStr("RES_TOK_19343");
        public static string RES_TOK_19344 => RC.GetStr("RES_TOK_19344");
        public static string RES_TOK_19345 => RC.GetStr("RES_TOK_19345");
        public static string RES_TOK_19346 => RC.GetStr("RES_TOK_19346");
        public static string RES_TOK_19347 => RC.GetStr("RES_TOK_19347");
        public static string RES_TOK_19348 => RC.GetStr("RES_TOK_19348");
        public static string RES_TOK_19349 => RC.GetStr("RES_TOK_19349");
        public static string RES_TOK_1935 => RC.GetStr("RES_TOK_1935");
        public static string RES_TOK_19350 => RC.GetStr("RES_TOK_19350");
        public static string RES_TOK_19351 => RC.GetStr("RES_TOK_19351");
        public static string RES_TOK_19352 => RC.GetStr("RES_TOK_19352");
        public static string RES_TOK_19353 => RC.GetStr("RES_TOK_19353");
        public static string RES_TOK_19354 => RC.GetStr("RES_TOK_19354");
        public static string RES_TOK_19355 => RC.GetStr("RES_TOK_19355");
        public static string RES_TOK_19356 => RC.GetStr("RES_TOK_19356");
        public static string RES_TOK_19357 => RC.GetStr("RES_TOK_19357");
        public static string RES_TOK_19358 => RC.GetStr("RES_TOK_19358");
        public static string RES_TOK_19359 => RC.GetStr("RES_TOK_19359");
        public static string RES_TOK_1936 => RC.GetStr("RES_TOK_1936");
        /// <summary>
        /// After RES_TOK_19366 the next entries are the four-digit 1937, 1938 and 1939. No
        /// five-digit key beginning "1937", "1938" or "1939" is declared here, so those four-digit
        /// names sit next to each other.
        /// </summary>
        public static string RES_TOK_19360 => RC.GetStr("RES_TOK_19360");
        public static string RES_TOK_19361 => RC.GetStr("RES_TOK_19361");
        public static string RES_TOK_19362 => RC.GetStr("RES_TOK_19362");
        public static string RES_TOK_19363 => RC.GetStr("RES_TOK_19363");
        public static string RES_TOK_19364 => RC.GetStr("RES_TOK_19364");
        public static string RES_TOK_19365 => RC.GetStr("RES_TOK_19365");
        public static string RES_TOK_19366 => RC.GetStr("RES_TOK_19366");
        public static string RES_TOK_1937 => RC.GetStr("RES_TOK_1937");
        public static string RES_TOK_1938 => RC.GetStr("RES_TOK_1938");
        public static string RES_TOK_1939 => RC.GetStr("RES_TOK_1939");
        /// <summary>
        /// RES_TOK_194 begins the "194" prefix, followed by 1940 and then 19400 to 19403, again
        /// following the rule that a shorter prefix sorts first.
        /// </summary>
        public static string RES_TOK_194 => RC.GetStr("RES_TOK_194");
        public static string RES_TOK_1940 => RC.GetStr("RES_TOK_1940");
        public static string RES_TOK_19400 => RC.GetStr("RES_TOK_19400");
        public static string RES_TOK_19401 => RC.GetStr("RES_TOK_19401");
        public static string RES_TOK_19402 => RC.GetStr("RES_TOK_19402");
        /// <summary>
        /// The last member in the list, and the highest five-digit key in the 19123 to 19403 span
        /// named in the file path. Any key placed after it must sort after "19403" under the same
        /// ordinal comparison.
        /// </summary>
        public static string RES_TOK_19403 => RC.GetStr("RES_TOK_19403");
    }
}
