/*
 * Exposes read-only static string properties whose getters each pass a fixed key to RC.GetStr and
 * return whatever that call gives back. The class has no fields and no state of its own, so every
 * read makes a fresh call, nothing is cached here, and the properties need no order of calls among
 * themselves. Each key literal is spelled exactly like the property that holds it. The properties
 * run in ordinal string order of their names, not numeric order.
 */
namespace Jalterel.Core.ResourceStrings.Report {
    public static partial class RS {
		/// <summary>
		/// The getter passes the literal unchanged and returns RC.GetStr's result as is, with no
		/// null or empty check of its own, so a caller sees exactly what that call yields.
		/// </summary>
		public static string RES_TOK_11265 {
			get {
				// The literal must match the property name character for character. The compiler
				// cannot check this, so renaming only the property or only the literal still
				// builds, but the property then fetches by a key other than its name.
				return RC.GetStr("RES_TOK_11265");
			}
		}
		public static string RES_TOK_11266 {
			get {
				return RC.GetStr("RES_TOK_11266");
			}
		}
		public static string RES_TOK_11267 {
			get {
				return RC.GetStr("RES_TOK_11267");
			}
		}
		public static string RES_TOK_11268 {
			get {
				return RC.GetStr("RES_TOK_11268");
			}
		}
		public static string RES_TOK_11269 {
			get {
				return RC.GetStr("RES_TOK_11269");
			}
		}
		/// <summary>
		/// Ordinal order sets this position. Against "11269", the fourth characters are '7' and
		/// '6', so 11269 comes first. Against "11270", the shorter "1127" is a prefix and so comes
		/// before it. A new property placed by the same rule lands where a reader scanning the list
		/// expects it.
		/// </summary>
		public static string RES_TOK_1127 {
			get {
				return RC.GetStr("RES_TOK_1127");
			}
		}
		public static string RES_TOK_11270 {
			get {
				return RC.GetStr("RES_TOK_11270");
			}
		}
		public static string RES_TOK_11271 {
			get {
				return RC.GetStr("RES_TOK_11271");
			}
		}
		public static string RES_TOK_11272 {
			get {
				return RC.GetStr("RES_TOK_11272");
			}
		}
		public static string RES_TOK_11273 {
			get {
				return RC.GetStr("RES_TOK_11273");
			}
		}
		public static string RES_TOK_11274 {
			get {
				return RC.GetStr("RES_TOK_11274");
			}
		}
		public static string RES_TOK_11275 {
			get {
				return RC.GetStr("RES_TOK_11275");
			}
		}
		public static string RES_TOK_11276 {
			get {
				return RC.GetStr("RES_TOK_11276");
			}
		}
		public static string RES_TOK_11277 {
			get {
				return RC.GetStr("RES_TOK_11277");
			}
		}
		public static string RES_TOK_11278 {
			get {
				return RC.GetStr("RES_TOK_11278");
			}
		}
		public static string RES_TOK_11279 {
			get {
				return RC.GetStr("RES_TOK_11279");
			}
		}
		public static string RES_TOK_1128 {
			get {
				return RC.GetStr("RES_TOK_1128");
			}
		}
		public static string RES_TOK_11280 {
			get {
				return RC.GetStr("RES_TOK_11280");
			}
		}
		public static string RES_TOK_11281 {
			get {
				return RC.GetStr("RES_TOK_11281");
			}
		}
		public static string RES_TOK_11282 {
			get {
				return RC.GetStr("RES_TOK_11282");
			}
		}
		public static string RES_TOK_11283 {
			get {
				return RC.GetStr("RES_TOK_11283");
			}
		}
		public static string RES_TOK_11284 {
			get {
				return RC.GetStr("RES_TOK_11284");
			}
		}
		public static string RES_TOK_11285 {
			get {
				return RC.GetStr("RES_TOK_11285");
			}
		}
		public static string RES_TOK_11286 {
			get {
				return RC.GetStr("RES_TOK_11286");
			}
		}
		public static string RES_TOK_11287 {
			get {
				return RC.GetStr("RES_TOK_11287");
			}
		}
		public static string RES_TOK_11288 {
			get {
				return RC.GetStr("RES_TOK_11288");
			}
		}
		public static string RES_TOK_11289 {
			get {
				return RC.GetStr("RES_TOK_11289");
			}
		}
		public static string RES_TOK_1129 {
			get {
				return RC.GetStr("RES_TOK_1129");
			}
		}
		public static string RES_TOK_11290 {
			get {
				return RC.GetStr("RES_TOK_11290");
			}
		}
		public static string RES_TOK_11291 {
			get {
				return RC.GetStr("RES_TOK_11291");
			}
		}
		public static string RES_TOK_11292 {
			get {
				return RC.GetStr("RES_TOK_11292");
			}
		}
		public static string RES_TOK_11293 {
			get {
				return RC.GetStr("RES_TOK_11293");
			}
		}
		public static string RES_TOK_11294 {
			get {
				return RC.GetStr("RES_TOK_11294");
			}
		}
		public static string RES_TOK_11295 {
			get {
				return RC.GetStr("RES_TOK_11295");
			}
		}
		public static string RES_TOK_11296 {
			get {
				return RC.GetStr("RES_TOK_11296");
			}
		}
		public static string RES_TOK_11297 {
			get {
				return RC.GetStr("RES_TOK_11297");
			}
		}
		public static string RES_TOK_11298 {
			get {
				return RC.GetStr("RES_TOK_11298");
			}
		}
		public static string RES_TOK_11299 {
			get {
				return RC.GetStr("RES_TOK_11299");
			}
		}
		/// <summary>
		/// The same order puts "113" after "11299", because at the fourth character '3' is greater
		/// than '2'. It comes before "1130" because it is that name's prefix.
		/// </summary>
		public static string RES_TOK_113 {
			get {
				return RC.GetStr("RES_TOK_113");
			}
		}
		public static string RES_TOK_1130 {
			get {
				return RC.GetStr("RES_TOK_1130");
			}
		}
		public static string RES_TOK_11300 {
			get {
				return RC.GetStr("RES_TOK_11300");
			}
		}
		public static string RES_TOK_11301 {
			get {
				return RC.GetStr("RES_TOK_11301");
			}
		}
		public static string RES_TOK_11302 {
			get {
				return RC.GetStr("RES_TOK_11302");
			}
		}
		public static string RES_TOK_11303 {
			get {
				return RC.GetStr("RES_TOK_11303");
			}
		}
		public static string RES_TOK_11304 {
			get {
				return RC.GetStr("RES_TOK_11304");
			}
		}
		public static string RES_TOK_11305 {
			get {
				return RC.GetStr("RES_TOK_11305");
			}
		}
		public static string RES_TOK_11306 {
			get {
				return RC.GetStr("RES_TOK_11306");
			}
		}
		public static string RES_TOK_11307 {
			get {
				return RC.GetStr("RES_TOK_11307");
			}
		}
		public static string RES_TOK_11308 {
			get {
				return RC.GetStr("RES_TOK_11308");
			}
		}
		public static string RES_TOK_11309 {
			get {
				return RC.GetStr("RES_TOK_11309");
			}
		}
		public static string RES_TOK_1131 {
			get {
				return RC.GetStr("RES_TOK_1131");
			}
		}
		public static string RES_TOK_11310 {
			get {
				return RC.GetStr("RES_TOK_11310");
			}
		}
		public static string RES_TOK_11311 {
			get {
				return RC.GetStr("RES_TOK_11311");
			}
		}
		public static string RES_TOK_11312 {
			get {
				return RC.GetStr("RES_TOK_11312");
			}
		}
		public static string RES_TOK_11313 {
			get {
				return RC.GetStr("RES_TOK_11313");
			}
		}
		public static string RES_TOK_11314 {
			get {
				return RC.GetStr("RES_TOK_11314");
			}
		}
		public static string RES_TOK_11315 {
			get {
				return RC.GetStr("RES_TOK_11315");
			}
		}
		public static string RES_TOK_11316 {
			get {
				return RC.GetStr("RES_TOK_11316");
			}
		}
		public static string RES_TOK_11317 {
			get {
				return RC.GetStr("RES_TOK_11317");
			}
		}
		public static string RES_TOK_11318 {
			get {
				return RC.GetStr("RES_TOK_11318");
			}
		}
		public static string RES_TOK_11319 {
			get {
				return RC.GetStr("RES_TOK_11319");
			}
		}
		public static string RES_TOK_1132 {
			get {
				return RC.GetStr("RES_TOK_1132");
			}
		}
		public static string RES_TOK_11320 {
			get {
				return RC.GetStr("RES_TOK_11320");
			}
		}
		public static string RES_TOK_11321 {
			get {
				return RC.GetStr("RES_TOK_11321");
			}
		}
		public static string RES_TOK_11322 {
			get {
				return RC.GetStr("RES_TOK_11322");
			}
		}
		public static string RES_TOK_11323 {
			get {
				return RC.GetStr("RES_TOK_11323");
			}
		}
		public static string RES_TOK_11324 {
			get {
				return RC.GetStr("RES_TOK_11324");
			}
		}
		public static string RES_TOK_11325 {
			get {
				return RC.GetStr("RES_TOK_11325");
			}
		}
		public static string RES_TOK_11326 {
			get {
				return RC.GetStr("RES_TOK_11326");
			}
		}
		public static string RES_TOK_11327 {
			get {
				return RC.GetStr("RES_TOK_11327");
			}
		}
		public static string RES_TOK_11328 {
			get {
				return RC.GetStr("RES_TOK_11328");
			}
		}
		public static string RES_TOK_11329 {
			get {
				return RC.GetStr("RES_TOK_11329");
			}
		}
		public static string RES_TOK_1133 {
			get {
				return RC.GetStr("RES_TOK_1133");
			}
		}
		public static string RES_TOK_11330 {
			get {
				return RC.GetStr("RES_TOK_11330");
			}
		}
		public static string RES_TOK_11331 {
			get {
				return RC.GetStr("RES_TOK_11331");
			}
		}
		public static string RES_TOK_11332 {
			get {
				return RC.GetStr("RES_TOK_11332");
			}
		}
		public static string RES_TOK_11333 {
			get {
				return RC.GetStr("RES_TOK_11333");
			}
		}
		public static string RES_TOK_11334 {
			get {
				return RC.GetStr("RES_TOK_11334");
			}
		}
		public static string RES_TOK_11335 {
			get {
				return RC.GetStr("RES_TOK_11335");
			}
		}
		public static string RES_TOK_11336 {
			get {
				return RC.GetStr("RES_TOK_11336");
			}
		}
		public static string RES_TOK_11337 {
			get {
				return RC.GetStr("RES_TOK_11337");
			}
		}
		public static string RES_TOK_11338 {
			get {
				return RC.GetStr("RES_TOK_11338");
			}
		}
		public static string RES_TOK_11339 {
			get {
				return RC.GetStr("RES_TOK_11339");
			}
		}
		public static string RES_TOK_1134 {
			get {
				return RC.GetStr("RES_TOK_1134");
			}
		}
		public static string RES_TOK_11340 {
			get {
				return RC.GetStr("RES_TOK_11340");
			}
		}
		public static string RES_TOK_11341 {
			get {
				return RC.GetStr("RES_TOK_11341");
			}
		}
		public static string RES_TOK_11342 {
			get {
				return RC.GetStr("RES_TOK_11342");
			}
		}
		public static string RES_TOK_11343 {
			get {
				return RC.GetStr("RES_TOK_11343");
			}
		}
		public static string RES_TOK_11344 {
			get {
				return RC.GetStr("RES_TOK_11344");
			}
		}
		public static string RES_TOK_11345 {
			get {
				return RC.GetStr("RES_TOK_11345");
			}
		}
		public static string RES_TOK_11346 {
			get {
				return RC.GetStr("RES_TOK_11346");
			}
		}
		public static string RES_TOK_11347 {
			get {
				return RC.GetStr("RES_TOK_11347");
			}
		}
		public static string RES_TOK_11348 {
			get {
				return RC.GetStr("RES_TOK_11348");
			}
		}
		public static string RES_TOK_11349 {
			get {
				return RC.GetStr("RES_TOK_11349");
			}
		}
		public static string RES_TOK_1135 {
			get {
				return RC.GetStr("RES_TOK_1135");
			}
		}
		public static string RES_TOK_11350 {
			get {
				return RC.GetStr("RES_TOK_11350");
			}
		}
		public static string RES_TOK_11351 {
			get {
				return RC.GetStr("RES_TOK_11351");
			}
		}
		public static string RES_TOK_11352 {
			get {
				return RC.GetStr("RES_TOK_11352");
			}
		}
		public static string RES_TOK_11353 {
			get {
				return RC.GetStr("RES_TOK_11353");
			}
		}
		public static string RES_TOK_11354 {
			get {
				return RC.GetStr("RES_TOK_11354");
			}
		}
		public static string RES_TOK_11355 {
			get {
				return RC.GetStr("RES_TOK_11355");
			}
		}
		public static string RES_TOK_11356 {
			get {
				return RC.GetStr("RES_TOK_11356");
			}
		}
		public static string RES_TOK_11357 {
			get {
				return RC.GetStr("RES_TOK_11357");
			}
		}
		public static string RES_TOK_11358 {
			get {
				return RC.GetStr("RES_TOK_11358");
			}
		}
		public static string RES_TOK_11359 {
			get {
				return RC.GetStr("RES_TOK_11359");
			}
		}
		public static string RES_TOK_1136 {
			get {
				return RC.GetStr("RES_TOK_1136");
			}
		}
		public static string RES_TOK_11360 {
			get {
				return RC.GetStr("RES_TOK_11360");
			}
		}
		public static string RES_TOK_11361 {
			get {
				return RC.GetStr("RES_TOK_11361");
			}
		}
		public static string RES_TOK_11362 {
			get {
				return RC.GetStr("RES_TOK_11362");
			}
		}
		public static string RES_TOK_11363 {
			get {
				return RC.GetStr("RES_TOK_11363");
			}
		}
		public static string RES_TOK_11364 {
			get {
				return RC.GetStr("RES_TOK_11364");
			}
		}
		public static string RES_TOK_11365 {
			get {
				return RC.GetStr("RES_TOK_11365");
			}
		}
		public static string RES_TOK_11366 {
			get {
				return RC.GetStr("RES_TOK_11366");
			}
		}
		public static string RES_TOK_11367 {
			get {
				return RC.GetStr("RES_TOK_11367");
			}
		}
		public static string RES_TOK_11368 {
			get {
				return RC.GetStr("RES_TOK_11368");
			}
		}
		public static string RES_TOK_11369 {
			get {
				return RC.GetStr("RES_TOK_11369");
			}
		}
		public static string RES_TOK_1137 {
			get {
				return RC.GetStr("RES_TOK_1137");
			}
		}
		public static string RES_TOK_11370 {
			get {
				return RC.GetStr("RES_TOK_11370");
			}
		}
		public static string RES_TOK_11371 {
			get {
				return RC.GetStr("RES_TOK_11371");
			}
		}
		public static string RES_TOK_11372 {
			get {
				return RC.GetStr("RES_TOK_11372");
			}
		}
		public static string RES_TOK_11373 {
			get {
				return RC.GetStr("RES_TOK_11373");
			}
		}
		public static string RES_TOK_11374 {
			get {
				return RC.GetStr("RES_TOK_11374");
			}
		}
		public static string RES_TOK_11375 {
			get {
				return RC.GetStr("RES_TOK_11375");
			}
		}
		public static string RES_TOK_11376 {
			get {
				return RC.GetStr("RES_TOK_11376");
			}
		}
		public static string RES_TOK_11377 {
			get {
				return RC.GetStr("RES_TOK_11377");
			}
		}
		public static string RES_TOK_11378 {
			get {
				return RC.GetStr("RES_TOK_11378");
			}
		}
		public static string RES_TOK_11379 {
			get {
				return RC.GetStr("RES_TOK_11379");
			}
		}
		public static string RES_TOK_1138 {
			get {
				return RC.GetStr("RES_TOK_1138");
			}
		}
		public static string RES_TOK_11380 {
			get {
				return RC.GetStr("RES_TOK_11380");
			}
		}
		public static string RES_TOK_11381 {
			get {
				return RC.GetStr("RES_TOK_11381");
			}
		}
		public static string RES_TOK_11382 {
			get {
				return RC.GetStr("RES_TOK_11382");
			}
		}
		public static string RES_TOK_11383 {
			get {
				return RC.GetStr("RES_TOK_11383");
			}
		}
		public static string RES_TOK_11384 {
			get {
				return RC.GetStr("RES_TOK_11384");
			}
		}
		public static string RES_TOK_11385 {
			get {
				return RC.GetStr("RES_TOK_11385");
			}
		}
		public static string RES_TOK_11386 {
			get {
				return RC.GetStr("RES_TOK_11386");
			}
		}
		public static string RES_TOK_11387 {
			get {
				return RC.GetStr("RES_TOK_11387");
			}
		}
		public static string RES_TOK_11388 {
			get {
				return RC.GetStr("RES_TOK_11388");
			}
		}
		public static string RES_TOK_11389 {
			get {
				return RC.GetStr("RES_TOK_11389");
			}
		}
		public static string RES_TOK_1139 {
			get {
				return RC.GetStr("RES_TOK_1139");
			}
		}
		public static string RES_TOK_11390 {
			get {
				return RC.GetStr("RES_TOK_11390");
			}
		}
		public static string RES_TOK_11391 {
			get {
				return RC.GetStr("RES_TOK_11391");
			}
		}
		public static string RES_TOK_11392 {
			get {
				return RC.GetStr("RES_TOK_11392");
			}
		}
		public static string RES_TOK_11393 {
			get {
				return RC.GetStr("RES_TOK_11393");
			}
		}
		public static string RES_TOK_11394 {
			get {
				return RC.GetStr("RES_TOK_11394");
			}
		}
		public static string RES_TOK_11395 {
			get {
				return RC.GetStr("RES_TOK_11395");
			}
		}
		public static string RES_TOK_11396 {
			get {
				return RC.GetStr("RES_TOK_11396");
			}
		}
		public static string RES_TOK_11397 {
			get {
				return RC.GetStr("RES_TOK_11397");
			}
		}
		public static string RES_TOK_11398 {
			get {
				return RC.GetStr("RES_TOK_11398");
			}
		}
		public static string RES_TOK_11399 {
			get {
				return RC.GetStr("RES_TOK_11399");
			}
		}
		public static string RES_TOK_114 {
			get {
				return RC.GetStr("RES_TOK_114");
			}
		}
		public static string RES_TOK_1140 {
			get {
				return RC.GetStr("RES_TOK_1140");
			}
		}
		public static string RES_TOK_11400 {
			get {
				return RC.GetStr("RES_TOK_11400");
			}
		}
		public static string RES_TOK_11401 {
			get {
				return RC.GetStr("RES_TOK_11401");
			}
		}
		public static string RES_TOK_11402 {
			get {
				return RC.GetStr("RES_TOK_11402");
			}
		}
		public static string RES_TOK_11403 {
			get {
				return RC.GetStr("RES_TOK_11403");
			}
		}
		public static string RES_TOK_11404 {
			get {
				return RC.GetStr("RES_TOK_11404");
			}
		}
		public static string RES_TOK_11405 {
			get {
				return RC.GetStr("RES_TOK_11405");
			}
		}
		public static string RES_TOK_11406 {
			get {
				return RC.GetStr("RES_TOK_11406");
			}
		}
		public static string RES_TOK_11407 {
			get {
				return RC.GetStr("RES_TOK_11407");
			}
		}
		public static string RES_TOK_11408 {
			get {
				return RC.GetStr("RES_TOK_11408");
			}
		}
		public static string RES_TOK_11409 {
			get {
				return RC.GetStr("RES_TOK_11409");
			}
		}
		public static string RES_TOK_1141 {
			get {
				return RC.GetStr("RES_TOK_1141");
			}
		}
		public static string RES_TOK_11410 {
			get {
				return RC.GetStr("RES_TOK_11410");
			}
		}
		public static string RES_TOK_11411 {
			get {
				return RC.GetStr("RES_TOK_11411");
			}
		}
		public static string RES_TOK_11412 {
			get {
				return RC.GetStr("RES_TOK_11412");
			}
		}
		public static string RES_TOK_11413 {
			get {
				return RC.GetStr("RES_TOK_11413");
			}
		}
		public static string RES_TOK_11414 {
			get {
				return RC.GetStr("RES_TOK_11414");
			}
		}
		public static string RES_TOK_11415 {
			get {
				return RC.GetStr("RES_TOK_11415");
			}
		}
		public static string RES_TOK_11416 {
			get {
				return RC.GetStr("RES_TOK_11416");
			}
		}
		public static string RES_TOK_11417 {
			get {
				return RC.GetStr("RES_TOK_11417");
			}
		}
		public static string RES_TOK_11418 {
			get {
				return RC.GetStr("RES_TOK_11418");
			}
		}
		public static string RES_TOK_11419 {
			get {
				return RC.GetStr("RES_TOK_11419");
			}
		}
		public static string RES_TOK_1142 {
			get {
				return RC.GetStr("RES_TOK_1142");
			}
		}
		public static string RES_TOK_11420 {
			get {
				return RC.GetStr("RES_TOK_11420");
			}
		}
		public static string RES_TOK_11421 {
			get {
				return RC.GetStr("RES_TOK_11421");
			}
		}
		public static string RES_TOK_11422 {
			get {
				return RC.GetStr("RES_TOK_11422");
			}
		}
		public static string RES_TOK_11423 {
			get {
				return RC.GetStr("RES_TOK_11423");
			}
		}
		public static string RES_TOK_11424 {
			get {
				return RC.GetStr("RES_TOK_11424");
			}
		}
		public static string RES_TOK_11425 {
			get {
				return RC.GetStr("RES_TOK_11425");
			}
		}
		public static string RES_TOK_11426 {
			get {
				return RC.GetStr("RES_TOK_11426");
			}
		}
		public static string RES_TOK_11427 {
			get {
				return RC.GetStr("RES_TOK_11427");
			}
		}
		public static string RES_TOK_11428 {
			get {
				return RC.GetStr("RES_TOK_11428");
			}
		}
		public static string RES_TOK_11429 {
			get {
				return RC.GetStr("RES_TOK_11429");
			}
		}
		public static string RES_TOK_1143 {
			get {
				return RC.GetStr("RES_TOK_1143");
			}
		}
		public static string RES_TOK_11430 {
			get {
				return RC.GetStr("RES_TOK_11430");
			}
		}
		public static string RES_TOK_11431 {
			get {
				return RC.GetStr("RES_TOK_11431");
			}
		}
		public static string RES_TOK_11432 {
			get {
				return RC.GetStr("RES_TOK_11432");
			}
		}
		public static string RES_TOK_11433 {
			get {
				return RC.GetStr("RES_TOK_11433");
			}
		}
		public static string RES_TOK_11434 {
			get {
				return RC.GetStr("RES_TOK_11434");
			}
		}
		public static string RES_TOK_11435 {
			get {
				return RC.GetStr("RES_TOK_11435");
			}
		}
		public static string RES_TOK_11436 {
			get {
				return RC.GetStr("RES_TOK_11436");
			}
		}
		public static string RES_TOK_11437 {
			get {
				return RC.GetStr("RES_TOK_11437");
			}
		}
		public static string RES_TOK_11438 {
			get {
				return RC.GetStr("RES_TOK_11438");
			}
		}
		public static string RES_TOK_11439 {
			get {
				return RC.GetStr("RES_TOK_11439");
			}
		}
		public static string RES_TOK_11440 {
			get {
				return RC.GetStr("RES_TOK_11440");
			}
		}
		public static string RES_TOK_11441 {
			get {
				return RC.GetStr("RES_TOK_11441");
			}
		}
		public static string RES_TOK_11442 {
			get {
				return RC.GetStr("RES_TOK_11442");
			}
		}
		public static string RES_TOK_11443 {
			get {
				return RC.GetStr("RES_TOK_11443");
			}
		}
		public static string RES_TOK_11444 {
			get {
				return RC.GetStr("RES_TOK_11444");
			}
		}
		public static string RES_TOK_11445 {
			get {
				return RC.GetStr("RES_TOK_11445");
			}
		}
		public static string RES_TOK_11446 {
			get {
				return RC.GetStr("RES_TOK_11446");
			}
		}
		public static string RES_TOK_11447 {
			get {
				return RC.GetStr("RES_TOK_11447");
			}
		}
		public static string RES_TOK_11448 {
			get {
				return RC.GetStr("RES_TOK_11448");
			}
		}
		public static string RES_TOK_11449 {
			get {
				return RC.GetStr("RES_TOK_11449");
			}
		}
		public static string RES_TOK_11450 {
			get {
				return RC.GetStr("RES_TOK_11450");
			}
		}
		public static string RES_TOK_11451 {
			get {
				return RC.GetStr("RES_TOK_11451");
			}
		}
		public static string RES_TOK_11452 {
			get {
				return RC.GetStr("RES_TOK_11452");
			}
		}
		public static string RES_TOK_11453 {
			get {
				return RC.GetStr("RES_TOK_11453");
			}
		}
		public static string RES_TOK_11454 {
			get {
				return RC.GetStr("RES_TOK_11454");
			}
		}
		public static string RES_TOK_11455 {
			get {
				return RC.GetStr("RES_TOK_11455");
			}
		}
		public static string RES_TOK_11456 {
			get {
				return RC.GetStr("RES_TOK_11456");
			}
		}
		public static string RES_TOK_11457 {
			get {
				return RC.GetStr("RES_TOK_11457");
			}
		}
		public static string RES_TOK_11458 {
			get {
				return RC.GetStr("RES_TOK_11458");
			}
		}
		public static string RES_TOK_11459 {
			get {
				return RC.GetStr("RES_TOK_11459");
			}
		}
		public static string RES_TOK_1146 {
			get {
				return RC.GetStr("RES_TOK_1146");
			}
		}
		public static string RES_TOK_11460 {
			get {
				return RC.GetStr("RES_TOK_11460");
			}
		}
		public static string RES_TOK_11461 {
			get {
				return RC.GetStr("RES_TOK_11461");
			}
		}
		public static string RES_TOK_11462 {
			get {
				return RC.GetStr("RES_TOK_11462");
			}
		}
		public static string RES_TOK_11463 {
			get {
				return RC.GetStr("RES_TOK_11463");
			}
		}
		public static string RES_TOK_11464 {
			get {
				return RC.GetStr("RES_TOK_11464");
			}
		}
		public static string RES_TOK_11465 {
			get {
				return RC.GetStr("RES_TOK_11465");
			}
		}
		public static string RES_TOK_11466 {
			get {
				return RC.GetStr("RES_TOK_11466");
			}
		}
		public static string RES_TOK_11467 {
			get {
				return RC.GetStr("RES_TOK_11467");
			}
		}
		public static string RES_TOK_11468 {
			get {
				return RC.GetStr("RES_TOK_11468");
			}
		}
		public static string RES_TOK_11469 {
			get {
				return RC.GetStr("RES_TOK_11469");
			}
		}
		public static string RES_TOK_1147 {
			get {
				return RC.GetStr("RES_TOK_1147");
			}
		}
		public static string RES_TOK_11470 {
			get {
				return RC.GetStr("RES_TOK_11470");
			}
		}
		public static string RES_TOK_11471 {
			get {
				return RC.GetStr("RES_TOK_11471");
			}
		}
		public static string RES_TOK_11472 {
			get {
				return RC.GetStr("RES_TOK_11472");
			}
		}
		public static string RES_TOK_11473 {
			get {
				return RC.GetStr("RES_TOK_11473");
			}
		}
		public static string RES_TOK_11474 {
			get {
				return RC.GetStr("RES_TOK_11474");
			}
		}
		public static string RES_TOK_11475 {
			get {
				return RC.GetStr("RES_TOK_11475");
			}
		}
		public static string RES_TOK_11476 {
			get {
				return RC.GetStr("RES_TOK_11476");
			}
		}
		public static string RES_TOK_11477 {
			get {
				return RC.GetStr("RES_TOK_11477");
			}
		}
		public static string RES_TOK_11478 {
			get {
				return RC.GetStr("RES_TOK_11478");
			}
		}
		public static string RES_TOK_11479 {
			get {
				return RC.GetStr("RES_TOK_11479");
			}
		}
		public static string RES_TOK_1148 {
			get {
				return RC.GetStr("RES_TOK_1148");
			}
		}
		public static string RES_TOK_11480 {
			get {
				return RC.GetStr("RES_TOK_11480");
			}
		}
		public static string RES_TOK_11481 {
			get {
				return RC.GetStr("RES_TOK_11481");
			}
		}
		public static string RES_TOK_11482 {
			get {
				return RC.GetStr("RES_TOK_11482");
			}
		}
		public static string RES_TOK_11483 {
			get {
				return RC.GetStr("RES_TOK_11483");
			}
		}
		public static string RES_TOK_11484 {
			get {
				return RC.GetStr("RES_TOK_11484");
			}
		}
		public static string RES_TOK_11485 {
			get {
				return RC.GetStr("RES_TOK_11485");
			}
		}
		public static string RES_TOK_11486 {
			get {
				return RC.GetStr("RES_TOK_11486");
			}
		}
		public static string RES_TOK_11487 {
			get {
				return RC.GetStr("RES_TOK_11487");
			}
		}
		public static string RES_TOK_11488 {
			get {
				return RC.GetStr("RES_TOK_11488");
			}
		}
		public static string RES_TOK_11489 {
			get {
				return RC.GetStr("RES_TOK_11489");
			}
		}
		public static string RES_TOK_1149 {
			get {
				return RC.GetStr("RES_TOK_1149");
			}
		}
		public static string RES_TOK_11490 {
			get {
				return RC.GetStr("RES_TOK_11490");
			}
		}
		public static string RES_TOK_11491 {
			get {
				return RC.GetStr("RES_TOK_11491");
			}
		}
		public static string RES_TOK_11492 {
			get {
				return RC.GetStr("RES_TOK_11492");
			}
		}
		public static string RES_TOK_11493 {
			get {
				return RC.GetStr("RES_TOK_11493");
			}
		}
		public static string RES_TOK_11494 {
			get {
				return RC.GetStr("RES_TOK_11494");
			}
		}
		public static string RES_TOK_11495 {
			get {
				return RC.GetStr("RES_TOK_11495");
			}
		}
		public static string RES_TOK_11496 {
			get {
				return RC.GetStr("RES_TOK_11496");
			}
		}
		public static string RES_TOK_11497 {
			get {
				return RC.GetStr("RES_TOK_11497");
			}
		}
		public static string RES_TOK_11498 {
			get {
				return RC.GetStr("RES_TOK_11498");
			}
		}
		public static string RES_TOK_11499 {
			get {
				return RC.GetStr("RES_TOK_11499");
			}
		}
		public static string RES_TOK_115 {
			get {
				return RC.GetStr("RES_TOK_115");
			}
		}
		public static string RES_TOK_1150 {
			get {
				return RC.GetStr("RES_TOK_1150");
			}
		}
		public static string RES_TOK_11500 {
			get {
				return RC.GetStr("RES_TOK_11500");
			}
		}
		public static string RES_TOK_11501 {
			get {
				return RC.GetStr("RES_TOK_11501");
			}
		}
		public static string RES_TOK_11502 {
			get {
				return RC.GetStr("RES_TOK_11502");
			}
		}
		public static string RES_TOK_11503 {
			get {
				return RC.GetStr("RES_TOK_11503");
			}
		}
		public static string RES_TOK_11504 {
			get {
				return RC.GetStr("RES_TOK_11504");
			}
		}
		public static string RES_TOK_11505 {
			get {
				return RC.GetStr("RES_TOK_11505");
			}
		}
		public static string RES_TOK_11506 {
			get {
				return RC.GetStr("RES_TOK_11506");
			}
		}
		public static string RES_TOK_11507 {
			get {
				return RC.GetStr("RES_TOK_11507");
			}
		}
		public static string RES_TOK_11508 {
			get {
				return RC.GetStr("RES_TOK_11508");
			}
		}
		public static string RES_TOK_11509 {
			get {
				return RC.GetStr("RES_TOK_11509");
			}
		}
		public static string RES_TOK_1151 {
			get {
				return RC.GetStr("RES_TOK_1151");
			}
		}
		public static string RES_TOK_11510 {
			get {
				return RC.GetStr("RES_TOK_11510");
			}
		}
		public static string RES_TOK_11511 {
			get {
				return RC.GetStr("RES_TOK_11511");
			}
		}
		public static string RES_TOK_11512 {
			get {
				return RC.GetStr("RES_TOK_11512");
			}
		}
		public static string RES_TOK_11513 {
			get {
				return RC.GetStr("RES_TOK_11513");
			}
		}
		public static string RES_TOK_11514 {
			get {
				return RC.GetStr("RES_TOK_11514");
			}
		}
		public static string RES_TOK_11515 {
			get {
				return RC.GetStr("RES_TOK_11515");
			}
		}
		public static string RES_TOK_11516 {
			get {
				return RC.GetStr("RES_TOK_11516");
			}
		}
		public static string RES_TOK_11517 {
			get {
				return RC.GetStr("RES_TOK_11517");
			}
		}
		public static string RES_TOK_11518 {
			get {
				return RC.GetStr("RES_TOK_11518");
			}
		}
		public static string RES_TOK_11519 {
			get {
				return RC.GetStr("RES_TOK_11519");
			}
		}
		/// <summary>
		/// Like every property above, this one calls RC.GetStr on each access. Code that reads it
		/// repeatedly, for example inside a loop, makes one call per read; keeping the value in a
		/// local gives a single call and the same string for every iteration.
		/// </summary>
		public static string RES_TOK_1152 {
			get {
				return RC.GetStr("RES_TOK_1152");
			}
		}
    }
}
