/*
 * Exposes a run of string tokens as read-only static properties of RS; each getter passes one
 * fixed key literal to RC.GetStr and returns that call's result unchanged. Nothing is stored here,
 * so every read makes a fresh RC.GetStr call, and repeated reads repeat the lookup. The properties
 * share no state and need no setup call in this code before being read. Declarations follow
 * ordinal string order of their names, not numeric order, and that order decides where a new token
 * belongs.
 */
using System;
using Jalterel.Core.ResourceStrings;
using System.Resources;

namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal matches the property name exactly, and that match is kept by hand on
        /// every line below. The compiler checks the literal neither against the name nor against
        /// any resource entry, so a typo such as "RES_TOK_5_2" still builds and only shows up in
        /// what RC.GetStr returns at run time. Renaming a property therefore means editing its
        /// literal too; otherwise callers use the new name while the old key is still looked up.
        /// </summary>
        public static String RES_TOK_52 { get { return RC.GetStr("RES_TOK_52"); } }
        /// <summary>
        /// RES_TOK_520 comes straight after RES_TOK_52 because, in ordinal comparison, a string
        /// that is a prefix of a longer one sorts first. "52" ends where "520" continues, so the
        /// shorter name leads, and the same rule puts 520 ahead of 5200 through 5209.
        /// </summary>
        public static String RES_TOK_520 { get { return RC.GetStr("RES_TOK_520"); } }
        /// <summary>
        /// Inside one three-digit stem the ten four-digit names run 5200 up to 5209, because they
        /// differ only in their final character and '0' to '9' are consecutive in ordinal order.
        /// </summary>
        public static String RES_TOK_5200 { get { return RC.GetStr("RES_TOK_5200"); } }
        public static String RES_TOK_5201 { get { return RC.GetStr("RES_TOK_5201"); } }
        public static String RES_TOK_5202 { get { return RC.GetStr("RES_TOK_5202"); } }
        public static String RES_TOK_5203 { get { return RC.GetStr("RES_TOK_5203"); } }
        public static String RES_TOK_5204 { get { return RC.GetStr("RES_TOK_5204"); } }
        public static String RES_TOK_5205 { get { return RC.GetStr("RES_TOK_5205"); } }
        public static String RES_TOK_5206 { get { return RC.GetStr("RES_TOK_5206"); } }
        public static String RES_TOK_5207 { get { return RC.GetStr("RES_TOK_5207"); } }
        public static String RES_TOK_5208 { get { return RC.GetStr("RES_TOK_5208"); } }
        public static String RES_TOK_5209 { get { return RC.GetStr("RES_TOK_5209"); } }
        /// <summary>
        /// RES_TOK_521 lands after RES_TOK_5209 rather than next to 520. Comparing "521" with
        /// "5209" character by character, the first two digits match and the third is '1' against
        /// '0', so every 520x name sorts ahead of 521, which then leads its own 5210 to 5219 group
        /// by the prefix rule.
        /// </summary>
        public static String RES_TOK_521 { get { return RC.GetStr("RES_TOK_521"); } }
        public static String RES_TOK_5210 { get { return RC.GetStr("RES_TOK_5210"); } }
        public static String RES_TOK_5211 { get { return RC.GetStr("RES_TOK_5211"); } }
        public static String RES_TOK_5212 { get { return RC.GetStr("RES_TOK_5212"); } }
        public static String RES_TOK_5213 { get { return RC.GetStr("RES_TOK_5213"); } }
        public static String RES_TOK_5214 { get { return RC.GetStr("RES_TOK_5214"); } }
        public static String RES_TOK_5215 { get { return RC.GetStr("RES_TOK_5215"); } }
        public static String RES_TOK_5216 { get { return RC.GetStr("RES_TOK_5216"); } }
        public static String RES_TOK_5217 { get { return RC.GetStr("RES_TOK_5217"); } }
        public static String RES_TOK_5218 { get { return RC.GetStr("RES_TOK_5218"); } }
        public static String RES_TOK_5219 { get { return RC.GetStr("RES_TOK_5219"); } }
        public static String RES_TOK_522 { get { return RC.GetStr("RES_TOK_522"); } }
        public static String RES_TOK_5220 { get { return RC.GetStr("RES_TOK_5220"); } }
        public static String RES_TOK_5221 { get { return RC.GetStr("RES_TOK_5221"); } }
        /// <summary>
        /// A five-digit key such as RES_TOK_52221 would go directly after RES_TOK_5222, since
        /// "5222" is its prefix, and before RES_TOK_5224, because at the fourth digit '2' is below
        /// '4'. Placing new keys this way keeps the list scannable.
        /// </summary>
        public static String RES_TOK_5222 { get { return RC.GetStr("RES_TOK_5222"); } }
        public static String RES_TOK_5224 { get { return RC.GetStr("RES_TOK_5224"); } }
        public static String RES_TOK_5225 { get { return RC.GetStr("RES_TOK_5225"); } }
        public static String RES_TOK_5226 { get { return RC.GetStr("RES_TOK_5226"); } }
        public static String RES_TOK_5227 { get { return RC.GetStr("RES_TOK_5227"); } }
        public static String RES_TOK_5228 { get { return RC.GetStr("RES_TOK_5228"); } }
        public static String RES_TOK_5229 { get { return RC.GetStr("RES_TOK_5229"); } }
        public static String RES_TOK_523 { get { return RC.GetStr("RES_TOK_523"); } }
        /// <summary>
        /// String here is System.String, resolved through the using System directive at the top.
        /// Each getter takes no arguments and has no branches, so its only behaviour is the single
        /// RC.GetStr call.
        /// </summary>
        public static String RES_TOK_5230 { get { return RC.GetStr("RES_TOK_5230"); } }
        public static String RES_TOK_5231 { get { return RC.GetStr("RES_TOK_5231"); } }
        public static String RES_TOK_5232 { get { return RC.GetStr("RES_TOK_5232"); } }
        public static String RES_TOK_5233 { get { return RC.GetStr("RES_TOK_5233"); } }
        public static String RES_TOK_5234 { get { return RC.GetStr("RES_TOK_5234"); } }
        public static String RES_TOK_5235 { get { return RC.GetStr("RES_TOK_5235"); } }
        public static String RES_TOK_5236 { get { return RC.GetStr("RES_TOK_5236"); } }
        public static String RES_TOK_5237 { get { return RC.GetStr("RES_TOK_5237"); } }
        public static String RES_TOK_5238 { get { return RC.GetStr("RES_TOK_5238"); } }
        public static String RES_TOK_5239 { get { return RC.GetStr("RES_TOK_5239"); } }
        public static String RES_TOK_524 { get { return RC.GetStr("RES_TOK_524"); } }
        public static String RES_TOK_5240 { get { return RC.GetStr("RES_TOK_5240"); } }
        public static String RES_TOK_5241 { get { return RC.GetStr("RES_TOK_5241"); } }
        public static String RES_TOK_5242 { get { return RC.GetStr("RES_TOK_5242"); } }
        public static String RES_TOK_5243 { get { return RC.GetStr("RES_TOK_5243"); } }
        public static String RES_TOK_5244 { get { return RC.GetStr("RES_TOK_5244"); } }
        public static String RES_TOK_5245 { get { return RC.GetStr("RES_TOK_5245"); } }
        public static String RES_TOK_5246 { get { return RC.GetStr("RES_TOK_5246"); } }
        public static String RES_TOK_5247 { get { return RC.GetStr("RES_TOK_5247"); } }
        public static String RES_TOK_5248 { get { return RC.GetStr("RES_TOK_5248"); } }
        public static String RES_TOK_5249 { get { return RC.GetStr("RES_TOK_5249"); } }
        public static String RES_TOK_525 { get { return RC.GetStr("RES_TOK_525"); } }
        public static String RES_TOK_5250 { get { return RC.GetStr("RES_TOK_5250"); } }
        public static String RES_TOK_5251 { get { return RC.GetStr("RES_TOK_5251"); } }
        public static String RES_TOK_5252 { get { return RC.GetStr("RES_TOK_5252"); } }
        public static String RES_TOK_5253 { get { return RC.GetStr("RES_TOK_5253"); } }
        public static String RES_TOK_5254 { get { return RC.GetStr("RES_TOK_5254"); } }
        public static String RES_TOK_5255 { get { return RC.GetStr("RES_TOK_5255"); } }
        public static String RES_TOK_5256 { get { return RC.GetStr("RES_TOK_5256"); } }
        public static String RES_TOK_5257 { get { return RC.GetStr("RES_TOK_5257"); } }
        public static String RES_TOK_5258 { get { return RC.GetStr("RES_TOK_5258"); } }
        public static String RES_TOK_5259 { get { return RC.GetStr("RES_TOK_5259"); } }
        /// <summary>
        /// In a numeric sort, 526 would come before 5200. The ordinal order used here instead keeps
        /// every 52-prefixed name together. RES_TOK_526 falls between 5259 and 5260: against "5259"
        /// its third digit '6' beats '5', and it is a prefix of "5260".
        /// </summary>
        public static String RES_TOK_526 { get { return RC.GetStr("RES_TOK_526"); } }
        public static String RES_TOK_5260 { get { return RC.GetStr("RES_TOK_5260"); } }
        public static String RES_TOK_5261 { get { return RC.GetStr("RES_TOK_5261"); } }
        public static String RES_TOK_5262 { get { return RC.GetStr("RES_TOK_5262"); } }
        public static String RES_TOK_5263 { get { return RC.GetStr("RES_TOK_5263"); } }
        public static String RES_TOK_5264 { get { return RC.GetStr("RES_TOK_5264"); } }
        public static String RES_TOK_5265 { get { return RC.GetStr("RES_TOK_5265"); } }
        public static String RES_TOK_5266 { get { return RC.GetStr("RES_TOK_5266"); } }
        public static String RES_TOK_5267 { get { return RC.GetStr("RES_TOK_5267"); } }
        public static String RES_TOK_5268 { get { return RC.GetStr("RES_TOK_5268"); } }
        public static String RES_TOK_5269 { get { return RC.GetStr("RES_TOK_5269"); } }
        public static String RES_TOK_527 { get { return RC.GetStr("RES_TOK_527"); } }
        public static String RES_TOK_5270 { get { return RC.GetStr("RES_TOK_5270"); } }
        public static String RES_TOK_5271 { get { return RC.GetStr("RES_TOK_5271"); } }
        public static String RES_TOK_5272 { get { return RC.GetStr("RES_TOK_5272"); } }
        public static String RES_TOK_5273 { get { return RC.GetStr("RES_TOK_5273"); } }
        public static String RES_TOK_5274 { get { return RC.GetStr("RES_TOK_5274"); } }
        public static String RES_TOK_5275 { get { return RC.GetStr("RES_TOK_5275"); } }
        public static String RES_TOK_5276 { get { return RC.GetStr("RES_TOK_5276"); } }
        public static String RES_TOK_5277 { get { return RC.GetStr("RES_TOK_5277"); } }
        public static String RES_TOK_5278 { get { return RC.GetStr("RES_TOK_5278"); } }
        public static String RES_TOK_5279 { get { return RC.GetStr("RES_TOK_5279"); } }
        public static String RES_TOK_528 { get { return RC.GetStr("RES_TOK_528"); } }
        public static String RES_TOK_5280 { get { return RC.GetStr("RES_TOK_5280"); } }
        /// <summary>
        /// Two properties cannot share a name, because that would not compile. Two different
        /// properties passing the same literal would compile, though, and return the same lookup.
        /// Keeping each literal equal to its own property name, as RES_TOK_5281 does, is what rules
        /// that out here.
        /// </summary>
        public static String RES_TOK_5281 { get { return RC.GetStr("RES_TOK_5281"); } }
        public static String RES_TOK_5282 { get { return RC.GetStr("RES_TOK_5282"); } }
        public static String RES_TOK_5283 { get { return RC.GetStr("RES_TOK_5283"); } }
        public static String RES_TOK_5284 { get { return RC.GetStr("RES_TOK_5284"); } }
        public static String RES_TOK_5285 { get { return RC.GetStr("RES_TOK_5285"); } }
        public static String RES_TOK_5286 { get { return RC.GetStr("RES_TOK_5286"); } }
        public static String RES_TOK_5287 { get { return RC.GetStr("RES_TOK_5287"); } }
        public static String RES_TOK_5288 { get { return RC.GetStr("RES_TOK_5288"); } }
        public static String RES_TOK_5289 { get { return RC.GetStr("RES_TOK_5289"); } }
        public static String RES_TOK_529 { get { return RC.GetStr("RES_TOK_529"); } }
        public static String RES_TOK_5290 { get { return RC.GetStr("RES_TOK_5290"); } }
        public static String RES_TOK_5291 { get { return RC.GetStr("RES_TOK_5291"); } }
        public static String RES_TOK_5292 { get { return RC.GetStr("RES_TOK_5292"); } }
        public static String RES_TOK_5293 { get { return RC.GetStr("RES_TOK_5293"); } }
        public static String RES_TOK_5294 { get { return RC.GetStr("RES_TOK_5294"); } }
        public static String RES_TOK_5295 { get { return RC.GetStr("RES_TOK_5295"); } }
        public static String RES_TOK_5296 { get { return RC.GetStr("RES_TOK_5296"); } }
        public static String RES_TOK_5297 { get { return RC.GetStr("RES_TOK_5297"); } }
        public static String RES_TOK_5298 { get { return RC.GetStr("RES_TOK_5298"); } }
        public static String RES_TOK_5299 { get { return RC.GetStr("RES_TOK_5299"); } }
        /// <summary>
        /// RES_TOK_53 follows RES_TOK_5299, the last of the 52 names. At the second digit '3'
        /// outranks '2', so all 52 names, whatever their length, sort ahead of 53. RES_TOK_53 then
        /// leads its own 530 to 5399 group.
        /// </summary>
        public static String RES_TOK_53 { get { return RC.GetStr("RES_TOK_53"); } }
        public static String RES_TOK_530 { get { return RC.GetStr("RES_TOK_530"); } }
        public static String RES_TOK_5300 { get { return RC.GetStr("RES_TOK_5300"); } }
        public static String RES_TOK_5301 { get { return RC.GetStr("RES_TOK_5301"); } }
        public static String RES_TOK_5302 { get { return RC.GetStr("RES_TOK_5302"); } }
        public static String RES_TOK_5303 { get { return RC.GetStr("RES_TOK_5303"); } }
        public static String RES_TOK_5304 { get { return RC.GetStr("RES_TOK_5304"); } }
        public static String RES_TOK_5305 { get { return RC.GetStr("RES_TOK_5305"); } }
        public static String RES_TOK_5306 { get { return RC.GetStr("RES_TOK_5306"); } }
        public static String RES_TOK_5307 { get { return RC.GetStr("RES_TOK_5307"); } }
        public static String RES_TOK_5308 { get { return RC.GetStr("RES_TOK_5308"); } }
        public static String RES_TOK_5309 { get { return RC.GetStr("RES_TOK_5309"); } }
        public static String RES_TOK_531 { get { return RC.GetStr("RES_TOK_531"); } }
        public static String RES_TOK_5310 { get { return RC.GetStr("RES_TOK_5310"); } }
        public static String RES_TOK_5311 { get { return RC.GetStr("RES_TOK_5311"); } }
        public static String RES_TOK_5312 { get { return RC.GetStr("RES_TOK_5312"); } }
        public static String RES_TOK_5313 { get { return RC.GetStr("RES_TOK_5313"); } }
        public static String RES_TOK_5314 { get { return RC.GetStr("RES_TOK_5314"); } }
        public static String RES_TOK_5315 { get { return RC.GetStr("RES_TOK_5315"); } }
        public static String RES_TOK_5316 { get { return RC.GetStr("RES_TOK_5316"); } }
        public static String RES_TOK_5317 { get { return RC.GetStr("RES_TOK_5317"); } }
        public static String RES_TOK_5318 { get { return RC.GetStr("RES_TOK_5318"); } }
        public static String RES_TOK_5319 { get { return RC.GetStr("RES_TOK_5319"); } }
        public static String RES_TOK_532 { get { return RC.GetStr("RES_TOK_532"); } }
        public static String RES_TOK_5320 { get { return RC.GetStr("RES_TOK_5320"); } }
        public static String RES_TOK_5321 { get { return RC.GetStr("RES_TOK_5321"); } }
        public static String RES_TOK_5322 { get { return RC.GetStr("RES_TOK_5322"); } }
        public static String RES_TOK_5323 { get { return RC.GetStr("RES_TOK_5323"); } }
        public static String RES_TOK_5324 { get { return RC.GetStr("RES_TOK_5324"); } }
        public static String RES_TOK_5325 { get { return RC.GetStr("RES_TOK_5325"); } }
        public static String RES_TOK_5326 { get { return RC.GetStr("RES_TOK_5326"); } }
        public static String RES_TOK_5327 { get { return RC.GetStr("RES_TOK_5327"); } }
        public static String RES_TOK_5328 { get { return RC.GetStr("RES_TOK_5328"); } }
        public static String RES_TOK_5329 { get { return RC.GetStr("RES_TOK_5329"); } }
        /// <summary>
        /// These are get-only properties with a body, not static readonly fields, so no value is
        /// computed when RS is first touched. The lookup for RES_TOK_533 runs on each read, and its
        /// result depends on the state RC.GetStr sees at that moment, not at type load.
        /// </summary>
        public static String RES_TOK_533 { get { return RC.GetStr("RES_TOK_533"); } }
        public static String RES_TOK_5330 { get { return RC.GetStr("RES_TOK_5330"); } }
        public static String RES_TOK_5331 { get { return RC.GetStr("RES_TOK_5331"); } }
        public static String RES_TOK_5332 { get { return RC.GetStr("RES_TOK_5332"); } }
        public static String RES_TOK_5333 { get { return RC.GetStr("RES_TOK_5333"); } }
        public static String RES_TOK_5334 { get { return RC.GetStr("RES_TOK_5334"); } }
        public static String RES_TOK_5335 { get { return RC.GetStr("RES_TOK_5335"); } }
        public static String RES_TOK_5336 { get { return RC.GetStr("RES_TOK_5336"); } }
        public static String RES_TOK_5337 { get { return RC.GetStr("RES_TOK_5337"); } }
        public static String RES_TOK_5338 { get { return RC.GetStr("RES_TOK_5338"); } }
        public static String RES_TOK_5339 { get { return RC.GetStr("RES_TOK_5339"); } }
        public static String RES_TOK_534 { get { return RC.GetStr("RES_TOK_534"); } }
        public static String RES_TOK_5340 { get { return RC.GetStr("RES_TOK_5340"); } }
        public static String RES_TOK_5341 { get { return RC.GetStr("RES_TOK_5341"); } }
        public static String RES_TOK_5342 { get { return RC.GetStr("RES_TOK_5342"); } }
        public static String RES_TOK_5343 { get { return RC.GetStr("RES_TOK_5343"); } }
        public static String RES_TOK_5344 { get { return RC.GetStr("RES_TOK_5344"); } }
        public static String RES_TOK_5345 { get { return RC.GetStr("RES_TOK_5345"); } }
        public static String RES_TOK_5346 { get { return RC.GetStr("RES_TOK_5346"); } }
        public static String RES_TOK_5347 { get { return RC.GetStr("RES_TOK_5347"); } }
        public static String RES_TOK_5348 { get { return RC.GetStr("RES_TOK_5348"); } }
        public static String RES_TOK_5349 { get { return RC.GetStr("RES_TOK_5349"); } }
        /// <summary>
        /// The result of RC.GetStr is returned without checks or conversion. Whatever it yields for
        /// "RES_TOK_535", including an empty string or null, reaches the caller as is, and anything
        /// it throws passes straight through this getter.
        /// </summary>
        public static String RES_TOK_535 { get { return RC.GetStr("RES_TOK_535"); } }
        public static String RES_TOK_5350 { get { return RC.GetStr("RES_TOK_5350"); } }
        public static String RES_TOK_5351 { get { return RC.GetStr("RES_TOK_5351"); } }
        public static String RES_TOK_5352 { get { return RC.GetStr("RES_TOK_5352"); } }
        public static String RES_TOK_5353 { get { return RC.GetStr("RES_TOK_5353"); } }
        public static String RES_TOK_5354 { get { return RC.GetStr("RES_TOK_5354"); } }
        public static String RES_TOK_5355 { get { return RC.GetStr("RES_TOK_5355"); } }
        public static String RES_TOK_5356 { get { return RC.GetStr("RES_TOK_5356"); } }
        public static String RES_TOK_5357 { get { return RC.GetStr("RES_TOK_5357"); } }
        public static String RES_TOK_5358 { get { return RC.GetStr("RES_TOK_5358"); } }
        public static String RES_TOK_5359 { get { return RC.GetStr("RES_TOK_5359"); } }
        public static String RES_TOK_536 { get { return RC.GetStr("RES_TOK_536"); } }
        public static String RES_TOK_5360 { get { return RC.GetStr("RES_TOK_5360"); } }
        public static String RES_TOK_5361 { get { return RC.GetStr("RES_TOK_5361"); } }
        public static String RES_TOK_5362 { get { return RC.GetStr("RES_TOK_5362"); } }
        public static String RES_TOK_5363 { get { return RC.GetStr("RES_TOK_5363"); } }
        public static String RES_TOK_5364 { get { return RC.GetStr("RES_TOK_5364"); } }
        public static String RES_TOK_5365 { get { return RC.GetStr("RES_TOK_5365"); } }
        public static String RES_TOK_5366 { get { return RC.GetStr("RES_TOK_5366"); } }
        public static String RES_TOK_5367 { get { return RC.GetStr("RES_TOK_5367"); } }
        public static String RES_TOK_5368 { get { return RC.GetStr("RES_TOK_5368"); } }
        public static String RES_TOK_5369 { get { return RC.GetStr("RES_TOK_5369"); } }
        /// <summary>
        /// None of the properties has a setter, so no caller can assign a token through RS. The
        /// only thing this code controls for RES_TOK_537 is the key literal it hands over.
        /// </summary>
        public static String RES_TOK_537 { get { return RC.GetStr("RES_TOK_537"); } }
        public static String RES_TOK_5370 { get { return RC.GetStr("RES_TOK_5370"); } }
        public static String RES_TOK_5371 { get { return RC.GetStr("RES_TOK_5371"); } }
        public static String RES_TOK_5372 { get { return RC.GetStr("RES_TOK_5372"); } }
        public static String RES_TOK_5373 { get { return RC.GetStr("RES_TOK_5373"); } }
        public static String RES_TOK_5374 { get { return RC.GetStr("RES_TOK_5374"); } }
        public static String RES_TOK_5375 { get { return RC.GetStr("RES_TOK_5375"); } }
        public static String RES_TOK_5376 { get { return RC.GetStr("RES_TOK_5376"); } }
        public static String RES_TOK_5377 { get { return RC.GetStr("RES_TOK_5377"); } }
        public static String RES_TOK_5378 { get { return RC.GetStr("RES_TOK_5378"); } }
        public static String RES_TOK_5379 { get { return RC.GetStr("RES_TOK_5379"); } }
        public static String RES_TOK_538 { get { return RC.GetStr("RES_TOK_538"); } }
        public static String RES_TOK_5380 { get { return RC.GetStr("RES_TOK_5380"); } }
        public static String RES_TOK_5381 { get { return RC.GetStr("RES_TOK_5381"); } }
        public static String RES_TOK_5382 { get { return RC.GetStr("RES_TOK_5382"); } }
        public static String RES_TOK_5383 { get { return RC.GetStr("RES_TOK_5383"); } }
        public static String RES_TOK_5384 { get { return RC.GetStr("RES_TOK_5384"); } }
        public static String RES_TOK_5385 { get { return RC.GetStr("RES_TOK_5385"); } }
        public static String RES_TOK_5386 { get { return RC.GetStr("RES_TOK_5386"); } }
        public static String RES_TOK_5387 { get { return RC.GetStr("RES_TOK_5387"); } }
        public static String RES_TOK_5388 { get { return RC.GetStr("RES_TOK_5388"); } }
        public static String RES_TOK_5389 { get { return RC.GetStr("RES_TOK_5389"); } }
        public static String RES_TOK_539 { get { return RC.GetStr("RES_TOK_539"); } }
        public static String RES_TOK_5390 { get { return RC.GetStr("RES_TOK_5390"); } }
        public static String RES_TOK_5391 { get { return RC.GetStr("RES_TOK_5391"); } }
        public static String RES_TOK_5392 { get { return RC.GetStr("RES_TOK_5392"); } }
        public static String RES_TOK_5393 { get { return RC.GetStr("RES_TOK_5393"); } }
        public static String RES_TOK_5394 { get { return RC.GetStr("RES_TOK_5394"); } }
        public static String RES_TOK_5395 { get { return RC.GetStr("RES_TOK_5395"); } }
        public static String RES_TOK_5396 { get { return RC.GetStr("RES_TOK_5396"); } }
        public static String RES_TOK_5397 { get { return RC.GetStr("RES_TOK_5397"); } }
        public static String RES_TOK_5398 { get { return RC.GetStr("RES_TOK_5398"); } }
        public static String RES_TOK_5399 { get { return RC.GetStr("RES_TOK_5399"); } }
        /// <summary>
        /// RES_TOK_54 opens the 54 names right after RES_TOK_5399, by the same second-digit rule:
        /// '4' over '3'. Its children 540 and 5400 follow it by the prefix rule.
        /// </summary>
        public static String RES_TOK_54 { get { return RC.GetStr("RES_TOK_54"); } }
        public static String RES_TOK_540 { get { return RC.GetStr("RES_TOK_540"); } }
        public static String RES_TOK_5400 { get { return RC.GetStr("RES_TOK_5400"); } }
        public static String RES_TOK_5401 { get { return RC.GetStr("RES_TOK_5401"); } }
        public static String RES_TOK_5402 { get { return RC.GetStr("RES_TOK_5402"); } }
        public static String RES_TOK_5403 { get { return RC.GetStr("RES_TOK_5403"); } }
        public static String RES_TOK_5404 { get { return RC.GetStr("RES_TOK_5404"); } }
        public static String RES_TOK_5405 { get { return RC.GetStr("RES_TOK_5405"); } }
        public static String RES_TOK_5406 { get { return RC.GetStr("RES_TOK_5406"); } }
        public static String RES_TOK_5407 { get { return RC.GetStr("RES_TOK_5407"); } }
        public static String RES_TOK_5408 { get { return RC.GetStr("RES_TOK_5408"); } }
        public static String RES_TOK_5409 { get { return RC.GetStr("RES_TOK_5409"); } }
        public static String RES_TOK_541 { get { return RC.GetStr("RES_TOK_541"); } }
        public static String RES_TOK_5410 { get { return RC.GetStr("RES_TOK_5410"); } }
        public static String RES_TOK_5411 { get { return RC.GetStr("RES_TOK_5411"); } }
        public static String RES_TOK_5412 { get { return RC.GetStr("RES_TOK_5412"); } }
        public static String RES_TOK_5413 { get { return RC.GetStr("RES_TOK_5413"); } }
        public static String RES_TOK_5414 { get { return RC.GetStr("RES_TOK_5414"); } }
        public static String RES_TOK_5415 { get { return RC.GetStr("RES_TOK_5415"); } }
        public static String RES_TOK_5416 { get { return RC.GetStr("RES_TOK_5416"); } }
        public static String RES_TOK_5417 { get { return RC.GetStr("RES_TOK_5417"); } }
        public static String RES_TOK_5418 { get { return RC.GetStr("RES_TOK_5418"); } }
        public static String RES_TOK_5419 { get { return RC.GetStr("RES_TOK_5419"); } }
        public static String RES_TOK_542 { get { return RC.GetStr("RES_TOK_542"); } }
        public static String RES_TOK_5420 { get { return RC.GetStr("RES_TOK_5420"); } }
        public static String RES_TOK_5421 { get { return RC.GetStr("RES_TOK_5421"); } }
        public static String RES_TOK_5422 { get { return RC.GetStr("RES_TOK_5422"); } }
        public static String RES_TOK_5423 { get { return RC.GetStr("RES_TOK_5423"); } }
        public static String RES_TOK_5424 { get { return RC.GetStr("RES_TOK_5424"); } }
        public static String RES_TOK_5425 { get { return RC.GetStr("RES_TOK_5425"); } }
        public static String RES_TOK_5426 { get { return RC.GetStr("RES_TOK_5426"); } }
        public static String RES_TOK_5427 { get { return RC.GetStr("RES_TOK_5427"); } }
        public static String RES_TOK_5428 { get { return RC.GetStr("RES_TOK_5428"); } }
        public static String RES_TOK_5429 { get { return RC.GetStr("RES_TOK_5429"); } }
        public static String RES_TOK_543 { get { return RC.GetStr("RES_TOK_543"); } }
        public static String RES_TOK_5430 { get { return RC.GetStr("RES_TOK_5430"); } }
        public static String RES_TOK_5431 { get { return RC.GetStr("RES_TOK_5431"); } }
        public static String RES_TOK_5432 { get { return RC.GetStr("RES_TOK_5432"); } }
        public static String RES_TOK_5433 { get { return RC.GetStr("RES_TOK_5433"); } }
        public static String RES_TOK_5434 { get { return RC.GetStr("RES_TOK_5434"); } }
        public static String RES_TOK_5435 { get { return RC.GetStr("RES_TOK_5435"); } }
        public static String RES_TOK_5436 { get { return RC.GetStr("RES_TOK_5436"); } }
        public static String RES_TOK_5437 { get { return RC.GetStr("RES_TOK_5437"); } }
        public static String RES_TOK_5438 { get { return RC.GetStr("RES_TOK_5438"); } }
        public static String RES_TOK_5439 { get { return RC.GetStr("RES_TOK_5439"); } }
        /// <summary>
        /// RES_TOK_544 sits after RES_TOK_5439, because at the third digit '4' is above '3'. It
        /// comes before the 544x names because "544" is their prefix.
        /// </summary>
        public static String RES_TOK_544 { get { return RC.GetStr("RES_TOK_544"); } }
        public static String RES_TOK_5441 { get { return RC.GetStr("RES_TOK_5441"); } }
        public static String RES_TOK_5442 { get { return RC.GetStr("RES_TOK_5442"); } }
        public static String RES_TOK_5443 { get { return RC.GetStr("RES_TOK_5443"); } }
        public static String RES_TOK_5445 { get { return RC.GetStr("RES_TOK_5445"); } }
        public static String RES_TOK_5446 { get { return RC.GetStr("RES_TOK_5446"); } }
        public static String RES_TOK_5447 { get { return RC.GetStr("RES_TOK_5447"); } }
        public static String RES_TOK_5448 { get { return RC.GetStr("RES_TOK_5448"); } }
        public static String RES_TOK_5449 { get { return RC.GetStr("RES_TOK_5449"); } }
        /// <summary>
        /// To place RES_TOK_545, compare it with "5449": '5' and '4' match, then '5' is above '4'.
        /// So it follows every 544x name, and it precedes 5450 as that name's prefix.
        /// </summary>
        public static String RES_TOK_545 { get { return RC.GetStr("RES_TOK_545"); } }
        public static String RES_TOK_5450 { get { return RC.GetStr("RES_TOK_5450"); } }
        public static String RES_TOK_5451 { get { return RC.GetStr("RES_TOK_5451"); } }
        public static String RES_TOK_5452 { get { return RC.GetStr("RES_TOK_5452"); } }
        public static String RES_TOK_5453 { get { return RC.GetStr("RES_TOK_5453"); } }
        public static String RES_TOK_5454 { get { return RC.GetStr("RES_TOK_5454"); } }
        public static String RES_TOK_5455 { get { return RC.GetStr("RES_TOK_5455"); } }
        /// <summary>
        /// RES_TOK_5456 is the last declaration. A new RES_TOK_5457 would follow it directly, since
        /// only the final digit differs. RES_TOK_546 would also come after it: comparing "546" with
        /// "5456", the third digit '6' beats '5'.
        /// </summary>
        public static String RES_TOK_5456 { get { return RC.GetStr("RES_TOK_5456"); } }
    }
}
