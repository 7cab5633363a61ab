#pragma warning disable 1591, 1573, 1572

using Core.Rpt.Res;
using Core.Sys;

namespace Core.Rpt.Res {

    public static partial class RS {

        /// <summary>
        /// The key literal is spelled exactly like the property name, and only this text links
        /// them. Renaming the property without editing the string, or the reverse, makes the
        /// property read a different key with no build error. Any edit has to keep the two in step.
        /// </summary>
        [NotNull]
        public static string RES_TOK_6677 { get { return RC.GetStr("RES_TOK_6677"); } }

        /// <summary>
        /// The getter has no null check of its own, and no fallback if RC.GetStr fails. Whatever
        /// that call returns, or throws, reaches the caller unchanged. The NotNull annotation
        /// describes the expected result, but nothing in this getter enforces it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_6678 { get { return RC.GetStr("RES_TOK_6678"); } }

        /// <summary>
        /// The only accessor is get, so callers can never assign these properties. The text a
        /// caller sees can only change through what RC.GetStr returns for the key at the moment of
        /// the read.
        /// </summary>
        [NotNull]
        public static string RES_TOK_6679 { get { return RC.GetStr("RES_TOK_6679"); } }

        /// <summary>
        /// RES_TOK_668 sits between RES_TOK_6679 and RES_TOK_6680 because names compare character
        /// by character. Against "6679", the third character '8' is greater than '7', so 668 comes
        /// after every 667x key. Against "6680", "668" is a prefix, and the shorter string sorts
        /// first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_668 { get { return RC.GetStr("RES_TOK_668"); } }

        [NotNull]
        public static string RES_TOK_6680 { get { return RC.GetStr("RES_TOK_6680"); } }

        [NotNull]
        public static string RES_TOK_6681 { get { return RC.GetStr("RES_TOK_6681"); } }

        [NotNull]
        public static string RES_TOK_6682 { get { return RC.GetStr("RES_TOK_6682"); } }

        [NotNull]
        public static string RES_TOK_6683 { get { return RC.GetStr("RES_TOK_6683"); } }

        [NotNull]
        public static string RES_TOK_6684 { get { return RC.GetStr("RES_TOK_6684"); } }

        [NotNull]
        public static string RES_TOK_6685 { get { return RC.GetStr("RES_TOK_6685"); } }

        [NotNull]
        public static string RES_TOK_6686 { get { return RC.GetStr("RES_TOK_6686"); } }

        [NotNull]
        public static string RES_TOK_6687 { get { return RC.GetStr("RES_TOK_6687"); } }

        [NotNull]
        public static string RES_TOK_6688 { get { return RC.GetStr("RES_TOK_6688"); } }

        [NotNull]
        public static string RES_TOK_6689 { get { return RC.GetStr("RES_TOK_6689"); } }

        /// <summary>
        /// The same rule places RES_TOK_669 after the ten keys 6680 to 6689 and directly before
        /// RES_TOK_6690, of which "669" is a prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_669 { get { return RC.GetStr("RES_TOK_669"); } }

        [NotNull]
        public static string RES_TOK_6690 { get { return RC.GetStr("RES_TOK_6690"); } }

        [NotNull]
        public static string RES_TOK_6691 { get { return RC.GetStr("RES_TOK_6691"); } }

        [NotNull]
        public static string RES_TOK_6692 { get { return RC.GetStr("RES_TOK_6692"); } }

        [NotNull]
        public static string RES_TOK_6693 { get { return RC.GetStr("RES_TOK_6693"); } }

        [NotNull]
        public static string RES_TOK_6694 { get { return RC.GetStr("RES_TOK_6694"); } }

        [NotNull]
        public static string RES_TOK_6695 { get { return RC.GetStr("RES_TOK_6695"); } }

        [NotNull]
        public static string RES_TOK_6696 { get { return RC.GetStr("RES_TOK_6696"); } }

        [NotNull]
        public static string RES_TOK_6697 { get { return RC.GetStr("RES_TOK_6697"); } }

        [NotNull]
        public static string RES_TOK_6698 { get { return RC.GetStr("RES_TOK_6698"); } }

        [NotNull]
        public static string RES_TOK_6699 { get { return RC.GetStr("RES_TOK_6699"); } }

        /// <summary>
        /// RES_TOK_67 follows RES_TOK_6699 because comparing "67" with "6699" stops at the second
        /// character: '7' is greater than '6'. So 67 comes after every 66xx key, and as a prefix of
        /// "670" it comes before RES_TOK_670.
        /// </summary>
        [NotNull]
        public static string RES_TOK_67 { get { return RC.GetStr("RES_TOK_67"); } }

        /// <summary>
        /// From here on, each three-digit key opens a run of eleven properties: the key itself,
        /// then its ten four-digit extensions. For example, 670 is followed by 6700 through 6709,
        /// and then 671 starts the next run.
        /// </summary>
        [NotNull]
        public static string RES_TOK_670 { get { return RC.GetStr("RES_TOK_670"); } }

        [NotNull]
        public static string RES_TOK_6700 { get { return RC.GetStr("RES_TOK_6700"); } }

        [NotNull]
        public static string RES_TOK_6701 { get { return RC.GetStr("RES_TOK_6701"); } }

        [NotNull]
        public static string RES_TOK_6702 { get { return RC.GetStr("RES_TOK_6702"); } }

        [NotNull]
        public static string RES_TOK_6703 { get { return RC.GetStr("RES_TOK_6703"); } }

        [NotNull]
        public static string RES_TOK_6704 { get { return RC.GetStr("RES_TOK_6704"); } }

        [NotNull]
        public static string RES_TOK_6705 { get { return RC.GetStr("RES_TOK_6705"); } }

        [NotNull]
        public static string RES_TOK_6706 { get { return RC.GetStr("RES_TOK_6706"); } }

        [NotNull]
        public static string RES_TOK_6707 { get { return RC.GetStr("RES_TOK_6707"); } }

        [NotNull]
        public static string RES_TOK_6708 { get { return RC.GetStr("RES_TOK_6708"); } }

        [NotNull]
        public static string RES_TOK_6709 { get { return RC.GetStr("RES_TOK_6709"); } }

        /// <summary>
        /// RES_TOK_671 comes right after RES_TOK_6709. Comparing "671" with "6709", the third
        /// character '1' beats '0', and "671" is a prefix of "6710", which follows it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_671 { get { return RC.GetStr("RES_TOK_671"); } }

        [NotNull]
        public static string RES_TOK_6710 { get { return RC.GetStr("RES_TOK_6710"); } }

        [NotNull]
        public static string RES_TOK_6711 { get { return RC.GetStr("RES_TOK_6711"); } }

        [NotNull]
        public static string RES_TOK_6712 { get { return RC.GetStr("RES_TOK_6712"); } }

        [NotNull]
        public static string RES_TOK_6713 { get { return RC.GetStr("RES_TOK_6713"); } }

        [NotNull]
        public static string RES_TOK_6714 { get { return RC.GetStr("RES_TOK_6714"); } }

        [NotNull]
        public static string RES_TOK_6715 { get { return RC.GetStr("RES_TOK_6715"); } }

        [NotNull]
        public static string RES_TOK_6716 { get { return RC.GetStr("RES_TOK_6716"); } }

        [NotNull]
        public static string RES_TOK_6717 { get { return RC.GetStr("RES_TOK_6717"); } }

        [NotNull]
        public static string RES_TOK_6718 { get { return RC.GetStr("RES_TOK_6718"); } }

        [NotNull]
        public static string RES_TOK_6719 { get { return RC.GetStr("RES_TOK_6719"); } }

        /// <summary>
        /// Each read of a property like this one makes a fresh RC.GetStr call. A caller that uses
        /// the same text several times in one step gets one call per read, unless it keeps the
        /// first result in a local.
        /// </summary>
        [NotNull]
        public static string RES_TOK_672 { get { return RC.GetStr("RES_TOK_672"); } }

        [NotNull]
        public static string RES_TOK_6720 { get { return RC.GetStr("RES_TOK_6720"); } }

        [NotNull]
        public static string RES_TOK_6721 { get { return RC.GetStr("RES_TOK_6721"); } }

        [NotNull]
        public static string RES_TOK_6722 { get { return RC.GetStr("RES_TOK_6722"); } }

        [NotNull]
        public static string RES_TOK_6723 { get { return RC.GetStr("RES_TOK_6723"); } }

        [NotNull]
        public static string RES_TOK_6724 { get { return RC.GetStr("RES_TOK_6724"); } }

        [NotNull]
        public static string RES_TOK_6725 { get { return RC.GetStr("RES_TOK_6725"); } }

        [NotNull]
        public static string RES_TOK_6726 { get { return RC.GetStr("RES_TOK_6726"); } }

        [NotNull]
        public static string RES_TOK_6727 { get { return RC.GetStr("RES_TOK_6727"); } }

        [NotNull]
        public static string RES_TOK_6728 { get { return RC.GetStr("RES_TOK_6728"); } }

        [NotNull]
        public static string RES_TOK_6729 { get { return RC.GetStr("RES_TOK_6729"); } }

        /// <summary>
        /// RES_TOK_673 closes the 672x run and opens 6730 to 6739. Its position follows from the
        /// eleven-per-run pattern: 670 is at the top of its run, and 673 is three runs of eleven
        /// further on.
        /// </summary>
        [NotNull]
        public static string RES_TOK_673 { get { return RC.GetStr("RES_TOK_673"); } }

        [NotNull]
        public static string RES_TOK_6730 { get { return RC.GetStr("RES_TOK_6730"); } }

        [NotNull]
        public static string RES_TOK_6731 { get { return RC.GetStr("RES_TOK_6731"); } }

        [NotNull]
        public static string RES_TOK_6732 { get { return RC.GetStr("RES_TOK_6732"); } }

        [NotNull]
        public static string RES_TOK_6733 { get { return RC.GetStr("RES_TOK_6733"); } }

        [NotNull]
        public static string RES_TOK_6734 { get { return RC.GetStr("RES_TOK_6734"); } }

        [NotNull]
        public static string RES_TOK_6735 { get { return RC.GetStr("RES_TOK_6735"); } }

        [NotNull]
        public static string RES_TOK_6736 { get { return RC.GetStr("RES_TOK_6736"); } }

        [NotNull]
        public static string RES_TOK_6737 { get { return RC.GetStr("RES_TOK_6737"); } }

        [NotNull]
        public static string RES_TOK_6738 { get { return RC.GetStr("RES_TOK_6738"); } }

        [NotNull]
        public static string RES_TOK_6739 { get { return RC.GetStr("RES_TOK_6739"); } }

        /// <summary>
        /// A new key belongs wherever ordinal string order puts it, not where its numeric value
        /// would suggest. The order has no effect at run time, but keeping it makes a given key
        /// easy to find among the near-identical lines.
        /// </summary>
        [NotNull]
        public static string RES_TOK_674 { get { return RC.GetStr("RES_TOK_674"); } }

        [NotNull]
        public static string RES_TOK_6740 { get { return RC.GetStr("RES_TOK_6740"); } }

        [NotNull]
        public static string RES_TOK_6741 { get { return RC.GetStr("RES_TOK_6741"); } }

        [NotNull]
        public static string RES_TOK_6742 { get { return RC.GetStr("RES_TOK_6742"); } }

        [NotNull]
        public static string RES_TOK_6743 { get { return RC.GetStr("RES_TOK_6743"); } }

        [NotNull]
        public static string RES_TOK_6744 { get { return RC.GetStr("RES_TOK_6744"); } }

        [NotNull]
        public static string RES_TOK_6745 { get { return RC.GetStr("RES_TOK_6745"); } }

        [NotNull]
        public static string RES_TOK_6746 { get { return RC.GetStr("RES_TOK_6746"); } }

        [NotNull]
        public static string RES_TOK_6747 { get { return RC.GetStr("RES_TOK_6747"); } }

        [NotNull]
        public static string RES_TOK_6748 { get { return RC.GetStr("RES_TOK_6748"); } }

        [NotNull]
        public static string RES_TOK_6749 { get { return RC.GetStr("RES_TOK_6749"); } }

        /// <summary>
        /// RES_TOK_675 follows RES_TOK_6749 and precedes RES_TOK_6750, by the same prefix and
        /// third-character comparison worked through for 668 and 671.
        /// </summary>
        [NotNull]
        public static string RES_TOK_675 { get { return RC.GetStr("RES_TOK_675"); } }

        [NotNull]
        public static string RES_TOK_6750 { get { return RC.GetStr("RES_TOK_6750"); } }

        [NotNull]
        public static string RES_TOK_6751 { get { return RC.GetStr("RES_TOK_6751"); } }

        [NotNull]
        public static string RES_TOK_6752 { get { return RC.GetStr("RES_TOK_6752"); } }

        [NotNull]
        public static string RES_TOK_6753 { get { return RC.GetStr("RES_TOK_6753"); } }

        [NotNull]
        public static string RES_TOK_6754 { get { return RC.GetStr("RES_TOK_6754"); } }

        [NotNull]
        public static string RES_TOK_6755 { get { return RC.GetStr("RES_TOK_6755"); } }

        [NotNull]
        public static string RES_TOK_6756 { get { return RC.GetStr("RES_TOK_6756"); } }

        [NotNull]
        public static string RES_TOK_6757 { get { return RC.GetStr("RES_TOK_6757"); } }

        [NotNull]
        public static string RES_TOK_6758 { get { return RC.GetStr("RES_TOK_6758"); } }

        [NotNull]
        public static string RES_TOK_6759 { get { return RC.GetStr("RES_TOK_6759"); } }

        /// <summary>
        /// RES_TOK_676 and the ten keys after it make up one full run. The only thing that differs
        /// between members of a run is the digits that appear twice, in the name and in the
        /// literal.
        /// </summary>
        [NotNull]
        public static string RES_TOK_676 { get { return RC.GetStr("RES_TOK_676"); } }

        [NotNull]
        public static string RES_TOK_6760 { get { return RC.GetStr("RES_TOK_6760"); } }

        [NotNull]
        public static string RES_TOK_6761 { get { return RC.GetStr("RES_TOK_6761"); } }

        [NotNull]
        public static string RES_TOK_6762 { get { return RC.GetStr("RES_TOK_6762"); } }

        [NotNull]
        public static string RES_TOK_6763 { get { return RC.GetStr("RES_TOK_6763"); } }

        [NotNull]
        public static string RES_TOK_6764 { get { return RC.GetStr("RES_TOK_6764"); } }

        [NotNull]
        public static string RES_TOK_6765 { get { return RC.GetStr("RES_TOK_6765"); } }

        [NotNull]
        public static string RES_TOK_6766 { get { return RC.GetStr("RES_TOK_6766"); } }

        [NotNull]
        public static string RES_TOK_6767 { get { return RC.GetStr("RES_TOK_6767"); } }

        [NotNull]
        public static string RES_TOK_6768 { get { return RC.GetStr("RES_TOK_6768"); } }

        [NotNull]
        public static string RES_TOK_6769 { get { return RC.GetStr("RES_TOK_6769"); } }

        /// <summary>
        /// RES_TOK_677 must not be confused with RES_TOK_6677, the first key of the block. The two
        /// names differ only by a leading '6', and each passes its own distinct literal.
        /// </summary>
        [NotNull]
        public static string RES_TOK_677 { get { return RC.GetStr("RES_TOK_677"); } }

        [NotNull]
        public static string RES_TOK_6770 { get { return RC.GetStr("RES_TOK_6770"); } }

        [NotNull]
        public static string RES_TOK_6771 { get { return RC.GetStr("RES_TOK_6771"); } }

        [NotNull]
        public static string RES_TOK_6772 { get { return RC.GetStr("RES_TOK_6772"); } }

        [NotNull]
        public static string RES_TOK_6773 { get { return RC.GetStr("RES_TOK_6773"); } }

        [NotNull]
        public static string RES_TOK_6774 { get { return RC.GetStr("RES_TOK_6774"); } }

        [NotNull]
        public static string RES_TOK_6775 { get { return RC.GetStr("RES_TOK_6775"); } }

        [NotNull]
        public static string RES_TOK_6776 { get { return RC.GetStr("RES_TOK_6776"); } }

        [NotNull]
        public static string RES_TOK_6777 { get { return RC.GetStr("RES_TOK_6777"); } }

        [NotNull]
        public static string RES_TOK_6778 { get { return RC.GetStr("RES_TOK_6778"); } }

        [NotNull]
        public static string RES_TOK_6779 { get { return RC.GetStr("RES_TOK_6779"); } }

        /// <summary>
        /// Because the digits are not zero-padded, keys of different lengths interleave. With a
        /// fixed width, 678 would read 0678 and sort far from 6780, but as written it sits directly
        /// before 6780.
        /// </summary>
        [NotNull]
        public static string RES_TOK_678 { get { return RC.GetStr("RES_TOK_678"); } }

        [NotNull]
        public static string RES_TOK_6780 { get { return RC.GetStr("RES_TOK_6780"); } }

        [NotNull]
        public static string RES_TOK_6781 { get { return RC.GetStr("RES_TOK_6781"); } }

        [NotNull]
        public static string RES_TOK_6782 { get { return RC.GetStr("RES_TOK_6782"); } }

        [NotNull]
        public static string RES_TOK_6783 { get { return RC.GetStr("RES_TOK_6783"); } }

        [NotNull]
        public static string RES_TOK_6784 { get { return RC.GetStr("RES_TOK_6784"); } }

        [NotNull]
        public static string RES_TOK_6785 { get { return RC.GetStr("RES_TOK_6785"); } }

        [NotNull]
        public static string RES_TOK_6786 { get { return RC.GetStr("RES_TOK_6786"); } }

        [NotNull]
        public static string RES_TOK_6787 { get { return RC.GetStr("RES_TOK_6787"); } }

        [NotNull]
        public static string RES_TOK_6788 { get { return RC.GetStr("RES_TOK_6788"); } }

        [NotNull]
        public static string RES_TOK_6789 { get { return RC.GetStr("RES_TOK_6789"); } }

        /// <summary>
        /// RES_TOK_679 is the last three-digit key that starts with "67". After its run ends at
        /// 6799, the next name is RES_TOK_68.
        /// </summary>
        [NotNull]
        public static string RES_TOK_679 { get { return RC.GetStr("RES_TOK_679"); } }

        [NotNull]
        public static string RES_TOK_6790 { get { return RC.GetStr("RES_TOK_6790"); } }

        [NotNull]
        public static string RES_TOK_6791 { get { return RC.GetStr("RES_TOK_6791"); } }

        [NotNull]
        public static string RES_TOK_6792 { get { return RC.GetStr("RES_TOK_6792"); } }

        [NotNull]
        public static string RES_TOK_6793 { get { return RC.GetStr("RES_TOK_6793"); } }

        [NotNull]
        public static string RES_TOK_6794 { get { return RC.GetStr("RES_TOK_6794"); } }

        [NotNull]
        public static string RES_TOK_6795 { get { return RC.GetStr("RES_TOK_6795"); } }

        [NotNull]
        public static string RES_TOK_6796 { get { return RC.GetStr("RES_TOK_6796"); } }

        [NotNull]
        public static string RES_TOK_6797 { get { return RC.GetStr("RES_TOK_6797"); } }

        [NotNull]
        public static string RES_TOK_6798 { get { return RC.GetStr("RES_TOK_6798"); } }

        [NotNull]
        public static string RES_TOK_6799 { get { return RC.GetStr("RES_TOK_6799"); } }

        /// <summary>
        /// RES_TOK_68 follows RES_TOK_6799 because comparing "68" with "6799" stops at '8' versus
        /// '7'. As a prefix of "680", it then precedes RES_TOK_680.
        /// </summary>
        [NotNull]
        public static string RES_TOK_68 { get { return RC.GetStr("RES_TOK_68"); } }

        /// <summary>
        /// RES_TOK_680 opens 6800 to 6809, the same pattern that RES_TOK_670 set up earlier for the
        /// keys starting with "67".
        /// </summary>
        [NotNull]
        public static string RES_TOK_680 { get { return RC.GetStr("RES_TOK_680"); } }

        [NotNull]
        public static string RES_TOK_6800 { get { return RC.GetStr("RES_TOK_6800"); } }

        [NotNull]
        public static string RES_TOK_6801 { get { return RC.GetStr("RES_TOK_6801"); } }

        [NotNull]
        public static string RES_TOK_6802 { get { return RC.GetStr("RES_TOK_6802"); } }

        [NotNull]
        public static string RES_TOK_6803 { get { return RC.GetStr("RES_TOK_6803"); } }

        [NotNull]
        public static string RES_TOK_6804 { get { return RC.GetStr("RES_TOK_6804"); } }

        [NotNull]
        public static string RES_TOK_6805 { get { return RC.GetStr("RES_TOK_6805"); } }

        [NotNull]
        public static string RES_TOK_6806 { get { return RC.GetStr("RES_TOK_6806"); } }

        [NotNull]
        public static string RES_TOK_6807 { get { return RC.GetStr("RES_TOK_6807"); } }

        [NotNull]
        public static string RES_TOK_6808 { get { return RC.GetStr("RES_TOK_6808"); } }

        [NotNull]
        public static string RES_TOK_6809 { get { return RC.GetStr("RES_TOK_6809"); } }

        /// <summary>
        /// RES_TOK_681 leads the 6810 to 6819 run. A typo in any of these digits would still
        /// compile, since the key is an ordinary string that is only looked up at run time.
        /// </summary>
        [NotNull]
        public static string RES_TOK_681 { get { return RC.GetStr("RES_TOK_681"); } }

        [NotNull]
        public static string RES_TOK_6810 { get { return RC.GetStr("RES_TOK_6810"); } }

        [NotNull]
        public static string RES_TOK_6811 { get { return RC.GetStr("RES_TOK_6811"); } }

        [NotNull]
        public static string RES_TOK_6812 { get { return RC.GetStr("RES_TOK_6812"); } }

        [NotNull]
        public static string RES_TOK_6813 { get { return RC.GetStr("RES_TOK_6813"); } }

        [NotNull]
        public static string RES_TOK_6814 { get { return RC.GetStr("RES_TOK_6814"); } }

        [NotNull]
        public static string RES_TOK_6815 { get { return RC.GetStr("RES_TOK_6815"); } }

        [NotNull]
        public static string RES_TOK_6816 { get { return RC.GetStr("RES_TOK_6816"); } }

        [NotNull]
        public static string RES_TOK_6817 { get { return RC.GetStr("RES_TOK_6817"); } }

        [NotNull]
        public static string RES_TOK_6818 { get { return RC.GetStr("RES_TOK_6818"); } }

        [NotNull]
        public static string RES_TOK_6819 { get { return RC.GetStr("RES_TOK_6819"); } }

        /// <summary>
        /// RES_TOK_682 repeats the eleven-property run. The string literal is created anew in each
        /// getter call, so nothing here depends on a value computed once at startup.
        /// </summary>
        [NotNull]
        public static string RES_TOK_682 { get { return RC.GetStr("RES_TOK_682"); } }

        [NotNull]
        public static string RES_TOK_6820 { get { return RC.GetStr("RES_TOK_6820"); } }

        [NotNull]
        public static string RES_TOK_6821 { get { return RC.GetStr("RES_TOK_6821"); } }

        [NotNull]
        public static string RES_TOK_6822 { get { return RC.GetStr("RES_TOK_6822"); } }

        [NotNull]
        public static string RES_TOK_6823 { get { return RC.GetStr("RES_TOK_6823"); } }

        [NotNull]
        public static string RES_TOK_6824 { get { return RC.GetStr("RES_TOK_6824"); } }

        [NotNull]
        public static string RES_TOK_6825 { get { return RC.GetStr("RES_TOK_6825"); } }

        [NotNull]
        public static string RES_TOK_6826 { get { return RC.GetStr("RES_TOK_6826"); } }

        [NotNull]
        public static string RES_TOK_6827 { get { return RC.GetStr("RES_TOK_6827"); } }

        [NotNull]
        public static string RES_TOK_6828 { get { return RC.GetStr("RES_TOK_6828"); } }

        [NotNull]
        public static string RES_TOK_6829 { get { return RC.GetStr("RES_TOK_6829"); } }

        /// <summary>
        /// RES_TOK_683 sits between RES_TOK_6829 and RES_TOK_6830, following the ordering rule
        /// shown for 671 and 675.
        /// </summary>
        [NotNull]
        public static string RES_TOK_683 { get { return RC.GetStr("RES_TOK_683"); } }

        [NotNull]
        public static string RES_TOK_6830 { get { return RC.GetStr("RES_TOK_6830"); } }

        [NotNull]
        public static string RES_TOK_6831 { get { return RC.GetStr("RES_TOK_6831"); } }

        [NotNull]
        public static string RES_TOK_6832 { get { return RC.GetStr("RES_TOK_6832"); } }

        [NotNull]
        public static string RES_TOK_6833 { get { return RC.GetStr("RES_TOK_6833"); } }

        [NotNull]
        public static string RES_TOK_6834 { get { return RC.GetStr("RES_TOK_6834"); } }

        [NotNull]
        public static string RES_TOK_6835 { get { return RC.GetStr("RES_TOK_6835"); } }

        [NotNull]
        public static string RES_TOK_6836 { get { return RC.GetStr("RES_TOK_6836"); } }

        [NotNull]
        public static string RES_TOK_6837 { get { return RC.GetStr("RES_TOK_6837"); } }

        [NotNull]
        public static string RES_TOK_6838 { get { return RC.GetStr("RES_TOK_6838"); } }

        [NotNull]
        public static string RES_TOK_6839 { get { return RC.GetStr("RES_TOK_6839"); } }

        /// <summary>
        /// RES_TOK_684 opens the last complete run of this block, 6840 to 6849.
        /// </summary>
        [NotNull]
        public static string RES_TOK_684 { get { return RC.GetStr("RES_TOK_684"); } }

        [NotNull]
        public static string RES_TOK_6840 { get { return RC.GetStr("RES_TOK_6840"); } }

        [NotNull]
        public static string RES_TOK_6841 { get { return RC.GetStr("RES_TOK_6841"); } }

        [NotNull]
        public static string RES_TOK_6842 { get { return RC.GetStr("RES_TOK_6842"); } }

        [NotNull]
        public static string RES_TOK_6843 { get { return RC.GetStr("RES_TOK_6843"); } }

        [NotNull]
        public static string RES_TOK_6844 { get { return RC.GetStr("RES_TOK_6844"); } }

        [NotNull]
        public static string RES_TOK_6845 { get { return RC.GetStr("RES_TOK_6845"); } }

        [NotNull]
        public static string RES_TOK_6846 { get { return RC.GetStr("RES_TOK_6846"); } }

        [NotNull]
        public static string RES_TOK_6847 { get { return RC.GetStr("RES_TOK_6847"); } }

        [NotNull]
        public static string RES_TOK_6848 { get { return RC.GetStr("RES_TOK_6848"); } }

        [NotNull]
        public static string RES_TOK_6849 { get { return RC.GetStr("RES_TOK_6849"); } }

        /// <summary>
        /// RES_TOK_685 is the last three-digit key here. The run after it holds only 6850 to 6857,
        /// eight keys instead of the ten that follow each earlier three-digit key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_685 { get { return RC.GetStr("RES_TOK_685"); } }

        [NotNull]
        public static string RES_TOK_6850 { get { return RC.GetStr("RES_TOK_6850"); } }

        [NotNull]
        public static string RES_TOK_6851 { get { return RC.GetStr("RES_TOK_6851"); } }

        [NotNull]
        public static string RES_TOK_6852 { get { return RC.GetStr("RES_TOK_6852"); } }

        [NotNull]
        public static string RES_TOK_6853 { get { return RC.GetStr("RES_TOK_6853"); } }

        [NotNull]
        public static string RES_TOK_6854 { get { return RC.GetStr("RES_TOK_6854"); } }

        [NotNull]
        public static string RES_TOK_6855 { get { return RC.GetStr("RES_TOK_6855"); } }

        [NotNull]
        public static string RES_TOK_6856 { get { return RC.GetStr("RES_TOK_6856"); } }

        /// <summary>
        /// RES_TOK_6857 is the final property. Counting the four-digit keys from 6677 to 6857
        /// inclusive gives 6857 − 6677 + 1 = 181, and adding the 20 shorter keys gives the 201
        /// properties in this class body.
        /// </summary>
        [NotNull]
        public static string RES_TOK_6857 { get { return RC.GetStr("RES_TOK_6857"); } }
    }

}
