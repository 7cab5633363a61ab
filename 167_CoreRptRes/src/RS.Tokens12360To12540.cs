#pragma warning disable 1591
namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// The literal key and the property name are two separate spellings of the same text. If a
		/// property is renamed, its literal must change with it, or the getter will silently look
		/// up the old key. Missing keys, nulls and empty values are handled only by RC.GetStr,
		/// since the getter adds no checks of its own.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_1237 { get { return RC.GetStr("RES_TOK_1237"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1238 { get { return RC.GetStr("RES_TOK_1238"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1239 { get { return RC.GetStr("RES_TOK_1239"); } }
		/// <summary>
		/// Entries follow the character order of their names, not their numeric order.
		/// "RES_TOK_1239" comes before "RES_TOK_124", which comes before "RES_TOK_1240", because
		/// characters are compared one by one and '4' after "12" outranks '3' before length is ever
		/// considered.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_124 { get { return RC.GetStr("RES_TOK_124"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1240 { get { return RC.GetStr("RES_TOK_1240"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1241 { get { return RC.GetStr("RES_TOK_1241"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1242 { get { return RC.GetStr("RES_TOK_1242"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1243 { get { return RC.GetStr("RES_TOK_1243"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1244 { get { return RC.GetStr("RES_TOK_1244"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1245 { get { return RC.GetStr("RES_TOK_1245"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1246 { get { return RC.GetStr("RES_TOK_1246"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1247 { get { return RC.GetStr("RES_TOK_1247"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1248 { get { return RC.GetStr("RES_TOK_1248"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1249 { get { return RC.GetStr("RES_TOK_1249"); } }
		[Core.Sys.NotNull] public static string RES_TOK_125 { get { return RC.GetStr("RES_TOK_125"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1250 { get { return RC.GetStr("RES_TOK_1250"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1251 { get { return RC.GetStr("RES_TOK_1251"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1252 { get { return RC.GetStr("RES_TOK_1252"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1253 { get { return RC.GetStr("RES_TOK_1253"); } }
		[Core.Sys.NotNull] public static string RES_TOK_1254 { get { return RC.GetStr("RES_TOK_1254"); } }
		/// <summary>
		/// The five-digit keys begin here. By the same character ordering they come after
		/// "RES_TOK_1254", because "12360" and "1254" first differ at the fourth character, and '3'
		/// comes before '5'.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_12360 { get { return RC.GetStr("RES_TOK_12360"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12361 { get { return RC.GetStr("RES_TOK_12361"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12362 { get { return RC.GetStr("RES_TOK_12362"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12363 { get { return RC.GetStr("RES_TOK_12363"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12364 { get { return RC.GetStr("RES_TOK_12364"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12365 { get { return RC.GetStr("RES_TOK_12365"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12366 { get { return RC.GetStr("RES_TOK_12366"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12367 { get { return RC.GetStr("RES_TOK_12367"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12368 { get { return RC.GetStr("RES_TOK_12368"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12369 { get { return RC.GetStr("RES_TOK_12369"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12370 { get { return RC.GetStr("RES_TOK_12370"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12371 { get { return RC.GetStr("RES_TOK_12371"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12372 { get { return RC.GetStr("RES_TOK_12372"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12373 { get { return RC.GetStr("RES_TOK_12373"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12374 { get { return RC.GetStr("RES_TOK_12374"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12375 { get { return RC.GetStr("RES_TOK_12375"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12376 { get { return RC.GetStr("RES_TOK_12376"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12377 { get { return RC.GetStr("RES_TOK_12377"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12378 { get { return RC.GetStr("RES_TOK_12378"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12379 { get { return RC.GetStr("RES_TOK_12379"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12380 { get { return RC.GetStr("RES_TOK_12380"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12381 { get { return RC.GetStr("RES_TOK_12381"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12382 { get { return RC.GetStr("RES_TOK_12382"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12383 { get { return RC.GetStr("RES_TOK_12383"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12384 { get { return RC.GetStr("RES_TOK_12384"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12385 { get { return RC.GetStr("RES_TOK_12385"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12386 { get { return RC.GetStr("RES_TOK_12386"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12387 { get { return RC.GetStr("RES_TOK_12387"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12388 { get { return RC.GetStr("RES_TOK_12388"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12389 { get { return RC.GetStr("RES_TOK_12389"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12390 { get { return RC.GetStr("RES_TOK_12390"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12391 { get { return RC.GetStr("RES_TOK_12391"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12392 { get { return RC.GetStr("RES_TOK_12392"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12393 { get { return RC.GetStr("RES_TOK_12393"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12394 { get { return RC.GetStr("RES_TOK_12394"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12395 { get { return RC.GetStr("RES_TOK_12395"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12396 { get { return RC.GetStr("RES_TOK_12396"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12397 { get { return RC.GetStr("RES_TOK_12397"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12398 { get { return RC.GetStr("RES_TOK_12398"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12399 { get { return RC.GetStr("RES_TOK_12399"); } }
		/// <summary>
		/// From here the keys run through 12400 to 12540 in the same pattern. Each new or removed
		/// property needs only its own line, because no property depends on another.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_12400 { get { return RC.GetStr("RES_TOK_12400"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12401 { get { return RC.GetStr("RES_TOK_12401"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12402 { get { return RC.GetStr("RES_TOK_12402"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12403 { get { return RC.GetStr("RES_TOK_12403"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12404 { get { return RC.GetStr("RES_TOK_12404"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12405 { get { return RC.GetStr("RES_TOK_12405"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12406 { get { return RC.GetStr("RES_TOK_12406"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12407 { get { return RC.GetStr("RES_TOK_12407"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12408 { get { return RC.GetStr("RES_TOK_12408"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12409 { get { return RC.GetStr("RES_TOK_12409"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12410 { get { return RC.GetStr("RES_TOK_12410"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12411 { get { return RC.GetStr("RES_TOK_12411"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12412 { get { return RC.GetStr("RES_TOK_12412"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12413 { get { return RC.GetStr("RES_TOK_12413"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12414 { get { return RC.GetStr("RES_TOK_12414"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12415 { get { return RC.GetStr("RES_TOK_12415"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12416 { get { return RC.GetStr("RES_TOK_12416"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12417 { get { return RC.GetStr("RES_TOK_12417"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12418 { get { return RC.GetStr("RES_TOK_12418"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12419 { get { return RC.GetStr("RES_TOK_12419"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12420 { get { return RC.GetStr("RES_TOK_12420"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12421 { get { return RC.GetStr("RES_TOK_12421"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12422 { get { return RC.GetStr("RES_TOK_12422"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12423 { get { return RC.GetStr("RES_TOK_12423"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12424 { get { return RC.GetStr("RES_TOK_12424"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12425 { get { return RC.GetStr("RES_TOK_12425"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12426 { get { return RC.GetStr("RES_TOK_12426"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12427 { get { return RC.GetStr("RES_TOK_12427"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12428 { get { return RC.GetStr("RES_TOK_12428"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12429 { get { return RC.GetStr("RES_TOK_12429"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12430 { get { return RC.GetStr("RES_TOK_12430"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12431 { get { return RC.GetStr("RES_TOK_12431"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12432 { get { return RC.GetStr("RES_TOK_12432"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12433 { get { return RC.GetStr("RES_TOK_12433"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12434 { get { return RC.GetStr("RES_TOK_12434"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12435 { get { return RC.GetStr("RES_TOK_12435"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12436 { get { return RC.GetStr("RES_TOK_12436"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12437 { get { return RC.GetStr("RES_TOK_12437"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12438 { get { return RC.GetStr("RES_TOK_12438"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12439 { get { return RC.GetStr("RES_TOK_12439"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12440 { get { return RC.GetStr("RES_TOK_12440"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12441 { get { return RC.GetStr("RES_TOK_12441"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12442 { get { return RC.GetStr("RES_TOK_12442"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12443 { get { return RC.GetStr("RES_TOK_12443"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12444 { get { return RC.GetStr("RES_TOK_12444"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12445 { get { return RC.GetStr("RES_TOK_12445"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12446 { get { return RC.GetStr("RES_TOK_12446"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12447 { get { return RC.GetStr("RES_TOK_12447"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12448 { get { return RC.GetStr("RES_TOK_12448"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12449 { get { return RC.GetStr("RES_TOK_12449"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12450 { get { return RC.GetStr("RES_TOK_12450"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12451 { get { return RC.GetStr("RES_TOK_12451"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12452 { get { return RC.GetStr("RES_TOK_12452"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12453 { get { return RC.GetStr("RES_TOK_12453"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12454 { get { return RC.GetStr("RES_TOK_12454"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12455 { get { return RC.GetStr("RES_TOK_12455"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12456 { get { return RC.GetStr("RES_TOK_12456"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12457 { get { return RC.GetStr("RES_TOK_12457"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12458 { get { return RC.GetStr("RES_TOK_12458"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12459 { get { return RC.GetStr("RES_TOK_12459"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12460 { get { return RC.GetStr("RES_TOK_12460"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12461 { get { return RC.GetStr("RES_TOK_12461"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12462 { get { return RC.GetStr("RES_TOK_12462"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12463 { get { return RC.GetStr("RES_TOK_12463"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12464 { get { return RC.GetStr("RES_TOK_12464"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12465 { get { return RC.GetStr("RES_TOK_12465"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12466 { get { return RC.GetStr("RES_TOK_12466"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12467 { get { return RC.GetStr("RES_TOK_12467"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12468 { get { return RC.GetStr("RES_TOK_12468"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12469 { get { return RC.GetStr("RES_TOK_12469"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12470 { get { return RC.GetStr("RES_TOK_12470"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12471 { get { return RC.GetStr("RES_TOK_12471"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12472 { get { return RC.GetStr("RES_TOK_12472"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12473 { get { return RC.GetStr("RES_TOK_12473"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12474 { get { return RC.GetStr("RES_TOK_12474"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12475 { get { return RC.GetStr("RES_TOK_12475"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12476 { get { return RC.GetStr("RES_TOK_12476"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12477 { get { return RC.GetStr("RES_TOK_12477"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12478 { get { return RC.GetStr("RES_TOK_12478"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12479 { get { return RC.GetStr("RES_TOK_12479"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12480 { get { return RC.GetStr("RES_TOK_12480"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12481 { get { return RC.GetStr("RES_TOK_12481"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12482 { get { return RC.GetStr("RES_TOK_12482"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12483 { get { return RC.GetStr("RES_TOK_12483"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12484 { get { return RC.GetStr("RES_TOK_12484"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12485 { get { return RC.GetStr("RES_TOK_12485"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12486 { get { return RC.GetStr("RES_TOK_12486"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12487 { get { return RC.GetStr("RES_TOK_12487"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12488 { get { return RC.GetStr("RES_TOK_12488"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12489 { get { return RC.GetStr("RES_TOK_12489"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12490 { get { return RC.GetStr("RES_TOK_12490"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12491 { get { return RC.GetStr("RES_TOK_12491"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12492 { get { return RC.GetStr("RES_TOK_12492"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12493 { get { return RC.GetStr("RES_TOK_12493"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12494 { get { return RC.GetStr("RES_TOK_12494"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12495 { get { return RC.GetStr("RES_TOK_12495"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12496 { get { return RC.GetStr("RES_TOK_12496"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12497 { get { return RC.GetStr("RES_TOK_12497"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12498 { get { return RC.GetStr("RES_TOK_12498"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12499 { get { return RC.GetStr("RES_TOK_12499"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12500 { get { return RC.GetStr("RES_TOK_12500"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12501 { get { return RC.GetStr("RES_TOK_12501"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12502 { get { return RC.GetStr("RES_TOK_12502"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12503 { get { return RC.GetStr("RES_TOK_12503"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12504 { get { return RC.GetStr("RES_TOK_12504"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12505 { get { return RC.GetStr("RES_TOK_12505"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12506 { get { return RC.GetStr("RES_TOK_12506"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12507 { get { return RC.GetStr("RES_TOK_12507"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12508 { get { return RC.GetStr("RES_TOK_12508"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12509 { get { return RC.GetStr("RES_TOK_12509"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12510 { get { return RC.GetStr("RES_TOK_12510"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12511 { get { return RC.GetStr("RES_TOK_12511"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12512 { get { return RC.GetStr("RES_TOK_12512"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12513 { get { return RC.GetStr("RES_TOK_12513"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12514 { get { return RC.GetStr("RES_TOK_12514"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12515 { get { return RC.GetStr("RES_TOK_12515"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12516 { get { return RC.GetStr("RES_TOK_12516"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12517 { get { return RC.GetStr("RES_TOK_12517"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12518 { get { return RC.GetStr("RES_TOK_12518"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12519 { get { return RC.GetStr("RES_TOK_12519"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12520 { get { return RC.GetStr("RES_TOK_12520"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12521 { get { return RC.GetStr("RES_TOK_12521"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12522 { get { return RC.GetStr("RES_TOK_12522"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12523 { get { return RC.GetStr("RES_TOK_12523"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12524 { get { return RC.GetStr("RES_TOK_12524"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12525 { get { return RC.GetStr("RES_TOK_12525"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12526 { get { return RC.GetStr("RES_TOK_12526"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12527 { get { return RC.GetStr("RES_TOK_12527"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12528 { get { return RC.GetStr("RES_TOK_12528"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12529 { get { return RC.GetStr("RES_TOK_12529"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12530 { get { return RC.GetStr("RES_TOK_12530"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12531 { get { return RC.GetStr("RES_TOK_12531"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12532 { get { return RC.GetStr("RES_TOK_12532"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12533 { get { return RC.GetStr("RES_TOK_12533"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12534 { get { return RC.GetStr("RES_TOK_12534"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12535 { get { return RC.GetStr("RES_TOK_12535"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12536 { get { return RC.GetStr("RES_TOK_12536"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12537 { get { return RC.GetStr("RES_TOK_12537"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12538 { get { return RC.GetStr("RES_TOK_12538"); } }
		[Core.Sys.NotNull] public static string RES_TOK_12539 { get { return RC.GetStr("RES_TOK_12539"); } }
		/// <summary>
		/// This is the last entry in the file. Like all the others, it is a read-only getter with
		/// no setter, so callers cannot replace a value through RS.
		/// </summary>
		[Core.Sys.NotNull] public static string RES_TOK_12540 { get { return RC.GetStr("RES_TOK_12540"); } }
	}
}
#pragma warning restore 1591
