/*
 * Exposes a block of string tokens as static read-only properties on RS. Each getter hands a key
 * to RC.GetStr and returns that call's result unchanged, with no check, fallback or formatting
 * applied here. Nothing is stored in this file, so every read makes a fresh call, the properties
 * share no state, and they can be read in any order. The 283 declarations are sorted by the
 * ordinal order of their names rather than by numeric value. That is why three-digit names such as
 * RES_TOK_546 and two-digit names such as RES_TOK_55 sit among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Every property follows this shape: a static get-only property whose body calls RC.GetStr
        /// with a string literal spelled exactly like the property's own name, so RES_TOK_5457
        /// looks up "RES_TOK_5457". The compiler does not tie the literal to the name. Renaming the
        /// property leaves the key it passes unchanged, and editing only the literal makes the
        /// property fetch a different entry while callers still compile.
        /// </summary>
        public static string RES_TOK_5457 { get { return RC.GetStr("RES_TOK_5457"); } }
        /// <summary>
        /// Neighbouring literals differ only in their last characters. A copied line that keeps the
        /// previous literal would silently return the previous token's entry. In this file each
        /// literal matches its own property name, and no two properties pass the same key.
        /// </summary>
        public static string RES_TOK_5458 { get { return RC.GetStr("RES_TOK_5458"); } }
        public static string RES_TOK_5459 { get { return RC.GetStr("RES_TOK_5459"); } }
        /// <summary>
        /// RES_TOK_546 comes after RES_TOK_5459 by ordinal comparison. After the shared
        /// "RES_TOK_54", the next characters are '5' in 5459 and '6' in 546, and '5' sorts first.
        /// It comes before RES_TOK_5460 because "RES_TOK_546" is a prefix of "RES_TOK_5460", and a
        /// shorter prefix sorts ahead.
        /// </summary>
        public static string RES_TOK_546 { get { return RC.GetStr("RES_TOK_546"); } }
        public static string RES_TOK_5460 { get { return RC.GetStr("RES_TOK_5460"); } }
        public static string RES_TOK_5461 { get { return RC.GetStr("RES_TOK_5461"); } }
        public static string RES_TOK_5462 { get { return RC.GetStr("RES_TOK_5462"); } }
        public static string RES_TOK_5463 { get { return RC.GetStr("RES_TOK_5463"); } }
        public static string RES_TOK_5464 { get { return RC.GetStr("RES_TOK_5464"); } }
        public static string RES_TOK_5465 { get { return RC.GetStr("RES_TOK_5465"); } }
        public static string RES_TOK_5466 { get { return RC.GetStr("RES_TOK_5466"); } }
        public static string RES_TOK_5467 { get { return RC.GetStr("RES_TOK_5467"); } }
        public static string RES_TOK_5468 { get { return RC.GetStr("RES_TOK_5468"); } }
        public static string RES_TOK_5469 { get { return RC.GetStr("RES_TOK_5469"); } }
        /// <summary>
        /// The same rule places each three-digit name straight after the four-digit run it
        /// prefixes. For example, RES_TOK_5469 precedes RES_TOK_547 because '6' &lt; '7' at the
        /// fourth digit, and RES_TOK_547 precedes RES_TOK_5470 as its prefix. Declaration order has
        /// no effect on behaviour in C#. It only keeps the file easy to scan and merge, so a new
        /// token belongs at its ordinal position.
        /// </summary>
        public static string RES_TOK_547 { get { return RC.GetStr("RES_TOK_547"); } }
        public static string RES_TOK_5470 { get { return RC.GetStr("RES_TOK_5470"); } }
        public static string RES_TOK_5471 { get { return RC.GetStr("RES_TOK_5471"); } }
        public static string RES_TOK_5472 { get { return RC.GetStr("RES_TOK_5472"); } }
        public static string RES_TOK_5473 { get { return RC.GetStr("RES_TOK_5473"); } }
        public static string RES_TOK_5474 { get { return RC.GetStr("RES_TOK_5474"); } }
        public static string RES_TOK_5475 { get { return RC.GetStr("RES_TOK_5475"); } }
        public static string RES_TOK_5476 { get { return RC.GetStr("RES_TOK_5476"); } }
        public static string RES_TOK_5477 { get { return RC.GetStr("RES_TOK_5477"); } }
        public static string RES_TOK_5478 { get { return RC.GetStr("RES_TOK_5478"); } }
        public static string RES_TOK_5479 { get { return RC.GetStr("RES_TOK_5479"); } }
        public static string RES_TOK_548 { get { return RC.GetStr("RES_TOK_548"); } }
        public static string RES_TOK_5480 { get { return RC.GetStr("RES_TOK_5480"); } }
        public static string RES_TOK_5481 { get { return RC.GetStr("RES_TOK_5481"); } }
        public static string RES_TOK_5482 { get { return RC.GetStr("RES_TOK_5482"); } }
        public static string RES_TOK_5483 { get { return RC.GetStr("RES_TOK_5483"); } }
        public static string RES_TOK_5484 { get { return RC.GetStr("RES_TOK_5484"); } }
        public static string RES_TOK_5485 { get { return RC.GetStr("RES_TOK_5485"); } }
        public static string RES_TOK_5486 { get { return RC.GetStr("RES_TOK_5486"); } }
        public static string RES_TOK_5487 { get { return RC.GetStr("RES_TOK_5487"); } }
        public static string RES_TOK_5488 { get { return RC.GetStr("RES_TOK_5488"); } }
        public static string RES_TOK_5489 { get { return RC.GetStr("RES_TOK_5489"); } }
        /// <summary>
        /// Each three-digit property from RES_TOK_546 to RES_TOK_571 appears once, which is 26 in
        /// all. Each follows the same pattern of passing its own name as the key.
        /// </summary>
        public static string RES_TOK_549 { get { return RC.GetStr("RES_TOK_549"); } }
        public static string RES_TOK_5490 { get { return RC.GetStr("RES_TOK_5490"); } }
        public static string RES_TOK_5491 { get { return RC.GetStr("RES_TOK_5491"); } }
        public static string RES_TOK_5492 { get { return RC.GetStr("RES_TOK_5492"); } }
        public static string RES_TOK_5493 { get { return RC.GetStr("RES_TOK_5493"); } }
        public static string RES_TOK_5494 { get { return RC.GetStr("RES_TOK_5494"); } }
        public static string RES_TOK_5495 { get { return RC.GetStr("RES_TOK_5495"); } }
        public static string RES_TOK_5496 { get { return RC.GetStr("RES_TOK_5496"); } }
        public static string RES_TOK_5497 { get { return RC.GetStr("RES_TOK_5497"); } }
        public static string RES_TOK_5498 { get { return RC.GetStr("RES_TOK_5498"); } }
        public static string RES_TOK_5499 { get { return RC.GetStr("RES_TOK_5499"); } }
        /// <summary>
        /// RES_TOK_55 follows RES_TOK_5499. After "RES_TOK_5", the next characters are '4' and '5',
        /// so every 54xx name sorts first. "RES_TOK_55" is then a prefix of every later 55-name, so
        /// it leads them all.
        /// </summary>
        public static string RES_TOK_55 { get { return RC.GetStr("RES_TOK_55"); } }
        /// <summary>
        /// RES_TOK_550 sorts after RES_TOK_55 as a longer string with that prefix. It sorts before
        /// RES_TOK_5500 because it is itself a prefix of that name.
        /// </summary>
        public static string RES_TOK_550 { get { return RC.GetStr("RES_TOK_550"); } }
        public static string RES_TOK_5500 { get { return RC.GetStr("RES_TOK_5500"); } }
        public static string RES_TOK_5501 { get { return RC.GetStr("RES_TOK_5501"); } }
        public static string RES_TOK_5502 { get { return RC.GetStr("RES_TOK_5502"); } }
        public static string RES_TOK_5503 { get { return RC.GetStr("RES_TOK_5503"); } }
        public static string RES_TOK_5504 { get { return RC.GetStr("RES_TOK_5504"); } }
        public static string RES_TOK_5505 { get { return RC.GetStr("RES_TOK_5505"); } }
        public static string RES_TOK_5506 { get { return RC.GetStr("RES_TOK_5506"); } }
        public static string RES_TOK_5507 { get { return RC.GetStr("RES_TOK_5507"); } }
        public static string RES_TOK_5508 { get { return RC.GetStr("RES_TOK_5508"); } }
        public static string RES_TOK_5509 { get { return RC.GetStr("RES_TOK_5509"); } }
        /// <summary>
        /// RES_TOK_551 lands after RES_TOK_5509, not after RES_TOK_550. At the third digit, '1' in
        /// 551 beats '0' in 5509, so the whole 5500–5509 run comes first. The same step repeats
        /// every ten lines through RES_TOK_559.
        /// </summary>
        public static string RES_TOK_551 { get { return RC.GetStr("RES_TOK_551"); } }
        public static string RES_TOK_5510 { get { return RC.GetStr("RES_TOK_5510"); } }
        public static string RES_TOK_5511 { get { return RC.GetStr("RES_TOK_5511"); } }
        public static string RES_TOK_5512 { get { return RC.GetStr("RES_TOK_5512"); } }
        public static string RES_TOK_5513 { get { return RC.GetStr("RES_TOK_5513"); } }
        public static string RES_TOK_5514 { get { return RC.GetStr("RES_TOK_5514"); } }
        public static string RES_TOK_5515 { get { return RC.GetStr("RES_TOK_5515"); } }
        public static string RES_TOK_5516 { get { return RC.GetStr("RES_TOK_5516"); } }
        public static string RES_TOK_5517 { get { return RC.GetStr("RES_TOK_5517"); } }
        public static string RES_TOK_5518 { get { return RC.GetStr("RES_TOK_5518"); } }
        public static string RES_TOK_5519 { get { return RC.GetStr("RES_TOK_5519"); } }
        public static string RES_TOK_552 { get { return RC.GetStr("RES_TOK_552"); } }
        public static string RES_TOK_5520 { get { return RC.GetStr("RES_TOK_5520"); } }
        public static string RES_TOK_5521 { get { return RC.GetStr("RES_TOK_5521"); } }
        public static string RES_TOK_5522 { get { return RC.GetStr("RES_TOK_5522"); } }
        public static string RES_TOK_5523 { get { return RC.GetStr("RES_TOK_5523"); } }
        public static string RES_TOK_5524 { get { return RC.GetStr("RES_TOK_5524"); } }
        public static string RES_TOK_5525 { get { return RC.GetStr("RES_TOK_5525"); } }
        public static string RES_TOK_5526 { get { return RC.GetStr("RES_TOK_5526"); } }
        public static string RES_TOK_5527 { get { return RC.GetStr("RES_TOK_5527"); } }
        public static string RES_TOK_5528 { get { return RC.GetStr("RES_TOK_5528"); } }
        public static string RES_TOK_5529 { get { return RC.GetStr("RES_TOK_5529"); } }
        public static string RES_TOK_553 { get { return RC.GetStr("RES_TOK_553"); } }
        public static string RES_TOK_5530 { get { return RC.GetStr("RES_TOK_5530"); } }
        public static string RES_TOK_5531 { get { return RC.GetStr("RES_TOK_5531"); } }
        public static string RES_TOK_5532 { get { return RC.GetStr("RES_TOK_5532"); } }
        public static string RES_TOK_5533 { get { return RC.GetStr("RES_TOK_5533"); } }
        public static string RES_TOK_5534 { get { return RC.GetStr("RES_TOK_5534"); } }
        public static string RES_TOK_5535 { get { return RC.GetStr("RES_TOK_5535"); } }
        public static string RES_TOK_5536 { get { return RC.GetStr("RES_TOK_5536"); } }
        public static string RES_TOK_5537 { get { return RC.GetStr("RES_TOK_5537"); } }
        public static string RES_TOK_5538 { get { return RC.GetStr("RES_TOK_5538"); } }
        public static string RES_TOK_5539 { get { return RC.GetStr("RES_TOK_5539"); } }
        public static string RES_TOK_554 { get { return RC.GetStr("RES_TOK_554"); } }
        public static string RES_TOK_5540 { get { return RC.GetStr("RES_TOK_5540"); } }
        public static string RES_TOK_5541 { get { return RC.GetStr("RES_TOK_5541"); } }
        public static string RES_TOK_5542 { get { return RC.GetStr("RES_TOK_5542"); } }
        public static string RES_TOK_5543 { get { return RC.GetStr("RES_TOK_5543"); } }
        public static string RES_TOK_5544 { get { return RC.GetStr("RES_TOK_5544"); } }
        public static string RES_TOK_5545 { get { return RC.GetStr("RES_TOK_5545"); } }
        public static string RES_TOK_5546 { get { return RC.GetStr("RES_TOK_5546"); } }
        public static string RES_TOK_5547 { get { return RC.GetStr("RES_TOK_5547"); } }
        public static string RES_TOK_5548 { get { return RC.GetStr("RES_TOK_5548"); } }
        public static string RES_TOK_5549 { get { return RC.GetStr("RES_TOK_5549"); } }
        public static string RES_TOK_555 { get { return RC.GetStr("RES_TOK_555"); } }
        public static string RES_TOK_5550 { get { return RC.GetStr("RES_TOK_5550"); } }
        public static string RES_TOK_5551 { get { return RC.GetStr("RES_TOK_5551"); } }
        public static string RES_TOK_5552 { get { return RC.GetStr("RES_TOK_5552"); } }
        public static string RES_TOK_5553 { get { return RC.GetStr("RES_TOK_5553"); } }
        public static string RES_TOK_5554 { get { return RC.GetStr("RES_TOK_5554"); } }
        public static string RES_TOK_5555 { get { return RC.GetStr("RES_TOK_5555"); } }
        public static string RES_TOK_5556 { get { return RC.GetStr("RES_TOK_5556"); } }
        public static string RES_TOK_5557 { get { return RC.GetStr("RES_TOK_5557"); } }
        public static string RES_TOK_5558 { get { return RC.GetStr("RES_TOK_5558"); } }
        public static string RES_TOK_5559 { get { return RC.GetStr("RES_TOK_5559"); } }
        public static string RES_TOK_556 { get { return RC.GetStr("RES_TOK_556"); } }
        public static string RES_TOK_5560 { get { return RC.GetStr("RES_TOK_5560"); } }
        public static string RES_TOK_5561 { get { return RC.GetStr("RES_TOK_5561"); } }
        public static string RES_TOK_5562 { get { return RC.GetStr("RES_TOK_5562"); } }
        public static string RES_TOK_5563 { get { return RC.GetStr("RES_TOK_5563"); } }
        public static string RES_TOK_5564 { get { return RC.GetStr("RES_TOK_5564"); } }
        public static string RES_TOK_5565 { get { return RC.GetStr("RES_TOK_5565"); } }
        public static string RES_TOK_5566 { get { return RC.GetStr("RES_TOK_5566"); } }
        public static string RES_TOK_5567 { get { return RC.GetStr("RES_TOK_5567"); } }
        public static string RES_TOK_5568 { get { return RC.GetStr("RES_TOK_5568"); } }
        public static string RES_TOK_5569 { get { return RC.GetStr("RES_TOK_5569"); } }
        public static string RES_TOK_557 { get { return RC.GetStr("RES_TOK_557"); } }
        public static string RES_TOK_5570 { get { return RC.GetStr("RES_TOK_5570"); } }
        public static string RES_TOK_5571 { get { return RC.GetStr("RES_TOK_5571"); } }
        public static string RES_TOK_5572 { get { return RC.GetStr("RES_TOK_5572"); } }
        public static string RES_TOK_5573 { get { return RC.GetStr("RES_TOK_5573"); } }
        public static string RES_TOK_5574 { get { return RC.GetStr("RES_TOK_5574"); } }
        public static string RES_TOK_5575 { get { return RC.GetStr("RES_TOK_5575"); } }
        public static string RES_TOK_5576 { get { return RC.GetStr("RES_TOK_5576"); } }
        public static string RES_TOK_5577 { get { return RC.GetStr("RES_TOK_5577"); } }
        public static string RES_TOK_5578 { get { return RC.GetStr("RES_TOK_5578"); } }
        public static string RES_TOK_5579 { get { return RC.GetStr("RES_TOK_5579"); } }
        public static string RES_TOK_558 { get { return RC.GetStr("RES_TOK_558"); } }
        public static string RES_TOK_5580 { get { return RC.GetStr("RES_TOK_5580"); } }
        public static string RES_TOK_5581 { get { return RC.GetStr("RES_TOK_5581"); } }
        public static string RES_TOK_5582 { get { return RC.GetStr("RES_TOK_5582"); } }
        public static string RES_TOK_5583 { get { return RC.GetStr("RES_TOK_5583"); } }
        public static string RES_TOK_5584 { get { return RC.GetStr("RES_TOK_5584"); } }
        public static string RES_TOK_5585 { get { return RC.GetStr("RES_TOK_5585"); } }
        public static string RES_TOK_5586 { get { return RC.GetStr("RES_TOK_5586"); } }
        public static string RES_TOK_5587 { get { return RC.GetStr("RES_TOK_5587"); } }
        public static string RES_TOK_5588 { get { return RC.GetStr("RES_TOK_5588"); } }
        public static string RES_TOK_5589 { get { return RC.GetStr("RES_TOK_5589"); } }
        public static string RES_TOK_559 { get { return RC.GetStr("RES_TOK_559"); } }
        public static string RES_TOK_5590 { get { return RC.GetStr("RES_TOK_5590"); } }
        public static string RES_TOK_5591 { get { return RC.GetStr("RES_TOK_5591"); } }
        public static string RES_TOK_5592 { get { return RC.GetStr("RES_TOK_5592"); } }
        public static string RES_TOK_5593 { get { return RC.GetStr("RES_TOK_5593"); } }
        public static string RES_TOK_5594 { get { return RC.GetStr("RES_TOK_5594"); } }
        public static string RES_TOK_5595 { get { return RC.GetStr("RES_TOK_5595"); } }
        public static string RES_TOK_5596 { get { return RC.GetStr("RES_TOK_5596"); } }
        public static string RES_TOK_5597 { get { return RC.GetStr("RES_TOK_5597"); } }
        public static string RES_TOK_5598 { get { return RC.GetStr("RES_TOK_5598"); } }
        public static string RES_TOK_5599 { get { return RC.GetStr("RES_TOK_5599"); } }
        /// <summary>
        /// RES_TOK_56 opens the 56-range just as RES_TOK_55 opened the 55-range. It follows
        /// RES_TOK_5599 ('5' &lt; '6' at the second digit) and comes before RES_TOK_560 and
        /// RES_TOK_5600, which share its prefix.
        /// </summary>
        public static string RES_TOK_56 { get { return RC.GetStr("RES_TOK_56"); } }
        /// <summary>
        /// The getter body is a plain expression with no local variables or branches. Whatever
        /// RC.GetStr yields for "RES_TOK_560" is exactly what the caller receives on every read.
        /// </summary>
        public static string RES_TOK_560 { get { return RC.GetStr("RES_TOK_560"); } }
        public static string RES_TOK_5600 { get { return RC.GetStr("RES_TOK_5600"); } }
        public static string RES_TOK_5601 { get { return RC.GetStr("RES_TOK_5601"); } }
        public static string RES_TOK_5602 { get { return RC.GetStr("RES_TOK_5602"); } }
        public static string RES_TOK_5603 { get { return RC.GetStr("RES_TOK_5603"); } }
        public static string RES_TOK_5604 { get { return RC.GetStr("RES_TOK_5604"); } }
        public static string RES_TOK_5605 { get { return RC.GetStr("RES_TOK_5605"); } }
        public static string RES_TOK_5606 { get { return RC.GetStr("RES_TOK_5606"); } }
        public static string RES_TOK_5607 { get { return RC.GetStr("RES_TOK_5607"); } }
        public static string RES_TOK_5608 { get { return RC.GetStr("RES_TOK_5608"); } }
        public static string RES_TOK_5609 { get { return RC.GetStr("RES_TOK_5609"); } }
        public static string RES_TOK_561 { get { return RC.GetStr("RES_TOK_561"); } }
        public static string RES_TOK_5610 { get { return RC.GetStr("RES_TOK_5610"); } }
        public static string RES_TOK_5611 { get { return RC.GetStr("RES_TOK_5611"); } }
        public static string RES_TOK_5612 { get { return RC.GetStr("RES_TOK_5612"); } }
        public static string RES_TOK_5613 { get { return RC.GetStr("RES_TOK_5613"); } }
        public static string RES_TOK_5614 { get { return RC.GetStr("RES_TOK_5614"); } }
        public static string RES_TOK_5615 { get { return RC.GetStr("RES_TOK_5615"); } }
        public static string RES_TOK_5616 { get { return RC.GetStr("RES_TOK_5616"); } }
        public static string RES_TOK_5617 { get { return RC.GetStr("RES_TOK_5617"); } }
        public static string RES_TOK_5618 { get { return RC.GetStr("RES_TOK_5618"); } }
        public static string RES_TOK_5619 { get { return RC.GetStr("RES_TOK_5619"); } }
        public static string RES_TOK_562 { get { return RC.GetStr("RES_TOK_562"); } }
        public static string RES_TOK_5620 { get { return RC.GetStr("RES_TOK_5620"); } }
        public static string RES_TOK_5621 { get { return RC.GetStr("RES_TOK_5621"); } }
        public static string RES_TOK_5622 { get { return RC.GetStr("RES_TOK_5622"); } }
        public static string RES_TOK_5623 { get { return RC.GetStr("RES_TOK_5623"); } }
        public static string RES_TOK_5624 { get { return RC.GetStr("RES_TOK_5624"); } }
        public static string RES_TOK_5625 { get { return RC.GetStr("RES_TOK_5625"); } }
        public static string RES_TOK_5626 { get { return RC.GetStr("RES_TOK_5626"); } }
        public static string RES_TOK_5627 { get { return RC.GetStr("RES_TOK_5627"); } }
        public static string RES_TOK_5628 { get { return RC.GetStr("RES_TOK_5628"); } }
        public static string RES_TOK_5629 { get { return RC.GetStr("RES_TOK_5629"); } }
        public static string RES_TOK_563 { get { return RC.GetStr("RES_TOK_563"); } }
        public static string RES_TOK_5630 { get { return RC.GetStr("RES_TOK_5630"); } }
        public static string RES_TOK_5631 { get { return RC.GetStr("RES_TOK_5631"); } }
        public static string RES_TOK_5632 { get { return RC.GetStr("RES_TOK_5632"); } }
        public static string RES_TOK_5633 { get { return RC.GetStr("RES_TOK_5633"); } }
        public static string RES_TOK_5634 { get { return RC.GetStr("RES_TOK_5634"); } }
        public static string RES_TOK_5635 { get { return RC.GetStr("RES_TOK_5635"); } }
        public static string RES_TOK_5636 { get { return RC.GetStr("RES_TOK_5636"); } }
        public static string RES_TOK_5637 { get { return RC.GetStr("RES_TOK_5637"); } }
        public static string RES_TOK_5638 { get { return RC.GetStr("RES_TOK_5638"); } }
        public static string RES_TOK_5639 { get { return RC.GetStr("RES_TOK_5639"); } }
        public static string RES_TOK_564 { get { return RC.GetStr("RES_TOK_564"); } }
        public static string RES_TOK_5640 { get { return RC.GetStr("RES_TOK_5640"); } }
        public static string RES_TOK_5641 { get { return RC.GetStr("RES_TOK_5641"); } }
        public static string RES_TOK_5642 { get { return RC.GetStr("RES_TOK_5642"); } }
        public static string RES_TOK_5643 { get { return RC.GetStr("RES_TOK_5643"); } }
        public static string RES_TOK_5644 { get { return RC.GetStr("RES_TOK_5644"); } }
        public static string RES_TOK_5645 { get { return RC.GetStr("RES_TOK_5645"); } }
        public static string RES_TOK_5646 { get { return RC.GetStr("RES_TOK_5646"); } }
        public static string RES_TOK_5647 { get { return RC.GetStr("RES_TOK_5647"); } }
        public static string RES_TOK_5648 { get { return RC.GetStr("RES_TOK_5648"); } }
        public static string RES_TOK_5649 { get { return RC.GetStr("RES_TOK_5649"); } }
        public static string RES_TOK_565 { get { return RC.GetStr("RES_TOK_565"); } }
        public static string RES_TOK_5650 { get { return RC.GetStr("RES_TOK_5650"); } }
        public static string RES_TOK_5651 { get { return RC.GetStr("RES_TOK_5651"); } }
        public static string RES_TOK_5652 { get { return RC.GetStr("RES_TOK_5652"); } }
        public static string RES_TOK_5653 { get { return RC.GetStr("RES_TOK_5653"); } }
        public static string RES_TOK_5654 { get { return RC.GetStr("RES_TOK_5654"); } }
        public static string RES_TOK_5655 { get { return RC.GetStr("RES_TOK_5655"); } }
        public static string RES_TOK_5656 { get { return RC.GetStr("RES_TOK_5656"); } }
        public static string RES_TOK_5657 { get { return RC.GetStr("RES_TOK_5657"); } }
        public static string RES_TOK_5658 { get { return RC.GetStr("RES_TOK_5658"); } }
        public static string RES_TOK_5659 { get { return RC.GetStr("RES_TOK_5659"); } }
        public static string RES_TOK_566 { get { return RC.GetStr("RES_TOK_566"); } }
        public static string RES_TOK_5660 { get { return RC.GetStr("RES_TOK_5660"); } }
        public static string RES_TOK_5661 { get { return RC.GetStr("RES_TOK_5661"); } }
        public static string RES_TOK_5662 { get { return RC.GetStr("RES_TOK_5662"); } }
        public static string RES_TOK_5663 { get { return RC.GetStr("RES_TOK_5663"); } }
        public static string RES_TOK_5664 { get { return RC.GetStr("RES_TOK_5664"); } }
        public static string RES_TOK_5665 { get { return RC.GetStr("RES_TOK_5665"); } }
        public static string RES_TOK_5666 { get { return RC.GetStr("RES_TOK_5666"); } }
        public static string RES_TOK_5667 { get { return RC.GetStr("RES_TOK_5667"); } }
        public static string RES_TOK_5668 { get { return RC.GetStr("RES_TOK_5668"); } }
        public static string RES_TOK_5669 { get { return RC.GetStr("RES_TOK_5669"); } }
        public static string RES_TOK_567 { get { return RC.GetStr("RES_TOK_567"); } }
        public static string RES_TOK_5670 { get { return RC.GetStr("RES_TOK_5670"); } }
        public static string RES_TOK_5671 { get { return RC.GetStr("RES_TOK_5671"); } }
        public static string RES_TOK_5672 { get { return RC.GetStr("RES_TOK_5672"); } }
        public static string RES_TOK_5673 { get { return RC.GetStr("RES_TOK_5673"); } }
        public static string RES_TOK_5674 { get { return RC.GetStr("RES_TOK_5674"); } }
        public static string RES_TOK_5675 { get { return RC.GetStr("RES_TOK_5675"); } }
        public static string RES_TOK_5676 { get { return RC.GetStr("RES_TOK_5676"); } }
        public static string RES_TOK_5677 { get { return RC.GetStr("RES_TOK_5677"); } }
        public static string RES_TOK_5678 { get { return RC.GetStr("RES_TOK_5678"); } }
        public static string RES_TOK_5679 { get { return RC.GetStr("RES_TOK_5679"); } }
        public static string RES_TOK_568 { get { return RC.GetStr("RES_TOK_568"); } }
        public static string RES_TOK_5680 { get { return RC.GetStr("RES_TOK_5680"); } }
        public static string RES_TOK_5681 { get { return RC.GetStr("RES_TOK_5681"); } }
        public static string RES_TOK_5682 { get { return RC.GetStr("RES_TOK_5682"); } }
        public static string RES_TOK_5683 { get { return RC.GetStr("RES_TOK_5683"); } }
        public static string RES_TOK_5684 { get { return RC.GetStr("RES_TOK_5684"); } }
        public static string RES_TOK_5685 { get { return RC.GetStr("RES_TOK_5685"); } }
        public static string RES_TOK_5686 { get { return RC.GetStr("RES_TOK_5686"); } }
        public static string RES_TOK_5687 { get { return RC.GetStr("RES_TOK_5687"); } }
        public static string RES_TOK_5688 { get { return RC.GetStr("RES_TOK_5688"); } }
        public static string RES_TOK_5689 { get { return RC.GetStr("RES_TOK_5689"); } }
        public static string RES_TOK_569 { get { return RC.GetStr("RES_TOK_569"); } }
        public static string RES_TOK_5690 { get { return RC.GetStr("RES_TOK_5690"); } }
        public static string RES_TOK_5691 { get { return RC.GetStr("RES_TOK_5691"); } }
        public static string RES_TOK_5692 { get { return RC.GetStr("RES_TOK_5692"); } }
        public static string RES_TOK_5693 { get { return RC.GetStr("RES_TOK_5693"); } }
        public static string RES_TOK_5694 { get { return RC.GetStr("RES_TOK_5694"); } }
        public static string RES_TOK_5695 { get { return RC.GetStr("RES_TOK_5695"); } }
        public static string RES_TOK_5696 { get { return RC.GetStr("RES_TOK_5696"); } }
        public static string RES_TOK_5697 { get { return RC.GetStr("RES_TOK_5697"); } }
        public static string RES_TOK_5698 { get { return RC.GetStr("RES_TOK_5698"); } }
        public static string RES_TOK_5699 { get { return RC.GetStr("RES_TOK_5699"); } }
        /// <summary>
        /// RES_TOK_57 opens the last range in this file. It follows RES_TOK_5699 and precedes
        /// RES_TOK_570 by the same prefix rule traced for RES_TOK_55 and RES_TOK_56.
        /// </summary>
        public static string RES_TOK_57 { get { return RC.GetStr("RES_TOK_57"); } }
        /// <summary>
        /// The getter makes no comparison against any other token, so reading this property never
        /// depends on having read a neighbouring one first.
        /// </summary>
        public static string RES_TOK_570 { get { return RC.GetStr("RES_TOK_570"); } }
        public static string RES_TOK_5700 { get { return RC.GetStr("RES_TOK_5700"); } }
        public static string RES_TOK_5701 { get { return RC.GetStr("RES_TOK_5701"); } }
        public static string RES_TOK_5702 { get { return RC.GetStr("RES_TOK_5702"); } }
        public static string RES_TOK_5703 { get { return RC.GetStr("RES_TOK_5703"); } }
        public static string RES_TOK_5704 { get { return RC.GetStr("RES_TOK_5704"); } }
        public static string RES_TOK_5705 { get { return RC.GetStr("RES_TOK_5705"); } }
        public static string RES_TOK_5706 { get { return RC.GetStr("RES_TOK_5706"); } }
        public static string RES_TOK_5707 { get { return RC.GetStr("RES_TOK_5707"); } }
        public static string RES_TOK_5708 { get { return RC.GetStr("RES_TOK_5708"); } }
        public static string RES_TOK_5709 { get { return RC.GetStr("RES_TOK_5709"); } }
        /// <summary>
        /// RES_TOK_571 sorts ahead of RES_TOK_5710 because it is that name's prefix. This keeps the
        /// three-digit run ending one line before the final four-digit property.
        /// </summary>
        public static string RES_TOK_571 { get { return RC.GetStr("RES_TOK_571"); } }
        /// <summary>
        /// RES_TOK_5710 is the last name in this block's ordinal range, which spans RES_TOK_5457
        /// through RES_TOK_5710: 254 four-digit, 26 three-digit and 3 two-digit names. A token that
        /// sorts later, such as RES_TOK_5711 or RES_TOK_572, falls outside that range.
        /// </summary>
        public static string RES_TOK_5710 { get { return RC.GetStr("RES_TOK_5710"); } }
    }
}
