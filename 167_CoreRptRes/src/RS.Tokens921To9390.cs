/*
 * Exposes a run of read-only static string properties. Each one passes a key identical to its own
 * name to RC.GetStr and returns whatever that call yields. Nothing is stored in RS by these
 * members, so every read makes a fresh call, and any caching or fallback depends entirely on RC.
 * The members are listed in ordinal string order of their keys, not numeric order, which is why
 * RES_TOK_9219 is followed by RES_TOK_922 rather than RES_TOK_9220. A mistyped property name at a
 * call site fails at compile time, but a mistyped key literal inside this class would only show up
 * when RC.GetStr runs.
 */
using System.Resources;
using Core.Sys;

namespace Core.Rpt.Res {
    public static partial class RS {
        /// <summary>
        /// RES_TOK_921 opens the span. Its key literal must stay equal, character for character, to
        /// the property name, because nothing in the code ties the two together; renaming only one
        /// side silently changes which key RC.GetStr receives. The [NotNull] attribute on each
        /// member declares the result non-null to callers, but the expression body performs no null
        /// check, so that promise rests on what RC.GetStr returns.
        /// </summary>
        [NotNull]
        public static string RES_TOK_921 => RC.GetStr("RES_TOK_921");
        /// <summary>
        /// RES_TOK_9210 comes after RES_TOK_921 because a string that is a prefix of another sorts
        /// before it. Comparing "RES_TOK_921" with "RES_TOK_9210", all eleven characters of the
        /// shorter key match, so the shorter key goes first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_9210 => RC.GetStr("RES_TOK_9210");
        [NotNull]
        public static string RES_TOK_9211 => RC.GetStr("RES_TOK_9211");
        [NotNull]
        public static string RES_TOK_9212 => RC.GetStr("RES_TOK_9212");
        [NotNull]
        public static string RES_TOK_9213 => RC.GetStr("RES_TOK_9213");
        [NotNull]
        public static string RES_TOK_9214 => RC.GetStr("RES_TOK_9214");
        [NotNull]
        public static string RES_TOK_9215 => RC.GetStr("RES_TOK_9215");
        [NotNull]
        public static string RES_TOK_9216 => RC.GetStr("RES_TOK_9216");
        [NotNull]
        public static string RES_TOK_9217 => RC.GetStr("RES_TOK_9217");
        [NotNull]
        public static string RES_TOK_9218 => RC.GetStr("RES_TOK_9218");
        /// <summary>
        /// RES_TOK_9219 closes the ten four-digit keys that share the prefix 921. Under the same
        /// ordering, a longer key such as RES_TOK_92100 would sit between RES_TOK_9210 and
        /// RES_TOK_9211: it extends "9210", and at its fourth digit '0' is less than '1'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_9219 => RC.GetStr("RES_TOK_9219");
        /// <summary>
        /// RES_TOK_922 follows RES_TOK_9219 because the first differing character decides the
        /// order. The eight-character prefix and the digits '9' and '2' match, and then at the
        /// eleventh character '1' in "9219" is smaller than '2' in "922".
        /// </summary>
        [NotNull]
        public static string RES_TOK_922 => RC.GetStr("RES_TOK_922");
        [NotNull]
        public static string RES_TOK_9220 => RC.GetStr("RES_TOK_9220");
        [NotNull]
        public static string RES_TOK_9221 => RC.GetStr("RES_TOK_9221");
        [NotNull]
        public static string RES_TOK_9222 => RC.GetStr("RES_TOK_9222");
        [NotNull]
        public static string RES_TOK_9223 => RC.GetStr("RES_TOK_9223");
        [NotNull]
        public static string RES_TOK_9224 => RC.GetStr("RES_TOK_9224");
        [NotNull]
        public static string RES_TOK_9225 => RC.GetStr("RES_TOK_9225");
        [NotNull]
        public static string RES_TOK_9226 => RC.GetStr("RES_TOK_9226");
        [NotNull]
        public static string RES_TOK_9227 => RC.GetStr("RES_TOK_9227");
        [NotNull]
        public static string RES_TOK_9228 => RC.GetStr("RES_TOK_9228");
        [NotNull]
        public static string RES_TOK_9229 => RC.GetStr("RES_TOK_9229");
        /// <summary>
        /// From here the pattern repeats. Each block is the three-digit key RES_TOK_92n followed by
        /// RES_TOK_92n0 through RES_TOK_92n9, so for n = 3 that is RES_TOK_923 and then
        /// RES_TOK_9230 to RES_TOK_9239, eleven properties in all.
        /// </summary>
        [NotNull]
        public static string RES_TOK_923 => RC.GetStr("RES_TOK_923");
        [NotNull]
        public static string RES_TOK_9230 => RC.GetStr("RES_TOK_9230");
        [NotNull]
        public static string RES_TOK_9231 => RC.GetStr("RES_TOK_9231");
        [NotNull]
        public static string RES_TOK_9232 => RC.GetStr("RES_TOK_9232");
        [NotNull]
        public static string RES_TOK_9233 => RC.GetStr("RES_TOK_9233");
        [NotNull]
        public static string RES_TOK_9234 => RC.GetStr("RES_TOK_9234");
        [NotNull]
        public static string RES_TOK_9235 => RC.GetStr("RES_TOK_9235");
        [NotNull]
        public static string RES_TOK_9236 => RC.GetStr("RES_TOK_9236");
        [NotNull]
        public static string RES_TOK_9237 => RC.GetStr("RES_TOK_9237");
        [NotNull]
        public static string RES_TOK_9238 => RC.GetStr("RES_TOK_9238");
        [NotNull]
        public static string RES_TOK_9239 => RC.GetStr("RES_TOK_9239");
        [NotNull]
        public static string RES_TOK_924 => RC.GetStr("RES_TOK_924");
        [NotNull]
        public static string RES_TOK_9240 => RC.GetStr("RES_TOK_9240");
        [NotNull]
        public static string RES_TOK_9241 => RC.GetStr("RES_TOK_9241");
        [NotNull]
        public static string RES_TOK_9242 => RC.GetStr("RES_TOK_9242");
        [NotNull]
        public static string RES_TOK_9243 => RC.GetStr("RES_TOK_9243");
        [NotNull]
        public static string RES_TOK_9244 => RC.GetStr("RES_TOK_9244");
        [NotNull]
        public static string RES_TOK_9245 => RC.GetStr("RES_TOK_9245");
        [NotNull]
        public static string RES_TOK_9246 => RC.GetStr("RES_TOK_9246");
        [NotNull]
        public static string RES_TOK_9247 => RC.GetStr("RES_TOK_9247");
        [NotNull]
        public static string RES_TOK_9248 => RC.GetStr("RES_TOK_9248");
        [NotNull]
        public static string RES_TOK_9249 => RC.GetStr("RES_TOK_9249");
        /// <summary>
        /// The eleven members of the 925 block are independent getters with no shared state.
        /// Reading RES_TOK_925 never touches RES_TOK_9250 or any sibling; each read is one call to
        /// RC.GetStr with its own literal.
        /// </summary>
        [NotNull]
        public static string RES_TOK_925 => RC.GetStr("RES_TOK_925");
        [NotNull]
        public static string RES_TOK_9250 => RC.GetStr("RES_TOK_9250");
        [NotNull]
        public static string RES_TOK_9251 => RC.GetStr("RES_TOK_9251");
        [NotNull]
        public static string RES_TOK_9252 => RC.GetStr("RES_TOK_9252");
        [NotNull]
        public static string RES_TOK_9253 => RC.GetStr("RES_TOK_9253");
        [NotNull]
        public static string RES_TOK_9254 => RC.GetStr("RES_TOK_9254");
        [NotNull]
        public static string RES_TOK_9255 => RC.GetStr("RES_TOK_9255");
        [NotNull]
        public static string RES_TOK_9256 => RC.GetStr("RES_TOK_9256");
        [NotNull]
        public static string RES_TOK_9257 => RC.GetStr("RES_TOK_9257");
        [NotNull]
        public static string RES_TOK_9258 => RC.GetStr("RES_TOK_9258");
        [NotNull]
        public static string RES_TOK_9259 => RC.GetStr("RES_TOK_9259");
        [NotNull]
        public static string RES_TOK_926 => RC.GetStr("RES_TOK_926");
        [NotNull]
        public static string RES_TOK_9260 => RC.GetStr("RES_TOK_9260");
        [NotNull]
        public static string RES_TOK_9261 => RC.GetStr("RES_TOK_9261");
        [NotNull]
        public static string RES_TOK_9262 => RC.GetStr("RES_TOK_9262");
        [NotNull]
        public static string RES_TOK_9263 => RC.GetStr("RES_TOK_9263");
        [NotNull]
        public static string RES_TOK_9264 => RC.GetStr("RES_TOK_9264");
        [NotNull]
        public static string RES_TOK_9265 => RC.GetStr("RES_TOK_9265");
        [NotNull]
        public static string RES_TOK_9266 => RC.GetStr("RES_TOK_9266");
        [NotNull]
        public static string RES_TOK_9267 => RC.GetStr("RES_TOK_9267");
        [NotNull]
        public static string RES_TOK_9268 => RC.GetStr("RES_TOK_9268");
        [NotNull]
        public static string RES_TOK_9269 => RC.GetStr("RES_TOK_9269");
        /// <summary>
        /// RES_TOK_927 sorts after RES_TOK_9269 because at the eleventh character '7' exceeds '6'.
        /// It sorts before RES_TOK_9270 because "927" is a prefix of "9270".
        /// </summary>
        [NotNull]
        public static string RES_TOK_927 => RC.GetStr("RES_TOK_927");
        [NotNull]
        public static string RES_TOK_9270 => RC.GetStr("RES_TOK_9270");
        [NotNull]
        public static string RES_TOK_9271 => RC.GetStr("RES_TOK_9271");
        [NotNull]
        public static string RES_TOK_9272 => RC.GetStr("RES_TOK_9272");
        [NotNull]
        public static string RES_TOK_9273 => RC.GetStr("RES_TOK_9273");
        [NotNull]
        public static string RES_TOK_9274 => RC.GetStr("RES_TOK_9274");
        [NotNull]
        public static string RES_TOK_9275 => RC.GetStr("RES_TOK_9275");
        [NotNull]
        public static string RES_TOK_9276 => RC.GetStr("RES_TOK_9276");
        [NotNull]
        public static string RES_TOK_9277 => RC.GetStr("RES_TOK_9277");
        [NotNull]
        public static string RES_TOK_9278 => RC.GetStr("RES_TOK_9278");
        [NotNull]
        public static string RES_TOK_9279 => RC.GetStr("RES_TOK_9279");
        [NotNull]
        public static string RES_TOK_928 => RC.GetStr("RES_TOK_928");
        [NotNull]
        public static string RES_TOK_9280 => RC.GetStr("RES_TOK_9280");
        [NotNull]
        public static string RES_TOK_9281 => RC.GetStr("RES_TOK_9281");
        [NotNull]
        public static string RES_TOK_9282 => RC.GetStr("RES_TOK_9282");
        [NotNull]
        public static string RES_TOK_9283 => RC.GetStr("RES_TOK_9283");
        [NotNull]
        public static string RES_TOK_9284 => RC.GetStr("RES_TOK_9284");
        [NotNull]
        public static string RES_TOK_9285 => RC.GetStr("RES_TOK_9285");
        [NotNull]
        public static string RES_TOK_9286 => RC.GetStr("RES_TOK_9286");
        [NotNull]
        public static string RES_TOK_9287 => RC.GetStr("RES_TOK_9287");
        [NotNull]
        public static string RES_TOK_9288 => RC.GetStr("RES_TOK_9288");
        [NotNull]
        public static string RES_TOK_9289 => RC.GetStr("RES_TOK_9289");
        /// <summary>
        /// RES_TOK_929 and its ten children end the 92x blocks. After RES_TOK_9299 the sequence
        /// leaves the 92 prefix entirely.
        /// </summary>
        [NotNull]
        public static string RES_TOK_929 => RC.GetStr("RES_TOK_929");
        [NotNull]
        public static string RES_TOK_9290 => RC.GetStr("RES_TOK_9290");
        [NotNull]
        public static string RES_TOK_9291 => RC.GetStr("RES_TOK_9291");
        [NotNull]
        public static string RES_TOK_9292 => RC.GetStr("RES_TOK_9292");
        [NotNull]
        public static string RES_TOK_9293 => RC.GetStr("RES_TOK_9293");
        [NotNull]
        public static string RES_TOK_9294 => RC.GetStr("RES_TOK_9294");
        [NotNull]
        public static string RES_TOK_9295 => RC.GetStr("RES_TOK_9295");
        [NotNull]
        public static string RES_TOK_9296 => RC.GetStr("RES_TOK_9296");
        [NotNull]
        public static string RES_TOK_9297 => RC.GetStr("RES_TOK_9297");
        [NotNull]
        public static string RES_TOK_9298 => RC.GetStr("RES_TOK_9298");
        [NotNull]
        public static string RES_TOK_9299 => RC.GetStr("RES_TOK_9299");
        /// <summary>
        /// RES_TOK_93 is the only two-digit key in the span and sits between RES_TOK_9299 and
        /// RES_TOK_930 purely by string order. "93" is greater than "9299" because at the second
        /// digit '3' exceeds '2', and it is less than "930" because it is a prefix of it.
        /// Numerically 93 is far below 921, so a search or insertion by numeric value would land in
        /// the wrong place here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_93 => RC.GetStr("RES_TOK_93");
        /// <summary>
        /// The 93x blocks repeat the 92x layout, starting with RES_TOK_930 and then RES_TOK_9300 to
        /// RES_TOK_9309. Every property is an expression-bodied getter with no setter, so callers
        /// cannot assign a replacement string through RS.
        /// </summary>
        [NotNull]
        public static string RES_TOK_930 => RC.GetStr("RES_TOK_930");
        [NotNull]
        public static string RES_TOK_9300 => RC.GetStr("RES_TOK_9300");
        [NotNull]
        public static string RES_TOK_9301 => RC.GetStr("RES_TOK_9301");
        [NotNull]
        public static string RES_TOK_9302 => RC.GetStr("RES_TOK_9302");
        [NotNull]
        public static string RES_TOK_9303 => RC.GetStr("RES_TOK_9303");
        [NotNull]
        public static string RES_TOK_9304 => RC.GetStr("RES_TOK_9304");
        [NotNull]
        public static string RES_TOK_9305 => RC.GetStr("RES_TOK_9305");
        [NotNull]
        public static string RES_TOK_9306 => RC.GetStr("RES_TOK_9306");
        [NotNull]
        public static string RES_TOK_9307 => RC.GetStr("RES_TOK_9307");
        [NotNull]
        public static string RES_TOK_9308 => RC.GetStr("RES_TOK_9308");
        [NotNull]
        public static string RES_TOK_9309 => RC.GetStr("RES_TOK_9309");
        [NotNull]
        public static string RES_TOK_931 => RC.GetStr("RES_TOK_931");
        [NotNull]
        public static string RES_TOK_9310 => RC.GetStr("RES_TOK_9310");
        [NotNull]
        public static string RES_TOK_9311 => RC.GetStr("RES_TOK_9311");
        [NotNull]
        public static string RES_TOK_9312 => RC.GetStr("RES_TOK_9312");
        [NotNull]
        public static string RES_TOK_9313 => RC.GetStr("RES_TOK_9313");
        [NotNull]
        public static string RES_TOK_9314 => RC.GetStr("RES_TOK_9314");
        [NotNull]
        public static string RES_TOK_9315 => RC.GetStr("RES_TOK_9315");
        [NotNull]
        public static string RES_TOK_9316 => RC.GetStr("RES_TOK_9316");
        [NotNull]
        public static string RES_TOK_9317 => RC.GetStr("RES_TOK_9317");
        [NotNull]
        public static string RES_TOK_9318 => RC.GetStr("RES_TOK_9318");
        [NotNull]
        public static string RES_TOK_9319 => RC.GetStr("RES_TOK_9319");
        /// <summary>
        /// RES_TOK_932 follows RES_TOK_9319 by the same rule as the 92x blocks, now one character
        /// later in effect. The keys match through "93", then at the eleventh character '1' is less
        /// than '2'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_932 => RC.GetStr("RES_TOK_932");
        [NotNull]
        public static string RES_TOK_9320 => RC.GetStr("RES_TOK_9320");
        [NotNull]
        public static string RES_TOK_9321 => RC.GetStr("RES_TOK_9321");
        [NotNull]
        public static string RES_TOK_9322 => RC.GetStr("RES_TOK_9322");
        [NotNull]
        public static string RES_TOK_9323 => RC.GetStr("RES_TOK_9323");
        [NotNull]
        public static string RES_TOK_9324 => RC.GetStr("RES_TOK_9324");
        [NotNull]
        public static string RES_TOK_9325 => RC.GetStr("RES_TOK_9325");
        [NotNull]
        public static string RES_TOK_9326 => RC.GetStr("RES_TOK_9326");
        [NotNull]
        public static string RES_TOK_9327 => RC.GetStr("RES_TOK_9327");
        [NotNull]
        public static string RES_TOK_9328 => RC.GetStr("RES_TOK_9328");
        [NotNull]
        public static string RES_TOK_9329 => RC.GetStr("RES_TOK_9329");
        [NotNull]
        public static string RES_TOK_933 => RC.GetStr("RES_TOK_933");
        [NotNull]
        public static string RES_TOK_9330 => RC.GetStr("RES_TOK_9330");
        [NotNull]
        public static string RES_TOK_9331 => RC.GetStr("RES_TOK_9331");
        [NotNull]
        public static string RES_TOK_9332 => RC.GetStr("RES_TOK_9332");
        [NotNull]
        public static string RES_TOK_9333 => RC.GetStr("RES_TOK_9333");
        [NotNull]
        public static string RES_TOK_9334 => RC.GetStr("RES_TOK_9334");
        [NotNull]
        public static string RES_TOK_9335 => RC.GetStr("RES_TOK_9335");
        [NotNull]
        public static string RES_TOK_9336 => RC.GetStr("RES_TOK_9336");
        [NotNull]
        public static string RES_TOK_9337 => RC.GetStr("RES_TOK_9337");
        [NotNull]
        public static string RES_TOK_9338 => RC.GetStr("RES_TOK_9338");
        [NotNull]
        public static string RES_TOK_9339 => RC.GetStr("RES_TOK_9339");
        [NotNull]
        public static string RES_TOK_934 => RC.GetStr("RES_TOK_934");
        [NotNull]
        public static string RES_TOK_9340 => RC.GetStr("RES_TOK_9340");
        [NotNull]
        public static string RES_TOK_9341 => RC.GetStr("RES_TOK_9341");
        [NotNull]
        public static string RES_TOK_9342 => RC.GetStr("RES_TOK_9342");
        [NotNull]
        public static string RES_TOK_9343 => RC.GetStr("RES_TOK_9343");
        [NotNull]
        public static string RES_TOK_9344 => RC.GetStr("RES_TOK_9344");
        [NotNull]
        public static string RES_TOK_9345 => RC.GetStr("RES_TOK_9345");
        [NotNull]
        public static string RES_TOK_9346 => RC.GetStr("RES_TOK_9346");
        [NotNull]
        public static string RES_TOK_9347 => RC.GetStr("RES_TOK_9347");
        [NotNull]
        public static string RES_TOK_9348 => RC.GetStr("RES_TOK_9348");
        [NotNull]
        public static string RES_TOK_9349 => RC.GetStr("RES_TOK_9349");
        /// <summary>
        /// Because nothing is cached here, reading RES_TOK_935 twice calls RC.GetStr twice with the
        /// same key. The two results are whatever those two calls return, and nothing in this class
        /// makes them the same string instance.
        /// </summary>
        [NotNull]
        public static string RES_TOK_935 => RC.GetStr("RES_TOK_935");
        [NotNull]
        public static string RES_TOK_9350 => RC.GetStr("RES_TOK_9350");
        [NotNull]
        public static string RES_TOK_9351 => RC.GetStr("RES_TOK_9351");
        [NotNull]
        public static string RES_TOK_9352 => RC.GetStr("RES_TOK_9352");
        [NotNull]
        public static string RES_TOK_9353 => RC.GetStr("RES_TOK_9353");
        [NotNull]
        public static string RES_TOK_9354 => RC.GetStr("RES_TOK_9354");
        [NotNull]
        public static string RES_TOK_9355 => RC.GetStr("RES_TOK_9355");
        [NotNull]
        public static string RES_TOK_9356 => RC.GetStr("RES_TOK_9356");
        [NotNull]
        public static string RES_TOK_9357 => RC.GetStr("RES_TOK_9357");
        [NotNull]
        public static string RES_TOK_9358 => RC.GetStr("RES_TOK_9358");
        [NotNull]
        public static string RES_TOK_9359 => RC.GetStr("RES_TOK_9359");
        /// <summary>
        /// RES_TOK_936 through RES_TOK_9369 form another full eleven-member block. Counting the
        /// blocks 921 through 938 and the extra two-digit key, the list grows by eleven properties
        /// for each three-digit prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_936 => RC.GetStr("RES_TOK_936");
        [NotNull]
        public static string RES_TOK_9360 => RC.GetStr("RES_TOK_9360");
        [NotNull]
        public static string RES_TOK_9361 => RC.GetStr("RES_TOK_9361");
        [NotNull]
        public static string RES_TOK_9362 => RC.GetStr("RES_TOK_9362");
        [NotNull]
        public static string RES_TOK_9363 => RC.GetStr("RES_TOK_9363");
        [NotNull]
        public static string RES_TOK_9364 => RC.GetStr("RES_TOK_9364");
        [NotNull]
        public static string RES_TOK_9365 => RC.GetStr("RES_TOK_9365");
        [NotNull]
        public static string RES_TOK_9366 => RC.GetStr("RES_TOK_9366");
        [NotNull]
        public static string RES_TOK_9367 => RC.GetStr("RES_TOK_9367");
        [NotNull]
        public static string RES_TOK_9368 => RC.GetStr("RES_TOK_9368");
        [NotNull]
        public static string RES_TOK_9369 => RC.GetStr("RES_TOK_9369");
        [NotNull]
        public static string RES_TOK_937 => RC.GetStr("RES_TOK_937");
        [NotNull]
        public static string RES_TOK_9370 => RC.GetStr("RES_TOK_9370");
        [NotNull]
        public static string RES_TOK_9371 => RC.GetStr("RES_TOK_9371");
        [NotNull]
        public static string RES_TOK_9372 => RC.GetStr("RES_TOK_9372");
        [NotNull]
        public static string RES_TOK_9373 => RC.GetStr("RES_TOK_9373");
        [NotNull]
        public static string RES_TOK_9374 => RC.GetStr("RES_TOK_9374");
        [NotNull]
        public static string RES_TOK_9375 => RC.GetStr("RES_TOK_9375");
        [NotNull]
        public static string RES_TOK_9376 => RC.GetStr("RES_TOK_9376");
        [NotNull]
        public static string RES_TOK_9377 => RC.GetStr("RES_TOK_9377");
        [NotNull]
        public static string RES_TOK_9378 => RC.GetStr("RES_TOK_9378");
        [NotNull]
        public static string RES_TOK_9379 => RC.GetStr("RES_TOK_9379");
        /// <summary>
        /// The keys are plain string literals, so a text search for one such as "RES_TOK_9385"
        /// finds its single definition. A duplicate property name would be a compile error, but two
        /// properties passing the same literal would not be caught by the compiler.
        /// </summary>
        [NotNull]
        public static string RES_TOK_938 => RC.GetStr("RES_TOK_938");
        [NotNull]
        public static string RES_TOK_9380 => RC.GetStr("RES_TOK_9380");
        [NotNull]
        public static string RES_TOK_9381 => RC.GetStr("RES_TOK_9381");
        [NotNull]
        public static string RES_TOK_9382 => RC.GetStr("RES_TOK_9382");
        [NotNull]
        public static string RES_TOK_9383 => RC.GetStr("RES_TOK_9383");
        [NotNull]
        public static string RES_TOK_9384 => RC.GetStr("RES_TOK_9384");
        [NotNull]
        public static string RES_TOK_9385 => RC.GetStr("RES_TOK_9385");
        [NotNull]
        public static string RES_TOK_9386 => RC.GetStr("RES_TOK_9386");
        [NotNull]
        public static string RES_TOK_9387 => RC.GetStr("RES_TOK_9387");
        [NotNull]
        public static string RES_TOK_9388 => RC.GetStr("RES_TOK_9388");
        [NotNull]
        public static string RES_TOK_9389 => RC.GetStr("RES_TOK_9389");
        /// <summary>
        /// RES_TOK_939 here is followed only by RES_TOK_9390, unlike the full eleven-member blocks
        /// above. Under string order, "939" precedes "9390" because it is a prefix of it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_939 => RC.GetStr("RES_TOK_939");
        /// <summary>
        /// RES_TOK_9390 is the last member in the class body. A new key that sorts after "9390",
        /// such as "9391" or "94", keeps the ordering when placed below this property, while one
        /// that sorts between existing keys goes at its string-order position.
        /// </summary>
        [NotNull]
        public static string RES_TOK_9390 => RC.GetStr("RES_TOK_9390");
    }
}
