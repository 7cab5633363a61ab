/*
 * Exposes a fixed set of text entries as static read-only string properties on the partial class
 * RS, one property per key. Each getter passes a string literal that matches its own property name
 * to RC.GetStr and returns the result unchanged. The class keeps no fields and no shared state, so
 * properties can be read in any order and any number of times. Members are sorted by the ordinal
 * order of their key text rather than by numeric value, which is why shorter keys such as
 * RES_TOK_1921 or RES_TOK_193 sit among the five-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res {
  public static partial class RS {
    /// <summary>
    /// The key is written out as a literal instead of nameof(RES_TOK_19204), so the compiler does
    /// not tie the two together. Renaming the property without editing the literal keeps the old
    /// key, and a typo in the literal still compiles. The getter has no backing field, so every
    /// read of this property makes a new RC.GetStr call. Callers that read it in a loop pay that
    /// cost on each pass unless they keep the value in a local.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19204 { get { return RC.GetStr("RES_TOK_19204"); } }
    /// <summary>
    /// Same pattern as the property above. Only the name and the literal change between entries,
    /// and both must carry the same suffix, here 19205.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19205 { get { return RC.GetStr("RES_TOK_19205"); } }
    [NotNullAttribute]
    public static string RES_TOK_19206 { get { return RC.GetStr("RES_TOK_19206"); } }
    [NotNullAttribute]
    public static string RES_TOK_19207 { get { return RC.GetStr("RES_TOK_19207"); } }
    [NotNullAttribute]
    public static string RES_TOK_19208 { get { return RC.GetStr("RES_TOK_19208"); } }
    [NotNullAttribute]
    public static string RES_TOK_19209 { get { return RC.GetStr("RES_TOK_19209"); } }
    /// <summary>
    /// RES_TOK_1921 comes between RES_TOK_19209 and RES_TOK_19210 because the members are sorted
    /// character by character. "1921" is a prefix of "19210", so it sorts first. Position has no
    /// effect on behavior, but a new key should follow the same ordering so entries stay easy to
    /// find.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1921 { get { return RC.GetStr("RES_TOK_1921"); } }
    /// <summary>
    /// RES_TOK_19210 follows RES_TOK_1921 by the ordinal rule: a string sorts directly after its
    /// own prefix.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19210 { get { return RC.GetStr("RES_TOK_19210"); } }
    [NotNullAttribute]
    public static string RES_TOK_19211 { get { return RC.GetStr("RES_TOK_19211"); } }
    [NotNullAttribute]
    public static string RES_TOK_19212 { get { return RC.GetStr("RES_TOK_19212"); } }
    [NotNullAttribute]
    public static string RES_TOK_19213 { get { return RC.GetStr("RES_TOK_19213"); } }
    [NotNullAttribute]
    public static string RES_TOK_19214 { get { return RC.GetStr("RES_TOK_19214"); } }
    [NotNullAttribute]
    public static string RES_TOK_19215 { get { return RC.GetStr("RES_TOK_19215"); } }
    [NotNullAttribute]
    public static string RES_TOK_19216 { get { return RC.GetStr("RES_TOK_19216"); } }
    [NotNullAttribute]
    public static string RES_TOK_19217 { get { return RC.GetStr("RES_TOK_19217"); } }
    [NotNullAttribute]
    public static string RES_TOK_19218 { get { return RC.GetStr("RES_TOK_19218"); } }
    [NotNullAttribute]
    public static string RES_TOK_19219 { get { return RC.GetStr("RES_TOK_19219"); } }
    /// <summary>
    /// RES_TOK_1922 opens the 1922x run in the same way RES_TOK_1921 opened the 1921x run.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1922 { get { return RC.GetStr("RES_TOK_1922"); } }
    [NotNullAttribute]
    public static string RES_TOK_19220 { get { return RC.GetStr("RES_TOK_19220"); } }
    [NotNullAttribute]
    public static string RES_TOK_19221 { get { return RC.GetStr("RES_TOK_19221"); } }
    [NotNullAttribute]
    public static string RES_TOK_19222 { get { return RC.GetStr("RES_TOK_19222"); } }
    [NotNullAttribute]
    public static string RES_TOK_19223 { get { return RC.GetStr("RES_TOK_19223"); } }
    [NotNullAttribute]
    public static string RES_TOK_19224 { get { return RC.GetStr("RES_TOK_19224"); } }
    [NotNullAttribute]
    public static string RES_TOK_19225 { get { return RC.GetStr("RES_TOK_19225"); } }
    [NotNullAttribute]
    public static string RES_TOK_19226 { get { return RC.GetStr("RES_TOK_19226"); } }
    [NotNullAttribute]
    public static string RES_TOK_19227 { get { return RC.GetStr("RES_TOK_19227"); } }
    [NotNullAttribute]
    public static string RES_TOK_19228 { get { return RC.GetStr("RES_TOK_19228"); } }
    [NotNullAttribute]
    public static string RES_TOK_19229 { get { return RC.GetStr("RES_TOK_19229"); } }
    [NotNullAttribute]
    public static string RES_TOK_1923 { get { return RC.GetStr("RES_TOK_1923"); } }
    [NotNullAttribute]
    public static string RES_TOK_19230 { get { return RC.GetStr("RES_TOK_19230"); } }
    [NotNullAttribute]
    public static string RES_TOK_19231 { get { return RC.GetStr("RES_TOK_19231"); } }
    [NotNullAttribute]
    public static string RES_TOK_19232 { get { return RC.GetStr("RES_TOK_19232"); } }
    [NotNullAttribute]
    public static string RES_TOK_19233 { get { return RC.GetStr("RES_TOK_19233"); } }
    [NotNullAttribute]
    public static string RES_TOK_19234 { get { return RC.GetStr("RES_TOK_19234"); } }
    [NotNullAttribute]
    public static string RES_TOK_19235 { get { return RC.GetStr("RES_TOK_19235"); } }
    [NotNullAttribute]
    public static string RES_TOK_19236 { get { return RC.GetStr("RES_TOK_19236"); } }
    [NotNullAttribute]
    public static string RES_TOK_19237 { get { return RC.GetStr("RES_TOK_19237"); } }
    [NotNullAttribute]
    public static string RES_TOK_19238 { get { return RC.GetStr("RES_TOK_19238"); } }
    [NotNullAttribute]
    public static string RES_TOK_19239 { get { return RC.GetStr("RES_TOK_19239"); } }
    [NotNullAttribute]
    public static string RES_TOK_1924 { get { return RC.GetStr("RES_TOK_1924"); } }
    [NotNullAttribute]
    public static string RES_TOK_19240 { get { return RC.GetStr("RES_TOK_19240"); } }
    [NotNullAttribute]
    public static string RES_TOK_19241 { get { return RC.GetStr("RES_TOK_19241"); } }
    [NotNullAttribute]
    public static string RES_TOK_19242 { get { return RC.GetStr("RES_TOK_19242"); } }
    [NotNullAttribute]
    public static string RES_TOK_19243 { get { return RC.GetStr("RES_TOK_19243"); } }
    [NotNullAttribute]
    public static string RES_TOK_19244 { get { return RC.GetStr("RES_TOK_19244"); } }
    [NotNullAttribute]
    public static string RES_TOK_19245 { get { return RC.GetStr("RES_TOK_19245"); } }
    [NotNullAttribute]
    public static string RES_TOK_19246 { get { return RC.GetStr("RES_TOK_19246"); } }
    [NotNullAttribute]
    public static string RES_TOK_19247 { get { return RC.GetStr("RES_TOK_19247"); } }
    [NotNullAttribute]
    public static string RES_TOK_19248 { get { return RC.GetStr("RES_TOK_19248"); } }
    [NotNullAttribute]
    public static string RES_TOK_19249 { get { return RC.GetStr("RES_TOK_19249"); } }
    /// <summary>
    /// Each four-digit key from RES_TOK_1921 up to RES_TOK_1929 is placed just before the
    /// five-digit keys that share its digits. For example, RES_TOK_1925 comes right before
    /// RES_TOK_19250.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1925 { get { return RC.GetStr("RES_TOK_1925"); } }
    [NotNullAttribute]
    public static string RES_TOK_19250 { get { return RC.GetStr("RES_TOK_19250"); } }
    [NotNullAttribute]
    public static string RES_TOK_19251 { get { return RC.GetStr("RES_TOK_19251"); } }
    [NotNullAttribute]
    public static string RES_TOK_19252 { get { return RC.GetStr("RES_TOK_19252"); } }
    [NotNullAttribute]
    public static string RES_TOK_19253 { get { return RC.GetStr("RES_TOK_19253"); } }
    [NotNullAttribute]
    public static string RES_TOK_19254 { get { return RC.GetStr("RES_TOK_19254"); } }
    [NotNullAttribute]
    public static string RES_TOK_19255 { get { return RC.GetStr("RES_TOK_19255"); } }
    [NotNullAttribute]
    public static string RES_TOK_19256 { get { return RC.GetStr("RES_TOK_19256"); } }
    [NotNullAttribute]
    public static string RES_TOK_19257 { get { return RC.GetStr("RES_TOK_19257"); } }
    [NotNullAttribute]
    public static string RES_TOK_19258 { get { return RC.GetStr("RES_TOK_19258"); } }
    [NotNullAttribute]
    public static string RES_TOK_19259 { get { return RC.GetStr("RES_TOK_19259"); } }
    [NotNullAttribute]
    public static string RES_TOK_1926 { get { return RC.GetStr("RES_TOK_1926"); } }
    [NotNullAttribute]
    public static string RES_TOK_19260 { get { return RC.GetStr("RES_TOK_19260"); } }
    [NotNullAttribute]
    public static string RES_TOK_19261 { get { return RC.GetStr("RES_TOK_19261"); } }
    [NotNullAttribute]
    public static string RES_TOK_19262 { get { return RC.GetStr("RES_TOK_19262"); } }
    [NotNullAttribute]
    public static string RES_TOK_19263 { get { return RC.GetStr("RES_TOK_19263"); } }
    [NotNullAttribute]
    public static string RES_TOK_19264 { get { return RC.GetStr("RES_TOK_19264"); } }
    [NotNullAttribute]
    public static string RES_TOK_19265 { get { return RC.GetStr("RES_TOK_19265"); } }
    [NotNullAttribute]
    public static string RES_TOK_19266 { get { return RC.GetStr("RES_TOK_19266"); } }
    [NotNullAttribute]
    public static string RES_TOK_19267 { get { return RC.GetStr("RES_TOK_19267"); } }
    [NotNullAttribute]
    public static string RES_TOK_19268 { get { return RC.GetStr("RES_TOK_19268"); } }
    [NotNullAttribute]
    public static string RES_TOK_19269 { get { return RC.GetStr("RES_TOK_19269"); } }
    [NotNullAttribute]
    public static string RES_TOK_1927 { get { return RC.GetStr("RES_TOK_1927"); } }
    [NotNullAttribute]
    public static string RES_TOK_19270 { get { return RC.GetStr("RES_TOK_19270"); } }
    [NotNullAttribute]
    public static string RES_TOK_19271 { get { return RC.GetStr("RES_TOK_19271"); } }
    [NotNullAttribute]
    public static string RES_TOK_19272 { get { return RC.GetStr("RES_TOK_19272"); } }
    [NotNullAttribute]
    public static string RES_TOK_19273 { get { return RC.GetStr("RES_TOK_19273"); } }
    [NotNullAttribute]
    public static string RES_TOK_19274 { get { return RC.GetStr("RES_TOK_19274"); } }
    [NotNullAttribute]
    public static string RES_TOK_19275 { get { return RC.GetStr("RES_TOK_19275"); } }
    [NotNullAttribute]
    public static string RES_TOK_19276 { get { return RC.GetStr("RES_TOK_19276"); } }
    [NotNullAttribute]
    public static string RES_TOK_19277 { get { return RC.GetStr("RES_TOK_19277"); } }
    [NotNullAttribute]
    public static string RES_TOK_19278 { get { return RC.GetStr("RES_TOK_19278"); } }
    [NotNullAttribute]
    public static string RES_TOK_19279 { get { return RC.GetStr("RES_TOK_19279"); } }
    [NotNullAttribute]
    public static string RES_TOK_1928 { get { return RC.GetStr("RES_TOK_1928"); } }
    [NotNullAttribute]
    public static string RES_TOK_19280 { get { return RC.GetStr("RES_TOK_19280"); } }
    [NotNullAttribute]
    public static string RES_TOK_19281 { get { return RC.GetStr("RES_TOK_19281"); } }
    [NotNullAttribute]
    public static string RES_TOK_19282 { get { return RC.GetStr("RES_TOK_19282"); } }
    [NotNullAttribute]
    public static string RES_TOK_19283 { get { return RC.GetStr("RES_TOK_19283"); } }
    [NotNullAttribute]
    public static string RES_TOK_19284 { get { return RC.GetStr("RES_TOK_19284"); } }
    [NotNullAttribute]
    public static string RES_TOK_19285 { get { return RC.GetStr("RES_TOK_19285"); } }
    [NotNullAttribute]
    public static string RES_TOK_19286 { get { return RC.GetStr("RES_TOK_19286"); } }
    [NotNullAttribute]
    public static string RES_TOK_19287 { get { return RC.GetStr("RES_TOK_19287"); } }
    [NotNullAttribute]
    public static string RES_TOK_19288 { get { return RC.GetStr("RES_TOK_19288"); } }
    [NotNullAttribute]
    public static string RES_TOK_19289 { get { return RC.GetStr("RES_TOK_19289"); } }
    /// <summary>
    /// RES_TOK_1929 leads the 1929x run, which ends at RES_TOK_19299, before the sort moves on to
    /// the three-digit key below.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1929 { get { return RC.GetStr("RES_TOK_1929"); } }
    [NotNullAttribute]
    public static string RES_TOK_19290 { get { return RC.GetStr("RES_TOK_19290"); } }
    [NotNullAttribute]
    public static string RES_TOK_19291 { get { return RC.GetStr("RES_TOK_19291"); } }
    [NotNullAttribute]
    public static string RES_TOK_19292 { get { return RC.GetStr("RES_TOK_19292"); } }
    [NotNullAttribute]
    public static string RES_TOK_19293 { get { return RC.GetStr("RES_TOK_19293"); } }
    [NotNullAttribute]
    public static string RES_TOK_19294 { get { return RC.GetStr("RES_TOK_19294"); } }
    [NotNullAttribute]
    public static string RES_TOK_19295 { get { return RC.GetStr("RES_TOK_19295"); } }
    [NotNullAttribute]
    public static string RES_TOK_19296 { get { return RC.GetStr("RES_TOK_19296"); } }
    [NotNullAttribute]
    public static string RES_TOK_19297 { get { return RC.GetStr("RES_TOK_19297"); } }
    [NotNullAttribute]
    public static string RES_TOK_19298 { get { return RC.GetStr("RES_TOK_19298"); } }
    [NotNullAttribute]
    public static string RES_TOK_19299 { get { return RC.GetStr("RES_TOK_19299"); } }
    /// <summary>
    /// RES_TOK_193 is a three-digit key. It lands after RES_TOK_19299 because "193" is greater than
    /// "192…" when compared character by character, and it comes before RES_TOK_1930 because it is
    /// a prefix of it. Like every entry, its getter forwards the literal "RES_TOK_193" and adds
    /// nothing else.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_193 { get { return RC.GetStr("RES_TOK_193"); } }
    /// <summary>
    /// RES_TOK_1930 starts the four-digit run 1930 to 1939. Each of those keys again comes before
    /// its own five-digit run.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1930 { get { return RC.GetStr("RES_TOK_1930"); } }
    /// <summary>
    /// The 1930x keys start here. As everywhere in this class, the attribute above each getter is
    /// only metadata. The getter itself has no null check, so it returns whatever RC.GetStr returns
    /// for the literal.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19300 { get { return RC.GetStr("RES_TOK_19300"); } }
    [NotNullAttribute]
    public static string RES_TOK_19301 { get { return RC.GetStr("RES_TOK_19301"); } }
    [NotNullAttribute]
    public static string RES_TOK_19302 { get { return RC.GetStr("RES_TOK_19302"); } }
    [NotNullAttribute]
    public static string RES_TOK_19303 { get { return RC.GetStr("RES_TOK_19303"); } }
    [NotNullAttribute]
    public static string RES_TOK_19304 { get { return RC.GetStr("RES_TOK_19304"); } }
    [NotNullAttribute]
    public static string RES_TOK_19305 { get { return RC.GetStr("RES_TOK_19305"); } }
    [NotNullAttribute]
    public static string RES_TOK_19306 { get { return RC.GetStr("RES_TOK_19306"); } }
    [NotNullAttribute]
    public static string RES_TOK_19307 { get { return RC.GetStr("RES_TOK_19307"); } }
    [NotNullAttribute]
    public static string RES_TOK_19308 { get { return RC.GetStr("RES_TOK_19308"); } }
    [NotNullAttribute]
    public static string RES_TOK_19309 { get { return RC.GetStr("RES_TOK_19309"); } }
    [NotNullAttribute]
    public static string RES_TOK_1931 { get { return RC.GetStr("RES_TOK_1931"); } }
    [NotNullAttribute]
    public static string RES_TOK_19310 { get { return RC.GetStr("RES_TOK_19310"); } }
    [NotNullAttribute]
    public static string RES_TOK_19311 { get { return RC.GetStr("RES_TOK_19311"); } }
    [NotNullAttribute]
    public static string RES_TOK_19312 { get { return RC.GetStr("RES_TOK_19312"); } }
    [NotNullAttribute]
    public static string RES_TOK_19313 { get { return RC.GetStr("RES_TOK_19313"); } }
    [NotNullAttribute]
    public static string RES_TOK_19314 { get { return RC.GetStr("RES_TOK_19314"); } }
    [NotNullAttribute]
    public static string RES_TOK_19315 { get { return RC.GetStr("RES_TOK_19315"); } }
    [NotNullAttribute]
    public static string RES_TOK_19316 { get { return RC.GetStr("RES_TOK_19316"); } }
    [NotNullAttribute]
    public static string RES_TOK_19317 { get { return RC.GetStr("RES_TOK_19317"); } }
    [NotNullAttribute]
    public static string RES_TOK_19318 { get { return RC.GetStr("RES_TOK_19318"); } }
    [NotNullAttribute]
    public static string RES_TOK_19319 { get { return RC.GetStr("RES_TOK_19319"); } }
    /// <summary>
    /// Like RES_TOK_1931 above, RES_TOK_1932 heads its run of ten five-digit keys, which is why
    /// these rows alternate between four-digit and five-digit names.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1932 { get { return RC.GetStr("RES_TOK_1932"); } }
    [NotNullAttribute]
    public static string RES_TOK_19320 { get { return RC.GetStr("RES_TOK_19320"); } }
    [NotNullAttribute]
    public static string RES_TOK_19321 { get { return RC.GetStr("RES_TOK_19321"); } }
    [NotNullAttribute]
    public static string RES_TOK_19322 { get { return RC.GetStr("RES_TOK_19322"); } }
    [NotNullAttribute]
    public static string RES_TOK_19323 { get { return RC.GetStr("RES_TOK_19323"); } }
    [NotNullAttribute]
    public static string RES_TOK_19324 { get { return RC.GetStr("RES_TOK_19324"); } }
    [NotNullAttribute]
    public static string RES_TOK_19325 { get { return RC.GetStr("RES_TOK_19325"); } }
    [NotNullAttribute]
    public static string RES_TOK_19326 { get { return RC.GetStr("RES_TOK_19326"); } }
    [NotNullAttribute]
    public static string RES_TOK_19327 { get { return RC.GetStr("RES_TOK_19327"); } }
    [NotNullAttribute]
    public static string RES_TOK_19328 { get { return RC.GetStr("RES_TOK_19328"); } }
    [NotNullAttribute]
    public static string RES_TOK_19329 { get { return RC.GetStr("RES_TOK_19329"); } }
    [NotNullAttribute]
    public static string RES_TOK_1933 { get { return RC.GetStr("RES_TOK_1933"); } }
    [NotNullAttribute]
    public static string RES_TOK_19330 { get { return RC.GetStr("RES_TOK_19330"); } }
    [NotNullAttribute]
    public static string RES_TOK_19331 { get { return RC.GetStr("RES_TOK_19331"); } }
    [NotNullAttribute]
    public static string RES_TOK_19332 { get { return RC.GetStr("RES_TOK_19332"); } }
    [NotNullAttribute]
    public static string RES_TOK_19333 { get { return RC.GetStr("RES_TOK_19333"); } }
    [NotNullAttribute]
    public static string RES_TOK_19334 { get { return RC.GetStr("RES_TOK_19334"); } }
    [NotNullAttribute]
    public static string RES_TOK_19335 { get { return RC.GetStr("RES_TOK_19335"); } }
    [NotNullAttribute]
    public static string RES_TOK_19336 { get { return RC.GetStr("RES_TOK_19336"); } }
    [NotNullAttribute]
    public static string RES_TOK_19337 { get { return RC.GetStr("RES_TOK_19337"); } }
    [NotNullAttribute]
    public static string RES_TOK_19338 { get { return RC.GetStr("RES_TOK_19338"); } }
    [NotNullAttribute]
    public static string RES_TOK_19339 { get { return RC.GetStr("RES_TOK_19339"); } }
    [NotNullAttribute]
    public static string RES_TOK_1934 { get { return RC.GetStr("RES_TOK_1934"); } }
    [NotNullAttribute]
    public static string RES_TOK_19340 { get { return RC.GetStr("RES_TOK_19340"); } }
    [NotNullAttribute]
    public static string RES_TOK_19341 { get { return RC.GetStr("RES_TOK_19341"); } }
    [NotNullAttribute]
    public static string RES_TOK_19342 { get { return RC.GetStr("RES_TOK_19342"); } }
    [NotNullAttribute]
    public static string RES_TOK_19343 { get { return RC.GetStr("RES_TOK_19343"); } }
    [NotNullAttribute]
    public static string RES_TOK_19344 { get { return RC.GetStr("RES_TOK_19344"); } }
    [NotNullAttribute]
    public static string RES_TOK_19345 { get { return RC.GetStr("RES_TOK_19345"); } }
    [NotNullAttribute]
    public static string RES_TOK_19346 { get { return RC.GetStr("RES_TOK_19346"); } }
    [NotNullAttribute]
    public static string RES_TOK_19347 { get { return RC.GetStr("RES_TOK_19347"); } }
    [NotNullAttribute]
    public static string RES_TOK_19348 { get { return RC.GetStr("RES_TOK_19348"); } }
    [NotNullAttribute]
    public static string RES_TOK_19349 { get { return RC.GetStr("RES_TOK_19349"); } }
    [NotNullAttribute]
    public static string RES_TOK_1935 { get { return RC.GetStr("RES_TOK_1935"); } }
    [NotNullAttribute]
    public static string RES_TOK_19350 { get { return RC.GetStr("RES_TOK_19350"); } }
    [NotNullAttribute]
    public static string RES_TOK_19351 { get { return RC.GetStr("RES_TOK_19351"); } }
    [NotNullAttribute]
    public static string RES_TOK_19352 { get { return RC.GetStr("RES_TOK_19352"); } }
    [NotNullAttribute]
    public static string RES_TOK_19353 { get { return RC.GetStr("RES_TOK_19353"); } }
    [NotNullAttribute]
    public static string RES_TOK_19354 { get { return RC.GetStr("RES_TOK_19354"); } }
    [NotNullAttribute]
    public static string RES_TOK_19355 { get { return RC.GetStr("RES_TOK_19355"); } }
    [NotNullAttribute]
    public static string RES_TOK_19356 { get { return RC.GetStr("RES_TOK_19356"); } }
    [NotNullAttribute]
    public static string RES_TOK_19357 { get { return RC.GetStr("RES_TOK_19357"); } }
    [NotNullAttribute]
    public static string RES_TOK_19358 { get { return RC.GetStr("RES_TOK_19358"); } }
    [NotNullAttribute]
    public static string RES_TOK_19359 { get { return RC.GetStr("RES_TOK_19359"); } }
    /// <summary>
    /// RES_TOK_1936 heads the 1936x run. That run ends at RES_TOK_19366, and RES_TOK_1937 follows
    /// it.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1936 { get { return RC.GetStr("RES_TOK_1936"); } }
    [NotNullAttribute]
    public static string RES_TOK_19360 { get { return RC.GetStr("RES_TOK_19360"); } }
    [NotNullAttribute]
    public static string RES_TOK_19361 { get { return RC.GetStr("RES_TOK_19361"); } }
    [NotNullAttribute]
    public static string RES_TOK_19362 { get { return RC.GetStr("RES_TOK_19362"); } }
    [NotNullAttribute]
    public static string RES_TOK_19363 { get { return RC.GetStr("RES_TOK_19363"); } }
    [NotNullAttribute]
    public static string RES_TOK_19364 { get { return RC.GetStr("RES_TOK_19364"); } }
    [NotNullAttribute]
    public static string RES_TOK_19365 { get { return RC.GetStr("RES_TOK_19365"); } }
    [NotNullAttribute]
    public static string RES_TOK_19366 { get { return RC.GetStr("RES_TOK_19366"); } }
    /// <summary>
    /// From RES_TOK_1937 through RES_TOK_1939 the four-digit keys appear one after another, because
    /// no five-digit keys starting 1937 to 1939 are declared here.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1937 { get { return RC.GetStr("RES_TOK_1937"); } }
    [NotNullAttribute]
    public static string RES_TOK_1938 { get { return RC.GetStr("RES_TOK_1938"); } }
    [NotNullAttribute]
    public static string RES_TOK_1939 { get { return RC.GetStr("RES_TOK_1939"); } }
    /// <summary>
    /// RES_TOK_194 follows RES_TOK_1939 by the same character-by-character rule that placed
    /// RES_TOK_193 after RES_TOK_19299.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_194 { get { return RC.GetStr("RES_TOK_194"); } }
    /// <summary>
    /// RES_TOK_1940 is a prefix of RES_TOK_19400 and so comes directly before it.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1940 { get { return RC.GetStr("RES_TOK_1940"); } }
    /// <summary>
    /// RES_TOK_19400 starts the last five-digit run in this part, 19400 to 19414, split around
    /// RES_TOK_1941 by prefix order.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19400 { get { return RC.GetStr("RES_TOK_19400"); } }
    [NotNullAttribute]
    public static string RES_TOK_19401 { get { return RC.GetStr("RES_TOK_19401"); } }
    [NotNullAttribute]
    public static string RES_TOK_19402 { get { return RC.GetStr("RES_TOK_19402"); } }
    [NotNullAttribute]
    public static string RES_TOK_19403 { get { return RC.GetStr("RES_TOK_19403"); } }
    [NotNullAttribute]
    public static string RES_TOK_19404 { get { return RC.GetStr("RES_TOK_19404"); } }
    [NotNullAttribute]
    public static string RES_TOK_19405 { get { return RC.GetStr("RES_TOK_19405"); } }
    [NotNullAttribute]
    public static string RES_TOK_19406 { get { return RC.GetStr("RES_TOK_19406"); } }
    [NotNullAttribute]
    public static string RES_TOK_19407 { get { return RC.GetStr("RES_TOK_19407"); } }
    [NotNullAttribute]
    public static string RES_TOK_19408 { get { return RC.GetStr("RES_TOK_19408"); } }
    [NotNullAttribute]
    public static string RES_TOK_19409 { get { return RC.GetStr("RES_TOK_19409"); } }
    /// <summary>
    /// RES_TOK_1941 comes after RES_TOK_19409 and before RES_TOK_19410, just as RES_TOK_1921 sat
    /// between 19209 and 19210.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_1941 { get { return RC.GetStr("RES_TOK_1941"); } }
    /// <summary>
    /// Because RS is static and partial, another part can add members to the same class, but no
    /// part may declare a property with a name already used here; the compiler rejects the
    /// duplicate.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19410 { get { return RC.GetStr("RES_TOK_19410"); } }
    [NotNullAttribute]
    public static string RES_TOK_19411 { get { return RC.GetStr("RES_TOK_19411"); } }
    [NotNullAttribute]
    public static string RES_TOK_19412 { get { return RC.GetStr("RES_TOK_19412"); } }
    [NotNullAttribute]
    public static string RES_TOK_19413 { get { return RC.GetStr("RES_TOK_19413"); } }
    /// <summary>
    /// RES_TOK_19414 is the last entry in this part. It uses the same single-call getter as every
    /// other entry.
    /// </summary>
    [NotNullAttribute]
    public static string RES_TOK_19414 { get { return RC.GetStr("RES_TOK_19414"); } }
  }
}
