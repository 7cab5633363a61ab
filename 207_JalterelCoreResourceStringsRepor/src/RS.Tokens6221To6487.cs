/*
 * Exposes read-only static string properties on the partial static class RS. Each one returns
 * whatever RC.GetStr gives back for a key spelled exactly like the property's own name. No state
 * is kept here, since there are no fields, and every read makes a new call with its fixed key.
 * Callers reach a value as RS.RES_TOK_6221 and so on. The members are listed in ordinal string
 * order of their names, not in numeric order of their digits.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class RS
	{
		/// <summary>
		/// An expression-bodied getter has no backing field, so RC.GetStr runs again on every
		/// access. Nothing in this class caches the returned string. A caller that needs the same
		/// value several times in a tight loop can hold it in a local, though whether repeated
		/// calls agree depends on RC.GetStr, not on this code.
		/// </summary>
		public static string RES_TOK_6221 => RC.GetStr("RES_TOK_6221");

		/// <summary>
		/// The string literal must match the property name character for character. Here
		/// RES_TOK_6222 passes "RES_TOK_6222". The compiler does not compare the two, so a typo in
		/// the literal still builds and quietly asks RC.GetStr for a different key.
		/// </summary>
		public static string RES_TOK_6222 => RC.GetStr("RES_TOK_6222");

		public static string RES_TOK_6224 => RC.GetStr("RES_TOK_6224");

		public static string RES_TOK_6225 => RC.GetStr("RES_TOK_6225");

		public static string RES_TOK_6227 => RC.GetStr("RES_TOK_6227");

		public static string RES_TOK_6228 => RC.GetStr("RES_TOK_6228");

		public static string RES_TOK_6229 => RC.GetStr("RES_TOK_6229");

		/// <summary>
		/// RES_TOK_623 sits between RES_TOK_6229 and RES_TOK_6230 because names are ordered as
		/// strings. "RES_TOK_623" is a prefix of "RES_TOK_6230", so it comes first. It follows
		/// "RES_TOK_6229" because, after the shared "RES_TOK_622", its end of string is compared
		/// with '9', and the shorter string sorts first only when it is a prefix. Here "623" and
		/// "6229" differ at the fourth digit position, where '3' is greater than '2'.
		/// </summary>
		public static string RES_TOK_623 => RC.GetStr("RES_TOK_623");

		public static string RES_TOK_6230 => RC.GetStr("RES_TOK_6230");

		public static string RES_TOK_6231 => RC.GetStr("RES_TOK_6231");

		public static string RES_TOK_6233 => RC.GetStr("RES_TOK_6233");

		public static string RES_TOK_6234 => RC.GetStr("RES_TOK_6234");

		public static string RES_TOK_6235 => RC.GetStr("RES_TOK_6235");

		public static string RES_TOK_6237 => RC.GetStr("RES_TOK_6237");

		public static string RES_TOK_6238 => RC.GetStr("RES_TOK_6238");

		public static string RES_TOK_6239 => RC.GetStr("RES_TOK_6239");

		/// <summary>
		/// RES_TOK_624 follows RES_TOK_6239 by the same ordinal rule. At the character after
		/// "RES_TOK_62", '3' sorts before '4'. Then "RES_TOK_624" is a prefix of "RES_TOK_6242", so
		/// it precedes it.
		/// </summary>
		public static string RES_TOK_624 => RC.GetStr("RES_TOK_624");

		public static string RES_TOK_6242 => RC.GetStr("RES_TOK_6242");

		public static string RES_TOK_6243 => RC.GetStr("RES_TOK_6243");

		public static string RES_TOK_6245 => RC.GetStr("RES_TOK_6245");

		public static string RES_TOK_6247 => RC.GetStr("RES_TOK_6247");

		public static string RES_TOK_6249 => RC.GetStr("RES_TOK_6249");

		public static string RES_TOK_625 => RC.GetStr("RES_TOK_625");

		public static string RES_TOK_6251 => RC.GetStr("RES_TOK_6251");

		public static string RES_TOK_6254 => RC.GetStr("RES_TOK_6254");

		public static string RES_TOK_6255 => RC.GetStr("RES_TOK_6255");

		public static string RES_TOK_6256 => RC.GetStr("RES_TOK_6256");

		public static string RES_TOK_6257 => RC.GetStr("RES_TOK_6257");

		public static string RES_TOK_6258 => RC.GetStr("RES_TOK_6258");

		public static string RES_TOK_6259 => RC.GetStr("RES_TOK_6259");

		public static string RES_TOK_626 => RC.GetStr("RES_TOK_626");

		public static string RES_TOK_6260 => RC.GetStr("RES_TOK_6260");

		public static string RES_TOK_6261 => RC.GetStr("RES_TOK_6261");

		public static string RES_TOK_6262 => RC.GetStr("RES_TOK_6262");

		public static string RES_TOK_6263 => RC.GetStr("RES_TOK_6263");

		public static string RES_TOK_6264 => RC.GetStr("RES_TOK_6264");

		public static string RES_TOK_6265 => RC.GetStr("RES_TOK_6265");

		public static string RES_TOK_6266 => RC.GetStr("RES_TOK_6266");

		public static string RES_TOK_6267 => RC.GetStr("RES_TOK_6267");

		public static string RES_TOK_6268 => RC.GetStr("RES_TOK_6268");

		public static string RES_TOK_6269 => RC.GetStr("RES_TOK_6269");

		public static string RES_TOK_627 => RC.GetStr("RES_TOK_627");

		public static string RES_TOK_6270 => RC.GetStr("RES_TOK_6270");

		public static string RES_TOK_6271 => RC.GetStr("RES_TOK_6271");

		public static string RES_TOK_6272 => RC.GetStr("RES_TOK_6272");

		public static string RES_TOK_6273 => RC.GetStr("RES_TOK_6273");

		public static string RES_TOK_6274 => RC.GetStr("RES_TOK_6274");

		public static string RES_TOK_6275 => RC.GetStr("RES_TOK_6275");

		public static string RES_TOK_6276 => RC.GetStr("RES_TOK_6276");

		public static string RES_TOK_6277 => RC.GetStr("RES_TOK_6277");

		public static string RES_TOK_6278 => RC.GetStr("RES_TOK_6278");

		public static string RES_TOK_6279 => RC.GetStr("RES_TOK_6279");

		/// <summary>
		/// Worked case of the ordering: "RES_TOK_6279" and "RES_TOK_628" first differ after
		/// "RES_TOK_62", where '7' is less than '8', so RES_TOK_628 is placed after RES_TOK_6279.
		/// As a prefix of "RES_TOK_6280", it is placed before that one.
		/// </summary>
		public static string RES_TOK_628 => RC.GetStr("RES_TOK_628");

		public static string RES_TOK_6280 => RC.GetStr("RES_TOK_6280");

		public static string RES_TOK_6281 => RC.GetStr("RES_TOK_6281");

		public static string RES_TOK_6282 => RC.GetStr("RES_TOK_6282");

		public static string RES_TOK_6283 => RC.GetStr("RES_TOK_6283");

		public static string RES_TOK_6284 => RC.GetStr("RES_TOK_6284");

		public static string RES_TOK_6285 => RC.GetStr("RES_TOK_6285");

		public static string RES_TOK_6286 => RC.GetStr("RES_TOK_6286");

		public static string RES_TOK_6287 => RC.GetStr("RES_TOK_6287");

		public static string RES_TOK_6288 => RC.GetStr("RES_TOK_6288");

		public static string RES_TOK_6289 => RC.GetStr("RES_TOK_6289");

		public static string RES_TOK_629 => RC.GetStr("RES_TOK_629");

		public static string RES_TOK_6290 => RC.GetStr("RES_TOK_6290");

		public static string RES_TOK_6291 => RC.GetStr("RES_TOK_6291");

		public static string RES_TOK_6292 => RC.GetStr("RES_TOK_6292");

		public static string RES_TOK_6293 => RC.GetStr("RES_TOK_6293");

		public static string RES_TOK_6294 => RC.GetStr("RES_TOK_6294");

		public static string RES_TOK_6295 => RC.GetStr("RES_TOK_6295");

		public static string RES_TOK_6296 => RC.GetStr("RES_TOK_6296");

		public static string RES_TOK_6297 => RC.GetStr("RES_TOK_6297");

		public static string RES_TOK_6298 => RC.GetStr("RES_TOK_6298");

		public static string RES_TOK_6299 => RC.GetStr("RES_TOK_6299");

		/// <summary>
		/// RES_TOK_63 follows RES_TOK_6299 because, after "RES_TOK_6", '2' is less than '3'. It
		/// precedes RES_TOK_630 because it is a prefix of that name. A new short name must be
		/// placed by the same comparison, or the list stops being searchable by eye.
		/// </summary>
		public static string RES_TOK_63 => RC.GetStr("RES_TOK_63");

		public static string RES_TOK_630 => RC.GetStr("RES_TOK_630");

		public static string RES_TOK_6300 => RC.GetStr("RES_TOK_6300");

		public static string RES_TOK_6301 => RC.GetStr("RES_TOK_6301");

		public static string RES_TOK_6302 => RC.GetStr("RES_TOK_6302");

		public static string RES_TOK_6303 => RC.GetStr("RES_TOK_6303");

		public static string RES_TOK_6304 => RC.GetStr("RES_TOK_6304");

		public static string RES_TOK_6305 => RC.GetStr("RES_TOK_6305");

		public static string RES_TOK_6306 => RC.GetStr("RES_TOK_6306");

		public static string RES_TOK_6307 => RC.GetStr("RES_TOK_6307");

		public static string RES_TOK_6308 => RC.GetStr("RES_TOK_6308");

		public static string RES_TOK_6309 => RC.GetStr("RES_TOK_6309");

		public static string RES_TOK_631 => RC.GetStr("RES_TOK_631");

		public static string RES_TOK_6310 => RC.GetStr("RES_TOK_6310");

		public static string RES_TOK_6311 => RC.GetStr("RES_TOK_6311");

		public static string RES_TOK_6312 => RC.GetStr("RES_TOK_6312");

		public static string RES_TOK_6313 => RC.GetStr("RES_TOK_6313");

		public static string RES_TOK_6314 => RC.GetStr("RES_TOK_6314");

		public static string RES_TOK_6315 => RC.GetStr("RES_TOK_6315");

		public static string RES_TOK_6316 => RC.GetStr("RES_TOK_6316");

		public static string RES_TOK_6317 => RC.GetStr("RES_TOK_6317");

		public static string RES_TOK_6318 => RC.GetStr("RES_TOK_6318");

		public static string RES_TOK_6319 => RC.GetStr("RES_TOK_6319");

		/// <summary>
		/// There is no setter, and the class is static. Code outside can only read RS.RES_TOK_632
		/// and cannot assign or replace it, so any change to the text it yields has to come through
		/// RC.GetStr's key lookup.
		/// </summary>
		public static string RES_TOK_632 => RC.GetStr("RES_TOK_632");

		public static string RES_TOK_6320 => RC.GetStr("RES_TOK_6320");

		public static string RES_TOK_6321 => RC.GetStr("RES_TOK_6321");

		public static string RES_TOK_6322 => RC.GetStr("RES_TOK_6322");

		public static string RES_TOK_6323 => RC.GetStr("RES_TOK_6323");

		public static string RES_TOK_6324 => RC.GetStr("RES_TOK_6324");

		public static string RES_TOK_6325 => RC.GetStr("RES_TOK_6325");

		public static string RES_TOK_6326 => RC.GetStr("RES_TOK_6326");

		public static string RES_TOK_6327 => RC.GetStr("RES_TOK_6327");

		public static string RES_TOK_6328 => RC.GetStr("RES_TOK_6328");

		public static string RES_TOK_6329 => RC.GetStr("RES_TOK_6329");

		public static string RES_TOK_633 => RC.GetStr("RES_TOK_633");

		public static string RES_TOK_6330 => RC.GetStr("RES_TOK_6330");

		public static string RES_TOK_6331 => RC.GetStr("RES_TOK_6331");

		public static string RES_TOK_6332 => RC.GetStr("RES_TOK_6332");

		public static string RES_TOK_6333 => RC.GetStr("RES_TOK_6333");

		public static string RES_TOK_6334 => RC.GetStr("RES_TOK_6334");

		public static string RES_TOK_6335 => RC.GetStr("RES_TOK_6335");

		public static string RES_TOK_6336 => RC.GetStr("RES_TOK_6336");

		public static string RES_TOK_6337 => RC.GetStr("RES_TOK_6337");

		public static string RES_TOK_6338 => RC.GetStr("RES_TOK_6338");

		public static string RES_TOK_6339 => RC.GetStr("RES_TOK_6339");

		public static string RES_TOK_634 => RC.GetStr("RES_TOK_634");

		public static string RES_TOK_6340 => RC.GetStr("RES_TOK_6340");

		public static string RES_TOK_6341 => RC.GetStr("RES_TOK_6341");

		public static string RES_TOK_6342 => RC.GetStr("RES_TOK_6342");

		public static string RES_TOK_6343 => RC.GetStr("RES_TOK_6343");

		public static string RES_TOK_6344 => RC.GetStr("RES_TOK_6344");

		public static string RES_TOK_6345 => RC.GetStr("RES_TOK_6345");

		public static string RES_TOK_6346 => RC.GetStr("RES_TOK_6346");

		public static string RES_TOK_6347 => RC.GetStr("RES_TOK_6347");

		public static string RES_TOK_6348 => RC.GetStr("RES_TOK_6348");

		public static string RES_TOK_6349 => RC.GetStr("RES_TOK_6349");

		public static string RES_TOK_635 => RC.GetStr("RES_TOK_635");

		public static string RES_TOK_6350 => RC.GetStr("RES_TOK_6350");

		public static string RES_TOK_6351 => RC.GetStr("RES_TOK_6351");

		public static string RES_TOK_6352 => RC.GetStr("RES_TOK_6352");

		public static string RES_TOK_6353 => RC.GetStr("RES_TOK_6353");

		public static string RES_TOK_6354 => RC.GetStr("RES_TOK_6354");

		public static string RES_TOK_6355 => RC.GetStr("RES_TOK_6355");

		public static string RES_TOK_6356 => RC.GetStr("RES_TOK_6356");

		public static string RES_TOK_6357 => RC.GetStr("RES_TOK_6357");

		public static string RES_TOK_6358 => RC.GetStr("RES_TOK_6358");

		public static string RES_TOK_6359 => RC.GetStr("RES_TOK_6359");

		public static string RES_TOK_636 => RC.GetStr("RES_TOK_636");

		public static string RES_TOK_6360 => RC.GetStr("RES_TOK_6360");

		public static string RES_TOK_6361 => RC.GetStr("RES_TOK_6361");

		public static string RES_TOK_6362 => RC.GetStr("RES_TOK_6362");

		public static string RES_TOK_6363 => RC.GetStr("RES_TOK_6363");

		public static string RES_TOK_6364 => RC.GetStr("RES_TOK_6364");

		/// <summary>
		/// The key is a literal, not derived from the member name. Renaming a property such as
		/// RES_TOK_6365 with a refactoring tool changes how callers refer to it, but it still sends
		/// "RES_TOK_6365" to RC.GetStr. The literal has to be edited by hand if the key is meant to
		/// follow the new name.
		/// </summary>
		public static string RES_TOK_6365 => RC.GetStr("RES_TOK_6365");

		public static string RES_TOK_6366 => RC.GetStr("RES_TOK_6366");

		public static string RES_TOK_6367 => RC.GetStr("RES_TOK_6367");

		public static string RES_TOK_6368 => RC.GetStr("RES_TOK_6368");

		public static string RES_TOK_6369 => RC.GetStr("RES_TOK_6369");

		public static string RES_TOK_637 => RC.GetStr("RES_TOK_637");

		public static string RES_TOK_6370 => RC.GetStr("RES_TOK_6370");

		public static string RES_TOK_6371 => RC.GetStr("RES_TOK_6371");

		public static string RES_TOK_6372 => RC.GetStr("RES_TOK_6372");

		public static string RES_TOK_6373 => RC.GetStr("RES_TOK_6373");

		public static string RES_TOK_6374 => RC.GetStr("RES_TOK_6374");

		public static string RES_TOK_6375 => RC.GetStr("RES_TOK_6375");

		public static string RES_TOK_6376 => RC.GetStr("RES_TOK_6376");

		public static string RES_TOK_6377 => RC.GetStr("RES_TOK_6377");

		public static string RES_TOK_6378 => RC.GetStr("RES_TOK_6378");

		public static string RES_TOK_6379 => RC.GetStr("RES_TOK_6379");

		public static string RES_TOK_638 => RC.GetStr("RES_TOK_638");

		public static string RES_TOK_6380 => RC.GetStr("RES_TOK_6380");

		public static string RES_TOK_6381 => RC.GetStr("RES_TOK_6381");

		public static string RES_TOK_6382 => RC.GetStr("RES_TOK_6382");

		public static string RES_TOK_6383 => RC.GetStr("RES_TOK_6383");

		public static string RES_TOK_6384 => RC.GetStr("RES_TOK_6384");

		public static string RES_TOK_6385 => RC.GetStr("RES_TOK_6385");

		public static string RES_TOK_6386 => RC.GetStr("RES_TOK_6386");

		public static string RES_TOK_6387 => RC.GetStr("RES_TOK_6387");

		public static string RES_TOK_6388 => RC.GetStr("RES_TOK_6388");

		public static string RES_TOK_6389 => RC.GetStr("RES_TOK_6389");

		public static string RES_TOK_639 => RC.GetStr("RES_TOK_639");

		public static string RES_TOK_6390 => RC.GetStr("RES_TOK_6390");

		public static string RES_TOK_6391 => RC.GetStr("RES_TOK_6391");

		public static string RES_TOK_6392 => RC.GetStr("RES_TOK_6392");

		public static string RES_TOK_6393 => RC.GetStr("RES_TOK_6393");

		public static string RES_TOK_6394 => RC.GetStr("RES_TOK_6394");

		public static string RES_TOK_6395 => RC.GetStr("RES_TOK_6395");

		public static string RES_TOK_6396 => RC.GetStr("RES_TOK_6396");

		public static string RES_TOK_6397 => RC.GetStr("RES_TOK_6397");

		public static string RES_TOK_6398 => RC.GetStr("RES_TOK_6398");

		public static string RES_TOK_6399 => RC.GetStr("RES_TOK_6399");

		/// <summary>
		/// RES_TOK_64 takes the same slot pattern as RES_TOK_63. It comes after RES_TOK_6399, since
		/// '3' is less than '4' after "RES_TOK_6", and before RES_TOK_640, which it prefixes.
		/// </summary>
		public static string RES_TOK_64 => RC.GetStr("RES_TOK_64");

		public static string RES_TOK_640 => RC.GetStr("RES_TOK_640");

		public static string RES_TOK_6400 => RC.GetStr("RES_TOK_6400");

		public static string RES_TOK_6401 => RC.GetStr("RES_TOK_6401");

		public static string RES_TOK_6402 => RC.GetStr("RES_TOK_6402");

		public static string RES_TOK_6403 => RC.GetStr("RES_TOK_6403");

		public static string RES_TOK_6404 => RC.GetStr("RES_TOK_6404");

		public static string RES_TOK_6405 => RC.GetStr("RES_TOK_6405");

		public static string RES_TOK_6406 => RC.GetStr("RES_TOK_6406");

		public static string RES_TOK_6407 => RC.GetStr("RES_TOK_6407");

		public static string RES_TOK_6408 => RC.GetStr("RES_TOK_6408");

		public static string RES_TOK_6409 => RC.GetStr("RES_TOK_6409");

		public static string RES_TOK_641 => RC.GetStr("RES_TOK_641");

		public static string RES_TOK_6410 => RC.GetStr("RES_TOK_6410");

		public static string RES_TOK_6411 => RC.GetStr("RES_TOK_6411");

		public static string RES_TOK_6412 => RC.GetStr("RES_TOK_6412");

		public static string RES_TOK_6413 => RC.GetStr("RES_TOK_6413");

		public static string RES_TOK_6414 => RC.GetStr("RES_TOK_6414");

		public static string RES_TOK_6415 => RC.GetStr("RES_TOK_6415");

		public static string RES_TOK_6416 => RC.GetStr("RES_TOK_6416");

		public static string RES_TOK_6417 => RC.GetStr("RES_TOK_6417");

		public static string RES_TOK_6418 => RC.GetStr("RES_TOK_6418");

		public static string RES_TOK_6419 => RC.GetStr("RES_TOK_6419");

		public static string RES_TOK_642 => RC.GetStr("RES_TOK_642");

		public static string RES_TOK_6420 => RC.GetStr("RES_TOK_6420");

		public static string RES_TOK_6421 => RC.GetStr("RES_TOK_6421");

		public static string RES_TOK_6422 => RC.GetStr("RES_TOK_6422");

		public static string RES_TOK_6423 => RC.GetStr("RES_TOK_6423");

		public static string RES_TOK_6424 => RC.GetStr("RES_TOK_6424");

		public static string RES_TOK_6425 => RC.GetStr("RES_TOK_6425");

		public static string RES_TOK_6426 => RC.GetStr("RES_TOK_6426");

		public static string RES_TOK_6427 => RC.GetStr("RES_TOK_6427");

		public static string RES_TOK_6428 => RC.GetStr("RES_TOK_6428");

		public static string RES_TOK_6429 => RC.GetStr("RES_TOK_6429");

		/// <summary>
		/// The digits in each name are only part of an identifier and of its key string. The code
		/// does no arithmetic on them, so two names that differ only in digits are unrelated as far
		/// as this class is concerned.
		/// </summary>
		public static string RES_TOK_643 => RC.GetStr("RES_TOK_643");

		public static string RES_TOK_6430 => RC.GetStr("RES_TOK_6430");

		public static string RES_TOK_6431 => RC.GetStr("RES_TOK_6431");

		public static string RES_TOK_6432 => RC.GetStr("RES_TOK_6432");

		public static string RES_TOK_6433 => RC.GetStr("RES_TOK_6433");

		public static string RES_TOK_6434 => RC.GetStr("RES_TOK_6434");

		public static string RES_TOK_6435 => RC.GetStr("RES_TOK_6435");

		public static string RES_TOK_6436 => RC.GetStr("RES_TOK_6436");

		public static string RES_TOK_6437 => RC.GetStr("RES_TOK_6437");

		public static string RES_TOK_6438 => RC.GetStr("RES_TOK_6438");

		public static string RES_TOK_6439 => RC.GetStr("RES_TOK_6439");

		public static string RES_TOK_644 => RC.GetStr("RES_TOK_644");

		public static string RES_TOK_6440 => RC.GetStr("RES_TOK_6440");

		public static string RES_TOK_6441 => RC.GetStr("RES_TOK_6441");

		public static string RES_TOK_6442 => RC.GetStr("RES_TOK_6442");

		public static string RES_TOK_6443 => RC.GetStr("RES_TOK_6443");

		public static string RES_TOK_6444 => RC.GetStr("RES_TOK_6444");

		public static string RES_TOK_6445 => RC.GetStr("RES_TOK_6445");

		public static string RES_TOK_6446 => RC.GetStr("RES_TOK_6446");

		public static string RES_TOK_6447 => RC.GetStr("RES_TOK_6447");

		public static string RES_TOK_6448 => RC.GetStr("RES_TOK_6448");

		public static string RES_TOK_6449 => RC.GetStr("RES_TOK_6449");

		public static string RES_TOK_645 => RC.GetStr("RES_TOK_645");

		public static string RES_TOK_6450 => RC.GetStr("RES_TOK_6450");

		public static string RES_TOK_6451 => RC.GetStr("RES_TOK_6451");

		public static string RES_TOK_6452 => RC.GetStr("RES_TOK_6452");

		public static string RES_TOK_6453 => RC.GetStr("RES_TOK_6453");

		public static string RES_TOK_6454 => RC.GetStr("RES_TOK_6454");

		public static string RES_TOK_6455 => RC.GetStr("RES_TOK_6455");

		public static string RES_TOK_6456 => RC.GetStr("RES_TOK_6456");

		public static string RES_TOK_6457 => RC.GetStr("RES_TOK_6457");

		public static string RES_TOK_6458 => RC.GetStr("RES_TOK_6458");

		public static string RES_TOK_6459 => RC.GetStr("RES_TOK_6459");

		public static string RES_TOK_646 => RC.GetStr("RES_TOK_646");

		public static string RES_TOK_6460 => RC.GetStr("RES_TOK_6460");

		public static string RES_TOK_6461 => RC.GetStr("RES_TOK_6461");

		public static string RES_TOK_6462 => RC.GetStr("RES_TOK_6462");

		public static string RES_TOK_6463 => RC.GetStr("RES_TOK_6463");

		public static string RES_TOK_6464 => RC.GetStr("RES_TOK_6464");

		public static string RES_TOK_6465 => RC.GetStr("RES_TOK_6465");

		public static string RES_TOK_6466 => RC.GetStr("RES_TOK_6466");

		public static string RES_TOK_6467 => RC.GetStr("RES_TOK_6467");

		public static string RES_TOK_6468 => RC.GetStr("RES_TOK_6468");

		public static string RES_TOK_6469 => RC.GetStr("RES_TOK_6469");

		/// <summary>
		/// RES_TOK_647 is placed after RES_TOK_6469 and before RES_TOK_6470, following the same
		/// prefix-and-character comparison used throughout the list.
		/// </summary>
		public static string RES_TOK_647 => RC.GetStr("RES_TOK_647");

		public static string RES_TOK_6470 => RC.GetStr("RES_TOK_6470");

		public static string RES_TOK_6471 => RC.GetStr("RES_TOK_6471");

		public static string RES_TOK_6472 => RC.GetStr("RES_TOK_6472");

		public static string RES_TOK_6473 => RC.GetStr("RES_TOK_6473");

		public static string RES_TOK_6474 => RC.GetStr("RES_TOK_6474");

		public static string RES_TOK_6475 => RC.GetStr("RES_TOK_6475");

		public static string RES_TOK_6476 => RC.GetStr("RES_TOK_6476");

		public static string RES_TOK_6477 => RC.GetStr("RES_TOK_6477");

		public static string RES_TOK_6478 => RC.GetStr("RES_TOK_6478");

		public static string RES_TOK_6479 => RC.GetStr("RES_TOK_6479");

		public static string RES_TOK_648 => RC.GetStr("RES_TOK_648");

		public static string RES_TOK_6480 => RC.GetStr("RES_TOK_6480");

		public static string RES_TOK_6481 => RC.GetStr("RES_TOK_6481");

		public static string RES_TOK_6482 => RC.GetStr("RES_TOK_6482");

		public static string RES_TOK_6483 => RC.GetStr("RES_TOK_6483");

		public static string RES_TOK_6484 => RC.GetStr("RES_TOK_6484");

		public static string RES_TOK_6485 => RC.GetStr("RES_TOK_6485");

		public static string RES_TOK_6486 => RC.GetStr("RES_TOK_6486");

		/// <summary>
		/// Because RS is declared partial, every declaration of it shares one set of member names.
		/// A new property whose name already exists anywhere in RS will not compile. A new member
		/// should copy this one-line pattern, with the literal equal to the name, and go at its
		/// ordinal position; for example, RES_TOK_6488 would follow this line.
		/// </summary>
		public static string RES_TOK_6487 => RC.GetStr("RES_TOK_6487");
	}
}
