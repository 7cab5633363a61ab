/*
 * Exposes string keys as static members of the partial class RS; each member passes its own name
 * as a literal key to RC.GetStr and returns that call's result unchanged. All but one member are
 * get-only properties with no backing field, so every read makes a fresh call. RES_TOK_16950 is a
 * method that also forwards its two arguments, in order, inside a new object array. Members appear
 * in ordinal string order of their names, not numeric order, which is why short keys such as
 * RES_TOK_1678, RES_TOK_168 and RES_TOK_17 sit among the five-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    /// <summary>
    /// RS - Managed Resource.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Every property below follows this pattern. The string literal equals the property's own
        /// name, and the getter returns RC.GetStr's result with no null check, trimming or stored
        /// copy. If that call returns null or throws, the caller sees the same null or exception.
        /// </summary>
        public static string RES_TOK_16771 { get { return RC.GetStr("RES_TOK_16771"); } }
        /// <summary>
        /// The compiler does not tie the literal to the property name. Renaming one without the
        /// other changes which key reaches RC.GetStr while every caller still compiles, so keep the
        /// two identical when editing any member here.
        /// </summary>
        public static string RES_TOK_16772 { get { return RC.GetStr("RES_TOK_16772"); } }
        public static string RES_TOK_16773 { get { return RC.GetStr("RES_TOK_16773"); } }
        public static string RES_TOK_16774 { get { return RC.GetStr("RES_TOK_16774"); } }
        public static string RES_TOK_16775 { get { return RC.GetStr("RES_TOK_16775"); } }
        /// <summary>
        /// RS declares no fields, so these getters touch no shared state of their own. Two reads of
        /// the same property return whatever RC.GetStr gives at each moment; nothing in this class
        /// makes the results equal.
        /// </summary>
        public static string RES_TOK_16776 { get { return RC.GetStr("RES_TOK_16776"); } }
        public static string RES_TOK_16777 { get { return RC.GetStr("RES_TOK_16777"); } }
        public static string RES_TOK_16778 { get { return RC.GetStr("RES_TOK_16778"); } }
        public static string RES_TOK_16779 { get { return RC.GetStr("RES_TOK_16779"); } }
        /// <summary>
        /// This four-digit key sits between RES_TOK_16779 and RES_TOK_16780 because names are
        /// compared character by character. "1677" then '9' comes before "1678", and "1678" is a
        /// prefix of "16780", so the shorter name sorts first.
        /// </summary>
        public static string RES_TOK_1678 { get { return RC.GetStr("RES_TOK_1678"); } }
        public static string RES_TOK_16780 { get { return RC.GetStr("RES_TOK_16780"); } }
        public static string RES_TOK_16781 { get { return RC.GetStr("RES_TOK_16781"); } }
        public static string RES_TOK_16782 { get { return RC.GetStr("RES_TOK_16782"); } }
        public static string RES_TOK_16783 { get { return RC.GetStr("RES_TOK_16783"); } }
        public static string RES_TOK_16784 { get { return RC.GetStr("RES_TOK_16784"); } }
        public static string RES_TOK_16785 { get { return RC.GetStr("RES_TOK_16785"); } }
        public static string RES_TOK_16786 { get { return RC.GetStr("RES_TOK_16786"); } }
        public static string RES_TOK_16787 { get { return RC.GetStr("RES_TOK_16787"); } }
        public static string RES_TOK_16788 { get { return RC.GetStr("RES_TOK_16788"); } }
        public static string RES_TOK_16789 { get { return RC.GetStr("RES_TOK_16789"); } }
        public static string RES_TOK_1679 { get { return RC.GetStr("RES_TOK_1679"); } }
        public static string RES_TOK_16790 { get { return RC.GetStr("RES_TOK_16790"); } }
        public static string RES_TOK_16791 { get { return RC.GetStr("RES_TOK_16791"); } }
        public static string RES_TOK_16792 { get { return RC.GetStr("RES_TOK_16792"); } }
        public static string RES_TOK_16793 { get { return RC.GetStr("RES_TOK_16793"); } }
        public static string RES_TOK_16794 { get { return RC.GetStr("RES_TOK_16794"); } }
        public static string RES_TOK_16795 { get { return RC.GetStr("RES_TOK_16795"); } }
        public static string RES_TOK_16796 { get { return RC.GetStr("RES_TOK_16796"); } }
        public static string RES_TOK_16797 { get { return RC.GetStr("RES_TOK_16797"); } }
        public static string RES_TOK_16798 { get { return RC.GetStr("RES_TOK_16798"); } }
        public static string RES_TOK_16799 { get { return RC.GetStr("RES_TOK_16799"); } }
        /// <summary>
        /// This three-digit key follows RES_TOK_16799 and precedes RES_TOK_1680 by the same
        /// character-wise comparison. "1679…" sorts before "168", and "168" is a prefix of "1680".
        /// </summary>
        public static string RES_TOK_168 { get { return RC.GetStr("RES_TOK_168"); } }
        public static string RES_TOK_1680 { get { return RC.GetStr("RES_TOK_1680"); } }
        public static string RES_TOK_16800 { get { return RC.GetStr("RES_TOK_16800"); } }
        public static string RES_TOK_16801 { get { return RC.GetStr("RES_TOK_16801"); } }
        public static string RES_TOK_16802 { get { return RC.GetStr("RES_TOK_16802"); } }
        public static string RES_TOK_16803 { get { return RC.GetStr("RES_TOK_16803"); } }
        public static string RES_TOK_16804 { get { return RC.GetStr("RES_TOK_16804"); } }
        public static string RES_TOK_16805 { get { return RC.GetStr("RES_TOK_16805"); } }
        public static string RES_TOK_16806 { get { return RC.GetStr("RES_TOK_16806"); } }
        public static string RES_TOK_16807 { get { return RC.GetStr("RES_TOK_16807"); } }
        public static string RES_TOK_16808 { get { return RC.GetStr("RES_TOK_16808"); } }
        public static string RES_TOK_16809 { get { return RC.GetStr("RES_TOK_16809"); } }
        public static string RES_TOK_1681 { get { return RC.GetStr("RES_TOK_1681"); } }
        public static string RES_TOK_16810 { get { return RC.GetStr("RES_TOK_16810"); } }
        public static string RES_TOK_16811 { get { return RC.GetStr("RES_TOK_16811"); } }
        public static string RES_TOK_16812 { get { return RC.GetStr("RES_TOK_16812"); } }
        public static string RES_TOK_16813 { get { return RC.GetStr("RES_TOK_16813"); } }
        public static string RES_TOK_16814 { get { return RC.GetStr("RES_TOK_16814"); } }
        public static string RES_TOK_16815 { get { return RC.GetStr("RES_TOK_16815"); } }
        public static string RES_TOK_16816 { get { return RC.GetStr("RES_TOK_16816"); } }
        public static string RES_TOK_16817 { get { return RC.GetStr("RES_TOK_16817"); } }
        public static string RES_TOK_16818 { get { return RC.GetStr("RES_TOK_16818"); } }
        public static string RES_TOK_16819 { get { return RC.GetStr("RES_TOK_16819"); } }
        /// <summary>
        /// Member order has no effect on what any property returns. It only keeps the file
        /// searchable, so a new key should go where its name sorts, e.g. RES_TOK_16827 right after
        /// RES_TOK_16826.
        /// </summary>
        public static string RES_TOK_1682 { get { return RC.GetStr("RES_TOK_1682"); } }
        public static string RES_TOK_16820 { get { return RC.GetStr("RES_TOK_16820"); } }
        public static string RES_TOK_16821 { get { return RC.GetStr("RES_TOK_16821"); } }
        public static string RES_TOK_16822 { get { return RC.GetStr("RES_TOK_16822"); } }
        public static string RES_TOK_16823 { get { return RC.GetStr("RES_TOK_16823"); } }
        public static string RES_TOK_16824 { get { return RC.GetStr("RES_TOK_16824"); } }
        public static string RES_TOK_16825 { get { return RC.GetStr("RES_TOK_16825"); } }
        public static string RES_TOK_16826 { get { return RC.GetStr("RES_TOK_16826"); } }
        public static string RES_TOK_1683 { get { return RC.GetStr("RES_TOK_1683"); } }
        /// <summary>
        /// The sequence here runs RES_TOK_16826, RES_TOK_1683, RES_TOK_16833. A name such as
        /// RES_TOK_16830 would sort between RES_TOK_1683 and this line, since "1683" is its prefix
        /// and '0' is lower than '3'.
        /// </summary>
        public static string RES_TOK_16833 { get { return RC.GetStr("RES_TOK_16833"); } }
        public static string RES_TOK_16834 { get { return RC.GetStr("RES_TOK_16834"); } }
        public static string RES_TOK_16837 { get { return RC.GetStr("RES_TOK_16837"); } }
        public static string RES_TOK_16838 { get { return RC.GetStr("RES_TOK_16838"); } }
        public static string RES_TOK_16839 { get { return RC.GetStr("RES_TOK_16839"); } }
        public static string RES_TOK_1684 { get { return RC.GetStr("RES_TOK_1684"); } }
        /// <summary>
        /// After this key the order jumps to RES_TOK_1685. Under the character-wise rule, any
        /// five-digit name starting "1684" sorts before "1685", so such a name belongs above the
        /// next line.
        /// </summary>
        public static string RES_TOK_16840 { get { return RC.GetStr("RES_TOK_16840"); } }
        public static string RES_TOK_1685 { get { return RC.GetStr("RES_TOK_1685"); } }
        public static string RES_TOK_1686 { get { return RC.GetStr("RES_TOK_1686"); } }
        public static string RES_TOK_1687 { get { return RC.GetStr("RES_TOK_1687"); } }
        public static string RES_TOK_1688 { get { return RC.GetStr("RES_TOK_1688"); } }
        public static string RES_TOK_1689 { get { return RC.GetStr("RES_TOK_1689"); } }
        public static string RES_TOK_169 { get { return RC.GetStr("RES_TOK_169"); } }
        public static string RES_TOK_1690 { get { return RC.GetStr("RES_TOK_1690"); } }
        /// <summary>
        /// This key follows RES_TOK_1690 because "1690" is a prefix of "16900". The run of
        /// five-digit keys starting "169" continues from here up to RES_TOK_16999.
        /// </summary>
        public static string RES_TOK_16900 { get { return RC.GetStr("RES_TOK_16900"); } }
        public static string RES_TOK_16901 { get { return RC.GetStr("RES_TOK_16901"); } }
        public static string RES_TOK_16902 { get { return RC.GetStr("RES_TOK_16902"); } }
        public static string RES_TOK_16903 { get { return RC.GetStr("RES_TOK_16903"); } }
        public static string RES_TOK_16904 { get { return RC.GetStr("RES_TOK_16904"); } }
        public static string RES_TOK_16905 { get { return RC.GetStr("RES_TOK_16905"); } }
        public static string RES_TOK_16906 { get { return RC.GetStr("RES_TOK_16906"); } }
        public static string RES_TOK_16907 { get { return RC.GetStr("RES_TOK_16907"); } }
        public static string RES_TOK_16908 { get { return RC.GetStr("RES_TOK_16908"); } }
        public static string RES_TOK_16909 { get { return RC.GetStr("RES_TOK_16909"); } }
        public static string RES_TOK_1691 { get { return RC.GetStr("RES_TOK_1691"); } }
        public static string RES_TOK_16910 { get { return RC.GetStr("RES_TOK_16910"); } }
        public static string RES_TOK_16911 { get { return RC.GetStr("RES_TOK_16911"); } }
        public static string RES_TOK_16912 { get { return RC.GetStr("RES_TOK_16912"); } }
        public static string RES_TOK_16913 { get { return RC.GetStr("RES_TOK_16913"); } }
        public static string RES_TOK_16914 { get { return RC.GetStr("RES_TOK_16914"); } }
        public static string RES_TOK_16915 { get { return RC.GetStr("RES_TOK_16915"); } }
        public static string RES_TOK_16916 { get { return RC.GetStr("RES_TOK_16916"); } }
        public static string RES_TOK_16917 { get { return RC.GetStr("RES_TOK_16917"); } }
        public static string RES_TOK_16918 { get { return RC.GetStr("RES_TOK_16918"); } }
        public static string RES_TOK_16919 { get { return RC.GetStr("RES_TOK_16919"); } }
        public static string RES_TOK_1692 { get { return RC.GetStr("RES_TOK_1692"); } }
        public static string RES_TOK_16920 { get { return RC.GetStr("RES_TOK_16920"); } }
        public static string RES_TOK_16921 { get { return RC.GetStr("RES_TOK_16921"); } }
        public static string RES_TOK_16922 { get { return RC.GetStr("RES_TOK_16922"); } }
        public static string RES_TOK_16923 { get { return RC.GetStr("RES_TOK_16923"); } }
        public static string RES_TOK_16924 { get { return RC.GetStr("RES_TOK_16924"); } }
        public static string RES_TOK_16925 { get { return RC.GetStr("RES_TOK_16925"); } }
        public static string RES_TOK_16926 { get { return RC.GetStr("RES_TOK_16926"); } }
        public static string RES_TOK_16927 { get { return RC.GetStr("RES_TOK_16927"); } }
        public static string RES_TOK_16928 { get { return RC.GetStr("RES_TOK_16928"); } }
        public static string RES_TOK_16929 { get { return RC.GetStr("RES_TOK_16929"); } }
        public static string RES_TOK_1693 { get { return RC.GetStr("RES_TOK_1693"); } }
        public static string RES_TOK_16930 { get { return RC.GetStr("RES_TOK_16930"); } }
        /// <summary>
        /// Each access is a static call on RS, e.g. RS.RES_TOK_16931. The class is static, so it
        /// has no instances to create or share.
        /// </summary>
        public static string RES_TOK_16931 { get { return RC.GetStr("RES_TOK_16931"); } }
        public static string RES_TOK_16932 { get { return RC.GetStr("RES_TOK_16932"); } }
        public static string RES_TOK_16933 { get { return RC.GetStr("RES_TOK_16933"); } }
        public static string RES_TOK_16934 { get { return RC.GetStr("RES_TOK_16934"); } }
        public static string RES_TOK_16935 { get { return RC.GetStr("RES_TOK_16935"); } }
        public static string RES_TOK_16936 { get { return RC.GetStr("RES_TOK_16936"); } }
        public static string RES_TOK_16937 { get { return RC.GetStr("RES_TOK_16937"); } }
        public static string RES_TOK_16938 { get { return RC.GetStr("RES_TOK_16938"); } }
        public static string RES_TOK_16939 { get { return RC.GetStr("RES_TOK_16939"); } }
        public static string RES_TOK_1694 { get { return RC.GetStr("RES_TOK_1694"); } }
        public static string RES_TOK_16940 { get { return RC.GetStr("RES_TOK_16940"); } }
        public static string RES_TOK_16941 { get { return RC.GetStr("RES_TOK_16941"); } }
        public static string RES_TOK_16942 { get { return RC.GetStr("RES_TOK_16942"); } }
        public static string RES_TOK_16943 { get { return RC.GetStr("RES_TOK_16943"); } }
        public static string RES_TOK_16944 { get { return RC.GetStr("RES_TOK_16944"); } }
        public static string RES_TOK_16945 { get { return RC.GetStr("RES_TOK_16945"); } }
        public static string RES_TOK_16946 { get { return RC.GetStr("RES_TOK_16946"); } }
        public static string RES_TOK_16947 { get { return RC.GetStr("RES_TOK_16947"); } }
        public static string RES_TOK_16948 { get { return RC.GetStr("RES_TOK_16948"); } }
        public static string RES_TOK_16949 { get { return RC.GetStr("RES_TOK_16949"); } }
        public static string RES_TOK_1695 { get { return RC.GetStr("RES_TOK_1695"); } }
        /// <summary>
        /// This is the one member in this block that takes arguments, so callers must invoke it as
        /// a method with exactly two values, e.g. RS.RES_TOK_16950(a, b). It allocates a new
        /// two-element array on every call, with arg0 at index 0 and arg1 at index 1, and passes it
        /// to the RC.GetStr overload that takes an object array. Null arguments go into the array
        /// as they are, since nothing here checks them.
        /// </summary>
        public static string RES_TOK_16950(object arg0, object arg1) { return RC.GetStr("RES_TOK_16950", new object[] { arg0, arg1 }); }
        /// <summary>
        /// The parameterless property form resumes here. Writing RES_TOK_16950 without arguments,
        /// or calling this property with parentheses, fails to compile because the two forms are
        /// not interchangeable.
        /// </summary>
        public static string RES_TOK_16951 { get { return RC.GetStr("RES_TOK_16951"); } }
        public static string RES_TOK_16952 { get { return RC.GetStr("RES_TOK_16952"); } }
        public static string RES_TOK_16953 { get { return RC.GetStr("RES_TOK_16953"); } }
        public static string RES_TOK_16954 { get { return RC.GetStr("RES_TOK_16954"); } }
        public static string RES_TOK_16955 { get { return RC.GetStr("RES_TOK_16955"); } }
        public static string RES_TOK_16956 { get { return RC.GetStr("RES_TOK_16956"); } }
        public static string RES_TOK_16957 { get { return RC.GetStr("RES_TOK_16957"); } }
        public static string RES_TOK_16958 { get { return RC.GetStr("RES_TOK_16958"); } }
        public static string RES_TOK_16959 { get { return RC.GetStr("RES_TOK_16959"); } }
        public static string RES_TOK_1696 { get { return RC.GetStr("RES_TOK_1696"); } }
        public static string RES_TOK_16960 { get { return RC.GetStr("RES_TOK_16960"); } }
        public static string RES_TOK_16961 { get { return RC.GetStr("RES_TOK_16961"); } }
        public static string RES_TOK_16962 { get { return RC.GetStr("RES_TOK_16962"); } }
        public static string RES_TOK_16963 { get { return RC.GetStr("RES_TOK_16963"); } }
        public static string RES_TOK_16964 { get { return RC.GetStr("RES_TOK_16964"); } }
        public static string RES_TOK_16965 { get { return RC.GetStr("RES_TOK_16965"); } }
        public static string RES_TOK_16966 { get { return RC.GetStr("RES_TOK_16966"); } }
        public static string RES_TOK_16967 { get { return RC.GetStr("RES_TOK_16967"); } }
        public static string RES_TOK_16968 { get { return RC.GetStr("RES_TOK_16968"); } }
        public static string RES_TOK_16969 { get { return RC.GetStr("RES_TOK_16969"); } }
        public static string RES_TOK_1697 { get { return RC.GetStr("RES_TOK_1697"); } }
        public static string RES_TOK_16970 { get { return RC.GetStr("RES_TOK_16970"); } }
        public static string RES_TOK_16971 { get { return RC.GetStr("RES_TOK_16971"); } }
        public static string RES_TOK_16972 { get { return RC.GetStr("RES_TOK_16972"); } }
        public static string RES_TOK_16973 { get { return RC.GetStr("RES_TOK_16973"); } }
        public static string RES_TOK_16974 { get { return RC.GetStr("RES_TOK_16974"); } }
        public static string RES_TOK_16975 { get { return RC.GetStr("RES_TOK_16975"); } }
        public static string RES_TOK_16976 { get { return RC.GetStr("RES_TOK_16976"); } }
        public static string RES_TOK_16977 { get { return RC.GetStr("RES_TOK_16977"); } }
        public static string RES_TOK_16978 { get { return RC.GetStr("RES_TOK_16978"); } }
        public static string RES_TOK_16979 { get { return RC.GetStr("RES_TOK_16979"); } }
        public static string RES_TOK_1698 { get { return RC.GetStr("RES_TOK_1698"); } }
        public static string RES_TOK_16980 { get { return RC.GetStr("RES_TOK_16980"); } }
        /// <summary>
        /// The getter stores nothing. Any difference between successive results for the same key
        /// comes only from what RC.GetStr returns.
        /// </summary>
        public static string RES_TOK_16981 { get { return RC.GetStr("RES_TOK_16981"); } }
        public static string RES_TOK_16982 { get { return RC.GetStr("RES_TOK_16982"); } }
        public static string RES_TOK_16983 { get { return RC.GetStr("RES_TOK_16983"); } }
        public static string RES_TOK_16984 { get { return RC.GetStr("RES_TOK_16984"); } }
        public static string RES_TOK_16985 { get { return RC.GetStr("RES_TOK_16985"); } }
        public static string RES_TOK_16986 { get { return RC.GetStr("RES_TOK_16986"); } }
        public static string RES_TOK_16987 { get { return RC.GetStr("RES_TOK_16987"); } }
        public static string RES_TOK_16988 { get { return RC.GetStr("RES_TOK_16988"); } }
        public static string RES_TOK_16989 { get { return RC.GetStr("RES_TOK_16989"); } }
        public static string RES_TOK_1699 { get { return RC.GetStr("RES_TOK_1699"); } }
        public static string RES_TOK_16990 { get { return RC.GetStr("RES_TOK_16990"); } }
        public static string RES_TOK_16991 { get { return RC.GetStr("RES_TOK_16991"); } }
        public static string RES_TOK_16992 { get { return RC.GetStr("RES_TOK_16992"); } }
        public static string RES_TOK_16993 { get { return RC.GetStr("RES_TOK_16993"); } }
        public static string RES_TOK_16994 { get { return RC.GetStr("RES_TOK_16994"); } }
        public static string RES_TOK_16995 { get { return RC.GetStr("RES_TOK_16995"); } }
        public static string RES_TOK_16996 { get { return RC.GetStr("RES_TOK_16996"); } }
        public static string RES_TOK_16997 { get { return RC.GetStr("RES_TOK_16997"); } }
        public static string RES_TOK_16998 { get { return RC.GetStr("RES_TOK_16998"); } }
        public static string RES_TOK_16999 { get { return RC.GetStr("RES_TOK_16999"); } }
        /// <summary>
        /// This six-digit key sorts after RES_TOK_16999 because "16999" is its prefix. It comes
        /// before RES_TOK_17 because '6' is lower than '7' in the second digit.
        /// </summary>
        public static string RES_TOK_169990 { get { return RC.GetStr("RES_TOK_169990"); } }
        /// <summary>
        /// This two-digit key lands here by the same rule: "17" is a prefix of "170", "1700" and
        /// "17000", so it sorts before all of them. In numeric terms it is far from its neighbours.
        /// </summary>
        public static string RES_TOK_17 { get { return RC.GetStr("RES_TOK_17"); } }
        public static string RES_TOK_170 { get { return RC.GetStr("RES_TOK_170"); } }
        public static string RES_TOK_1700 { get { return RC.GetStr("RES_TOK_1700"); } }
        /// <summary>
        /// Five-digit keys starting "170" begin here. Names with other digit counts, such as
        /// RES_TOK_1701, fall in between wherever their characters sort.
        /// </summary>
        public static string RES_TOK_17000 { get { return RC.GetStr("RES_TOK_17000"); } }
        public static string RES_TOK_17001 { get { return RC.GetStr("RES_TOK_17001"); } }
        public static string RES_TOK_17002 { get { return RC.GetStr("RES_TOK_17002"); } }
        public static string RES_TOK_17003 { get { return RC.GetStr("RES_TOK_17003"); } }
        public static string RES_TOK_17004 { get { return RC.GetStr("RES_TOK_17004"); } }
        public static string RES_TOK_17005 { get { return RC.GetStr("RES_TOK_17005"); } }
        public static string RES_TOK_17006 { get { return RC.GetStr("RES_TOK_17006"); } }
        public static string RES_TOK_17007 { get { return RC.GetStr("RES_TOK_17007"); } }
        public static string RES_TOK_17008 { get { return RC.GetStr("RES_TOK_17008"); } }
        public static string RES_TOK_17009 { get { return RC.GetStr("RES_TOK_17009"); } }
        public static string RES_TOK_1701 { get { return RC.GetStr("RES_TOK_1701"); } }
        public static string RES_TOK_17010 { get { return RC.GetStr("RES_TOK_17010"); } }
        public static string RES_TOK_17011 { get { return RC.GetStr("RES_TOK_17011"); } }
        public static string RES_TOK_17012 { get { return RC.GetStr("RES_TOK_17012"); } }
        public static string RES_TOK_17013 { get { return RC.GetStr("RES_TOK_17013"); } }
        public static string RES_TOK_17014 { get { return RC.GetStr("RES_TOK_17014"); } }
        public static string RES_TOK_17015 { get { return RC.GetStr("RES_TOK_17015"); } }
        public static string RES_TOK_17016 { get { return RC.GetStr("RES_TOK_17016"); } }
        public static string RES_TOK_17017 { get { return RC.GetStr("RES_TOK_17017"); } }
        public static string RES_TOK_17018 { get { return RC.GetStr("RES_TOK_17018"); } }
        public static string RES_TOK_17019 { get { return RC.GetStr("RES_TOK_17019"); } }
        public static string RES_TOK_1702 { get { return RC.GetStr("RES_TOK_1702"); } }
        public static string RES_TOK_17020 { get { return RC.GetStr("RES_TOK_17020"); } }
        public static string RES_TOK_17021 { get { return RC.GetStr("RES_TOK_17021"); } }
        public static string RES_TOK_17022 { get { return RC.GetStr("RES_TOK_17022"); } }
        public static string RES_TOK_17023 { get { return RC.GetStr("RES_TOK_17023"); } }
        public static string RES_TOK_17024 { get { return RC.GetStr("RES_TOK_17024"); } }
        public static string RES_TOK_17025 { get { return RC.GetStr("RES_TOK_17025"); } }
        public static string RES_TOK_17026 { get { return RC.GetStr("RES_TOK_17026"); } }
        public static string RES_TOK_17027 { get { return RC.GetStr("RES_TOK_17027"); } }
        public static string RES_TOK_17028 { get { return RC.GetStr("RES_TOK_17028"); } }
        public static string RES_TOK_17029 { get { return RC.GetStr("RES_TOK_17029"); } }
        /// <summary>
        /// This four-digit key sits after RES_TOK_17029 and before RES_TOK_17030. The only
        /// difference is the name length, since "1703" is a prefix of "17030".
        /// </summary>
        public static string RES_TOK_1703 { get { return RC.GetStr("RES_TOK_1703"); } }
        public static string RES_TOK_17030 { get { return RC.GetStr("RES_TOK_17030"); } }
        public static string RES_TOK_17031 { get { return RC.GetStr("RES_TOK_17031"); } }
        public static string RES_TOK_17032 { get { return RC.GetStr("RES_TOK_17032"); } }
        public static string RES_TOK_17033 { get { return RC.GetStr("RES_TOK_17033"); } }
        public static string RES_TOK_17034 { get { return RC.GetStr("RES_TOK_17034"); } }
        public static string RES_TOK_17035 { get { return RC.GetStr("RES_TOK_17035"); } }
        public static string RES_TOK_17036 { get { return RC.GetStr("RES_TOK_17036"); } }
        public static string RES_TOK_17037 { get { return RC.GetStr("RES_TOK_17037"); } }
        public static string RES_TOK_17038 { get { return RC.GetStr("RES_TOK_17038"); } }
        public static string RES_TOK_17039 { get { return RC.GetStr("RES_TOK_17039"); } }
        public static string RES_TOK_1704 { get { return RC.GetStr("RES_TOK_1704"); } }
        public static string RES_TOK_17040 { get { return RC.GetStr("RES_TOK_17040"); } }
        public static string RES_TOK_17041 { get { return RC.GetStr("RES_TOK_17041"); } }
        public static string RES_TOK_17042 { get { return RC.GetStr("RES_TOK_17042"); } }
        public static string RES_TOK_17043 { get { return RC.GetStr("RES_TOK_17043"); } }
        public static string RES_TOK_17044 { get { return RC.GetStr("RES_TOK_17044"); } }
        public static string RES_TOK_17045 { get { return RC.GetStr("RES_TOK_17045"); } }
        public static string RES_TOK_17046 { get { return RC.GetStr("RES_TOK_17046"); } }
        public static string RES_TOK_17047 { get { return RC.GetStr("RES_TOK_17047"); } }
        public static string RES_TOK_17048 { get { return RC.GetStr("RES_TOK_17048"); } }
        public static string RES_TOK_17049 { get { return RC.GetStr("RES_TOK_17049"); } }
        public static string RES_TOK_1705 { get { return RC.GetStr("RES_TOK_1705"); } }
        public static string RES_TOK_17050 { get { return RC.GetStr("RES_TOK_17050"); } }
        public static string RES_TOK_17051 { get { return RC.GetStr("RES_TOK_17051"); } }
        public static string RES_TOK_17052 { get { return RC.GetStr("RES_TOK_17052"); } }
        public static string RES_TOK_17053 { get { return RC.GetStr("RES_TOK_17053"); } }
        public static string RES_TOK_17054 { get { return RC.GetStr("RES_TOK_17054"); } }
        public static string RES_TOK_17055 { get { return RC.GetStr("RES_TOK_17055"); } }
        public static string RES_TOK_17056 { get { return RC.GetStr("RES_TOK_17056"); } }
        public static string RES_TOK_17057 { get { return RC.GetStr("RES_TOK_17057"); } }
        public static string RES_TOK_17058 { get { return RC.GetStr("RES_TOK_17058"); } }
        public static string RES_TOK_17059 { get { return RC.GetStr("RES_TOK_17059"); } }
        /// <summary>
        /// As with every property here, the literal passed to RC.GetStr must match the name
        /// exactly. A mismatch still compiles and silently sends a different key.
        /// </summary>
        public static string RES_TOK_1706 { get { return RC.GetStr("RES_TOK_1706"); } }
        public static string RES_TOK_17060 { get { return RC.GetStr("RES_TOK_17060"); } }
        public static string RES_TOK_17061 { get { return RC.GetStr("RES_TOK_17061"); } }
        public static string RES_TOK_17062 { get { return RC.GetStr("RES_TOK_17062"); } }
        public static string RES_TOK_17063 { get { return RC.GetStr("RES_TOK_17063"); } }
        public static string RES_TOK_17064 { get { return RC.GetStr("RES_TOK_17064"); } }
        public static string RES_TOK_17065 { get { return RC.GetStr("RES_TOK_17065"); } }
        public static string RES_TOK_17066 { get { return RC.GetStr("RES_TOK_17066"); } }
        public static string RES_TOK_17067 { get { return RC.GetStr("RES_TOK_17067"); } }
        public static string RES_TOK_17068 { get { return RC.GetStr("RES_TOK_17068"); } }
        public static string RES_TOK_17069 { get { return RC.GetStr("RES_TOK_17069"); } }
        public static string RES_TOK_1707 { get { return RC.GetStr("RES_TOK_1707"); } }
        public static string RES_TOK_17070 { get { return RC.GetStr("RES_TOK_17070"); } }
        public static string RES_TOK_17071 { get { return RC.GetStr("RES_TOK_17071"); } }
        public static string RES_TOK_17072 { get { return RC.GetStr("RES_TOK_17072"); } }
        public static string RES_TOK_17073 { get { return RC.GetStr("RES_TOK_17073"); } }
        public static string RES_TOK_17074 { get { return RC.GetStr("RES_TOK_17074"); } }
        public static string RES_TOK_17075 { get { return RC.GetStr("RES_TOK_17075"); } }
        public static string RES_TOK_17076 { get { return RC.GetStr("RES_TOK_17076"); } }
        public static string RES_TOK_17077 { get { return RC.GetStr("RES_TOK_17077"); } }
        public static string RES_TOK_17078 { get { return RC.GetStr("RES_TOK_17078"); } }
        public static string RES_TOK_17079 { get { return RC.GetStr("RES_TOK_17079"); } }
        public static string RES_TOK_1708 { get { return RC.GetStr("RES_TOK_1708"); } }
        public static string RES_TOK_17080 { get { return RC.GetStr("RES_TOK_17080"); } }
        public static string RES_TOK_17081 { get { return RC.GetStr("RES_TOK_17081"); } }
        public static string RES_TOK_17082 { get { return RC.GetStr("RES_TOK_17082"); } }
        /// <summary>
        /// This is the last member of this block. Under the same ordering, a new key such as
        /// RES_TOK_17084 would go after it, while RES_TOK_1709 would also follow because "1708"
        /// sorts before "1709".
        /// </summary>
        public static string RES_TOK_17083 { get { return RC.GetStr("RES_TOK_17083"); } }
    }
}
