/*
 * Exposes a fixed set of string values as static read-only properties of the partial class RS,
 * each of which passes a string literal identical to its own name to RC.GetStr and returns the
 * result unchanged. The getters keep no state and no cache, so every read makes a fresh RC.GetStr
 * call, and whatever that call returns at that moment is what the caller sees. Callers reach each
 * value through the class name, for example RS.RES_TOK_54, and the properties need no setup or
 * call order among themselves.
 */
namespace Core.Rpt.Res {
	using Core.Sys;

	public static partial class RS {
		/// <summary>
		/// The NotNull attribute tells callers they may treat the returned string as non-null, but
		/// this getter does no check of its own. That promise therefore rests on what RC.GetStr
		/// returns for "RES_TOK_54".
		/// </summary>
		[NotNull]
		public static string RES_TOK_54 {
			// The key is a plain string literal that the compiler does not tie to the property
			// name. Renaming the property would leave the key as "RES_TOK_54", and a mistyped
			// literal would still compile while passing a different key.
			get { return RC.GetStr("RES_TOK_54"); }
		}

		[NotNull]
		public static string RES_TOK_55 {
			// Any exception RC.GetStr raises for this key is not caught here, so it reaches the
			// code that read RS.RES_TOK_55.
			get { return RC.GetStr("RES_TOK_55"); }
		}

		/// <summary>
		/// Keys are passed exactly as written, so "RES_TOK_54" and "RES_TOK_540" are separate keys
		/// even though one is a prefix of the other. Keeping them apart depends only on the
		/// literals staying distinct.
		/// </summary>
		[NotNull]
		public static string RES_TOK_540 {
			// Because these are properties rather than const fields, the string is fetched at run
			// time on each access and is not copied into calling code at compile time. A different
			// result from RC.GetStr is therefore visible without rebuilding callers.
			get { return RC.GetStr("RES_TOK_540"); }
		}

		[NotNull]
		public static string RES_TOK_541 {
			get { return RC.GetStr("RES_TOK_541"); }
		}

		[NotNull]
		public static string RES_TOK_542 {
			get { return RC.GetStr("RES_TOK_542"); }
		}

		[NotNull]
		public static string RES_TOK_543 {
			get { return RC.GetStr("RES_TOK_543"); }
		}

		[NotNull]
		public static string RES_TOK_544 {
			get { return RC.GetStr("RES_TOK_544"); }
		}

		[NotNull]
		public static string RES_TOK_545 {
			get { return RC.GetStr("RES_TOK_545"); }
		}

		[NotNull]
		public static string RES_TOK_546 {
			get { return RC.GetStr("RES_TOK_546"); }
		}

		[NotNull]
		public static string RES_TOK_547 {
			get { return RC.GetStr("RES_TOK_547"); }
		}

		/// <summary>
		/// Each getter in this run follows the same shape: one attribute, one expression, and a
		/// literal matching the property's name. A new entry added here stays consistent only if
		/// its literal is written to match its name.
		/// </summary>
		[NotNull]
		public static string RES_TOK_548 {
			get { return RC.GetStr("RES_TOK_548"); }
		}

		[NotNull]
		public static string RES_TOK_549 {
			get { return RC.GetStr("RES_TOK_549"); }
		}

		[NotNull]
		public static string RES_TOK_550 {
			get { return RC.GetStr("RES_TOK_550"); }
		}

		[NotNull]
		public static string RES_TOK_551 {
			get { return RC.GetStr("RES_TOK_551"); }
		}

		[NotNull]
		public static string RES_TOK_552 {
			get { return RC.GetStr("RES_TOK_552"); }
		}

		[NotNull]
		public static string RES_TOK_553 {
			get { return RC.GetStr("RES_TOK_553"); }
		}

		[NotNull]
		public static string RES_TOK_554 {
			get { return RC.GetStr("RES_TOK_554"); }
		}

		[NotNull]
		public static string RES_TOK_555 {
			get { return RC.GetStr("RES_TOK_555"); }
		}

		[NotNull]
		public static string RES_TOK_556 {
			get { return RC.GetStr("RES_TOK_556"); }
		}

		[NotNull]
		public static string RES_TOK_557 {
			get { return RC.GetStr("RES_TOK_557"); }
		}

		/// <summary>
		/// The four-digit keys that begin here use the same pattern as the shorter keys above.
		/// Apart from the literal passed to RC.GetStr, nothing in the code treats them differently.
		/// </summary>
		[NotNull]
		public static string RES_TOK_5395 {
			get { return RC.GetStr("RES_TOK_5395"); }
		}

		[NotNull]
		public static string RES_TOK_5396 {
			get { return RC.GetStr("RES_TOK_5396"); }
		}

		[NotNull]
		public static string RES_TOK_5397 {
			get { return RC.GetStr("RES_TOK_5397"); }
		}

		[NotNull]
		public static string RES_TOK_5398 {
			get { return RC.GetStr("RES_TOK_5398"); }
		}

		[NotNull]
		public static string RES_TOK_5399 {
			get { return RC.GetStr("RES_TOK_5399"); }
		}

		[NotNull]
		public static string RES_TOK_5400 {
			get { return RC.GetStr("RES_TOK_5400"); }
		}

		[NotNull]
		public static string RES_TOK_5401 {
			get { return RC.GetStr("RES_TOK_5401"); }
		}

		[NotNull]
		public static string RES_TOK_5402 {
			get { return RC.GetStr("RES_TOK_5402"); }
		}

		[NotNull]
		public static string RES_TOK_5403 {
			get { return RC.GetStr("RES_TOK_5403"); }
		}

		[NotNull]
		public static string RES_TOK_5404 {
			get { return RC.GetStr("RES_TOK_5404"); }
		}

		[NotNull]
		public static string RES_TOK_5405 {
			get { return RC.GetStr("RES_TOK_5405"); }
		}

		[NotNull]
		public static string RES_TOK_5406 {
			get { return RC.GetStr("RES_TOK_5406"); }
		}

		[NotNull]
		public static string RES_TOK_5407 {
			get { return RC.GetStr("RES_TOK_5407"); }
		}

		[NotNull]
		public static string RES_TOK_5408 {
			get { return RC.GetStr("RES_TOK_5408"); }
		}

		[NotNull]
		public static string RES_TOK_5409 {
			get { return RC.GetStr("RES_TOK_5409"); }
		}

		[NotNull]
		public static string RES_TOK_5410 {
			get { return RC.GetStr("RES_TOK_5410"); }
		}

		[NotNull]
		public static string RES_TOK_5411 {
			get { return RC.GetStr("RES_TOK_5411"); }
		}

		[NotNull]
		public static string RES_TOK_5412 {
			get { return RC.GetStr("RES_TOK_5412"); }
		}

		[NotNull]
		public static string RES_TOK_5413 {
			get { return RC.GetStr("RES_TOK_5413"); }
		}

		[NotNull]
		public static string RES_TOK_5414 {
			get { return RC.GetStr("RES_TOK_5414"); }
		}

		[NotNull]
		public static string RES_TOK_5415 {
			get { return RC.GetStr("RES_TOK_5415"); }
		}

		[NotNull]
		public static string RES_TOK_5416 {
			get { return RC.GetStr("RES_TOK_5416"); }
		}

		[NotNull]
		public static string RES_TOK_5417 {
			get { return RC.GetStr("RES_TOK_5417"); }
		}

		[NotNull]
		public static string RES_TOK_5418 {
			get { return RC.GetStr("RES_TOK_5418"); }
		}

		[NotNull]
		public static string RES_TOK_5419 {
			get { return RC.GetStr("RES_TOK_5419"); }
		}

		[NotNull]
		public static string RES_TOK_5420 {
			get { return RC.GetStr("RES_TOK_5420"); }
		}

		[NotNull]
		public static string RES_TOK_5421 {
			get { return RC.GetStr("RES_TOK_5421"); }
		}

		[NotNull]
		public static string RES_TOK_5422 {
			get { return RC.GetStr("RES_TOK_5422"); }
		}

		[NotNull]
		public static string RES_TOK_5423 {
			get { return RC.GetStr("RES_TOK_5423"); }
		}

		[NotNull]
		public static string RES_TOK_5424 {
			get { return RC.GetStr("RES_TOK_5424"); }
		}

		[NotNull]
		public static string RES_TOK_5425 {
			get { return RC.GetStr("RES_TOK_5425"); }
		}

		[NotNull]
		public static string RES_TOK_5426 {
			get { return RC.GetStr("RES_TOK_5426"); }
		}

		[NotNull]
		public static string RES_TOK_5427 {
			get { return RC.GetStr("RES_TOK_5427"); }
		}

		[NotNull]
		public static string RES_TOK_5428 {
			get { return RC.GetStr("RES_TOK_5428"); }
		}

		[NotNull]
		public static string RES_TOK_5429 {
			get { return RC.GetStr("RES_TOK_5429"); }
		}

		[NotNull]
		public static string RES_TOK_5430 {
			get { return RC.GetStr("RES_TOK_5430"); }
		}

		[NotNull]
		public static string RES_TOK_5431 {
			get { return RC.GetStr("RES_TOK_5431"); }
		}

		[NotNull]
		public static string RES_TOK_5432 {
			get { return RC.GetStr("RES_TOK_5432"); }
		}

		[NotNull]
		public static string RES_TOK_5433 {
			get { return RC.GetStr("RES_TOK_5433"); }
		}

		[NotNull]
		public static string RES_TOK_5434 {
			get { return RC.GetStr("RES_TOK_5434"); }
		}

		[NotNull]
		public static string RES_TOK_5435 {
			get { return RC.GetStr("RES_TOK_5435"); }
		}

		[NotNull]
		public static string RES_TOK_5436 {
			get { return RC.GetStr("RES_TOK_5436"); }
		}

		[NotNull]
		public static string RES_TOK_5437 {
			get { return RC.GetStr("RES_TOK_5437"); }
		}

		[NotNull]
		public static string RES_TOK_5438 {
			get { return RC.GetStr("RES_TOK_5438"); }
		}

		[NotNull]
		public static string RES_TOK_5439 {
			get { return RC.GetStr("RES_TOK_5439"); }
		}

		/// <summary>
		/// Order in this class has no effect on behaviour, since each getter stands alone. Entries
		/// can be reordered or inserted anywhere without changing what any other property returns.
		/// </summary>
		[NotNull]
		public static string RES_TOK_5441 {
			get { return RC.GetStr("RES_TOK_5441"); }
		}

		[NotNull]
		public static string RES_TOK_5442 {
			get { return RC.GetStr("RES_TOK_5442"); }
		}

		[NotNull]
		public static string RES_TOK_5443 {
			get { return RC.GetStr("RES_TOK_5443"); }
		}

		[NotNull]
		public static string RES_TOK_5445 {
			get { return RC.GetStr("RES_TOK_5445"); }
		}

		[NotNull]
		public static string RES_TOK_5446 {
			get { return RC.GetStr("RES_TOK_5446"); }
		}

		[NotNull]
		public static string RES_TOK_5447 {
			get { return RC.GetStr("RES_TOK_5447"); }
		}

		[NotNull]
		public static string RES_TOK_5448 {
			get { return RC.GetStr("RES_TOK_5448"); }
		}

		[NotNull]
		public static string RES_TOK_5449 {
			get { return RC.GetStr("RES_TOK_5449"); }
		}

		[NotNull]
		public static string RES_TOK_5450 {
			get { return RC.GetStr("RES_TOK_5450"); }
		}

		[NotNull]
		public static string RES_TOK_5451 {
			get { return RC.GetStr("RES_TOK_5451"); }
		}

		[NotNull]
		public static string RES_TOK_5452 {
			get { return RC.GetStr("RES_TOK_5452"); }
		}

		[NotNull]
		public static string RES_TOK_5453 {
			get { return RC.GetStr("RES_TOK_5453"); }
		}

		[NotNull]
		public static string RES_TOK_5454 {
			get { return RC.GetStr("RES_TOK_5454"); }
		}

		[NotNull]
		public static string RES_TOK_5455 {
			get { return RC.GetStr("RES_TOK_5455"); }
		}

		[NotNull]
		public static string RES_TOK_5456 {
			get { return RC.GetStr("RES_TOK_5456"); }
		}

		[NotNull]
		public static string RES_TOK_5457 {
			get { return RC.GetStr("RES_TOK_5457"); }
		}

		[NotNull]
		public static string RES_TOK_5458 {
			get { return RC.GetStr("RES_TOK_5458"); }
		}

		[NotNull]
		public static string RES_TOK_5459 {
			get { return RC.GetStr("RES_TOK_5459"); }
		}

		[NotNull]
		public static string RES_TOK_5460 {
			get { return RC.GetStr("RES_TOK_5460"); }
		}

		[NotNull]
		public static string RES_TOK_5461 {
			get { return RC.GetStr("RES_TOK_5461"); }
		}

		[NotNull]
		public static string RES_TOK_5462 {
			get { return RC.GetStr("RES_TOK_5462"); }
		}

		[NotNull]
		public static string RES_TOK_5463 {
			get { return RC.GetStr("RES_TOK_5463"); }
		}

		[NotNull]
		public static string RES_TOK_5464 {
			get { return RC.GetStr("RES_TOK_5464"); }
		}

		[NotNull]
		public static string RES_TOK_5465 {
			get { return RC.GetStr("RES_TOK_5465"); }
		}

		[NotNull]
		public static string RES_TOK_5466 {
			get { return RC.GetStr("RES_TOK_5466"); }
		}

		[NotNull]
		public static string RES_TOK_5467 {
			get { return RC.GetStr("RES_TOK_5467"); }
		}

		[NotNull]
		public static string RES_TOK_5468 {
			get { return RC.GetStr("RES_TOK_5468"); }
		}

		[NotNull]
		public static string RES_TOK_5469 {
			get { return RC.GetStr("RES_TOK_5469"); }
		}

		[NotNull]
		public static string RES_TOK_5470 {
			get { return RC.GetStr("RES_TOK_5470"); }
		}

		[NotNull]
		public static string RES_TOK_5471 {
			get { return RC.GetStr("RES_TOK_5471"); }
		}

		[NotNull]
		public static string RES_TOK_5472 {
			get { return RC.GetStr("RES_TOK_5472"); }
		}

		[NotNull]
		public static string RES_TOK_5473 {
			get { return RC.GetStr("RES_TOK_5473"); }
		}

		[NotNull]
		public static string RES_TOK_5474 {
			get { return RC.GetStr("RES_TOK_5474"); }
		}

		[NotNull]
		public static string RES_TOK_5475 {
			get { return RC.GetStr("RES_TOK_5475"); }
		}

		[NotNull]
		public static string RES_TOK_5476 {
			get { return RC.GetStr("RES_TOK_5476"); }
		}

		[NotNull]
		public static string RES_TOK_5477 {
			get { return RC.GetStr("RES_TOK_5477"); }
		}

		[NotNull]
		public static string RES_TOK_5478 {
			get { return RC.GetStr("RES_TOK_5478"); }
		}

		[NotNull]
		public static string RES_TOK_5479 {
			get { return RC.GetStr("RES_TOK_5479"); }
		}

		[NotNull]
		public static string RES_TOK_5480 {
			get { return RC.GetStr("RES_TOK_5480"); }
		}

		[NotNull]
		public static string RES_TOK_5481 {
			get { return RC.GetStr("RES_TOK_5481"); }
		}

		[NotNull]
		public static string RES_TOK_5482 {
			get { return RC.GetStr("RES_TOK_5482"); }
		}

		[NotNull]
		public static string RES_TOK_5483 {
			get { return RC.GetStr("RES_TOK_5483"); }
		}

		[NotNull]
		public static string RES_TOK_5484 {
			get { return RC.GetStr("RES_TOK_5484"); }
		}

		[NotNull]
		public static string RES_TOK_5485 {
			get { return RC.GetStr("RES_TOK_5485"); }
		}

		[NotNull]
		public static string RES_TOK_5486 {
			get { return RC.GetStr("RES_TOK_5486"); }
		}

		[NotNull]
		public static string RES_TOK_5487 {
			get { return RC.GetStr("RES_TOK_5487"); }
		}

		[NotNull]
		public static string RES_TOK_5488 {
			get { return RC.GetStr("RES_TOK_5488"); }
		}

		[NotNull]
		public static string RES_TOK_5489 {
			get { return RC.GetStr("RES_TOK_5489"); }
		}

		[NotNull]
		public static string RES_TOK_5490 {
			get { return RC.GetStr("RES_TOK_5490"); }
		}

		[NotNull]
		public static string RES_TOK_5491 {
			get { return RC.GetStr("RES_TOK_5491"); }
		}

		[NotNull]
		public static string RES_TOK_5492 {
			get { return RC.GetStr("RES_TOK_5492"); }
		}

		[NotNull]
		public static string RES_TOK_5493 {
			get { return RC.GetStr("RES_TOK_5493"); }
		}

		[NotNull]
		public static string RES_TOK_5494 {
			get { return RC.GetStr("RES_TOK_5494"); }
		}

		[NotNull]
		public static string RES_TOK_5495 {
			get { return RC.GetStr("RES_TOK_5495"); }
		}

		[NotNull]
		public static string RES_TOK_5496 {
			get { return RC.GetStr("RES_TOK_5496"); }
		}

		[NotNull]
		public static string RES_TOK_5497 {
			get { return RC.GetStr("RES_TOK_5497"); }
		}

		[NotNull]
		public static string RES_TOK_5498 {
			get { return RC.GetStr("RES_TOK_5498"); }
		}

		[NotNull]
		public static string RES_TOK_5499 {
			get { return RC.GetStr("RES_TOK_5499"); }
		}

		/// <summary>
		/// Reading the same property twice calls RC.GetStr twice with the same key. A caller that
		/// needs one stable value across several uses should store the result in a local variable
		/// instead of reading the property repeatedly.
		/// </summary>
		[NotNull]
		public static string RES_TOK_5500 {
			get { return RC.GetStr("RES_TOK_5500"); }
		}

		[NotNull]
		public static string RES_TOK_5501 {
			get { return RC.GetStr("RES_TOK_5501"); }
		}

		[NotNull]
		public static string RES_TOK_5502 {
			get { return RC.GetStr("RES_TOK_5502"); }
		}

		[NotNull]
		public static string RES_TOK_5503 {
			get { return RC.GetStr("RES_TOK_5503"); }
		}

		[NotNull]
		public static string RES_TOK_5504 {
			get { return RC.GetStr("RES_TOK_5504"); }
		}

		[NotNull]
		public static string RES_TOK_5505 {
			get { return RC.GetStr("RES_TOK_5505"); }
		}

		[NotNull]
		public static string RES_TOK_5506 {
			get { return RC.GetStr("RES_TOK_5506"); }
		}

		[NotNull]
		public static string RES_TOK_5507 {
			get { return RC.GetStr("RES_TOK_5507"); }
		}

		[NotNull]
		public static string RES_TOK_5508 {
			get { return RC.GetStr("RES_TOK_5508"); }
		}

		[NotNull]
		public static string RES_TOK_5509 {
			get { return RC.GetStr("RES_TOK_5509"); }
		}

		[NotNull]
		public static string RES_TOK_5510 {
			get { return RC.GetStr("RES_TOK_5510"); }
		}

		[NotNull]
		public static string RES_TOK_5511 {
			get { return RC.GetStr("RES_TOK_5511"); }
		}

		[NotNull]
		public static string RES_TOK_5512 {
			get { return RC.GetStr("RES_TOK_5512"); }
		}

		[NotNull]
		public static string RES_TOK_5513 {
			get { return RC.GetStr("RES_TOK_5513"); }
		}

		[NotNull]
		public static string RES_TOK_5514 {
			get { return RC.GetStr("RES_TOK_5514"); }
		}

		[NotNull]
		public static string RES_TOK_5515 {
			get { return RC.GetStr("RES_TOK_5515"); }
		}

		[NotNull]
		public static string RES_TOK_5516 {
			get { return RC.GetStr("RES_TOK_5516"); }
		}

		[NotNull]
		public static string RES_TOK_5517 {
			get { return RC.GetStr("RES_TOK_5517"); }
		}

		[NotNull]
		public static string RES_TOK_5518 {
			get { return RC.GetStr("RES_TOK_5518"); }
		}

		[NotNull]
		public static string RES_TOK_5519 {
			get { return RC.GetStr("RES_TOK_5519"); }
		}

		[NotNull]
		public static string RES_TOK_5520 {
			get { return RC.GetStr("RES_TOK_5520"); }
		}

		[NotNull]
		public static string RES_TOK_5521 {
			get { return RC.GetStr("RES_TOK_5521"); }
		}

		[NotNull]
		public static string RES_TOK_5522 {
			get { return RC.GetStr("RES_TOK_5522"); }
		}

		[NotNull]
		public static string RES_TOK_5523 {
			get { return RC.GetStr("RES_TOK_5523"); }
		}

		[NotNull]
		public static string RES_TOK_5524 {
			get { return RC.GetStr("RES_TOK_5524"); }
		}

		[NotNull]
		public static string RES_TOK_5525 {
			get { return RC.GetStr("RES_TOK_5525"); }
		}

		[NotNull]
		public static string RES_TOK_5526 {
			get { return RC.GetStr("RES_TOK_5526"); }
		}

		[NotNull]
		public static string RES_TOK_5527 {
			get { return RC.GetStr("RES_TOK_5527"); }
		}

		[NotNull]
		public static string RES_TOK_5528 {
			get { return RC.GetStr("RES_TOK_5528"); }
		}

		[NotNull]
		public static string RES_TOK_5529 {
			get { return RC.GetStr("RES_TOK_5529"); }
		}

		[NotNull]
		public static string RES_TOK_5530 {
			get { return RC.GetStr("RES_TOK_5530"); }
		}

		[NotNull]
		public static string RES_TOK_5531 {
			get { return RC.GetStr("RES_TOK_5531"); }
		}

		[NotNull]
		public static string RES_TOK_5532 {
			get { return RC.GetStr("RES_TOK_5532"); }
		}

		[NotNull]
		public static string RES_TOK_5533 {
			get { return RC.GetStr("RES_TOK_5533"); }
		}

		[NotNull]
		public static string RES_TOK_5534 {
			get { return RC.GetStr("RES_TOK_5534"); }
		}

		[NotNull]
		public static string RES_TOK_5535 {
			get { return RC.GetStr("RES_TOK_5535"); }
		}

		[NotNull]
		public static string RES_TOK_5536 {
			get { return RC.GetStr("RES_TOK_5536"); }
		}

		[NotNull]
		public static string RES_TOK_5537 {
			get { return RC.GetStr("RES_TOK_5537"); }
		}

		[NotNull]
		public static string RES_TOK_5538 {
			get { return RC.GetStr("RES_TOK_5538"); }
		}

		[NotNull]
		public static string RES_TOK_5539 {
			get { return RC.GetStr("RES_TOK_5539"); }
		}

		[NotNull]
		public static string RES_TOK_5540 {
			get { return RC.GetStr("RES_TOK_5540"); }
		}

		[NotNull]
		public static string RES_TOK_5541 {
			get { return RC.GetStr("RES_TOK_5541"); }
		}

		[NotNull]
		public static string RES_TOK_5542 {
			get { return RC.GetStr("RES_TOK_5542"); }
		}

		[NotNull]
		public static string RES_TOK_5543 {
			get { return RC.GetStr("RES_TOK_5543"); }
		}

		[NotNull]
		public static string RES_TOK_5544 {
			get { return RC.GetStr("RES_TOK_5544"); }
		}

		[NotNull]
		public static string RES_TOK_5545 {
			get { return RC.GetStr("RES_TOK_5545"); }
		}

		[NotNull]
		public static string RES_TOK_5546 {
			get { return RC.GetStr("RES_TOK_5546"); }
		}

		[NotNull]
		public static string RES_TOK_5547 {
			get { return RC.GetStr("RES_TOK_5547"); }
		}

		[NotNull]
		public static string RES_TOK_5548 {
			get { return RC.GetStr("RES_TOK_5548"); }
		}

		[NotNull]
		public static string RES_TOK_5549 {
			get { return RC.GetStr("RES_TOK_5549"); }
		}

		[NotNull]
		public static string RES_TOK_5550 {
			get { return RC.GetStr("RES_TOK_5550"); }
		}

		[NotNull]
		public static string RES_TOK_5551 {
			get { return RC.GetStr("RES_TOK_5551"); }
		}

		[NotNull]
		public static string RES_TOK_5552 {
			get { return RC.GetStr("RES_TOK_5552"); }
		}

		[NotNull]
		public static string RES_TOK_5553 {
			get { return RC.GetStr("RES_TOK_5553"); }
		}

		[NotNull]
		public static string RES_TOK_5554 {
			get { return RC.GetStr("RES_TOK_5554"); }
		}

		[NotNull]
		public static string RES_TOK_5555 {
			get { return RC.GetStr("RES_TOK_5555"); }
		}

		[NotNull]
		public static string RES_TOK_5556 {
			get { return RC.GetStr("RES_TOK_5556"); }
		}

		[NotNull]
		public static string RES_TOK_5557 {
			get { return RC.GetStr("RES_TOK_5557"); }
		}

		[NotNull]
		public static string RES_TOK_5558 {
			get { return RC.GetStr("RES_TOK_5558"); }
		}

		[NotNull]
		public static string RES_TOK_5559 {
			get { return RC.GetStr("RES_TOK_5559"); }
		}

		[NotNull]
		public static string RES_TOK_5560 {
			get { return RC.GetStr("RES_TOK_5560"); }
		}

		[NotNull]
		public static string RES_TOK_5561 {
			get { return RC.GetStr("RES_TOK_5561"); }
		}

		[NotNull]
		public static string RES_TOK_5562 {
			get { return RC.GetStr("RES_TOK_5562"); }
		}

		[NotNull]
		public static string RES_TOK_5563 {
			get { return RC.GetStr("RES_TOK_5563"); }
		}

		[NotNull]
		public static string RES_TOK_5564 {
			get { return RC.GetStr("RES_TOK_5564"); }
		}

		[NotNull]
		public static string RES_TOK_5565 {
			get { return RC.GetStr("RES_TOK_5565"); }
		}

		[NotNull]
		public static string RES_TOK_5566 {
			get { return RC.GetStr("RES_TOK_5566"); }
		}

		[NotNull]
		public static string RES_TOK_5567 {
			get { return RC.GetStr("RES_TOK_5567"); }
		}

		[NotNull]
		public static string RES_TOK_5568 {
			get { return RC.GetStr("RES_TOK_5568"); }
		}

		[NotNull]
		public static string RES_TOK_5569 {
			get { return RC.GetStr("RES_TOK_5569"); }
		}

		[NotNull]
		public static string RES_TOK_5570 {
			get { return RC.GetStr("RES_TOK_5570"); }
		}

		[NotNull]
		public static string RES_TOK_5571 {
			get { return RC.GetStr("RES_TOK_5571"); }
		}

		[NotNull]
		public static string RES_TOK_5572 {
			get { return RC.GetStr("RES_TOK_5572"); }
		}

		[NotNull]
		public static string RES_TOK_5573 {
			get { return RC.GetStr("RES_TOK_5573"); }
		}

		[NotNull]
		public static string RES_TOK_5574 {
			get { return RC.GetStr("RES_TOK_5574"); }
		}

		[NotNull]
		public static string RES_TOK_5575 {
			get { return RC.GetStr("RES_TOK_5575"); }
		}

		[NotNull]
		public static string RES_TOK_5576 {
			get { return RC.GetStr("RES_TOK_5576"); }
		}

		/// <summary>
		/// RS is a static partial class, so members may be declared in other parts of it as well. A
		/// property added in any part must use a name that no existing member already uses, because
		/// duplicate member names across the parts of a partial class are a compile error.
		/// </summary>
		[NotNull]
		public static string RES_TOK_5577 {
			get { return RC.GetStr("RES_TOK_5577"); }
		}
	}
}
