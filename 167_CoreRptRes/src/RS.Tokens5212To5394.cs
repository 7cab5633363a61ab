/*
 * Exposes a block of read-only static string properties on the partial class RS, one per name,
 * each passing its own identifier as the key argument to RC.GetStr and returning that call's
 * result unchanged. No value is stored in this part of the class, so every property read makes a
 * fresh call and a caller sees whatever RC.GetStr returns at that moment. The names cover
 * RES_TOK_5212 to RES_TOK_5394 together with RES_TOK_53 and RES_TOK_522 through RES_TOK_539. They
 * are laid out in ordinal string order, not numeric order, which is why the shorter names appear
 * inside the four-digit run.
 */
namespace Core.Rpt.Res {
    public static partial class RS {
        /// <summary>
        /// The same attribute sits above every property in this block, and a new property should
        /// copy it along with the rest of the pattern. The getter itself does no check on what
        /// RC.GetStr hands back before returning it.
        /// </summary>
        [Sys.NotNull]
        public static string RES_TOK_5212 => RC.GetStr(key: nameof(RES_TOK_5212));
        [Sys.NotNull]
        public static string RES_TOK_5213 => RC.GetStr(key: nameof(RES_TOK_5213));
        [Sys.NotNull]
        public static string RES_TOK_5214 => RC.GetStr(key: nameof(RES_TOK_5214));
        [Sys.NotNull]
        public static string RES_TOK_5215 => RC.GetStr(key: nameof(RES_TOK_5215));
        [Sys.NotNull]
        public static string RES_TOK_5216 => RC.GetStr(key: nameof(RES_TOK_5216));
        [Sys.NotNull]
        public static string RES_TOK_5217 => RC.GetStr(key: nameof(RES_TOK_5217));
        [Sys.NotNull]
        public static string RES_TOK_5218 => RC.GetStr(key: nameof(RES_TOK_5218));
        [Sys.NotNull]
        public static string RES_TOK_5219 => RC.GetStr(key: nameof(RES_TOK_5219));
        [Sys.NotNull]
        public static string RES_TOK_522 => RC.GetStr(key: nameof(RES_TOK_522));
        [Sys.NotNull]
        public static string RES_TOK_5220 => RC.GetStr(key: nameof(RES_TOK_5220));
        [Sys.NotNull]
        public static string RES_TOK_5221 => RC.GetStr(key: nameof(RES_TOK_5221));
        [Sys.NotNull]
        public static string RES_TOK_5222 => RC.GetStr(key: nameof(RES_TOK_5222));
        [Sys.NotNull]
        public static string RES_TOK_5224 => RC.GetStr(key: nameof(RES_TOK_5224));
        [Sys.NotNull]
        public static string RES_TOK_5225 => RC.GetStr(key: nameof(RES_TOK_5225));
        [Sys.NotNull]
        public static string RES_TOK_5226 => RC.GetStr(key: nameof(RES_TOK_5226));
        [Sys.NotNull]
        public static string RES_TOK_5227 => RC.GetStr(key: nameof(RES_TOK_5227));
        [Sys.NotNull]
        public static string RES_TOK_5228 => RC.GetStr(key: nameof(RES_TOK_5228));
        [Sys.NotNull]
        public static string RES_TOK_5229 => RC.GetStr(key: nameof(RES_TOK_5229));
        [Sys.NotNull]
        public static string RES_TOK_523 => RC.GetStr(key: nameof(RES_TOK_523));
        [Sys.NotNull]
        public static string RES_TOK_5230 => RC.GetStr(key: nameof(RES_TOK_5230));
        [Sys.NotNull]
        public static string RES_TOK_5231 => RC.GetStr(key: nameof(RES_TOK_5231));
        [Sys.NotNull]
        public static string RES_TOK_5232 => RC.GetStr(key: nameof(RES_TOK_5232));
        [Sys.NotNull]
        public static string RES_TOK_5233 => RC.GetStr(key: nameof(RES_TOK_5233));
        [Sys.NotNull]
        public static string RES_TOK_5234 => RC.GetStr(key: nameof(RES_TOK_5234));
        [Sys.NotNull]
        public static string RES_TOK_5235 => RC.GetStr(key: nameof(RES_TOK_5235));
        [Sys.NotNull]
        public static string RES_TOK_5236 => RC.GetStr(key: nameof(RES_TOK_5236));
        [Sys.NotNull]
        public static string RES_TOK_5237 => RC.GetStr(key: nameof(RES_TOK_5237));
        [Sys.NotNull]
        public static string RES_TOK_5238 => RC.GetStr(key: nameof(RES_TOK_5238));
        [Sys.NotNull]
        public static string RES_TOK_5239 => RC.GetStr(key: nameof(RES_TOK_5239));
        [Sys.NotNull]
        public static string RES_TOK_524 => RC.GetStr(key: nameof(RES_TOK_524));
        [Sys.NotNull]
        public static string RES_TOK_5240 => RC.GetStr(key: nameof(RES_TOK_5240));
        [Sys.NotNull]
        public static string RES_TOK_5241 => RC.GetStr(key: nameof(RES_TOK_5241));
        [Sys.NotNull]
        public static string RES_TOK_5242 => RC.GetStr(key: nameof(RES_TOK_5242));
        [Sys.NotNull]
        public static string RES_TOK_5243 => RC.GetStr(key: nameof(RES_TOK_5243));
        [Sys.NotNull]
        public static string RES_TOK_5244 => RC.GetStr(key: nameof(RES_TOK_5244));
        [Sys.NotNull]
        public static string RES_TOK_5245 => RC.GetStr(key: nameof(RES_TOK_5245));
        [Sys.NotNull]
        public static string RES_TOK_5246 => RC.GetStr(key: nameof(RES_TOK_5246));
        [Sys.NotNull]
        public static string RES_TOK_5247 => RC.GetStr(key: nameof(RES_TOK_5247));
        [Sys.NotNull]
        public static string RES_TOK_5248 => RC.GetStr(key: nameof(RES_TOK_5248));
        [Sys.NotNull]
        public static string RES_TOK_5249 => RC.GetStr(key: nameof(RES_TOK_5249));
        [Sys.NotNull]
        public static string RES_TOK_525 => RC.GetStr(key: nameof(RES_TOK_525));
        [Sys.NotNull]
        public static string RES_TOK_5250 => RC.GetStr(key: nameof(RES_TOK_5250));
        [Sys.NotNull]
        public static string RES_TOK_5251 => RC.GetStr(key: nameof(RES_TOK_5251));
        [Sys.NotNull]
        public static string RES_TOK_5252 => RC.GetStr(key: nameof(RES_TOK_5252));
        [Sys.NotNull]
        public static string RES_TOK_5253 => RC.GetStr(key: nameof(RES_TOK_5253));
        [Sys.NotNull]
        public static string RES_TOK_5254 => RC.GetStr(key: nameof(RES_TOK_5254));
        [Sys.NotNull]
        public static string RES_TOK_5255 => RC.GetStr(key: nameof(RES_TOK_5255));
        [Sys.NotNull]
        public static string RES_TOK_5256 => RC.GetStr(key: nameof(RES_TOK_5256));
        [Sys.NotNull]
        public static string RES_TOK_5257 => RC.GetStr(key: nameof(RES_TOK_5257));
        [Sys.NotNull]
        public static string RES_TOK_5258 => RC.GetStr(key: nameof(RES_TOK_5258));
        [Sys.NotNull]
        public static string RES_TOK_5259 => RC.GetStr(key: nameof(RES_TOK_5259));
        [Sys.NotNull]
        public static string RES_TOK_526 => RC.GetStr(key: nameof(RES_TOK_526));
        [Sys.NotNull]
        public static string RES_TOK_5260 => RC.GetStr(key: nameof(RES_TOK_5260));
        [Sys.NotNull]
        public static string RES_TOK_5261 => RC.GetStr(key: nameof(RES_TOK_5261));
        [Sys.NotNull]
        public static string RES_TOK_5262 => RC.GetStr(key: nameof(RES_TOK_5262));
        [Sys.NotNull]
        public static string RES_TOK_5263 => RC.GetStr(key: nameof(RES_TOK_5263));
        [Sys.NotNull]
        public static string RES_TOK_5264 => RC.GetStr(key: nameof(RES_TOK_5264));
        [Sys.NotNull]
        public static string RES_TOK_5265 => RC.GetStr(key: nameof(RES_TOK_5265));
        [Sys.NotNull]
        public static string RES_TOK_5266 => RC.GetStr(key: nameof(RES_TOK_5266));
        [Sys.NotNull]
        public static string RES_TOK_5267 => RC.GetStr(key: nameof(RES_TOK_5267));
        [Sys.NotNull]
        public static string RES_TOK_5268 => RC.GetStr(key: nameof(RES_TOK_5268));
        [Sys.NotNull]
        public static string RES_TOK_5269 => RC.GetStr(key: nameof(RES_TOK_5269));
        [Sys.NotNull]
        public static string RES_TOK_527 => RC.GetStr(key: nameof(RES_TOK_527));
        [Sys.NotNull]
        public static string RES_TOK_5270 => RC.GetStr(key: nameof(RES_TOK_5270));
        [Sys.NotNull]
        public static string RES_TOK_5271 => RC.GetStr(key: nameof(RES_TOK_5271));
        [Sys.NotNull]
        public static string RES_TOK_5272 => RC.GetStr(key: nameof(RES_TOK_5272));
        [Sys.NotNull]
        public static string RES_TOK_5273 => RC.GetStr(key: nameof(RES_TOK_5273));
        [Sys.NotNull]
        public static string RES_TOK_5274 => RC.GetStr(key: nameof(RES_TOK_5274));
        [Sys.NotNull]
        public static string RES_TOK_5275 => RC.GetStr(key: nameof(RES_TOK_5275));
        [Sys.NotNull]
        public static string RES_TOK_5276 => RC.GetStr(key: nameof(RES_TOK_5276));
        [Sys.NotNull]
        public static string RES_TOK_5277 => RC.GetStr(key: nameof(RES_TOK_5277));
        [Sys.NotNull]
        public static string RES_TOK_5278 => RC.GetStr(key: nameof(RES_TOK_5278));
        [Sys.NotNull]
        public static string RES_TOK_5279 => RC.GetStr(key: nameof(RES_TOK_5279));
        [Sys.NotNull]
        public static string RES_TOK_528 => RC.GetStr(key: nameof(RES_TOK_528));
        [Sys.NotNull]
        public static string RES_TOK_5280 => RC.GetStr(key: nameof(RES_TOK_5280));
        [Sys.NotNull]
        public static string RES_TOK_5281 => RC.GetStr(key: nameof(RES_TOK_5281));
        [Sys.NotNull]
        public static string RES_TOK_5282 => RC.GetStr(key: nameof(RES_TOK_5282));
        [Sys.NotNull]
        public static string RES_TOK_5283 => RC.GetStr(key: nameof(RES_TOK_5283));
        [Sys.NotNull]
        public static string RES_TOK_5284 => RC.GetStr(key: nameof(RES_TOK_5284));
        [Sys.NotNull]
        public static string RES_TOK_5285 => RC.GetStr(key: nameof(RES_TOK_5285));
        [Sys.NotNull]
        public static string RES_TOK_5286 => RC.GetStr(key: nameof(RES_TOK_5286));
        [Sys.NotNull]
        public static string RES_TOK_5287 => RC.GetStr(key: nameof(RES_TOK_5287));
        [Sys.NotNull]
        public static string RES_TOK_5288 => RC.GetStr(key: nameof(RES_TOK_5288));
        [Sys.NotNull]
        public static string RES_TOK_5289 => RC.GetStr(key: nameof(RES_TOK_5289));
        [Sys.NotNull]
        public static string RES_TOK_529 => RC.GetStr(key: nameof(RES_TOK_529));
        [Sys.NotNull]
        public static string RES_TOK_5290 => RC.GetStr(key: nameof(RES_TOK_5290));
        [Sys.NotNull]
        public static string RES_TOK_5291 => RC.GetStr(key: nameof(RES_TOK_5291));
        [Sys.NotNull]
        public static string RES_TOK_5292 => RC.GetStr(key: nameof(RES_TOK_5292));
        [Sys.NotNull]
        public static string RES_TOK_5293 => RC.GetStr(key: nameof(RES_TOK_5293));
        [Sys.NotNull]
        public static string RES_TOK_5294 => RC.GetStr(key: nameof(RES_TOK_5294));
        [Sys.NotNull]
        public static string RES_TOK_5295 => RC.GetStr(key: nameof(RES_TOK_5295));
        [Sys.NotNull]
        public static string RES_TOK_5296 => RC.GetStr(key: nameof(RES_TOK_5296));
        [Sys.NotNull]
        public static string RES_TOK_5297 => RC.GetStr(key: nameof(RES_TOK_5297));
        [Sys.NotNull]
        public static string RES_TOK_5298 => RC.GetStr(key: nameof(RES_TOK_5298));
        [Sys.NotNull]
        public static string RES_TOK_5299 => RC.GetStr(key: nameof(RES_TOK_5299));
        [Sys.NotNull]
        public static string RES_TOK_53 => RC.GetStr(key: nameof(RES_TOK_53));
        [Sys.NotNull]
        public static string RES_TOK_530 => RC.GetStr(key: nameof(RES_TOK_530));
        [Sys.NotNull]
        public static string RES_TOK_5300 => RC.GetStr(key: nameof(RES_TOK_5300));
        [Sys.NotNull]
        public static string RES_TOK_5301 => RC.GetStr(key: nameof(RES_TOK_5301));
        [Sys.NotNull]
        public static string RES_TOK_5302 => RC.GetStr(key: nameof(RES_TOK_5302));
        [Sys.NotNull]
        public static string RES_TOK_5303 => RC.GetStr(key: nameof(RES_TOK_5303));
        [Sys.NotNull]
        public static string RES_TOK_5304 => RC.GetStr(key: nameof(RES_TOK_5304));
        [Sys.NotNull]
        public static string RES_TOK_5305 => RC.GetStr(key: nameof(RES_TOK_5305));
        [Sys.NotNull]
        public static string RES_TOK_5306 => RC.GetStr(key: nameof(RES_TOK_5306));
        [Sys.NotNull]
        public static string RES_TOK_5307 => RC.GetStr(key: nameof(RES_TOK_5307));
        [Sys.NotNull]
        public static string RES_TOK_5308 => RC.GetStr(key: nameof(RES_TOK_5308));
        [Sys.NotNull]
        public static string RES_TOK_5309 => RC.GetStr(key: nameof(RES_TOK_5309));
        [Sys.NotNull]
        public static string RES_TOK_531 => RC.GetStr(key: nameof(RES_TOK_531));
        [Sys.NotNull]
        public static string RES_TOK_5310 => RC.GetStr(key: nameof(RES_TOK_5310));
        [Sys.NotNull]
        public static string RES_TOK_5311 => RC.GetStr(key: nameof(RES_TOK_5311));
        [Sys.NotNull]
        public static string RES_TOK_5312 => RC.GetStr(key: nameof(RES_TOK_5312));
        [Sys.NotNull]
        public static string RES_TOK_5313 => RC.GetStr(key: nameof(RES_TOK_5313));
        [Sys.NotNull]
        public static string RES_TOK_5314 => RC.GetStr(key: nameof(RES_TOK_5314));
        [Sys.NotNull]
        public static string RES_TOK_5315 => RC.GetStr(key: nameof(RES_TOK_5315));
        [Sys.NotNull]
        public static string RES_TOK_5316 => RC.GetStr(key: nameof(RES_TOK_5316));
        [Sys.NotNull]
        public static string RES_TOK_5317 => RC.GetStr(key: nameof(RES_TOK_5317));
        [Sys.NotNull]
        public static string RES_TOK_5318 => RC.GetStr(key: nameof(RES_TOK_5318));
        [Sys.NotNull]
        public static string RES_TOK_5319 => RC.GetStr(key: nameof(RES_TOK_5319));
        [Sys.NotNull]
        public static string RES_TOK_532 => RC.GetStr(key: nameof(RES_TOK_532));
        [Sys.NotNull]
        public static string RES_TOK_5320 => RC.GetStr(key: nameof(RES_TOK_5320));
        [Sys.NotNull]
        public static string RES_TOK_5321 => RC.GetStr(key: nameof(RES_TOK_5321));
        [Sys.NotNull]
        public static string RES_TOK_5322 => RC.GetStr(key: nameof(RES_TOK_5322));
        [Sys.NotNull]
        public static string RES_TOK_5323 => RC.GetStr(key: nameof(RES_TOK_5323));
        [Sys.NotNull]
        public static string RES_TOK_5324 => RC.GetStr(key: nameof(RES_TOK_5324));
        [Sys.NotNull]
        public static string RES_TOK_5325 => RC.GetStr(key: nameof(RES_TOK_5325));
        [Sys.NotNull]
        public static string RES_TOK_5326 => RC.GetStr(key: nameof(RES_TOK_5326));
        [Sys.NotNull]
        public static string RES_TOK_5327 => RC.GetStr(key: nameof(RES_TOK_5327));
        [Sys.NotNull]
        public static string RES_TOK_5328 => RC.GetStr(key: nameof(RES_TOK_5328));
        [Sys.NotNull]
        public static string RES_TOK_5329 => RC.GetStr(key: nameof(RES_TOK_5329));
        [Sys.NotNull]
        public static string RES_TOK_533 => RC.GetStr(key: nameof(RES_TOK_533));
        [Sys.NotNull]
        public static string RES_TOK_5330 => RC.GetStr(key: nameof(RES_TOK_5330));
        [Sys.NotNull]
        public static string RES_TOK_5331 => RC.GetStr(key: nameof(RES_TOK_5331));
        [Sys.NotNull]
        public static string RES_TOK_5332 => RC.GetStr(key: nameof(RES_TOK_5332));
        [Sys.NotNull]
        public static string RES_TOK_5333 => RC.GetStr(key: nameof(RES_TOK_5333));
        [Sys.NotNull]
        public static string RES_TOK_5334 => RC.GetStr(key: nameof(RES_TOK_5334));
        [Sys.NotNull]
        public static string RES_TOK_5335 => RC.GetStr(key: nameof(RES_TOK_5335));
        [Sys.NotNull]
        public static string RES_TOK_5336 => RC.GetStr(key: nameof(RES_TOK_5336));
        [Sys.NotNull]
        public static string RES_TOK_5337 => RC.GetStr(key: nameof(RES_TOK_5337));
        [Sys.NotNull]
        public static string RES_TOK_5338 => RC.GetStr(key: nameof(RES_TOK_5338));
        [Sys.NotNull]
        public static string RES_TOK_5339 => RC.GetStr(key: nameof(RES_TOK_5339));
        [Sys.NotNull]
        public static string RES_TOK_534 => RC.GetStr(key: nameof(RES_TOK_534));
        [Sys.NotNull]
        public static string RES_TOK_5340 => RC.GetStr(key: nameof(RES_TOK_5340));
        [Sys.NotNull]
        public static string RES_TOK_5341 => RC.GetStr(key: nameof(RES_TOK_5341));
        [Sys.NotNull]
        public static string RES_TOK_5342 => RC.GetStr(key: nameof(RES_TOK_5342));
        [Sys.NotNull]
        public static string RES_TOK_5343 => RC.GetStr(key: nameof(RES_TOK_5343));
        [Sys.NotNull]
        public static string RES_TOK_5344 => RC.GetStr(key: nameof(RES_TOK_5344));
        [Sys.NotNull]
        public static string RES_TOK_5345 => RC.GetStr(key: nameof(RES_TOK_5345));
        [Sys.NotNull]
        public static string RES_TOK_5346 => RC.GetStr(key: nameof(RES_TOK_5346));
        [Sys.NotNull]
        public static string RES_TOK_5347 => RC.GetStr(key: nameof(RES_TOK_5347));
        [Sys.NotNull]
        public static string RES_TOK_5348 => RC.GetStr(key: nameof(RES_TOK_5348));
        [Sys.NotNull]
        public static string RES_TOK_5349 => RC.GetStr(key: nameof(RES_TOK_5349));
        [Sys.NotNull]
        public static string RES_TOK_535 => RC.GetStr(key: nameof(RES_TOK_535));
        [Sys.NotNull]
        public static string RES_TOK_5350 => RC.GetStr(key: nameof(RES_TOK_5350));
        [Sys.NotNull]
        public static string RES_TOK_5351 => RC.GetStr(key: nameof(RES_TOK_5351));
        [Sys.NotNull]
        public static string RES_TOK_5352 => RC.GetStr(key: nameof(RES_TOK_5352));
        [Sys.NotNull]
        public static string RES_TOK_5353 => RC.GetStr(key: nameof(RES_TOK_5353));
        [Sys.NotNull]
        public static string RES_TOK_5354 => RC.GetStr(key: nameof(RES_TOK_5354));
        [Sys.NotNull]
        public static string RES_TOK_5355 => RC.GetStr(key: nameof(RES_TOK_5355));
        [Sys.NotNull]
        public static string RES_TOK_5356 => RC.GetStr(key: nameof(RES_TOK_5356));
        [Sys.NotNull]
        public static string RES_TOK_5357 => RC.GetStr(key: nameof(RES_TOK_5357));
        [Sys.NotNull]
        public static string RES_TOK_5358 => RC.GetStr(key: nameof(RES_TOK_5358));
        [Sys.NotNull]
        public static string RES_TOK_5359 => RC.GetStr(key: nameof(RES_TOK_5359));
        [Sys.NotNull]
        public static string RES_TOK_536 => RC.GetStr(key: nameof(RES_TOK_536));
        [Sys.NotNull]
        public static string RES_TOK_5360 => RC.GetStr(key: nameof(RES_TOK_5360));
        [Sys.NotNull]
        public static string RES_TOK_5361 => RC.GetStr(key: nameof(RES_TOK_5361));
        [Sys.NotNull]
        public static string RES_TOK_5362 => RC.GetStr(key: nameof(RES_TOK_5362));
        [Sys.NotNull]
        public static string RES_TOK_5363 => RC.GetStr(key: nameof(RES_TOK_5363));
        [Sys.NotNull]
        public static string RES_TOK_5364 => RC.GetStr(key: nameof(RES_TOK_5364));
        [Sys.NotNull]
        public static string RES_TOK_5365 => RC.GetStr(key: nameof(RES_TOK_5365));
        [Sys.NotNull]
        public static string RES_TOK_5366 => RC.GetStr(key: nameof(RES_TOK_5366));
        [Sys.NotNull]
        public static string RES_TOK_5367 => RC.GetStr(key: nameof(RES_TOK_5367));
        [Sys.NotNull]
        public static string RES_TOK_5368 => RC.GetStr(key: nameof(RES_TOK_5368));
        [Sys.NotNull]
        public static string RES_TOK_5369 => RC.GetStr(key: nameof(RES_TOK_5369));
        [Sys.NotNull]
        public static string RES_TOK_537 => RC.GetStr(key: nameof(RES_TOK_537));
        [Sys.NotNull]
        public static string RES_TOK_5370 => RC.GetStr(key: nameof(RES_TOK_5370));
        [Sys.NotNull]
        public static string RES_TOK_5371 => RC.GetStr(key: nameof(RES_TOK_5371));
        [Sys.NotNull]
        public static string RES_TOK_5372 => RC.GetStr(key: nameof(RES_TOK_5372));
        [Sys.NotNull]
        public static string RES_TOK_5373 => RC.GetStr(key: nameof(RES_TOK_5373));
        [Sys.NotNull]
        public static string RES_TOK_5374 => RC.GetStr(key: nameof(RES_TOK_5374));
        [Sys.NotNull]
        public static string RES_TOK_5375 => RC.GetStr(key: nameof(RES_TOK_5375));
        [Sys.NotNull]
        public static string RES_TOK_5376 => RC.GetStr(key: nameof(RES_TOK_5376));
        [Sys.NotNull]
        public static string RES_TOK_5377 => RC.GetStr(key: nameof(RES_TOK_5377));
        [Sys.NotNull]
        public static string RES_TOK_5378 => RC.GetStr(key: nameof(RES_TOK_5378));
        [Sys.NotNull]
        public static string RES_TOK_5379 => RC.GetStr(key: nameof(RES_TOK_5379));
        [Sys.NotNull]
        public static string RES_TOK_538 => RC.GetStr(key: nameof(RES_TOK_538));
        [Sys.NotNull]
        public static string RES_TOK_5380 => RC.GetStr(key: nameof(RES_TOK_5380));
        [Sys.NotNull]
        public static string RES_TOK_5381 => RC.GetStr(key: nameof(RES_TOK_5381));
        [Sys.NotNull]
        public static string RES_TOK_5382 => RC.GetStr(key: nameof(RES_TOK_5382));
        [Sys.NotNull]
        public static string RES_TOK_5383 => RC.GetStr(key: nameof(RES_TOK_5383));
        [Sys.NotNull]
        public static string RES_TOK_5384 => RC.GetStr(key: nameof(RES_TOK_5384));
        [Sys.NotNull]
        public static string RES_TOK_5385 => RC.GetStr(key: nameof(RES_TOK_5385));
        [Sys.NotNull]
        public static string RES_TOK_5386 => RC.GetStr(key: nameof(RES_TOK_5386));
        [Sys.NotNull]
        public static string RES_TOK_5387 => RC.GetStr(key: nameof(RES_TOK_5387));
        [Sys.NotNull]
        public static string RES_TOK_5388 => RC.GetStr(key: nameof(RES_TOK_5388));
        [Sys.NotNull]
        public static string RES_TOK_5389 => RC.GetStr(key: nameof(RES_TOK_5389));
        [Sys.NotNull]
        public static string RES_TOK_539 => RC.GetStr(key: nameof(RES_TOK_539));
        [Sys.NotNull]
        public static string RES_TOK_5390 => RC.GetStr(key: nameof(RES_TOK_5390));
        [Sys.NotNull]
        public static string RES_TOK_5391 => RC.GetStr(key: nameof(RES_TOK_5391));
        [Sys.NotNull]
        public static string RES_TOK_5392 => RC.GetStr(key: nameof(RES_TOK_5392));
        [Sys.NotNull]
        public static string RES_TOK_5393 => RC.GetStr(key: nameof(RES_TOK_5393));
        [Sys.NotNull]
        public static string RES_TOK_5394 => RC.GetStr(key: nameof(RES_TOK_5394));
    }
}
