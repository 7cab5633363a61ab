/*
 * Exposes text entries as static read-only properties of the partial class RS, each getter handing
 * one fixed key to RC.GetStr. No value is stored in this class, so every read calls RC.GetStr
 * again and returns whatever it gives at that moment. The properties share no state and can be
 * read in any order. Across the three runs in this class there are 181 + 2 + 18 = 201 properties.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        /// <summary>
        /// Each entry passes RC.GetStr a literal that is exactly the property's own name. Keep the
        /// two identical. Renaming the property without the literal, or changing one digit of the
        /// literal, still compiles but looks up a different key.
        /// </summary>
        [NotNull] public static string RES_TOK_5578 { get { return RC.GetStr("RES_TOK_5578"); } }
        /// <summary>
        /// The [NotNull] mark states what callers may assume about the result; nothing in the
        /// getter itself checks the value RC.GetStr returns. Since each read repeats the lookup, a
        /// caller using the same entry many times in a loop can read it once into a local.
        /// </summary>
        [NotNull] public static string RES_TOK_5579 { get { return RC.GetStr("RES_TOK_5579"); } }
        [NotNull] public static string RES_TOK_5580 { get { return RC.GetStr("RES_TOK_5580"); } }
        [NotNull] public static string RES_TOK_5581 { get { return RC.GetStr("RES_TOK_5581"); } }
        [NotNull] public static string RES_TOK_5582 { get { return RC.GetStr("RES_TOK_5582"); } }
        [NotNull] public static string RES_TOK_5583 { get { return RC.GetStr("RES_TOK_5583"); } }
        [NotNull] public static string RES_TOK_5584 { get { return RC.GetStr("RES_TOK_5584"); } }
        [NotNull] public static string RES_TOK_5585 { get { return RC.GetStr("RES_TOK_5585"); } }
        [NotNull] public static string RES_TOK_5586 { get { return RC.GetStr("RES_TOK_5586"); } }
        [NotNull] public static string RES_TOK_5587 { get { return RC.GetStr("RES_TOK_5587"); } }
        [NotNull] public static string RES_TOK_5588 { get { return RC.GetStr("RES_TOK_5588"); } }
        [NotNull] public static string RES_TOK_5589 { get { return RC.GetStr("RES_TOK_5589"); } }
        [NotNull] public static string RES_TOK_5590 { get { return RC.GetStr("RES_TOK_5590"); } }
        [NotNull] public static string RES_TOK_5591 { get { return RC.GetStr("RES_TOK_5591"); } }
        [NotNull] public static string RES_TOK_5592 { get { return RC.GetStr("RES_TOK_5592"); } }
        [NotNull] public static string RES_TOK_5593 { get { return RC.GetStr("RES_TOK_5593"); } }
        [NotNull] public static string RES_TOK_5594 { get { return RC.GetStr("RES_TOK_5594"); } }
        [NotNull] public static string RES_TOK_5595 { get { return RC.GetStr("RES_TOK_5595"); } }
        [NotNull] public static string RES_TOK_5596 { get { return RC.GetStr("RES_TOK_5596"); } }
        [NotNull] public static string RES_TOK_5597 { get { return RC.GetStr("RES_TOK_5597"); } }
        [NotNull] public static string RES_TOK_5598 { get { return RC.GetStr("RES_TOK_5598"); } }
        [NotNull] public static string RES_TOK_5599 { get { return RC.GetStr("RES_TOK_5599"); } }
        /// <summary>
        /// RES_TOK_5600 and RES_TOK_560 differ only by the trailing zero. Dropping that zero from
        /// this literal would still compile and would quietly read RES_TOK_560's entry, which also
        /// exists in this class, rather than a key that does not exist.
        /// </summary>
        [NotNull] public static string RES_TOK_5600 { get { return RC.GetStr("RES_TOK_5600"); } }
        [NotNull] public static string RES_TOK_5601 { get { return RC.GetStr("RES_TOK_5601"); } }
        [NotNull] public static string RES_TOK_5602 { get { return RC.GetStr("RES_TOK_5602"); } }
        [NotNull] public static string RES_TOK_5603 { get { return RC.GetStr("RES_TOK_5603"); } }
        [NotNull] public static string RES_TOK_5604 { get { return RC.GetStr("RES_TOK_5604"); } }
        [NotNull] public static string RES_TOK_5605 { get { return RC.GetStr("RES_TOK_5605"); } }
        [NotNull] public static string RES_TOK_5606 { get { return RC.GetStr("RES_TOK_5606"); } }
        [NotNull] public static string RES_TOK_5607 { get { return RC.GetStr("RES_TOK_5607"); } }
        [NotNull] public static string RES_TOK_5608 { get { return RC.GetStr("RES_TOK_5608"); } }
        [NotNull] public static string RES_TOK_5609 { get { return RC.GetStr("RES_TOK_5609"); } }
        [NotNull] public static string RES_TOK_5610 { get { return RC.GetStr("RES_TOK_5610"); } }
        [NotNull] public static string RES_TOK_5611 { get { return RC.GetStr("RES_TOK_5611"); } }
        [NotNull] public static string RES_TOK_5612 { get { return RC.GetStr("RES_TOK_5612"); } }
        [NotNull] public static string RES_TOK_5613 { get { return RC.GetStr("RES_TOK_5613"); } }
        [NotNull] public static string RES_TOK_5614 { get { return RC.GetStr("RES_TOK_5614"); } }
        [NotNull] public static string RES_TOK_5615 { get { return RC.GetStr("RES_TOK_5615"); } }
        [NotNull] public static string RES_TOK_5616 { get { return RC.GetStr("RES_TOK_5616"); } }
        [NotNull] public static string RES_TOK_5617 { get { return RC.GetStr("RES_TOK_5617"); } }
        [NotNull] public static string RES_TOK_5618 { get { return RC.GetStr("RES_TOK_5618"); } }
        [NotNull] public static string RES_TOK_5619 { get { return RC.GetStr("RES_TOK_5619"); } }
        [NotNull] public static string RES_TOK_5620 { get { return RC.GetStr("RES_TOK_5620"); } }
        [NotNull] public static string RES_TOK_5621 { get { return RC.GetStr("RES_TOK_5621"); } }
        [NotNull] public static string RES_TOK_5622 { get { return RC.GetStr("RES_TOK_5622"); } }
        [NotNull] public static string RES_TOK_5623 { get { return RC.GetStr("RES_TOK_5623"); } }
        [NotNull] public static string RES_TOK_5624 { get { return RC.GetStr("RES_TOK_5624"); } }
        [NotNull] public static string RES_TOK_5625 { get { return RC.GetStr("RES_TOK_5625"); } }
        [NotNull] public static string RES_TOK_5626 { get { return RC.GetStr("RES_TOK_5626"); } }
        [NotNull] public static string RES_TOK_5627 { get { return RC.GetStr("RES_TOK_5627"); } }
        [NotNull] public static string RES_TOK_5628 { get { return RC.GetStr("RES_TOK_5628"); } }
        [NotNull] public static string RES_TOK_5629 { get { return RC.GetStr("RES_TOK_5629"); } }
        [NotNull] public static string RES_TOK_5630 { get { return RC.GetStr("RES_TOK_5630"); } }
        [NotNull] public static string RES_TOK_5631 { get { return RC.GetStr("RES_TOK_5631"); } }
        [NotNull] public static string RES_TOK_5632 { get { return RC.GetStr("RES_TOK_5632"); } }
        [NotNull] public static string RES_TOK_5633 { get { return RC.GetStr("RES_TOK_5633"); } }
        [NotNull] public static string RES_TOK_5634 { get { return RC.GetStr("RES_TOK_5634"); } }
        [NotNull] public static string RES_TOK_5635 { get { return RC.GetStr("RES_TOK_5635"); } }
        [NotNull] public static string RES_TOK_5636 { get { return RC.GetStr("RES_TOK_5636"); } }
        [NotNull] public static string RES_TOK_5637 { get { return RC.GetStr("RES_TOK_5637"); } }
        [NotNull] public static string RES_TOK_5638 { get { return RC.GetStr("RES_TOK_5638"); } }
        [NotNull] public static string RES_TOK_5639 { get { return RC.GetStr("RES_TOK_5639"); } }
        [NotNull] public static string RES_TOK_5640 { get { return RC.GetStr("RES_TOK_5640"); } }
        [NotNull] public static string RES_TOK_5641 { get { return RC.GetStr("RES_TOK_5641"); } }
        [NotNull] public static string RES_TOK_5642 { get { return RC.GetStr("RES_TOK_5642"); } }
        [NotNull] public static string RES_TOK_5643 { get { return RC.GetStr("RES_TOK_5643"); } }
        [NotNull] public static string RES_TOK_5644 { get { return RC.GetStr("RES_TOK_5644"); } }
        [NotNull] public static string RES_TOK_5645 { get { return RC.GetStr("RES_TOK_5645"); } }
        [NotNull] public static string RES_TOK_5646 { get { return RC.GetStr("RES_TOK_5646"); } }
        [NotNull] public static string RES_TOK_5647 { get { return RC.GetStr("RES_TOK_5647"); } }
        [NotNull] public static string RES_TOK_5648 { get { return RC.GetStr("RES_TOK_5648"); } }
        [NotNull] public static string RES_TOK_5649 { get { return RC.GetStr("RES_TOK_5649"); } }
        [NotNull] public static string RES_TOK_5650 { get { return RC.GetStr("RES_TOK_5650"); } }
        [NotNull] public static string RES_TOK_5651 { get { return RC.GetStr("RES_TOK_5651"); } }
        [NotNull] public static string RES_TOK_5652 { get { return RC.GetStr("RES_TOK_5652"); } }
        [NotNull] public static string RES_TOK_5653 { get { return RC.GetStr("RES_TOK_5653"); } }
        [NotNull] public static string RES_TOK_5654 { get { return RC.GetStr("RES_TOK_5654"); } }
        [NotNull] public static string RES_TOK_5655 { get { return RC.GetStr("RES_TOK_5655"); } }
        [NotNull] public static string RES_TOK_5656 { get { return RC.GetStr("RES_TOK_5656"); } }
        [NotNull] public static string RES_TOK_5657 { get { return RC.GetStr("RES_TOK_5657"); } }
        [NotNull] public static string RES_TOK_5658 { get { return RC.GetStr("RES_TOK_5658"); } }
        [NotNull] public static string RES_TOK_5659 { get { return RC.GetStr("RES_TOK_5659"); } }
        [NotNull] public static string RES_TOK_5660 { get { return RC.GetStr("RES_TOK_5660"); } }
        [NotNull] public static string RES_TOK_5661 { get { return RC.GetStr("RES_TOK_5661"); } }
        [NotNull] public static string RES_TOK_5662 { get { return RC.GetStr("RES_TOK_5662"); } }
        [NotNull] public static string RES_TOK_5663 { get { return RC.GetStr("RES_TOK_5663"); } }
        [NotNull] public static string RES_TOK_5664 { get { return RC.GetStr("RES_TOK_5664"); } }
        [NotNull] public static string RES_TOK_5665 { get { return RC.GetStr("RES_TOK_5665"); } }
        [NotNull] public static string RES_TOK_5666 { get { return RC.GetStr("RES_TOK_5666"); } }
        [NotNull] public static string RES_TOK_5667 { get { return RC.GetStr("RES_TOK_5667"); } }
        [NotNull] public static string RES_TOK_5668 { get { return RC.GetStr("RES_TOK_5668"); } }
        [NotNull] public static string RES_TOK_5669 { get { return RC.GetStr("RES_TOK_5669"); } }
        [NotNull] public static string RES_TOK_5670 { get { return RC.GetStr("RES_TOK_5670"); } }
        [NotNull] public static string RES_TOK_5671 { get { return RC.GetStr("RES_TOK_5671"); } }
        [NotNull] public static string RES_TOK_5672 { get { return RC.GetStr("RES_TOK_5672"); } }
        [NotNull] public static string RES_TOK_5673 { get { return RC.GetStr("RES_TOK_5673"); } }
        [NotNull] public static string RES_TOK_5674 { get { return RC.GetStr("RES_TOK_5674"); } }
        [NotNull] public static string RES_TOK_5675 { get { return RC.GetStr("RES_TOK_5675"); } }
        [NotNull] public static string RES_TOK_5676 { get { return RC.GetStr("RES_TOK_5676"); } }
        [NotNull] public static string RES_TOK_5677 { get { return RC.GetStr("RES_TOK_5677"); } }
        [NotNull] public static string RES_TOK_5678 { get { return RC.GetStr("RES_TOK_5678"); } }
        [NotNull] public static string RES_TOK_5679 { get { return RC.GetStr("RES_TOK_5679"); } }
        [NotNull] public static string RES_TOK_5680 { get { return RC.GetStr("RES_TOK_5680"); } }
        [NotNull] public static string RES_TOK_5681 { get { return RC.GetStr("RES_TOK_5681"); } }
        [NotNull] public static string RES_TOK_5682 { get { return RC.GetStr("RES_TOK_5682"); } }
        [NotNull] public static string RES_TOK_5683 { get { return RC.GetStr("RES_TOK_5683"); } }
        [NotNull] public static string RES_TOK_5684 { get { return RC.GetStr("RES_TOK_5684"); } }
        [NotNull] public static string RES_TOK_5685 { get { return RC.GetStr("RES_TOK_5685"); } }
        [NotNull] public static string RES_TOK_5686 { get { return RC.GetStr("RES_TOK_5686"); } }
        [NotNull] public static string RES_TOK_5687 { get { return RC.GetStr("RES_TOK_5687"); } }
        [NotNull] public static string RES_TOK_5688 { get { return RC.GetStr("RES_TOK_5688"); } }
        [NotNull] public static string RES_TOK_5689 { get { return RC.GetStr("RES_TOK_5689"); } }
        [NotNull] public static string RES_TOK_5690 { get { return RC.GetStr("RES_TOK_5690"); } }
        [NotNull] public static string RES_TOK_5691 { get { return RC.GetStr("RES_TOK_5691"); } }
        [NotNull] public static string RES_TOK_5692 { get { return RC.GetStr("RES_TOK_5692"); } }
        [NotNull] public static string RES_TOK_5693 { get { return RC.GetStr("RES_TOK_5693"); } }
        [NotNull] public static string RES_TOK_5694 { get { return RC.GetStr("RES_TOK_5694"); } }
        [NotNull] public static string RES_TOK_5695 { get { return RC.GetStr("RES_TOK_5695"); } }
        [NotNull] public static string RES_TOK_5696 { get { return RC.GetStr("RES_TOK_5696"); } }
        [NotNull] public static string RES_TOK_5697 { get { return RC.GetStr("RES_TOK_5697"); } }
        [NotNull] public static string RES_TOK_5698 { get { return RC.GetStr("RES_TOK_5698"); } }
        [NotNull] public static string RES_TOK_5699 { get { return RC.GetStr("RES_TOK_5699"); } }
        /// <summary>
        /// The same trap applies here: RES_TOK_5700, RES_TOK_570 and RES_TOK_57 all exist. Cutting
        /// one or two trailing zeros from this literal lands on one of the others.
        /// </summary>
        [NotNull] public static string RES_TOK_5700 { get { return RC.GetStr("RES_TOK_5700"); } }
        [NotNull] public static string RES_TOK_5701 { get { return RC.GetStr("RES_TOK_5701"); } }
        [NotNull] public static string RES_TOK_5702 { get { return RC.GetStr("RES_TOK_5702"); } }
        [NotNull] public static string RES_TOK_5703 { get { return RC.GetStr("RES_TOK_5703"); } }
        [NotNull] public static string RES_TOK_5704 { get { return RC.GetStr("RES_TOK_5704"); } }
        [NotNull] public static string RES_TOK_5705 { get { return RC.GetStr("RES_TOK_5705"); } }
        [NotNull] public static string RES_TOK_5706 { get { return RC.GetStr("RES_TOK_5706"); } }
        [NotNull] public static string RES_TOK_5707 { get { return RC.GetStr("RES_TOK_5707"); } }
        [NotNull] public static string RES_TOK_5708 { get { return RC.GetStr("RES_TOK_5708"); } }
        [NotNull] public static string RES_TOK_5709 { get { return RC.GetStr("RES_TOK_5709"); } }
        [NotNull] public static string RES_TOK_5710 { get { return RC.GetStr("RES_TOK_5710"); } }
        [NotNull] public static string RES_TOK_5711 { get { return RC.GetStr("RES_TOK_5711"); } }
        [NotNull] public static string RES_TOK_5712 { get { return RC.GetStr("RES_TOK_5712"); } }
        [NotNull] public static string RES_TOK_5713 { get { return RC.GetStr("RES_TOK_5713"); } }
        [NotNull] public static string RES_TOK_5714 { get { return RC.GetStr("RES_TOK_5714"); } }
        [NotNull] public static string RES_TOK_5715 { get { return RC.GetStr("RES_TOK_5715"); } }
        [NotNull] public static string RES_TOK_5716 { get { return RC.GetStr("RES_TOK_5716"); } }
        [NotNull] public static string RES_TOK_5717 { get { return RC.GetStr("RES_TOK_5717"); } }
        [NotNull] public static string RES_TOK_5718 { get { return RC.GetStr("RES_TOK_5718"); } }
        [NotNull] public static string RES_TOK_5719 { get { return RC.GetStr("RES_TOK_5719"); } }
        [NotNull] public static string RES_TOK_5720 { get { return RC.GetStr("RES_TOK_5720"); } }
        [NotNull] public static string RES_TOK_5721 { get { return RC.GetStr("RES_TOK_5721"); } }
        [NotNull] public static string RES_TOK_5722 { get { return RC.GetStr("RES_TOK_5722"); } }
        [NotNull] public static string RES_TOK_5723 { get { return RC.GetStr("RES_TOK_5723"); } }
        [NotNull] public static string RES_TOK_5724 { get { return RC.GetStr("RES_TOK_5724"); } }
        [NotNull] public static string RES_TOK_5725 { get { return RC.GetStr("RES_TOK_5725"); } }
        [NotNull] public static string RES_TOK_5726 { get { return RC.GetStr("RES_TOK_5726"); } }
        [NotNull] public static string RES_TOK_5727 { get { return RC.GetStr("RES_TOK_5727"); } }
        [NotNull] public static string RES_TOK_5728 { get { return RC.GetStr("RES_TOK_5728"); } }
        [NotNull] public static string RES_TOK_5729 { get { return RC.GetStr("RES_TOK_5729"); } }
        [NotNull] public static string RES_TOK_5730 { get { return RC.GetStr("RES_TOK_5730"); } }
        [NotNull] public static string RES_TOK_5731 { get { return RC.GetStr("RES_TOK_5731"); } }
        [NotNull] public static string RES_TOK_5732 { get { return RC.GetStr("RES_TOK_5732"); } }
        [NotNull] public static string RES_TOK_5733 { get { return RC.GetStr("RES_TOK_5733"); } }
        [NotNull] public static string RES_TOK_5734 { get { return RC.GetStr("RES_TOK_5734"); } }
        [NotNull] public static string RES_TOK_5735 { get { return RC.GetStr("RES_TOK_5735"); } }
        [NotNull] public static string RES_TOK_5736 { get { return RC.GetStr("RES_TOK_5736"); } }
        [NotNull] public static string RES_TOK_5737 { get { return RC.GetStr("RES_TOK_5737"); } }
        [NotNull] public static string RES_TOK_5738 { get { return RC.GetStr("RES_TOK_5738"); } }
        [NotNull] public static string RES_TOK_5739 { get { return RC.GetStr("RES_TOK_5739"); } }
        [NotNull] public static string RES_TOK_5740 { get { return RC.GetStr("RES_TOK_5740"); } }
        [NotNull] public static string RES_TOK_5741 { get { return RC.GetStr("RES_TOK_5741"); } }
        [NotNull] public static string RES_TOK_5742 { get { return RC.GetStr("RES_TOK_5742"); } }
        [NotNull] public static string RES_TOK_5743 { get { return RC.GetStr("RES_TOK_5743"); } }
        [NotNull] public static string RES_TOK_5744 { get { return RC.GetStr("RES_TOK_5744"); } }
        [NotNull] public static string RES_TOK_5745 { get { return RC.GetStr("RES_TOK_5745"); } }
        [NotNull] public static string RES_TOK_5746 { get { return RC.GetStr("RES_TOK_5746"); } }
        [NotNull] public static string RES_TOK_5747 { get { return RC.GetStr("RES_TOK_5747"); } }
        [NotNull] public static string RES_TOK_5748 { get { return RC.GetStr("RES_TOK_5748"); } }
        [NotNull] public static string RES_TOK_5749 { get { return RC.GetStr("RES_TOK_5749"); } }
        [NotNull] public static string RES_TOK_5750 { get { return RC.GetStr("RES_TOK_5750"); } }
        [NotNull] public static string RES_TOK_5751 { get { return RC.GetStr("RES_TOK_5751"); } }
        [NotNull] public static string RES_TOK_5752 { get { return RC.GetStr("RES_TOK_5752"); } }
        [NotNull] public static string RES_TOK_5753 { get { return RC.GetStr("RES_TOK_5753"); } }
        [NotNull] public static string RES_TOK_5754 { get { return RC.GetStr("RES_TOK_5754"); } }
        [NotNull] public static string RES_TOK_5755 { get { return RC.GetStr("RES_TOK_5755"); } }
        [NotNull] public static string RES_TOK_5756 { get { return RC.GetStr("RES_TOK_5756"); } }
        [NotNull] public static string RES_TOK_5757 { get { return RC.GetStr("RES_TOK_5757"); } }
        /// <summary>
        /// This ends an unbroken run from 5578 to 5758, which is 5758 - 5578 + 1 = 181 entries.
        /// Nothing here enumerates the keys, so a skipped number would show up only as a missing
        /// property.
        /// </summary>
        [NotNull] public static string RES_TOK_5758 { get { return RC.GetStr("RES_TOK_5758"); } }
        /// <summary>
        /// The numbering restarts here with shorter suffixes. Each suffix is part of a whole key,
        /// not a position. RES_TOK_56 and RES_TOK_5600, or RES_TOK_57 and RES_TOK_570, are
        /// unrelated entries even though they share leading digits.
        /// </summary>
        [NotNull] public static string RES_TOK_56 { get { return RC.GetStr("RES_TOK_56"); } }
        /// <summary>
        /// RES_TOK_56 and RES_TOK_57 are the only two-digit keys in this class.
        /// </summary>
        [NotNull] public static string RES_TOK_57 { get { return RC.GetStr("RES_TOK_57"); } }
        /// <summary>
        /// Declaration order has no effect on lookup. Entries can be moved or sorted as long as
        /// each property stays paired with its own literal.
        /// </summary>
        [NotNull] public static string RES_TOK_558 { get { return RC.GetStr("RES_TOK_558"); } }
        /// <summary>
        /// The run from 558 to 575 holds 575 - 558 + 1 = 18 entries with no gaps. Its keys share
        /// leading digits with the four-digit run above, for example 558 with 5580 and 5581, but
        /// each one is looked up as its own key.
        /// </summary>
        [NotNull] public static string RES_TOK_559 { get { return RC.GetStr("RES_TOK_559"); } }
        [NotNull] public static string RES_TOK_560 { get { return RC.GetStr("RES_TOK_560"); } }
        [NotNull] public static string RES_TOK_561 { get { return RC.GetStr("RES_TOK_561"); } }
        [NotNull] public static string RES_TOK_562 { get { return RC.GetStr("RES_TOK_562"); } }
        [NotNull] public static string RES_TOK_563 { get { return RC.GetStr("RES_TOK_563"); } }
        [NotNull] public static string RES_TOK_564 { get { return RC.GetStr("RES_TOK_564"); } }
        [NotNull] public static string RES_TOK_565 { get { return RC.GetStr("RES_TOK_565"); } }
        [NotNull] public static string RES_TOK_566 { get { return RC.GetStr("RES_TOK_566"); } }
        [NotNull] public static string RES_TOK_567 { get { return RC.GetStr("RES_TOK_567"); } }
        [NotNull] public static string RES_TOK_568 { get { return RC.GetStr("RES_TOK_568"); } }
        [NotNull] public static string RES_TOK_569 { get { return RC.GetStr("RES_TOK_569"); } }
        [NotNull] public static string RES_TOK_570 { get { return RC.GetStr("RES_TOK_570"); } }
        [NotNull] public static string RES_TOK_571 { get { return RC.GetStr("RES_TOK_571"); } }
        [NotNull] public static string RES_TOK_572 { get { return RC.GetStr("RES_TOK_572"); } }
        [NotNull] public static string RES_TOK_573 { get { return RC.GetStr("RES_TOK_573"); } }
        [NotNull] public static string RES_TOK_574 { get { return RC.GetStr("RES_TOK_574"); } }
        /// <summary>
        /// This is the last entry in the class. Adding a key means adding a property with a new
        /// name and the matching literal; nothing else here registers or lists the keys.
        /// </summary>
        [NotNull] public static string RES_TOK_575 { get { return RC.GetStr("RES_TOK_575"); } }
    }
}
