/*
 * Exposes a block of string-valued static properties on the partial class RS. Each property
 * forwards to RC.GetStr with a key equal to its own name, so callers write RS.RES_TOK_12535
 * instead of passing the key literal themselves. No state is held here: every read makes a fresh
 * call to RC.GetStr and returns its result unchanged, with no caching, checking or fallback in
 * this file. Members follow the string order of their names rather than numeric order, which is
 * why shorter names such as RES_TOK_1254 appear among the five-digit ones. Other partial
 * declarations of RS can add further members, and a name declared in two parts fails to compile.
 */
namespace Jalterel.Core.ResourceStrings.Report 
{
    public static partial class RS 
    {
        /// <summary>
        /// The literal passed to RC.GetStr is a separate string from the property name. Renaming
        /// the property leaves the requested key unchanged, and a typo in the literal would request
        /// a different key with no compile error. Every member in this file keeps the two
        /// identical, and new members must do the same.
        /// </summary>
        public static string RES_TOK_12535 { get { return RC.GetStr("RES_TOK_12535"); } }

        public static string RES_TOK_12536 { get { return RC.GetStr("RES_TOK_12536"); } }

        public static string RES_TOK_12537 { get { return RC.GetStr("RES_TOK_12537"); } }

        public static string RES_TOK_12538 { get { return RC.GetStr("RES_TOK_12538"); } }

        public static string RES_TOK_12539 { get { return RC.GetStr("RES_TOK_12539"); } }

        /// <summary>
        /// RES_TOK_1254 sits between RES_TOK_12539 and RES_TOK_12540 because names are compared
        /// character by character. Against 12539, the fourth digit decides (3 before 4). Against
        /// 12540, 1254 is a prefix, so the shorter name sorts first.
        /// </summary>
        public static string RES_TOK_1254 { get { return RC.GetStr("RES_TOK_1254"); } }

        public static string RES_TOK_12540 { get { return RC.GetStr("RES_TOK_12540"); } }

        public static string RES_TOK_12541 { get { return RC.GetStr("RES_TOK_12541"); } }

        public static string RES_TOK_12542 { get { return RC.GetStr("RES_TOK_12542"); } }

        public static string RES_TOK_12543 { get { return RC.GetStr("RES_TOK_12543"); } }

        public static string RES_TOK_12544 { get { return RC.GetStr("RES_TOK_12544"); } }

        public static string RES_TOK_12545 { get { return RC.GetStr("RES_TOK_12545"); } }

        public static string RES_TOK_12546 { get { return RC.GetStr("RES_TOK_12546"); } }

        public static string RES_TOK_12547 { get { return RC.GetStr("RES_TOK_12547"); } }

        public static string RES_TOK_12548 { get { return RC.GetStr("RES_TOK_12548"); } }

        public static string RES_TOK_12549 { get { return RC.GetStr("RES_TOK_12549"); } }

        /// <summary>
        /// The order of members is only for reading. Access by name does not depend on where a
        /// property sits, so moving lines changes nothing at run time, though keeping string order
        /// makes a given key easy to find.
        /// </summary>
        public static string RES_TOK_1255 { get { return RC.GetStr("RES_TOK_1255"); } }

        public static string RES_TOK_12550 { get { return RC.GetStr("RES_TOK_12550"); } }

        public static string RES_TOK_12551 { get { return RC.GetStr("RES_TOK_12551"); } }

        public static string RES_TOK_12552 { get { return RC.GetStr("RES_TOK_12552"); } }

        public static string RES_TOK_12553 { get { return RC.GetStr("RES_TOK_12553"); } }

        public static string RES_TOK_12554 { get { return RC.GetStr("RES_TOK_12554"); } }

        public static string RES_TOK_12555 { get { return RC.GetStr("RES_TOK_12555"); } }

        public static string RES_TOK_12556 { get { return RC.GetStr("RES_TOK_12556"); } }

        public static string RES_TOK_12557 { get { return RC.GetStr("RES_TOK_12557"); } }

        public static string RES_TOK_12558 { get { return RC.GetStr("RES_TOK_12558"); } }

        public static string RES_TOK_12559 { get { return RC.GetStr("RES_TOK_12559"); } }

        /// <summary>
        /// A new token goes at its string-sorted position with the same one-line pattern: a public
        /// static string property whose getter returns RC.GetStr called with the property's own
        /// name as the literal.
        /// </summary>
        public static string RES_TOK_1256 { get { return RC.GetStr("RES_TOK_1256"); } }

        public static string RES_TOK_12560 { get { return RC.GetStr("RES_TOK_12560"); } }

        public static string RES_TOK_12561 { get { return RC.GetStr("RES_TOK_12561"); } }

        public static string RES_TOK_12562 { get { return RC.GetStr("RES_TOK_12562"); } }

        public static string RES_TOK_12563 { get { return RC.GetStr("RES_TOK_12563"); } }

        public static string RES_TOK_12564 { get { return RC.GetStr("RES_TOK_12564"); } }

        public static string RES_TOK_12565 { get { return RC.GetStr("RES_TOK_12565"); } }

        public static string RES_TOK_12566 { get { return RC.GetStr("RES_TOK_12566"); } }

        public static string RES_TOK_12567 { get { return RC.GetStr("RES_TOK_12567"); } }

        public static string RES_TOK_12568 { get { return RC.GetStr("RES_TOK_12568"); } }

        public static string RES_TOK_12569 { get { return RC.GetStr("RES_TOK_12569"); } }

        public static string RES_TOK_1257 { get { return RC.GetStr("RES_TOK_1257"); } }

        public static string RES_TOK_12570 { get { return RC.GetStr("RES_TOK_12570"); } }

        public static string RES_TOK_12571 { get { return RC.GetStr("RES_TOK_12571"); } }

        public static string RES_TOK_12572 { get { return RC.GetStr("RES_TOK_12572"); } }

        public static string RES_TOK_12573 { get { return RC.GetStr("RES_TOK_12573"); } }

        public static string RES_TOK_12574 { get { return RC.GetStr("RES_TOK_12574"); } }

        public static string RES_TOK_12575 { get { return RC.GetStr("RES_TOK_12575"); } }

        public static string RES_TOK_12576 { get { return RC.GetStr("RES_TOK_12576"); } }

        public static string RES_TOK_12577 { get { return RC.GetStr("RES_TOK_12577"); } }

        public static string RES_TOK_12578 { get { return RC.GetStr("RES_TOK_12578"); } }

        public static string RES_TOK_12579 { get { return RC.GetStr("RES_TOK_12579"); } }

        public static string RES_TOK_1258 { get { return RC.GetStr("RES_TOK_1258"); } }

        public static string RES_TOK_12580 { get { return RC.GetStr("RES_TOK_12580"); } }

        public static string RES_TOK_12581 { get { return RC.GetStr("RES_TOK_12581"); } }

        public static string RES_TOK_12582 { get { return RC.GetStr("RES_TOK_12582"); } }

        public static string RES_TOK_12583 { get { return RC.GetStr("RES_TOK_12583"); } }

        public static string RES_TOK_12584 { get { return RC.GetStr("RES_TOK_12584"); } }

        public static string RES_TOK_12585 { get { return RC.GetStr("RES_TOK_12585"); } }

        public static string RES_TOK_12586 { get { return RC.GetStr("RES_TOK_12586"); } }

        public static string RES_TOK_12587 { get { return RC.GetStr("RES_TOK_12587"); } }

        public static string RES_TOK_12588 { get { return RC.GetStr("RES_TOK_12588"); } }

        public static string RES_TOK_12589 { get { return RC.GetStr("RES_TOK_12589"); } }

        public static string RES_TOK_1259 { get { return RC.GetStr("RES_TOK_1259"); } }

        public static string RES_TOK_12590 { get { return RC.GetStr("RES_TOK_12590"); } }

        public static string RES_TOK_12591 { get { return RC.GetStr("RES_TOK_12591"); } }

        public static string RES_TOK_12592 { get { return RC.GetStr("RES_TOK_12592"); } }

        public static string RES_TOK_12593 { get { return RC.GetStr("RES_TOK_12593"); } }

        public static string RES_TOK_12594 { get { return RC.GetStr("RES_TOK_12594"); } }

        public static string RES_TOK_12595 { get { return RC.GetStr("RES_TOK_12595"); } }

        public static string RES_TOK_12596 { get { return RC.GetStr("RES_TOK_12596"); } }

        public static string RES_TOK_12597 { get { return RC.GetStr("RES_TOK_12597"); } }

        public static string RES_TOK_12598 { get { return RC.GetStr("RES_TOK_12598"); } }

        public static string RES_TOK_12599 { get { return RC.GetStr("RES_TOK_12599"); } }

        /// <summary>
        /// RES_TOK_126 follows RES_TOK_12599 because the third digit decides (5 before 6). It
        /// precedes RES_TOK_1260 because it is a prefix of that name. So the three-digit name lands
        /// between the 125xx and 1260 groups.
        /// </summary>
        public static string RES_TOK_126 { get { return RC.GetStr("RES_TOK_126"); } }

        /// <summary>
        /// RES_TOK_1260 precedes RES_TOK_12600 by the same prefix rule. Each four-digit name in
        /// this file heads the ten five-digit names that extend it, as with 1261 before 12610
        /// through 12619.
        /// </summary>
        public static string RES_TOK_1260 { get { return RC.GetStr("RES_TOK_1260"); } }

        public static string RES_TOK_12600 { get { return RC.GetStr("RES_TOK_12600"); } }

        public static string RES_TOK_12601 { get { return RC.GetStr("RES_TOK_12601"); } }

        public static string RES_TOK_12602 { get { return RC.GetStr("RES_TOK_12602"); } }

        public static string RES_TOK_12603 { get { return RC.GetStr("RES_TOK_12603"); } }

        public static string RES_TOK_12604 { get { return RC.GetStr("RES_TOK_12604"); } }

        public static string RES_TOK_12605 { get { return RC.GetStr("RES_TOK_12605"); } }

        public static string RES_TOK_12606 { get { return RC.GetStr("RES_TOK_12606"); } }

        public static string RES_TOK_12607 { get { return RC.GetStr("RES_TOK_12607"); } }

        public static string RES_TOK_12608 { get { return RC.GetStr("RES_TOK_12608"); } }

        public static string RES_TOK_12609 { get { return RC.GetStr("RES_TOK_12609"); } }

        public static string RES_TOK_1261 { get { return RC.GetStr("RES_TOK_1261"); } }

        public static string RES_TOK_12610 { get { return RC.GetStr("RES_TOK_12610"); } }

        public static string RES_TOK_12611 { get { return RC.GetStr("RES_TOK_12611"); } }

        public static string RES_TOK_12612 { get { return RC.GetStr("RES_TOK_12612"); } }

        public static string RES_TOK_12613 { get { return RC.GetStr("RES_TOK_12613"); } }

        public static string RES_TOK_12614 { get { return RC.GetStr("RES_TOK_12614"); } }

        public static string RES_TOK_12615 { get { return RC.GetStr("RES_TOK_12615"); } }

        public static string RES_TOK_12616 { get { return RC.GetStr("RES_TOK_12616"); } }

        public static string RES_TOK_12617 { get { return RC.GetStr("RES_TOK_12617"); } }

        public static string RES_TOK_12618 { get { return RC.GetStr("RES_TOK_12618"); } }

        public static string RES_TOK_12619 { get { return RC.GetStr("RES_TOK_12619"); } }

        public static string RES_TOK_1262 { get { return RC.GetStr("RES_TOK_1262"); } }

        public static string RES_TOK_12620 { get { return RC.GetStr("RES_TOK_12620"); } }

        public static string RES_TOK_12621 { get { return RC.GetStr("RES_TOK_12621"); } }

        /// <summary>
        /// Callers bind to these properties at compile time, so removing or renaming a property
        /// breaks its callers at build time. Whether RC.GetStr recognises a key is not checked by
        /// the compiler and only shows up when the getter runs.
        /// </summary>
        public static string RES_TOK_12622 { get { return RC.GetStr("RES_TOK_12622"); } }

        public static string RES_TOK_12623 { get { return RC.GetStr("RES_TOK_12623"); } }

        public static string RES_TOK_12624 { get { return RC.GetStr("RES_TOK_12624"); } }

        public static string RES_TOK_12625 { get { return RC.GetStr("RES_TOK_12625"); } }

        public static string RES_TOK_12626 { get { return RC.GetStr("RES_TOK_12626"); } }

        public static string RES_TOK_12627 { get { return RC.GetStr("RES_TOK_12627"); } }

        public static string RES_TOK_12628 { get { return RC.GetStr("RES_TOK_12628"); } }

        public static string RES_TOK_12629 { get { return RC.GetStr("RES_TOK_12629"); } }

        public static string RES_TOK_1263 { get { return RC.GetStr("RES_TOK_1263"); } }

        public static string RES_TOK_12630 { get { return RC.GetStr("RES_TOK_12630"); } }

        public static string RES_TOK_12631 { get { return RC.GetStr("RES_TOK_12631"); } }

        public static string RES_TOK_12632 { get { return RC.GetStr("RES_TOK_12632"); } }

        public static string RES_TOK_12633 { get { return RC.GetStr("RES_TOK_12633"); } }

        public static string RES_TOK_12634 { get { return RC.GetStr("RES_TOK_12634"); } }

        public static string RES_TOK_12635 { get { return RC.GetStr("RES_TOK_12635"); } }

        public static string RES_TOK_12636 { get { return RC.GetStr("RES_TOK_12636"); } }

        public static string RES_TOK_12637 { get { return RC.GetStr("RES_TOK_12637"); } }

        public static string RES_TOK_12638 { get { return RC.GetStr("RES_TOK_12638"); } }

        public static string RES_TOK_12639 { get { return RC.GetStr("RES_TOK_12639"); } }

        public static string RES_TOK_1264 { get { return RC.GetStr("RES_TOK_1264"); } }

        public static string RES_TOK_12640 { get { return RC.GetStr("RES_TOK_12640"); } }

        public static string RES_TOK_12641 { get { return RC.GetStr("RES_TOK_12641"); } }

        public static string RES_TOK_12642 { get { return RC.GetStr("RES_TOK_12642"); } }

        public static string RES_TOK_12643 { get { return RC.GetStr("RES_TOK_12643"); } }

        public static string RES_TOK_12644 { get { return RC.GetStr("RES_TOK_12644"); } }

        public static string RES_TOK_12645 { get { return RC.GetStr("RES_TOK_12645"); } }

        public static string RES_TOK_12646 { get { return RC.GetStr("RES_TOK_12646"); } }

        public static string RES_TOK_12647 { get { return RC.GetStr("RES_TOK_12647"); } }

        public static string RES_TOK_12648 { get { return RC.GetStr("RES_TOK_12648"); } }

        public static string RES_TOK_12649 { get { return RC.GetStr("RES_TOK_12649"); } }

        public static string RES_TOK_1265 { get { return RC.GetStr("RES_TOK_1265"); } }

        public static string RES_TOK_12650 { get { return RC.GetStr("RES_TOK_12650"); } }

        public static string RES_TOK_12651 { get { return RC.GetStr("RES_TOK_12651"); } }

        public static string RES_TOK_12652 { get { return RC.GetStr("RES_TOK_12652"); } }

        public static string RES_TOK_12653 { get { return RC.GetStr("RES_TOK_12653"); } }

        public static string RES_TOK_12654 { get { return RC.GetStr("RES_TOK_12654"); } }

        public static string RES_TOK_12655 { get { return RC.GetStr("RES_TOK_12655"); } }

        public static string RES_TOK_12656 { get { return RC.GetStr("RES_TOK_12656"); } }

        public static string RES_TOK_12657 { get { return RC.GetStr("RES_TOK_12657"); } }

        public static string RES_TOK_12658 { get { return RC.GetStr("RES_TOK_12658"); } }

        public static string RES_TOK_12659 { get { return RC.GetStr("RES_TOK_12659"); } }

        public static string RES_TOK_1266 { get { return RC.GetStr("RES_TOK_1266"); } }

        public static string RES_TOK_12660 { get { return RC.GetStr("RES_TOK_12660"); } }

        public static string RES_TOK_12661 { get { return RC.GetStr("RES_TOK_12661"); } }

        public static string RES_TOK_12662 { get { return RC.GetStr("RES_TOK_12662"); } }

        public static string RES_TOK_12663 { get { return RC.GetStr("RES_TOK_12663"); } }

        public static string RES_TOK_12664 { get { return RC.GetStr("RES_TOK_12664"); } }

        public static string RES_TOK_12665 { get { return RC.GetStr("RES_TOK_12665"); } }

        public static string RES_TOK_12666 { get { return RC.GetStr("RES_TOK_12666"); } }

        public static string RES_TOK_12667 { get { return RC.GetStr("RES_TOK_12667"); } }

        /// <summary>
        /// The getter adds nothing to the value: whatever RC.GetStr returns for this key, including
        /// any null or empty string, reaches the caller as is. Any handling of such values is left
        /// to RC.GetStr or to the caller.
        /// </summary>
        public static string RES_TOK_12668 { get { return RC.GetStr("RES_TOK_12668"); } }

        public static string RES_TOK_12669 { get { return RC.GetStr("RES_TOK_12669"); } }

        public static string RES_TOK_1267 { get { return RC.GetStr("RES_TOK_1267"); } }

        public static string RES_TOK_12670 { get { return RC.GetStr("RES_TOK_12670"); } }

        public static string RES_TOK_12671 { get { return RC.GetStr("RES_TOK_12671"); } }

        public static string RES_TOK_12672 { get { return RC.GetStr("RES_TOK_12672"); } }

        public static string RES_TOK_12673 { get { return RC.GetStr("RES_TOK_12673"); } }

        public static string RES_TOK_12674 { get { return RC.GetStr("RES_TOK_12674"); } }

        public static string RES_TOK_12675 { get { return RC.GetStr("RES_TOK_12675"); } }

        public static string RES_TOK_12676 { get { return RC.GetStr("RES_TOK_12676"); } }

        public static string RES_TOK_12677 { get { return RC.GetStr("RES_TOK_12677"); } }

        public static string RES_TOK_12678 { get { return RC.GetStr("RES_TOK_12678"); } }

        public static string RES_TOK_12679 { get { return RC.GetStr("RES_TOK_12679"); } }

        public static string RES_TOK_1268 { get { return RC.GetStr("RES_TOK_1268"); } }

        public static string RES_TOK_12680 { get { return RC.GetStr("RES_TOK_12680"); } }

        public static string RES_TOK_12681 { get { return RC.GetStr("RES_TOK_12681"); } }

        public static string RES_TOK_12682 { get { return RC.GetStr("RES_TOK_12682"); } }

        public static string RES_TOK_12683 { get { return RC.GetStr("RES_TOK_12683"); } }

        public static string RES_TOK_12684 { get { return RC.GetStr("RES_TOK_12684"); } }

        public static string RES_TOK_12685 { get { return RC.GetStr("RES_TOK_12685"); } }

        public static string RES_TOK_12686 { get { return RC.GetStr("RES_TOK_12686"); } }

        public static string RES_TOK_12687 { get { return RC.GetStr("RES_TOK_12687"); } }

        public static string RES_TOK_12688 { get { return RC.GetStr("RES_TOK_12688"); } }

        public static string RES_TOK_12689 { get { return RC.GetStr("RES_TOK_12689"); } }

        public static string RES_TOK_1269 { get { return RC.GetStr("RES_TOK_1269"); } }

        public static string RES_TOK_12690 { get { return RC.GetStr("RES_TOK_12690"); } }

        public static string RES_TOK_12691 { get { return RC.GetStr("RES_TOK_12691"); } }

        public static string RES_TOK_12692 { get { return RC.GetStr("RES_TOK_12692"); } }

        public static string RES_TOK_12693 { get { return RC.GetStr("RES_TOK_12693"); } }

        public static string RES_TOK_12694 { get { return RC.GetStr("RES_TOK_12694"); } }

        public static string RES_TOK_12695 { get { return RC.GetStr("RES_TOK_12695"); } }

        public static string RES_TOK_12696 { get { return RC.GetStr("RES_TOK_12696"); } }

        public static string RES_TOK_12697 { get { return RC.GetStr("RES_TOK_12697"); } }

        public static string RES_TOK_12698 { get { return RC.GetStr("RES_TOK_12698"); } }

        public static string RES_TOK_12699 { get { return RC.GetStr("RES_TOK_12699"); } }

        /// <summary>
        /// RES_TOK_127 follows RES_TOK_12699 because the third digit decides (6 before 7). It
        /// precedes RES_TOK_1270, of which it is a prefix, just as RES_TOK_126 did one block
        /// earlier.
        /// </summary>
        public static string RES_TOK_127 { get { return RC.GetStr("RES_TOK_127"); } }

        public static string RES_TOK_1270 { get { return RC.GetStr("RES_TOK_1270"); } }

        public static string RES_TOK_12700 { get { return RC.GetStr("RES_TOK_12700"); } }

        public static string RES_TOK_12701 { get { return RC.GetStr("RES_TOK_12701"); } }

        public static string RES_TOK_12702 { get { return RC.GetStr("RES_TOK_12702"); } }

        public static string RES_TOK_12703 { get { return RC.GetStr("RES_TOK_12703"); } }

        public static string RES_TOK_12704 { get { return RC.GetStr("RES_TOK_12704"); } }

        public static string RES_TOK_12705 { get { return RC.GetStr("RES_TOK_12705"); } }

        public static string RES_TOK_12706 { get { return RC.GetStr("RES_TOK_12706"); } }

        public static string RES_TOK_12707 { get { return RC.GetStr("RES_TOK_12707"); } }

        public static string RES_TOK_12708 { get { return RC.GetStr("RES_TOK_12708"); } }

        public static string RES_TOK_12709 { get { return RC.GetStr("RES_TOK_12709"); } }

        public static string RES_TOK_1271 { get { return RC.GetStr("RES_TOK_1271"); } }

        public static string RES_TOK_12710 { get { return RC.GetStr("RES_TOK_12710"); } }

        public static string RES_TOK_12711 { get { return RC.GetStr("RES_TOK_12711"); } }

        public static string RES_TOK_12712 { get { return RC.GetStr("RES_TOK_12712"); } }

        public static string RES_TOK_12713 { get { return RC.GetStr("RES_TOK_12713"); } }

        public static string RES_TOK_12714 { get { return RC.GetStr("RES_TOK_12714"); } }

        public static string RES_TOK_12715 { get { return RC.GetStr("RES_TOK_12715"); } }

        public static string RES_TOK_12716 { get { return RC.GetStr("RES_TOK_12716"); } }

        public static string RES_TOK_12717 { get { return RC.GetStr("RES_TOK_12717"); } }

        public static string RES_TOK_12718 { get { return RC.GetStr("RES_TOK_12718"); } }

        public static string RES_TOK_12719 { get { return RC.GetStr("RES_TOK_12719"); } }

        public static string RES_TOK_1272 { get { return RC.GetStr("RES_TOK_1272"); } }

        public static string RES_TOK_12720 { get { return RC.GetStr("RES_TOK_12720"); } }

        public static string RES_TOK_12721 { get { return RC.GetStr("RES_TOK_12721"); } }

        public static string RES_TOK_12722 { get { return RC.GetStr("RES_TOK_12722"); } }

        public static string RES_TOK_12723 { get { return RC.GetStr("RES_TOK_12723"); } }

        public static string RES_TOK_12724 { get { return RC.GetStr("RES_TOK_12724"); } }

        public static string RES_TOK_12725 { get { return RC.GetStr("RES_TOK_12725"); } }

        public static string RES_TOK_12726 { get { return RC.GetStr("RES_TOK_12726"); } }

        public static string RES_TOK_12727 { get { return RC.GetStr("RES_TOK_12727"); } }

        public static string RES_TOK_12728 { get { return RC.GetStr("RES_TOK_12728"); } }

        public static string RES_TOK_12729 { get { return RC.GetStr("RES_TOK_12729"); } }

        public static string RES_TOK_1273 { get { return RC.GetStr("RES_TOK_1273"); } }

        public static string RES_TOK_12730 { get { return RC.GetStr("RES_TOK_12730"); } }

        public static string RES_TOK_12731 { get { return RC.GetStr("RES_TOK_12731"); } }

        public static string RES_TOK_12732 { get { return RC.GetStr("RES_TOK_12732"); } }

        public static string RES_TOK_12733 { get { return RC.GetStr("RES_TOK_12733"); } }

        public static string RES_TOK_12734 { get { return RC.GetStr("RES_TOK_12734"); } }

        public static string RES_TOK_12735 { get { return RC.GetStr("RES_TOK_12735"); } }

        public static string RES_TOK_12736 { get { return RC.GetStr("RES_TOK_12736"); } }

        public static string RES_TOK_12737 { get { return RC.GetStr("RES_TOK_12737"); } }

        public static string RES_TOK_12738 { get { return RC.GetStr("RES_TOK_12738"); } }

        public static string RES_TOK_12739 { get { return RC.GetStr("RES_TOK_12739"); } }

        /// <summary>
        /// Every getter here is a single call with no lock or shared field of its own. Any
        /// behaviour under concurrent reads therefore comes from RC.GetStr rather than from this
        /// file.
        /// </summary>
        public static string RES_TOK_1274 { get { return RC.GetStr("RES_TOK_1274"); } }

        public static string RES_TOK_12740 { get { return RC.GetStr("RES_TOK_12740"); } }

        public static string RES_TOK_12741 { get { return RC.GetStr("RES_TOK_12741"); } }

        public static string RES_TOK_12742 { get { return RC.GetStr("RES_TOK_12742"); } }

        public static string RES_TOK_12743 { get { return RC.GetStr("RES_TOK_12743"); } }

        public static string RES_TOK_12744 { get { return RC.GetStr("RES_TOK_12744"); } }

        public static string RES_TOK_12745 { get { return RC.GetStr("RES_TOK_12745"); } }

        public static string RES_TOK_12746 { get { return RC.GetStr("RES_TOK_12746"); } }

        public static string RES_TOK_12747 { get { return RC.GetStr("RES_TOK_12747"); } }

        public static string RES_TOK_12748 { get { return RC.GetStr("RES_TOK_12748"); } }

        public static string RES_TOK_12749 { get { return RC.GetStr("RES_TOK_12749"); } }

        public static string RES_TOK_1275 { get { return RC.GetStr("RES_TOK_1275"); } }

        public static string RES_TOK_12750 { get { return RC.GetStr("RES_TOK_12750"); } }

        public static string RES_TOK_12751 { get { return RC.GetStr("RES_TOK_12751"); } }

        public static string RES_TOK_12752 { get { return RC.GetStr("RES_TOK_12752"); } }

        public static string RES_TOK_12753 { get { return RC.GetStr("RES_TOK_12753"); } }

        public static string RES_TOK_12754 { get { return RC.GetStr("RES_TOK_12754"); } }

        public static string RES_TOK_12755 { get { return RC.GetStr("RES_TOK_12755"); } }

        public static string RES_TOK_12756 { get { return RC.GetStr("RES_TOK_12756"); } }

        public static string RES_TOK_12757 { get { return RC.GetStr("RES_TOK_12757"); } }

        public static string RES_TOK_12758 { get { return RC.GetStr("RES_TOK_12758"); } }

        public static string RES_TOK_12759 { get { return RC.GetStr("RES_TOK_12759"); } }

        public static string RES_TOK_1276 { get { return RC.GetStr("RES_TOK_1276"); } }

        public static string RES_TOK_12760 { get { return RC.GetStr("RES_TOK_12760"); } }

        public static string RES_TOK_12761 { get { return RC.GetStr("RES_TOK_12761"); } }

        public static string RES_TOK_12762 { get { return RC.GetStr("RES_TOK_12762"); } }

        public static string RES_TOK_12763 { get { return RC.GetStr("RES_TOK_12763"); } }

        public static string RES_TOK_12764 { get { return RC.GetStr("RES_TOK_12764"); } }

        public static string RES_TOK_12765 { get { return RC.GetStr("RES_TOK_12765"); } }

        public static string RES_TOK_12766 { get { return RC.GetStr("RES_TOK_12766"); } }

        public static string RES_TOK_12767 { get { return RC.GetStr("RES_TOK_12767"); } }

        public static string RES_TOK_12768 { get { return RC.GetStr("RES_TOK_12768"); } }

        public static string RES_TOK_12769 { get { return RC.GetStr("RES_TOK_12769"); } }

        public static string RES_TOK_1277 { get { return RC.GetStr("RES_TOK_1277"); } }

        public static string RES_TOK_12770 { get { return RC.GetStr("RES_TOK_12770"); } }

        public static string RES_TOK_12771 { get { return RC.GetStr("RES_TOK_12771"); } }

        public static string RES_TOK_12772 { get { return RC.GetStr("RES_TOK_12772"); } }

        public static string RES_TOK_12773 { get { return RC.GetStr("RES_TOK_12773"); } }

        public static string RES_TOK_12774 { get { return RC.GetStr("RES_TOK_12774"); } }

        public static string RES_TOK_12775 { get { return RC.GetStr("RES_TOK_12775"); } }

        public static string RES_TOK_12776 { get { return RC.GetStr("RES_TOK_12776"); } }

        public static string RES_TOK_12777 { get { return RC.GetStr("RES_TOK_12777"); } }

        public static string RES_TOK_12778 { get { return RC.GetStr("RES_TOK_12778"); } }

        /// <summary>
        /// RES_TOK_1278 follows RES_TOK_12778 because the fourth digit decides (7 before 8). It
        /// then precedes RES_TOK_12781 as a prefix of that name. Sequences here are read in string
        /// order, not as numbers.
        /// </summary>
        public static string RES_TOK_1278 { get { return RC.GetStr("RES_TOK_1278"); } }

        public static string RES_TOK_12781 { get { return RC.GetStr("RES_TOK_12781"); } }

        public static string RES_TOK_12782 { get { return RC.GetStr("RES_TOK_12782"); } }

        public static string RES_TOK_12783 { get { return RC.GetStr("RES_TOK_12783"); } }

        public static string RES_TOK_12784 { get { return RC.GetStr("RES_TOK_12784"); } }

        public static string RES_TOK_12785 { get { return RC.GetStr("RES_TOK_12785"); } }

        public static string RES_TOK_12786 { get { return RC.GetStr("RES_TOK_12786"); } }

        public static string RES_TOK_12787 { get { return RC.GetStr("RES_TOK_12787"); } }

        public static string RES_TOK_12788 { get { return RC.GetStr("RES_TOK_12788"); } }

        public static string RES_TOK_12789 { get { return RC.GetStr("RES_TOK_12789"); } }

        /// <summary>
        /// RES_TOK_1279 follows RES_TOK_12789 (fourth digit 8 before 9) and precedes RES_TOK_12790,
        /// of which it is a prefix. That is why it is the second-to-last member of this part.
        /// </summary>
        public static string RES_TOK_1279 { get { return RC.GetStr("RES_TOK_1279"); } }

        /// <summary>
        /// This last member closes the range given in the file name. Since the getter runs on every
        /// access, a caller that reads it in a loop makes one RC.GetStr call per iteration unless
        /// it keeps the result in a local.
        /// </summary>
        public static string RES_TOK_12790 { get { return RC.GetStr("RES_TOK_12790"); } }
    }
}
