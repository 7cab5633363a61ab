/*
 * Exposes one run of report strings as static members of the partial class RS, each member passing
 * a fixed key literal to RC.GetStr and returning its result unchanged. Three members are methods:
 * they put their arguments, in call order, into a new object array that goes along with the key.
 * All the other members are read-only properties with no arguments. RS keeps no state here, so
 * each access is a separate call that depends on no other. Members are ordered by comparing key
 * text character by character, so four-, five- and three-digit keys are interleaved.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Value-type arguments are boxed to object and placed in a new two-element array, with
        /// arg0 at index 0 and arg1 at index 1. Swapping the arguments at a call site swaps their
        /// places in what RC.GetStr receives. Nothing here checks for null, so a null argument just
        /// becomes a null element of the array. A call with only one argument does not compile.
        /// </summary>
        public static string RES_TOK_18608(object arg0, object arg1) { return RC.GetStr("RES_TOK_18608", new object[] { arg0, arg1 }); }

        /// <summary>
        /// A single value is still wrapped in a one-element array rather than passed alone, so the
        /// array length always equals the method's parameter count. For example, RES_TOK_18609(5)
        /// hands RC.GetStr the key and an array holding the boxed 5. Each call allocates a new
        /// array.
        /// </summary>
        public static string RES_TOK_18609(object arg0) { return RC.GetStr("RES_TOK_18609", new object[] { arg0 }); }

        /// <summary>
        /// A key that takes inserted values is exposed as a method, because a C# property cannot
        /// have parameters. Turning a method into a property, or the reverse, breaks every call
        /// site, since a property is read without parentheses and a method needs them. The compiler
        /// checks the parameter count, but nothing here checks that the stored text uses that many
        /// values.
        /// </summary>
        public static string RES_TOK_18615(object arg0) { return RC.GetStr("RES_TOK_18615", new object[] { arg0 }); }

        /// <summary>
        /// Each property forwards the string literal to RC.GetStr, and that literal, not the
        /// property name, is the lookup key. The two are kept identical by hand: a typo or a
        /// mismatch in the literal still compiles and shows up only when that text is fetched at
        /// run time.
        /// </summary>
        public static string RES_TOK_18616 => RC.GetStr("RES_TOK_18616");

        /// <summary>
        /// The expression-bodied form declares only a getter, so callers cannot assign to it. Each
        /// read runs RC.GetStr again, since RS keeps no copy; reading RES_TOK_18617 twice makes two
        /// calls. This is the same kind of read-only property as the block-bodied getter form used
        /// in the other part of RS.
        /// </summary>
        public static string RES_TOK_18617 => RC.GetStr("RES_TOK_18617");

        /// <summary>
        /// Keys of equal length compare the same way as their numbers. RES_TOK_18617, RES_TOK_18618
        /// and RES_TOK_18619 therefore follow numeric order, and only keys of different lengths
        /// leave it.
        /// </summary>
        public static string RES_TOK_18618 => RC.GetStr("RES_TOK_18618");

        /// <summary>
        /// Every key literal starts with the same text "RES_TOK_", so only the digits decide the
        /// order, compared as characters from the left. The first differing digit settles it, and
        /// when one key runs out first, the shorter key comes first.
        /// </summary>
        public static string RES_TOK_18619 => RC.GetStr("RES_TOK_18619");

        /// <summary>
        /// Entries are ordered by comparing the key text character by character, not by numeric
        /// value. That is why RES_TOK_1862 sits between RES_TOK_18619 and RES_TOK_18620. A new
        /// entry belongs at the position that comparison gives it.
        /// </summary>
        public static string RES_TOK_1862 => RC.GetStr("RES_TOK_1862");

        public static string RES_TOK_18620 => RC.GetStr("RES_TOK_18620");

        public static string RES_TOK_18621 => RC.GetStr("RES_TOK_18621");

        public static string RES_TOK_18622 => RC.GetStr("RES_TOK_18622");

        public static string RES_TOK_18623 => RC.GetStr("RES_TOK_18623");

        public static string RES_TOK_18624 => RC.GetStr("RES_TOK_18624");

        public static string RES_TOK_18625 => RC.GetStr("RES_TOK_18625");

        public static string RES_TOK_18626 => RC.GetStr("RES_TOK_18626");

        public static string RES_TOK_18627 => RC.GetStr("RES_TOK_18627");

        public static string RES_TOK_18628 => RC.GetStr("RES_TOK_18628");

        public static string RES_TOK_18629 => RC.GetStr("RES_TOK_18629");

        /// <summary>
        /// Same character-by-character order: RES_TOK_1863 follows RES_TOK_18629 because the
        /// shorter key sorts after every longer key that starts with "1862".
        /// </summary>
        public static string RES_TOK_1863 => RC.GetStr("RES_TOK_1863");

        /// <summary>
        /// RS is partial, so a name declared here must not be declared in any other part of the
        /// class in this namespace. Adding RES_TOK_18630 to another part fails to compile, just as
        /// a second copy in this file would.
        /// </summary>
        public static string RES_TOK_18630 => RC.GetStr("RES_TOK_18630");

        public static string RES_TOK_18631 => RC.GetStr("RES_TOK_18631");

        public static string RES_TOK_18632 => RC.GetStr("RES_TOK_18632");

        public static string RES_TOK_18633 => RC.GetStr("RES_TOK_18633");

        public static string RES_TOK_18634 => RC.GetStr("RES_TOK_18634");

        public static string RES_TOK_18635 => RC.GetStr("RES_TOK_18635");

        public static string RES_TOK_18636 => RC.GetStr("RES_TOK_18636");

        public static string RES_TOK_18637 => RC.GetStr("RES_TOK_18637");

        public static string RES_TOK_18638 => RC.GetStr("RES_TOK_18638");

        public static string RES_TOK_18639 => RC.GetStr("RES_TOK_18639");

        /// <summary>
        /// Each four-digit key opens its own block. RES_TOK_1864 comes first, then RES_TOK_18640
        /// through RES_TOK_18649, eleven entries in all, because "1864" is a prefix of each of the
        /// others.
        /// </summary>
        public static string RES_TOK_1864 => RC.GetStr("RES_TOK_1864");

        public static string RES_TOK_18640 => RC.GetStr("RES_TOK_18640");

        public static string RES_TOK_18641 => RC.GetStr("RES_TOK_18641");

        public static string RES_TOK_18642 => RC.GetStr("RES_TOK_18642");

        public static string RES_TOK_18643 => RC.GetStr("RES_TOK_18643");

        public static string RES_TOK_18644 => RC.GetStr("RES_TOK_18644");

        public static string RES_TOK_18645 => RC.GetStr("RES_TOK_18645");

        public static string RES_TOK_18646 => RC.GetStr("RES_TOK_18646");

        public static string RES_TOK_18647 => RC.GetStr("RES_TOK_18647");

        public static string RES_TOK_18648 => RC.GetStr("RES_TOK_18648");

        public static string RES_TOK_18649 => RC.GetStr("RES_TOK_18649");

        public static string RES_TOK_1865 => RC.GetStr("RES_TOK_1865");

        public static string RES_TOK_18650 => RC.GetStr("RES_TOK_18650");

        public static string RES_TOK_18651 => RC.GetStr("RES_TOK_18651");

        public static string RES_TOK_18652 => RC.GetStr("RES_TOK_18652");

        public static string RES_TOK_18653 => RC.GetStr("RES_TOK_18653");

        /// <summary>
        /// A new six-digit key such as RES_TOK_186530 belongs directly above this line. It sorts
        /// after RES_TOK_18653, which is its prefix, and before RES_TOK_18654, because its fifth
        /// digit, 3, is lower than 4.
        /// </summary>
        public static string RES_TOK_18654 => RC.GetStr("RES_TOK_18654");

        public static string RES_TOK_18655 => RC.GetStr("RES_TOK_18655");

        public static string RES_TOK_18656 => RC.GetStr("RES_TOK_18656");

        public static string RES_TOK_18657 => RC.GetStr("RES_TOK_18657");

        public static string RES_TOK_18658 => RC.GetStr("RES_TOK_18658");

        public static string RES_TOK_18659 => RC.GetStr("RES_TOK_18659");

        public static string RES_TOK_1866 => RC.GetStr("RES_TOK_1866");

        public static string RES_TOK_18660 => RC.GetStr("RES_TOK_18660");

        public static string RES_TOK_18661 => RC.GetStr("RES_TOK_18661");

        public static string RES_TOK_18662 => RC.GetStr("RES_TOK_18662");

        public static string RES_TOK_18663 => RC.GetStr("RES_TOK_18663");

        public static string RES_TOK_18664 => RC.GetStr("RES_TOK_18664");

        public static string RES_TOK_18665 => RC.GetStr("RES_TOK_18665");

        public static string RES_TOK_18666 => RC.GetStr("RES_TOK_18666");

        public static string RES_TOK_18667 => RC.GetStr("RES_TOK_18667");

        public static string RES_TOK_18668 => RC.GetStr("RES_TOK_18668");

        public static string RES_TOK_18669 => RC.GetStr("RES_TOK_18669");

        public static string RES_TOK_1867 => RC.GetStr("RES_TOK_1867");

        public static string RES_TOK_18670 => RC.GetStr("RES_TOK_18670");

        public static string RES_TOK_18671 => RC.GetStr("RES_TOK_18671");

        public static string RES_TOK_18672 => RC.GetStr("RES_TOK_18672");

        public static string RES_TOK_18673 => RC.GetStr("RES_TOK_18673");

        public static string RES_TOK_18674 => RC.GetStr("RES_TOK_18674");

        public static string RES_TOK_18675 => RC.GetStr("RES_TOK_18675");

        public static string RES_TOK_18676 => RC.GetStr("RES_TOK_18676");

        public static string RES_TOK_18677 => RC.GetStr("RES_TOK_18677");

        public static string RES_TOK_18678 => RC.GetStr("RES_TOK_18678");

        public static string RES_TOK_18679 => RC.GetStr("RES_TOK_18679");

        public static string RES_TOK_1868 => RC.GetStr("RES_TOK_1868");

        public static string RES_TOK_18680 => RC.GetStr("RES_TOK_18680");

        public static string RES_TOK_18681 => RC.GetStr("RES_TOK_18681");

        public static string RES_TOK_18682 => RC.GetStr("RES_TOK_18682");

        public static string RES_TOK_18683 => RC.GetStr("RES_TOK_18683");

        public static string RES_TOK_18684 => RC.GetStr("RES_TOK_18684");

        public static string RES_TOK_18685 => RC.GetStr("RES_TOK_18685");

        public static string RES_TOK_18686 => RC.GetStr("RES_TOK_18686");

        public static string RES_TOK_18687 => RC.GetStr("RES_TOK_18687");

        public static string RES_TOK_18688 => RC.GetStr("RES_TOK_18688");

        public static string RES_TOK_18689 => RC.GetStr("RES_TOK_18689");

        public static string RES_TOK_1869 => RC.GetStr("RES_TOK_1869");

        public static string RES_TOK_18690 => RC.GetStr("RES_TOK_18690");

        public static string RES_TOK_18691 => RC.GetStr("RES_TOK_18691");

        public static string RES_TOK_18692 => RC.GetStr("RES_TOK_18692");

        public static string RES_TOK_18693 => RC.GetStr("RES_TOK_18693");

        public static string RES_TOK_18694 => RC.GetStr("RES_TOK_18694");

        public static string RES_TOK_18695 => RC.GetStr("RES_TOK_18695");

        public static string RES_TOK_18696 => RC.GetStr("RES_TOK_18696");

        public static string RES_TOK_18697 => RC.GetStr("RES_TOK_18697");

        public static string RES_TOK_18698 => RC.GetStr("RES_TOK_18698");

        public static string RES_TOK_18699 => RC.GetStr("RES_TOK_18699");

        /// <summary>
        /// RES_TOK_187 falls between RES_TOK_18699 and RES_TOK_1870 under character-by-character
        /// ordering. The shorter key is still a separate entry. It is not a prefix that also
        /// matches the longer keys, because each lookup passes the whole literal.
        /// </summary>
        public static string RES_TOK_187 => RC.GetStr("RES_TOK_187");

        /// <summary>
        /// Three levels of prefix nest here: "187" comes before "1870", and "1870" comes before
        /// "18700". RES_TOK_187, RES_TOK_1870 and RES_TOK_18700 therefore stand next to each other
        /// in that order.
        /// </summary>
        public static string RES_TOK_1870 => RC.GetStr("RES_TOK_1870");

        public static string RES_TOK_18700 => RC.GetStr("RES_TOK_18700");

        public static string RES_TOK_18701 => RC.GetStr("RES_TOK_18701");

        public static string RES_TOK_18702 => RC.GetStr("RES_TOK_18702");

        public static string RES_TOK_18703 => RC.GetStr("RES_TOK_18703");

        public static string RES_TOK_18704 => RC.GetStr("RES_TOK_18704");

        public static string RES_TOK_18705 => RC.GetStr("RES_TOK_18705");

        public static string RES_TOK_18706 => RC.GetStr("RES_TOK_18706");

        public static string RES_TOK_18707 => RC.GetStr("RES_TOK_18707");

        public static string RES_TOK_18708 => RC.GetStr("RES_TOK_18708");

        public static string RES_TOK_18709 => RC.GetStr("RES_TOK_18709");

        /// <summary>
        /// Scanning for a member by counting upward misleads here. RES_TOK_1871 sits between
        /// RES_TOK_18709 and RES_TOK_18710, and RES_TOK_1872 appears only after all ten keys from
        /// RES_TOK_18710 to RES_TOK_18719.
        /// </summary>
        public static string RES_TOK_1871 => RC.GetStr("RES_TOK_1871");

        public static string RES_TOK_18710 => RC.GetStr("RES_TOK_18710");

        public static string RES_TOK_18711 => RC.GetStr("RES_TOK_18711");

        public static string RES_TOK_18712 => RC.GetStr("RES_TOK_18712");

        public static string RES_TOK_18713 => RC.GetStr("RES_TOK_18713");

        public static string RES_TOK_18714 => RC.GetStr("RES_TOK_18714");

        public static string RES_TOK_18715 => RC.GetStr("RES_TOK_18715");

        public static string RES_TOK_18716 => RC.GetStr("RES_TOK_18716");

        public static string RES_TOK_18717 => RC.GetStr("RES_TOK_18717");

        public static string RES_TOK_18718 => RC.GetStr("RES_TOK_18718");

        public static string RES_TOK_18719 => RC.GetStr("RES_TOK_18719");

        public static string RES_TOK_1872 => RC.GetStr("RES_TOK_1872");

        public static string RES_TOK_18720 => RC.GetStr("RES_TOK_18720");

        public static string RES_TOK_18721 => RC.GetStr("RES_TOK_18721");

        public static string RES_TOK_18722 => RC.GetStr("RES_TOK_18722");

        public static string RES_TOK_18723 => RC.GetStr("RES_TOK_18723");

        public static string RES_TOK_18724 => RC.GetStr("RES_TOK_18724");

        public static string RES_TOK_18725 => RC.GetStr("RES_TOK_18725");

        public static string RES_TOK_18726 => RC.GetStr("RES_TOK_18726");

        public static string RES_TOK_18727 => RC.GetStr("RES_TOK_18727");

        public static string RES_TOK_18728 => RC.GetStr("RES_TOK_18728");

        public static string RES_TOK_18729 => RC.GetStr("RES_TOK_18729");

        /// <summary>
        /// RS adds no trimming, caching or fallback of its own. Each member returns exactly what
        /// RC.GetStr gives back for its key, including null if that call returns null.
        /// </summary>
        public static string RES_TOK_1873 => RC.GetStr("RES_TOK_1873");

        public static string RES_TOK_18730 => RC.GetStr("RES_TOK_18730");

        public static string RES_TOK_18731 => RC.GetStr("RES_TOK_18731");

        public static string RES_TOK_18732 => RC.GetStr("RES_TOK_18732");

        public static string RES_TOK_18733 => RC.GetStr("RES_TOK_18733");

        public static string RES_TOK_18734 => RC.GetStr("RES_TOK_18734");

        public static string RES_TOK_18735 => RC.GetStr("RES_TOK_18735");

        public static string RES_TOK_18736 => RC.GetStr("RES_TOK_18736");

        public static string RES_TOK_18737 => RC.GetStr("RES_TOK_18737");

        public static string RES_TOK_18738 => RC.GetStr("RES_TOK_18738");

        public static string RES_TOK_18739 => RC.GetStr("RES_TOK_18739");

        public static string RES_TOK_1874 => RC.GetStr("RES_TOK_1874");

        public static string RES_TOK_18740 => RC.GetStr("RES_TOK_18740");

        public static string RES_TOK_18741 => RC.GetStr("RES_TOK_18741");

        public static string RES_TOK_18742 => RC.GetStr("RES_TOK_18742");

        public static string RES_TOK_18743 => RC.GetStr("RES_TOK_18743");

        public static string RES_TOK_18744 => RC.GetStr("RES_TOK_18744");

        public static string RES_TOK_18745 => RC.GetStr("RES_TOK_18745");

        public static string RES_TOK_18746 => RC.GetStr("RES_TOK_18746");

        public static string RES_TOK_18747 => RC.GetStr("RES_TOK_18747");

        public static string RES_TOK_18748 => RC.GetStr("RES_TOK_18748");

        public static string RES_TOK_18749 => RC.GetStr("RES_TOK_18749");

        public static string RES_TOK_1875 => RC.GetStr("RES_TOK_1875");

        public static string RES_TOK_18750 => RC.GetStr("RES_TOK_18750");

        public static string RES_TOK_18751 => RC.GetStr("RES_TOK_18751");

        public static string RES_TOK_18752 => RC.GetStr("RES_TOK_18752");

        public static string RES_TOK_18753 => RC.GetStr("RES_TOK_18753");

        public static string RES_TOK_18754 => RC.GetStr("RES_TOK_18754");

        public static string RES_TOK_18755 => RC.GetStr("RES_TOK_18755");

        public static string RES_TOK_18756 => RC.GetStr("RES_TOK_18756");

        public static string RES_TOK_18757 => RC.GetStr("RES_TOK_18757");

        public static string RES_TOK_18758 => RC.GetStr("RES_TOK_18758");

        public static string RES_TOK_18759 => RC.GetStr("RES_TOK_18759");

        /// <summary>
        /// Callers reach these members as RS.RES_TOK_1876 with no instance, because the class is
        /// static. Renaming a member makes every caller fail to compile, so a rename is caught at
        /// build time, while the returned text still follows the unchanged literal.
        /// </summary>
        public static string RES_TOK_1876 => RC.GetStr("RES_TOK_1876");

        public static string RES_TOK_18760 => RC.GetStr("RES_TOK_18760");

        public static string RES_TOK_18761 => RC.GetStr("RES_TOK_18761");

        public static string RES_TOK_18762 => RC.GetStr("RES_TOK_18762");

        public static string RES_TOK_18763 => RC.GetStr("RES_TOK_18763");

        public static string RES_TOK_18764 => RC.GetStr("RES_TOK_18764");

        public static string RES_TOK_18765 => RC.GetStr("RES_TOK_18765");

        public static string RES_TOK_18766 => RC.GetStr("RES_TOK_18766");

        public static string RES_TOK_18767 => RC.GetStr("RES_TOK_18767");

        public static string RES_TOK_18768 => RC.GetStr("RES_TOK_18768");

        public static string RES_TOK_18769 => RC.GetStr("RES_TOK_18769");

        public static string RES_TOK_1877 => RC.GetStr("RES_TOK_1877");

        public static string RES_TOK_18770 => RC.GetStr("RES_TOK_18770");

        public static string RES_TOK_18771 => RC.GetStr("RES_TOK_18771");

        public static string RES_TOK_18772 => RC.GetStr("RES_TOK_18772");

        public static string RES_TOK_18773 => RC.GetStr("RES_TOK_18773");

        public static string RES_TOK_18774 => RC.GetStr("RES_TOK_18774");

        public static string RES_TOK_18775 => RC.GetStr("RES_TOK_18775");

        public static string RES_TOK_18776 => RC.GetStr("RES_TOK_18776");

        public static string RES_TOK_18777 => RC.GetStr("RES_TOK_18777");

        public static string RES_TOK_18778 => RC.GetStr("RES_TOK_18778");

        public static string RES_TOK_18779 => RC.GetStr("RES_TOK_18779");

        public static string RES_TOK_1878 => RC.GetStr("RES_TOK_1878");

        public static string RES_TOK_18780 => RC.GetStr("RES_TOK_18780");

        public static string RES_TOK_18781 => RC.GetStr("RES_TOK_18781");

        public static string RES_TOK_18782 => RC.GetStr("RES_TOK_18782");

        public static string RES_TOK_18783 => RC.GetStr("RES_TOK_18783");

        public static string RES_TOK_18784 => RC.GetStr("RES_TOK_18784");

        public static string RES_TOK_18785 => RC.GetStr("RES_TOK_18785");

        public static string RES_TOK_18786 => RC.GetStr("RES_TOK_18786");

        public static string RES_TOK_18787 => RC.GetStr("RES_TOK_18787");

        public static string RES_TOK_18788 => RC.GetStr("RES_TOK_18788");

        public static string RES_TOK_18789 => RC.GetStr("RES_TOK_18789");

        public static string RES_TOK_1879 => RC.GetStr("RES_TOK_1879");

        public static string RES_TOK_18790 => RC.GetStr("RES_TOK_18790");

        public static string RES_TOK_18791 => RC.GetStr("RES_TOK_18791");

        public static string RES_TOK_18792 => RC.GetStr("RES_TOK_18792");

        public static string RES_TOK_18793 => RC.GetStr("RES_TOK_18793");

        public static string RES_TOK_18794 => RC.GetStr("RES_TOK_18794");

        public static string RES_TOK_18795 => RC.GetStr("RES_TOK_18795");

        public static string RES_TOK_18796 => RC.GetStr("RES_TOK_18796");

        public static string RES_TOK_18797 => RC.GetStr("RES_TOK_18797");

        public static string RES_TOK_18798 => RC.GetStr("RES_TOK_18798");

        public static string RES_TOK_18799 => RC.GetStr("RES_TOK_18799");

        /// <summary>
        /// RES_TOK_188 follows RES_TOK_18799 and precedes RES_TOK_1880 for the same ordering reason
        /// as RES_TOK_187 above. Keys of different lengths coexist in one sequence, so their
        /// position in the list shows nothing about their numeric size.
        /// </summary>
        public static string RES_TOK_188 => RC.GetStr("RES_TOK_188");

        public static string RES_TOK_1880 => RC.GetStr("RES_TOK_1880");

        public static string RES_TOK_18800 => RC.GetStr("RES_TOK_18800");

        public static string RES_TOK_18801 => RC.GetStr("RES_TOK_18801");

        public static string RES_TOK_18802 => RC.GetStr("RES_TOK_18802");

        public static string RES_TOK_18803 => RC.GetStr("RES_TOK_18803");

        public static string RES_TOK_18804 => RC.GetStr("RES_TOK_18804");

        public static string RES_TOK_18805 => RC.GetStr("RES_TOK_18805");

        public static string RES_TOK_18806 => RC.GetStr("RES_TOK_18806");

        public static string RES_TOK_18807 => RC.GetStr("RES_TOK_18807");

        public static string RES_TOK_18808 => RC.GetStr("RES_TOK_18808");

        public static string RES_TOK_18809 => RC.GetStr("RES_TOK_18809");

        public static string RES_TOK_1881 => RC.GetStr("RES_TOK_1881");

        public static string RES_TOK_18810 => RC.GetStr("RES_TOK_18810");

        public static string RES_TOK_18811 => RC.GetStr("RES_TOK_18811");

        public static string RES_TOK_18812 => RC.GetStr("RES_TOK_18812");

        public static string RES_TOK_18813 => RC.GetStr("RES_TOK_18813");

        public static string RES_TOK_18814 => RC.GetStr("RES_TOK_18814");

        public static string RES_TOK_18815 => RC.GetStr("RES_TOK_18815");

        public static string RES_TOK_18816 => RC.GetStr("RES_TOK_18816");

        public static string RES_TOK_18817 => RC.GetStr("RES_TOK_18817");

        public static string RES_TOK_18818 => RC.GetStr("RES_TOK_18818");

        public static string RES_TOK_18819 => RC.GetStr("RES_TOK_18819");

        /// <summary>
        /// To find a five-digit key, first find the four-digit key made of its first four digits,
        /// here RES_TOK_1882. A key ending in digit d is then the (d+1)-th entry after it, so
        /// RES_TOK_18825 is the sixth.
        /// </summary>
        public static string RES_TOK_1882 => RC.GetStr("RES_TOK_1882");

        public static string RES_TOK_18820 => RC.GetStr("RES_TOK_18820");

        public static string RES_TOK_18821 => RC.GetStr("RES_TOK_18821");

        public static string RES_TOK_18822 => RC.GetStr("RES_TOK_18822");

        public static string RES_TOK_18823 => RC.GetStr("RES_TOK_18823");

        public static string RES_TOK_18824 => RC.GetStr("RES_TOK_18824");

        public static string RES_TOK_18825 => RC.GetStr("RES_TOK_18825");

        public static string RES_TOK_18826 => RC.GetStr("RES_TOK_18826");

        public static string RES_TOK_18827 => RC.GetStr("RES_TOK_18827");

        public static string RES_TOK_18828 => RC.GetStr("RES_TOK_18828");

        public static string RES_TOK_18829 => RC.GetStr("RES_TOK_18829");

        public static string RES_TOK_1883 => RC.GetStr("RES_TOK_1883");

        public static string RES_TOK_18830 => RC.GetStr("RES_TOK_18830");

        public static string RES_TOK_18831 => RC.GetStr("RES_TOK_18831");

        public static string RES_TOK_18832 => RC.GetStr("RES_TOK_18832");

        public static string RES_TOK_18833 => RC.GetStr("RES_TOK_18833");

        public static string RES_TOK_18834 => RC.GetStr("RES_TOK_18834");

        public static string RES_TOK_18835 => RC.GetStr("RES_TOK_18835");

        public static string RES_TOK_18836 => RC.GetStr("RES_TOK_18836");

        public static string RES_TOK_18837 => RC.GetStr("RES_TOK_18837");

        public static string RES_TOK_18838 => RC.GetStr("RES_TOK_18838");

        public static string RES_TOK_18839 => RC.GetStr("RES_TOK_18839");

        public static string RES_TOK_1884 => RC.GetStr("RES_TOK_1884");

        public static string RES_TOK_18840 => RC.GetStr("RES_TOK_18840");

        public static string RES_TOK_18841 => RC.GetStr("RES_TOK_18841");

        public static string RES_TOK_18842 => RC.GetStr("RES_TOK_18842");

        public static string RES_TOK_18843 => RC.GetStr("RES_TOK_18843");

        public static string RES_TOK_18844 => RC.GetStr("RES_TOK_18844");

        public static string RES_TOK_18845 => RC.GetStr("RES_TOK_18845");

        public static string RES_TOK_18846 => RC.GetStr("RES_TOK_18846");

        public static string RES_TOK_18847 => RC.GetStr("RES_TOK_18847");

        public static string RES_TOK_18848 => RC.GetStr("RES_TOK_18848");

        public static string RES_TOK_18849 => RC.GetStr("RES_TOK_18849");

        public static string RES_TOK_1885 => RC.GetStr("RES_TOK_1885");

        public static string RES_TOK_18850 => RC.GetStr("RES_TOK_18850");

        public static string RES_TOK_18851 => RC.GetStr("RES_TOK_18851");

        public static string RES_TOK_18852 => RC.GetStr("RES_TOK_18852");

        public static string RES_TOK_18853 => RC.GetStr("RES_TOK_18853");

        public static string RES_TOK_18854 => RC.GetStr("RES_TOK_18854");

        public static string RES_TOK_18855 => RC.GetStr("RES_TOK_18855");

        public static string RES_TOK_18856 => RC.GetStr("RES_TOK_18856");

        public static string RES_TOK_18857 => RC.GetStr("RES_TOK_18857");

        public static string RES_TOK_18858 => RC.GetStr("RES_TOK_18858");

        public static string RES_TOK_18859 => RC.GetStr("RES_TOK_18859");

        public static string RES_TOK_1886 => RC.GetStr("RES_TOK_1886");

        public static string RES_TOK_18860 => RC.GetStr("RES_TOK_18860");

        public static string RES_TOK_18861 => RC.GetStr("RES_TOK_18861");

        public static string RES_TOK_18862 => RC.GetStr("RES_TOK_18862");

        public static string RES_TOK_18863 => RC.GetStr("RES_TOK_18863");

        public static string RES_TOK_18864 => RC.GetStr("RES_TOK_18864");

        public static string RES_TOK_18865 => RC.GetStr("RES_TOK_18865");

        public static string RES_TOK_18866 => RC.GetStr("RES_TOK_18866");

        public static string RES_TOK_18867 => RC.GetStr("RES_TOK_18867");

        public static string RES_TOK_18868 => RC.GetStr("RES_TOK_18868");

        /// <summary>
        /// RES_TOK_18869 is the last five-digit key. RES_TOK_1887 below follows it because the
        /// fourth digit of "1887", 7, is higher than the 6 in "18869", so this run of members ends
        /// on a four-digit key.
        /// </summary>
        public static string RES_TOK_18869 => RC.GetStr("RES_TOK_18869");

        /// <summary>
        /// Every member here has the same shape: a read-only string property whose key literal
        /// equals its own name. Duplicating a line with an unchanged property name will not
        /// compile, because it would declare the same member twice. Duplicating it with a new name
        /// but the old literal compiles and silently returns the old entry's text.
        /// </summary>
        public static string RES_TOK_1887 => RC.GetStr("RES_TOK_1887");
    }
}
