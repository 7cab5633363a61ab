/*
 * Each of the 201 static read-only properties here passes one fixed key string to RC.GetStr and
 * returns whatever that call gives back. RS keeps no fields, so this code holds no shared state:
 * every read of a property makes a fresh call. The key in each getter is a string literal spelled
 * the same as the property's name. That match is kept by hand, so a property's name and its key
 * must be edited together. The keys covered are 117, 118, 1163 through 1180, and 11628 through
 * 11808.
 */
using Core.Sys;
using Core.Rpt;

namespace Core.Rpt.Res {
  public static partial class RS {

    /// <summary>
    /// Reading RS.RES_TOK_117 sends exactly "RES_TOK_117" to RC.GetStr. The digits are only
    /// characters in that string; no arithmetic or range check uses them. That is why 117, 1170 and
    /// 11700 are three unrelated keys even though they look alike.
    /// </summary>
    [NotNull] public static string RES_TOK_117 { get { return RC.GetStr("RES_TOK_117"); } }
    /// <summary>
    /// The short run 1163 to 1180 starts here, with 118 placed between 1179 and 1180. Member order
    /// in a class changes nothing at run time, because each property carries its own literal key
    /// and is found by its own name.
    /// </summary>
    [NotNull] public static string RES_TOK_1163 { get { return RC.GetStr("RES_TOK_1163"); } }
    [NotNull] public static string RES_TOK_1164 { get { return RC.GetStr("RES_TOK_1164"); } }
    [NotNull] public static string RES_TOK_1165 { get { return RC.GetStr("RES_TOK_1165"); } }
    /// <summary>
    /// The NotNull attribute is metadata for tools and readers. The getter returns the result of
    /// RC.GetStr as it comes, so whether a caller can ever get null depends on that call and not on
    /// anything in this line.
    /// </summary>
    [NotNull] public static string RES_TOK_1166 { get { return RC.GetStr("RES_TOK_1166"); } }
    [NotNull] public static string RES_TOK_1167 { get { return RC.GetStr("RES_TOK_1167"); } }
    [NotNull] public static string RES_TOK_1168 { get { return RC.GetStr("RES_TOK_1168"); } }
    [NotNull] public static string RES_TOK_1169 { get { return RC.GetStr("RES_TOK_1169"); } }
    /// <summary>
    /// Example of a near-miss: RES_TOK_1170 requests "RES_TOK_1170", while RES_TOK_11700 further
    /// down requests "RES_TOK_11700". Picking the wrong member still compiles, because both are
    /// strings. The mistake only shows in the text that comes back.
    /// </summary>
    [NotNull] public static string RES_TOK_1170 { get { return RC.GetStr("RES_TOK_1170"); } }
    [NotNull] public static string RES_TOK_1171 { get { return RC.GetStr("RES_TOK_1171"); } }
    [NotNull] public static string RES_TOK_1172 { get { return RC.GetStr("RES_TOK_1172"); } }
    [NotNull] public static string RES_TOK_1173 { get { return RC.GetStr("RES_TOK_1173"); } }
    [NotNull] public static string RES_TOK_1174 { get { return RC.GetStr("RES_TOK_1174"); } }
    [NotNull] public static string RES_TOK_1175 { get { return RC.GetStr("RES_TOK_1175"); } }
    /// <summary>
    /// These are properties, not const fields, so their values are not compile-time constants. They
    /// cannot appear in switch case labels, attribute arguments or default parameter values. Code
    /// that needs such a constant has to call the getter at run time instead.
    /// </summary>
    [NotNull] public static string RES_TOK_1176 { get { return RC.GetStr("RES_TOK_1176"); } }
    [NotNull] public static string RES_TOK_1177 { get { return RC.GetStr("RES_TOK_1177"); } }
    [NotNull] public static string RES_TOK_1178 { get { return RC.GetStr("RES_TOK_1178"); } }
    [NotNull] public static string RES_TOK_1179 { get { return RC.GetStr("RES_TOK_1179"); } }
    /// <summary>
    /// RES_TOK_118 requests "RES_TOK_118". It is distinct from RES_TOK_1180 just below and from
    /// RES_TOK_11800 near the end, which differ only by trailing zeros.
    /// </summary>
    [NotNull] public static string RES_TOK_118 { get { return RC.GetStr("RES_TOK_118"); } }
    [NotNull] public static string RES_TOK_1180 { get { return RC.GetStr("RES_TOK_1180"); } }
    /// <summary>
    /// The long run begins here and goes up one by one from 11628 to 11808 with no gaps: 181
    /// properties. In each one the literal equals the property name.
    /// </summary>
    [NotNull] public static string RES_TOK_11628 { get { return RC.GetStr("RES_TOK_11628"); } }
    [NotNull] public static string RES_TOK_11629 { get { return RC.GetStr("RES_TOK_11629"); } }
    [NotNull] public static string RES_TOK_11630 { get { return RC.GetStr("RES_TOK_11630"); } }
    [NotNull] public static string RES_TOK_11631 { get { return RC.GetStr("RES_TOK_11631"); } }
    [NotNull] public static string RES_TOK_11632 { get { return RC.GetStr("RES_TOK_11632"); } }
    [NotNull] public static string RES_TOK_11633 { get { return RC.GetStr("RES_TOK_11633"); } }
    [NotNull] public static string RES_TOK_11634 { get { return RC.GetStr("RES_TOK_11634"); } }
    [NotNull] public static string RES_TOK_11635 { get { return RC.GetStr("RES_TOK_11635"); } }
    [NotNull] public static string RES_TOK_11636 { get { return RC.GetStr("RES_TOK_11636"); } }
    [NotNull] public static string RES_TOK_11637 { get { return RC.GetStr("RES_TOK_11637"); } }
    [NotNull] public static string RES_TOK_11638 { get { return RC.GetStr("RES_TOK_11638"); } }
    [NotNull] public static string RES_TOK_11639 { get { return RC.GetStr("RES_TOK_11639"); } }
    /// <summary>
    /// Nothing stores the result of a getter. A loop that reads RES_TOK_11640 on every pass calls
    /// RC.GetStr on every pass. Reading it once into a local before the loop gives one call and one
    /// value for the whole loop.
    /// </summary>
    [NotNull] public static string RES_TOK_11640 { get { return RC.GetStr("RES_TOK_11640"); } }
    [NotNull] public static string RES_TOK_11641 { get { return RC.GetStr("RES_TOK_11641"); } }
    [NotNull] public static string RES_TOK_11642 { get { return RC.GetStr("RES_TOK_11642"); } }
    [NotNull] public static string RES_TOK_11643 { get { return RC.GetStr("RES_TOK_11643"); } }
    [NotNull] public static string RES_TOK_11644 { get { return RC.GetStr("RES_TOK_11644"); } }
    [NotNull] public static string RES_TOK_11645 { get { return RC.GetStr("RES_TOK_11645"); } }
    [NotNull] public static string RES_TOK_11646 { get { return RC.GetStr("RES_TOK_11646"); } }
    [NotNull] public static string RES_TOK_11647 { get { return RC.GetStr("RES_TOK_11647"); } }
    [NotNull] public static string RES_TOK_11648 { get { return RC.GetStr("RES_TOK_11648"); } }
    [NotNull] public static string RES_TOK_11649 { get { return RC.GetStr("RES_TOK_11649"); } }
    [NotNull] public static string RES_TOK_11650 { get { return RC.GetStr("RES_TOK_11650"); } }
    [NotNull] public static string RES_TOK_11651 { get { return RC.GetStr("RES_TOK_11651"); } }
    [NotNull] public static string RES_TOK_11652 { get { return RC.GetStr("RES_TOK_11652"); } }
    [NotNull] public static string RES_TOK_11653 { get { return RC.GetStr("RES_TOK_11653"); } }
    [NotNull] public static string RES_TOK_11654 { get { return RC.GetStr("RES_TOK_11654"); } }
    /// <summary>
    /// The key is a plain literal, not nameof. Renaming a property with a refactoring tool leaves
    /// the old key inside the quotes. Editing only the quotes changes which key is requested while
    /// callers keep the same member name.
    /// </summary>
    [NotNull] public static string RES_TOK_11655 { get { return RC.GetStr("RES_TOK_11655"); } }
    [NotNull] public static string RES_TOK_11656 { get { return RC.GetStr("RES_TOK_11656"); } }
    [NotNull] public static string RES_TOK_11657 { get { return RC.GetStr("RES_TOK_11657"); } }
    [NotNull] public static string RES_TOK_11658 { get { return RC.GetStr("RES_TOK_11658"); } }
    [NotNull] public static string RES_TOK_11659 { get { return RC.GetStr("RES_TOK_11659"); } }
    [NotNull] public static string RES_TOK_11660 { get { return RC.GetStr("RES_TOK_11660"); } }
    [NotNull] public static string RES_TOK_11661 { get { return RC.GetStr("RES_TOK_11661"); } }
    [NotNull] public static string RES_TOK_11662 { get { return RC.GetStr("RES_TOK_11662"); } }
    [NotNull] public static string RES_TOK_11663 { get { return RC.GetStr("RES_TOK_11663"); } }
    [NotNull] public static string RES_TOK_11664 { get { return RC.GetStr("RES_TOK_11664"); } }
    [NotNull] public static string RES_TOK_11665 { get { return RC.GetStr("RES_TOK_11665"); } }
    [NotNull] public static string RES_TOK_11666 { get { return RC.GetStr("RES_TOK_11666"); } }
    [NotNull] public static string RES_TOK_11667 { get { return RC.GetStr("RES_TOK_11667"); } }
    [NotNull] public static string RES_TOK_11668 { get { return RC.GetStr("RES_TOK_11668"); } }
    [NotNull] public static string RES_TOK_11669 { get { return RC.GetStr("RES_TOK_11669"); } }
    /// <summary>
    /// Two properties with the same name in RS will not compile. Two differently named properties
    /// with the same literal key would compile, and both would request the same key. Duplicate keys
    /// are therefore caught only by reading the literals.
    /// </summary>
    [NotNull] public static string RES_TOK_11670 { get { return RC.GetStr("RES_TOK_11670"); } }
    [NotNull] public static string RES_TOK_11671 { get { return RC.GetStr("RES_TOK_11671"); } }
    [NotNull] public static string RES_TOK_11672 { get { return RC.GetStr("RES_TOK_11672"); } }
    [NotNull] public static string RES_TOK_11673 { get { return RC.GetStr("RES_TOK_11673"); } }
    [NotNull] public static string RES_TOK_11674 { get { return RC.GetStr("RES_TOK_11674"); } }
    [NotNull] public static string RES_TOK_11675 { get { return RC.GetStr("RES_TOK_11675"); } }
    [NotNull] public static string RES_TOK_11676 { get { return RC.GetStr("RES_TOK_11676"); } }
    [NotNull] public static string RES_TOK_11677 { get { return RC.GetStr("RES_TOK_11677"); } }
    [NotNull] public static string RES_TOK_11678 { get { return RC.GetStr("RES_TOK_11678"); } }
    [NotNull] public static string RES_TOK_11679 { get { return RC.GetStr("RES_TOK_11679"); } }
    [NotNull] public static string RES_TOK_11680 { get { return RC.GetStr("RES_TOK_11680"); } }
    [NotNull] public static string RES_TOK_11681 { get { return RC.GetStr("RES_TOK_11681"); } }
    [NotNull] public static string RES_TOK_11682 { get { return RC.GetStr("RES_TOK_11682"); } }
    [NotNull] public static string RES_TOK_11683 { get { return RC.GetStr("RES_TOK_11683"); } }
    [NotNull] public static string RES_TOK_11684 { get { return RC.GetStr("RES_TOK_11684"); } }
    /// <summary>
    /// Every member is public and static, and RS is a static class. Callers reach a token as
    /// RS.RES_TOK_11685 without creating anything, or bring the members into scope with a using
    /// static directive.
    /// </summary>
    [NotNull] public static string RES_TOK_11685 { get { return RC.GetStr("RES_TOK_11685"); } }
    [NotNull] public static string RES_TOK_11686 { get { return RC.GetStr("RES_TOK_11686"); } }
    [NotNull] public static string RES_TOK_11687 { get { return RC.GetStr("RES_TOK_11687"); } }
    [NotNull] public static string RES_TOK_11688 { get { return RC.GetStr("RES_TOK_11688"); } }
    [NotNull] public static string RES_TOK_11689 { get { return RC.GetStr("RES_TOK_11689"); } }
    [NotNull] public static string RES_TOK_11690 { get { return RC.GetStr("RES_TOK_11690"); } }
    [NotNull] public static string RES_TOK_11691 { get { return RC.GetStr("RES_TOK_11691"); } }
    [NotNull] public static string RES_TOK_11692 { get { return RC.GetStr("RES_TOK_11692"); } }
    [NotNull] public static string RES_TOK_11693 { get { return RC.GetStr("RES_TOK_11693"); } }
    [NotNull] public static string RES_TOK_11694 { get { return RC.GetStr("RES_TOK_11694"); } }
    [NotNull] public static string RES_TOK_11695 { get { return RC.GetStr("RES_TOK_11695"); } }
    [NotNull] public static string RES_TOK_11696 { get { return RC.GetStr("RES_TOK_11696"); } }
    [NotNull] public static string RES_TOK_11697 { get { return RC.GetStr("RES_TOK_11697"); } }
    [NotNull] public static string RES_TOK_11698 { get { return RC.GetStr("RES_TOK_11698"); } }
    [NotNull] public static string RES_TOK_11699 { get { return RC.GetStr("RES_TOK_11699"); } }
    /// <summary>
    /// Worked example: RS.RES_TOK_11700 passes "RES_TOK_11700" to RC.GetStr. Dropping one zero
    /// gives RES_TOK_1170, a separate member near the top whose key is "RES_TOK_1170", so the two
    /// must not be swapped.
    /// </summary>
    [NotNull] public static string RES_TOK_11700 { get { return RC.GetStr("RES_TOK_11700"); } }
    [NotNull] public static string RES_TOK_11701 { get { return RC.GetStr("RES_TOK_11701"); } }
    [NotNull] public static string RES_TOK_11702 { get { return RC.GetStr("RES_TOK_11702"); } }
    [NotNull] public static string RES_TOK_11703 { get { return RC.GetStr("RES_TOK_11703"); } }
    [NotNull] public static string RES_TOK_11704 { get { return RC.GetStr("RES_TOK_11704"); } }
    [NotNull] public static string RES_TOK_11705 { get { return RC.GetStr("RES_TOK_11705"); } }
    [NotNull] public static string RES_TOK_11706 { get { return RC.GetStr("RES_TOK_11706"); } }
    [NotNull] public static string RES_TOK_11707 { get { return RC.GetStr("RES_TOK_11707"); } }
    [NotNull] public static string RES_TOK_11708 { get { return RC.GetStr("RES_TOK_11708"); } }
    [NotNull] public static string RES_TOK_11709 { get { return RC.GetStr("RES_TOK_11709"); } }
    [NotNull] public static string RES_TOK_11710 { get { return RC.GetStr("RES_TOK_11710"); } }
    [NotNull] public static string RES_TOK_11711 { get { return RC.GetStr("RES_TOK_11711"); } }
    [NotNull] public static string RES_TOK_11712 { get { return RC.GetStr("RES_TOK_11712"); } }
    [NotNull] public static string RES_TOK_11713 { get { return RC.GetStr("RES_TOK_11713"); } }
    [NotNull] public static string RES_TOK_11714 { get { return RC.GetStr("RES_TOK_11714"); } }
    [NotNull] public static string RES_TOK_11715 { get { return RC.GetStr("RES_TOK_11715"); } }
    [NotNull] public static string RES_TOK_11716 { get { return RC.GetStr("RES_TOK_11716"); } }
    [NotNull] public static string RES_TOK_11717 { get { return RC.GetStr("RES_TOK_11717"); } }
    [NotNull] public static string RES_TOK_11718 { get { return RC.GetStr("RES_TOK_11718"); } }
    [NotNull] public static string RES_TOK_11719 { get { return RC.GetStr("RES_TOK_11719"); } }
    /// <summary>
    /// The getter body is one expression with no branch or fallback. Any exception that RC.GetStr
    /// throws reaches the caller from the property read itself, even though the call site looks
    /// like a plain member access.
    /// </summary>
    [NotNull] public static string RES_TOK_11720 { get { return RC.GetStr("RES_TOK_11720"); } }
    [NotNull] public static string RES_TOK_11721 { get { return RC.GetStr("RES_TOK_11721"); } }
    [NotNull] public static string RES_TOK_11722 { get { return RC.GetStr("RES_TOK_11722"); } }
    [NotNull] public static string RES_TOK_11723 { get { return RC.GetStr("RES_TOK_11723"); } }
    [NotNull] public static string RES_TOK_11724 { get { return RC.GetStr("RES_TOK_11724"); } }
    [NotNull] public static string RES_TOK_11725 { get { return RC.GetStr("RES_TOK_11725"); } }
    [NotNull] public static string RES_TOK_11726 { get { return RC.GetStr("RES_TOK_11726"); } }
    [NotNull] public static string RES_TOK_11727 { get { return RC.GetStr("RES_TOK_11727"); } }
    [NotNull] public static string RES_TOK_11728 { get { return RC.GetStr("RES_TOK_11728"); } }
    [NotNull] public static string RES_TOK_11729 { get { return RC.GetStr("RES_TOK_11729"); } }
    [NotNull] public static string RES_TOK_11730 { get { return RC.GetStr("RES_TOK_11730"); } }
    [NotNull] public static string RES_TOK_11731 { get { return RC.GetStr("RES_TOK_11731"); } }
    [NotNull] public static string RES_TOK_11732 { get { return RC.GetStr("RES_TOK_11732"); } }
    [NotNull] public static string RES_TOK_11733 { get { return RC.GetStr("RES_TOK_11733"); } }
    [NotNull] public static string RES_TOK_11734 { get { return RC.GetStr("RES_TOK_11734"); } }
    [NotNull] public static string RES_TOK_11735 { get { return RC.GetStr("RES_TOK_11735"); } }
    [NotNull] public static string RES_TOK_11736 { get { return RC.GetStr("RES_TOK_11736"); } }
    [NotNull] public static string RES_TOK_11737 { get { return RC.GetStr("RES_TOK_11737"); } }
    [NotNull] public static string RES_TOK_11738 { get { return RC.GetStr("RES_TOK_11738"); } }
    [NotNull] public static string RES_TOK_11739 { get { return RC.GetStr("RES_TOK_11739"); } }
    [NotNull] public static string RES_TOK_11740 { get { return RC.GetStr("RES_TOK_11740"); } }
    [NotNull] public static string RES_TOK_11741 { get { return RC.GetStr("RES_TOK_11741"); } }
    [NotNull] public static string RES_TOK_11742 { get { return RC.GetStr("RES_TOK_11742"); } }
    [NotNull] public static string RES_TOK_11743 { get { return RC.GetStr("RES_TOK_11743"); } }
    [NotNull] public static string RES_TOK_11744 { get { return RC.GetStr("RES_TOK_11744"); } }
    [NotNull] public static string RES_TOK_11745 { get { return RC.GetStr("RES_TOK_11745"); } }
    [NotNull] public static string RES_TOK_11746 { get { return RC.GetStr("RES_TOK_11746"); } }
    [NotNull] public static string RES_TOK_11747 { get { return RC.GetStr("RES_TOK_11747"); } }
    [NotNull] public static string RES_TOK_11748 { get { return RC.GetStr("RES_TOK_11748"); } }
    [NotNull] public static string RES_TOK_11749 { get { return RC.GetStr("RES_TOK_11749"); } }
    /// <summary>
    /// To add a token, copy one line and change the name and the quoted key to the same new value.
    /// Changing only one of the two breaks the match between name and key that every other member
    /// keeps.
    /// </summary>
    [NotNull] public static string RES_TOK_11750 { get { return RC.GetStr("RES_TOK_11750"); } }
    [NotNull] public static string RES_TOK_11751 { get { return RC.GetStr("RES_TOK_11751"); } }
    [NotNull] public static string RES_TOK_11752 { get { return RC.GetStr("RES_TOK_11752"); } }
    [NotNull] public static string RES_TOK_11753 { get { return RC.GetStr("RES_TOK_11753"); } }
    [NotNull] public static string RES_TOK_11754 { get { return RC.GetStr("RES_TOK_11754"); } }
    [NotNull] public static string RES_TOK_11755 { get { return RC.GetStr("RES_TOK_11755"); } }
    [NotNull] public static string RES_TOK_11756 { get { return RC.GetStr("RES_TOK_11756"); } }
    [NotNull] public static string RES_TOK_11757 { get { return RC.GetStr("RES_TOK_11757"); } }
    [NotNull] public static string RES_TOK_11758 { get { return RC.GetStr("RES_TOK_11758"); } }
    [NotNull] public static string RES_TOK_11759 { get { return RC.GetStr("RES_TOK_11759"); } }
    [NotNull] public static string RES_TOK_11760 { get { return RC.GetStr("RES_TOK_11760"); } }
    [NotNull] public static string RES_TOK_11761 { get { return RC.GetStr("RES_TOK_11761"); } }
    [NotNull] public static string RES_TOK_11762 { get { return RC.GetStr("RES_TOK_11762"); } }
    [NotNull] public static string RES_TOK_11763 { get { return RC.GetStr("RES_TOK_11763"); } }
    [NotNull] public static string RES_TOK_11764 { get { return RC.GetStr("RES_TOK_11764"); } }
    [NotNull] public static string RES_TOK_11765 { get { return RC.GetStr("RES_TOK_11765"); } }
    [NotNull] public static string RES_TOK_11766 { get { return RC.GetStr("RES_TOK_11766"); } }
    [NotNull] public static string RES_TOK_11767 { get { return RC.GetStr("RES_TOK_11767"); } }
    [NotNull] public static string RES_TOK_11768 { get { return RC.GetStr("RES_TOK_11768"); } }
    [NotNull] public static string RES_TOK_11769 { get { return RC.GetStr("RES_TOK_11769"); } }
    [NotNull] public static string RES_TOK_11770 { get { return RC.GetStr("RES_TOK_11770"); } }
    [NotNull] public static string RES_TOK_11771 { get { return RC.GetStr("RES_TOK_11771"); } }
    [NotNull] public static string RES_TOK_11772 { get { return RC.GetStr("RES_TOK_11772"); } }
    [NotNull] public static string RES_TOK_11773 { get { return RC.GetStr("RES_TOK_11773"); } }
    [NotNull] public static string RES_TOK_11774 { get { return RC.GetStr("RES_TOK_11774"); } }
    /// <summary>
    /// The members differ only in their trailing number. A typo in the name at a call site fails to
    /// compile only if no member with that name exists. A neighbouring number compiles without
    /// complaint.
    /// </summary>
    [NotNull] public static string RES_TOK_11775 { get { return RC.GetStr("RES_TOK_11775"); } }
    [NotNull] public static string RES_TOK_11776 { get { return RC.GetStr("RES_TOK_11776"); } }
    [NotNull] public static string RES_TOK_11777 { get { return RC.GetStr("RES_TOK_11777"); } }
    [NotNull] public static string RES_TOK_11778 { get { return RC.GetStr("RES_TOK_11778"); } }
    [NotNull] public static string RES_TOK_11779 { get { return RC.GetStr("RES_TOK_11779"); } }
    [NotNull] public static string RES_TOK_11780 { get { return RC.GetStr("RES_TOK_11780"); } }
    [NotNull] public static string RES_TOK_11781 { get { return RC.GetStr("RES_TOK_11781"); } }
    [NotNull] public static string RES_TOK_11782 { get { return RC.GetStr("RES_TOK_11782"); } }
    [NotNull] public static string RES_TOK_11783 { get { return RC.GetStr("RES_TOK_11783"); } }
    [NotNull] public static string RES_TOK_11784 { get { return RC.GetStr("RES_TOK_11784"); } }
    [NotNull] public static string RES_TOK_11785 { get { return RC.GetStr("RES_TOK_11785"); } }
    [NotNull] public static string RES_TOK_11786 { get { return RC.GetStr("RES_TOK_11786"); } }
    [NotNull] public static string RES_TOK_11787 { get { return RC.GetStr("RES_TOK_11787"); } }
    [NotNull] public static string RES_TOK_11788 { get { return RC.GetStr("RES_TOK_11788"); } }
    [NotNull] public static string RES_TOK_11789 { get { return RC.GetStr("RES_TOK_11789"); } }
    [NotNull] public static string RES_TOK_11790 { get { return RC.GetStr("RES_TOK_11790"); } }
    [NotNull] public static string RES_TOK_11791 { get { return RC.GetStr("RES_TOK_11791"); } }
    [NotNull] public static string RES_TOK_11792 { get { return RC.GetStr("RES_TOK_11792"); } }
    [NotNull] public static string RES_TOK_11793 { get { return RC.GetStr("RES_TOK_11793"); } }
    [NotNull] public static string RES_TOK_11794 { get { return RC.GetStr("RES_TOK_11794"); } }
    [NotNull] public static string RES_TOK_11795 { get { return RC.GetStr("RES_TOK_11795"); } }
    [NotNull] public static string RES_TOK_11796 { get { return RC.GetStr("RES_TOK_11796"); } }
    [NotNull] public static string RES_TOK_11797 { get { return RC.GetStr("RES_TOK_11797"); } }
    [NotNull] public static string RES_TOK_11798 { get { return RC.GetStr("RES_TOK_11798"); } }
    [NotNull] public static string RES_TOK_11799 { get { return RC.GetStr("RES_TOK_11799"); } }
    /// <summary>
    /// RS.RES_TOK_11800 sends "RES_TOK_11800". It is not RES_TOK_1180 or RES_TOK_118 near the top,
    /// even though all three share the leading digits 118.
    /// </summary>
    [NotNull] public static string RES_TOK_11800 { get { return RC.GetStr("RES_TOK_11800"); } }
    [NotNull] public static string RES_TOK_11801 { get { return RC.GetStr("RES_TOK_11801"); } }
    [NotNull] public static string RES_TOK_11802 { get { return RC.GetStr("RES_TOK_11802"); } }
    [NotNull] public static string RES_TOK_11803 { get { return RC.GetStr("RES_TOK_11803"); } }
    [NotNull] public static string RES_TOK_11804 { get { return RC.GetStr("RES_TOK_11804"); } }
    [NotNull] public static string RES_TOK_11805 { get { return RC.GetStr("RES_TOK_11805"); } }
    [NotNull] public static string RES_TOK_11806 { get { return RC.GetStr("RES_TOK_11806"); } }
    [NotNull] public static string RES_TOK_11807 { get { return RC.GetStr("RES_TOK_11807"); } }
    /// <summary>
    /// This is the end of the contiguous run, so RES_TOK_11808 is the highest key in this class. A
    /// following key such as 11809 would be added as one more line in the same form, with its name
    /// and literal matching.
    /// </summary>
    [NotNull] public static string RES_TOK_11808 { get { return RC.GetStr("RES_TOK_11808"); } }
  
  }

}
