/*
 * Defines a block of read-only static string properties on RS. Each property's getter passes one
 * fixed key literal, spelled the same as the property's own name, to RC.GetStr and returns the
 * result. RS keeps no fields here, so no result is stored and every read makes a new call. No
 * getter depends on another or needs any call order. Entries are ordered by comparing key text one
 * character at a time rather than by numeric value. That is why shorter keys such as RES_TOK_1884,
 * RES_TOK_189 and RES_TOK_19 appear among the five-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res {
    public static partial class RS {
        /// <summary>
        /// Every property in this block follows one pattern: the getter is a single call whose
        /// argument is a string literal equal to the property name, so RES_TOK_18833 passes
        /// "RES_TOK_18833". Only the literal reaches RC.GetStr. A rename done with refactoring
        /// tools changes the property name but not the text inside the quotes. After such a rename,
        /// callers of the new name would still pass the old key.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18833 {
            // The getter returns the call's result directly, without assigning it anywhere. Every
            // read of RES_TOK_18833 therefore calls RC.GetStr again, and reading the property in a
            // loop repeats that call on each iteration.
            get { return RC.GetStr("RES_TOK_18833"); }
        }
        /// <summary>
        /// The NotNull attribute is placed on each property as metadata. No getter in this block
        /// tests the value it gets back from RC.GetStr; each one hands that value unchanged to the
        /// caller.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18834 {
            // Nothing here ties a key to a single property. Two properties holding the same
            // literal would both compile and return the same text, because the literal is the only
            // thing that differs from one getter to the next. Keeping each literal equal to its
            // own property name is what keeps keys and properties one-to-one in this block.
            get { return RC.GetStr("RES_TOK_18834"); }
        }
        /// <summary>
        /// A property name must be unique across every declaration of RS, since C# merges partial
        /// declarations into one type. Re-adding an existing name such as RES_TOK_18835 is a
        /// compile error, wherever the other declaration sits.
        /// </summary>
        [NotNull]
        public static string RES_TOK_18835 {
            get { return RC.GetStr("RES_TOK_18835"); }
        }
        [NotNull]
        public static string RES_TOK_18836 {
            get { return RC.GetStr("RES_TOK_18836"); }
        }
        [NotNull]
        public static string RES_TOK_18837 {
            get { return RC.GetStr("RES_TOK_18837"); }
        }
        [NotNull]
        public static string RES_TOK_18838 {
            get { return RC.GetStr("RES_TOK_18838"); }
        }
        [NotNull]
        public static string RES_TOK_18839 {
            get { return RC.GetStr("RES_TOK_18839"); }
        }
        /// <summary>
        /// RES_TOK_1884 follows RES_TOK_18839 because the key text is compared character by
        /// character. Both start with "188", then '4' against '3' decides it. It comes before
        /// RES_TOK_18840 because "1884" is a prefix of "18840", and a shorter prefix sorts first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1884 {
            // The getter passes the digits as text inside the literal and does no parsing or
            // padding. The literals "RES_TOK_1884" and "RES_TOK_01884" would be different
            // arguments even though the numbers are equal.
            get { return RC.GetStr("RES_TOK_1884"); }
        }
        [NotNull]
        public static string RES_TOK_18840 {
            get { return RC.GetStr("RES_TOK_18840"); }
        }
        [NotNull]
        public static string RES_TOK_18841 {
            get { return RC.GetStr("RES_TOK_18841"); }
        }
        [NotNull]
        public static string RES_TOK_18842 {
            get { return RC.GetStr("RES_TOK_18842"); }
        }
        [NotNull]
        public static string RES_TOK_18843 {
            get { return RC.GetStr("RES_TOK_18843"); }
        }
        [NotNull]
        public static string RES_TOK_18844 {
            get { return RC.GetStr("RES_TOK_18844"); }
        }
        [NotNull]
        public static string RES_TOK_18845 {
            get { return RC.GetStr("RES_TOK_18845"); }
        }
        [NotNull]
        public static string RES_TOK_18846 {
            get { return RC.GetStr("RES_TOK_18846"); }
        }
        [NotNull]
        public static string RES_TOK_18847 {
            get { return RC.GetStr("RES_TOK_18847"); }
        }
        [NotNull]
        public static string RES_TOK_18848 {
            get { return RC.GetStr("RES_TOK_18848"); }
        }
        [NotNull]
        public static string RES_TOK_18849 {
            get { return RC.GetStr("RES_TOK_18849"); }
        }
        /// <summary>
        /// The prefix rule places RES_TOK_1885 here. Compared with "18849", the fourth character
        /// '5' beats '4', so it follows that key. Since "1885" is a prefix of "18850", it precedes
        /// that one.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1885 {
            get { return RC.GetStr("RES_TOK_1885"); }
        }
        [NotNull]
        public static string RES_TOK_18850 {
            get { return RC.GetStr("RES_TOK_18850"); }
        }
        [NotNull]
        public static string RES_TOK_18851 {
            get { return RC.GetStr("RES_TOK_18851"); }
        }
        [NotNull]
        public static string RES_TOK_18852 {
            get { return RC.GetStr("RES_TOK_18852"); }
        }
        [NotNull]
        public static string RES_TOK_18853 {
            get { return RC.GetStr("RES_TOK_18853"); }
        }
        [NotNull]
        public static string RES_TOK_18854 {
            get { return RC.GetStr("RES_TOK_18854"); }
        }
        [NotNull]
        public static string RES_TOK_18855 {
            get { return RC.GetStr("RES_TOK_18855"); }
        }
        [NotNull]
        public static string RES_TOK_18856 {
            get { return RC.GetStr("RES_TOK_18856"); }
        }
        [NotNull]
        public static string RES_TOK_18857 {
            get { return RC.GetStr("RES_TOK_18857"); }
        }
        [NotNull]
        public static string RES_TOK_18858 {
            get { return RC.GetStr("RES_TOK_18858"); }
        }
        [NotNull]
        public static string RES_TOK_18859 {
            get { return RC.GetStr("RES_TOK_18859"); }
        }
        /// <summary>
        /// Each four-digit key from RES_TOK_1886 to RES_TOK_1889 falls the same way, between 188N9
        /// and 188N0 of the next decade. For example, RES_TOK_1886 sits after RES_TOK_18859 and
        /// before RES_TOK_18860.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1886 {
            get { return RC.GetStr("RES_TOK_1886"); }
        }
        [NotNull]
        public static string RES_TOK_18860 {
            get { return RC.GetStr("RES_TOK_18860"); }
        }
        [NotNull]
        public static string RES_TOK_18861 {
            get { return RC.GetStr("RES_TOK_18861"); }
        }
        [NotNull]
        public static string RES_TOK_18862 {
            get { return RC.GetStr("RES_TOK_18862"); }
        }
        [NotNull]
        public static string RES_TOK_18863 {
            get { return RC.GetStr("RES_TOK_18863"); }
        }
        [NotNull]
        public static string RES_TOK_18864 {
            get { return RC.GetStr("RES_TOK_18864"); }
        }
        [NotNull]
        public static string RES_TOK_18865 {
            get { return RC.GetStr("RES_TOK_18865"); }
        }
        [NotNull]
        public static string RES_TOK_18866 {
            get { return RC.GetStr("RES_TOK_18866"); }
        }
        [NotNull]
        public static string RES_TOK_18867 {
            get { return RC.GetStr("RES_TOK_18867"); }
        }
        [NotNull]
        public static string RES_TOK_18868 {
            get { return RC.GetStr("RES_TOK_18868"); }
        }
        [NotNull]
        public static string RES_TOK_18869 {
            get { return RC.GetStr("RES_TOK_18869"); }
        }
        [NotNull]
        public static string RES_TOK_1887 {
            get { return RC.GetStr("RES_TOK_1887"); }
        }
        [NotNull]
        public static string RES_TOK_18870 {
            get { return RC.GetStr("RES_TOK_18870"); }
        }
        [NotNull]
        public static string RES_TOK_18871 {
            get { return RC.GetStr("RES_TOK_18871"); }
        }
        [NotNull]
        public static string RES_TOK_18872 {
            get { return RC.GetStr("RES_TOK_18872"); }
        }
        [NotNull]
        public static string RES_TOK_18873 {
            get { return RC.GetStr("RES_TOK_18873"); }
        }
        [NotNull]
        public static string RES_TOK_18874 {
            get { return RC.GetStr("RES_TOK_18874"); }
        }
        [NotNull]
        public static string RES_TOK_18875 {
            get { return RC.GetStr("RES_TOK_18875"); }
        }
        [NotNull]
        public static string RES_TOK_18876 {
            get { return RC.GetStr("RES_TOK_18876"); }
        }
        [NotNull]
        public static string RES_TOK_18877 {
            get { return RC.GetStr("RES_TOK_18877"); }
        }
        [NotNull]
        public static string RES_TOK_18878 {
            get { return RC.GetStr("RES_TOK_18878"); }
        }
        [NotNull]
        public static string RES_TOK_18879 {
            get { return RC.GetStr("RES_TOK_18879"); }
        }
        [NotNull]
        public static string RES_TOK_1888 {
            get { return RC.GetStr("RES_TOK_1888"); }
        }
        [NotNull]
        public static string RES_TOK_18880 {
            get { return RC.GetStr("RES_TOK_18880"); }
        }
        [NotNull]
        public static string RES_TOK_18881 {
            get { return RC.GetStr("RES_TOK_18881"); }
        }
        [NotNull]
        public static string RES_TOK_18882 {
            get { return RC.GetStr("RES_TOK_18882"); }
        }
        [NotNull]
        public static string RES_TOK_18883 {
            get { return RC.GetStr("RES_TOK_18883"); }
        }
        [NotNull]
        public static string RES_TOK_18884 {
            get { return RC.GetStr("RES_TOK_18884"); }
        }
        [NotNull]
        public static string RES_TOK_18885 {
            get { return RC.GetStr("RES_TOK_18885"); }
        }
        [NotNull]
        public static string RES_TOK_18886 {
            get { return RC.GetStr("RES_TOK_18886"); }
        }
        [NotNull]
        public static string RES_TOK_18887 {
            get { return RC.GetStr("RES_TOK_18887"); }
        }
        [NotNull]
        public static string RES_TOK_18888 {
            get { return RC.GetStr("RES_TOK_18888"); }
        }
        [NotNull]
        public static string RES_TOK_18889 {
            get { return RC.GetStr("RES_TOK_18889"); }
        }
        /// <summary>
        /// RES_TOK_1889 closes the 188 run. Against "18889", the fourth character '9' beats '8',
        /// and "1889" is a prefix of "18890", so the next entry is RES_TOK_18890.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1889 {
            get { return RC.GetStr("RES_TOK_1889"); }
        }
        [NotNull]
        public static string RES_TOK_18890 {
            get { return RC.GetStr("RES_TOK_18890"); }
        }
        [NotNull]
        public static string RES_TOK_18891 {
            get { return RC.GetStr("RES_TOK_18891"); }
        }
        [NotNull]
        public static string RES_TOK_18892 {
            get { return RC.GetStr("RES_TOK_18892"); }
        }
        [NotNull]
        public static string RES_TOK_18893 {
            get { return RC.GetStr("RES_TOK_18893"); }
        }
        [NotNull]
        public static string RES_TOK_18894 {
            get { return RC.GetStr("RES_TOK_18894"); }
        }
        [NotNull]
        public static string RES_TOK_18895 {
            get { return RC.GetStr("RES_TOK_18895"); }
        }
        [NotNull]
        public static string RES_TOK_18896 {
            get { return RC.GetStr("RES_TOK_18896"); }
        }
        [NotNull]
        public static string RES_TOK_18897 {
            get { return RC.GetStr("RES_TOK_18897"); }
        }
        [NotNull]
        public static string RES_TOK_18898 {
            get { return RC.GetStr("RES_TOK_18898"); }
        }
        [NotNull]
        public static string RES_TOK_18899 {
            get { return RC.GetStr("RES_TOK_18899"); }
        }
        /// <summary>
        /// RES_TOK_189 is three digits yet lands after RES_TOK_18899. The first differing character
        /// is the third, '9' against '8', which makes "189" the greater string regardless of
        /// length.
        /// </summary>
        [NotNull]
        public static string RES_TOK_189 {
            get { return RC.GetStr("RES_TOK_189"); }
        }
        /// <summary>
        /// RES_TOK_1890 follows RES_TOK_189 and precedes RES_TOK_18900, because "189" is a prefix
        /// of "1890" and "1890" is a prefix of "18900". Each shorter key comes first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1890 {
            get { return RC.GetStr("RES_TOK_1890"); }
        }
        [NotNull]
        public static string RES_TOK_18900 {
            get { return RC.GetStr("RES_TOK_18900"); }
        }
        [NotNull]
        public static string RES_TOK_18901 {
            get { return RC.GetStr("RES_TOK_18901"); }
        }
        [NotNull]
        public static string RES_TOK_18902 {
            get { return RC.GetStr("RES_TOK_18902"); }
        }
        [NotNull]
        public static string RES_TOK_18903 {
            get { return RC.GetStr("RES_TOK_18903"); }
        }
        [NotNull]
        public static string RES_TOK_18904 {
            get { return RC.GetStr("RES_TOK_18904"); }
        }
        [NotNull]
        public static string RES_TOK_18905 {
            get { return RC.GetStr("RES_TOK_18905"); }
        }
        [NotNull]
        public static string RES_TOK_18906 {
            get { return RC.GetStr("RES_TOK_18906"); }
        }
        [NotNull]
        public static string RES_TOK_18907 {
            get { return RC.GetStr("RES_TOK_18907"); }
        }
        [NotNull]
        public static string RES_TOK_18908 {
            get { return RC.GetStr("RES_TOK_18908"); }
        }
        [NotNull]
        public static string RES_TOK_18909 {
            get { return RC.GetStr("RES_TOK_18909"); }
        }
        /// <summary>
        /// From here the 189 run repeats the 188 pattern. Each four-digit key 189N sits between
        /// 189(N-1)9 and 189N0, so RES_TOK_1891 comes after RES_TOK_18909 and before RES_TOK_18910.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1891 {
            get { return RC.GetStr("RES_TOK_1891"); }
        }
        [NotNull]
        public static string RES_TOK_18910 {
            get { return RC.GetStr("RES_TOK_18910"); }
        }
        [NotNull]
        public static string RES_TOK_18911 {
            get { return RC.GetStr("RES_TOK_18911"); }
        }
        [NotNull]
        public static string RES_TOK_18912 {
            get { return RC.GetStr("RES_TOK_18912"); }
        }
        [NotNull]
        public static string RES_TOK_18913 {
            get { return RC.GetStr("RES_TOK_18913"); }
        }
        [NotNull]
        public static string RES_TOK_18914 {
            get { return RC.GetStr("RES_TOK_18914"); }
        }
        [NotNull]
        public static string RES_TOK_18915 {
            get { return RC.GetStr("RES_TOK_18915"); }
        }
        [NotNull]
        public static string RES_TOK_18916 {
            get { return RC.GetStr("RES_TOK_18916"); }
        }
        [NotNull]
        public static string RES_TOK_18917 {
            get { return RC.GetStr("RES_TOK_18917"); }
        }
        [NotNull]
        public static string RES_TOK_18918 {
            get { return RC.GetStr("RES_TOK_18918"); }
        }
        [NotNull]
        public static string RES_TOK_18919 {
            get { return RC.GetStr("RES_TOK_18919"); }
        }
        [NotNull]
        public static string RES_TOK_1892 {
            get { return RC.GetStr("RES_TOK_1892"); }
        }
        [NotNull]
        public static string RES_TOK_18920 {
            get { return RC.GetStr("RES_TOK_18920"); }
        }
        [NotNull]
        public static string RES_TOK_18921 {
            get { return RC.GetStr("RES_TOK_18921"); }
        }
        [NotNull]
        public static string RES_TOK_18922 {
            get { return RC.GetStr("RES_TOK_18922"); }
        }
        [NotNull]
        public static string RES_TOK_18923 {
            get { return RC.GetStr("RES_TOK_18923"); }
        }
        [NotNull]
        public static string RES_TOK_18924 {
            get { return RC.GetStr("RES_TOK_18924"); }
        }
        [NotNull]
        public static string RES_TOK_18925 {
            get { return RC.GetStr("RES_TOK_18925"); }
        }
        [NotNull]
        public static string RES_TOK_18926 {
            get { return RC.GetStr("RES_TOK_18926"); }
        }
        [NotNull]
        public static string RES_TOK_18927 {
            get { return RC.GetStr("RES_TOK_18927"); }
        }
        [NotNull]
        public static string RES_TOK_18928 {
            get { return RC.GetStr("RES_TOK_18928"); }
        }
        [NotNull]
        public static string RES_TOK_18929 {
            get { return RC.GetStr("RES_TOK_18929"); }
        }
        [NotNull]
        public static string RES_TOK_1893 {
            get { return RC.GetStr("RES_TOK_1893"); }
        }
        [NotNull]
        public static string RES_TOK_18930 {
            get { return RC.GetStr("RES_TOK_18930"); }
        }
        [NotNull]
        public static string RES_TOK_18931 {
            get { return RC.GetStr("RES_TOK_18931"); }
        }
        [NotNull]
        public static string RES_TOK_18932 {
            get { return RC.GetStr("RES_TOK_18932"); }
        }
        [NotNull]
        public static string RES_TOK_18933 {
            get { return RC.GetStr("RES_TOK_18933"); }
        }
        [NotNull]
        public static string RES_TOK_18934 {
            get { return RC.GetStr("RES_TOK_18934"); }
        }
        [NotNull]
        public static string RES_TOK_18935 {
            get { return RC.GetStr("RES_TOK_18935"); }
        }
        [NotNull]
        public static string RES_TOK_18936 {
            get { return RC.GetStr("RES_TOK_18936"); }
        }
        [NotNull]
        public static string RES_TOK_18937 {
            get { return RC.GetStr("RES_TOK_18937"); }
        }
        [NotNull]
        public static string RES_TOK_18938 {
            get { return RC.GetStr("RES_TOK_18938"); }
        }
        [NotNull]
        public static string RES_TOK_18939 {
            get { return RC.GetStr("RES_TOK_18939"); }
        }
        [NotNull]
        public static string RES_TOK_1894 {
            get { return RC.GetStr("RES_TOK_1894"); }
        }
        [NotNull]
        public static string RES_TOK_18940 {
            get { return RC.GetStr("RES_TOK_18940"); }
        }
        [NotNull]
        public static string RES_TOK_18941 {
            get { return RC.GetStr("RES_TOK_18941"); }
        }
        [NotNull]
        public static string RES_TOK_18942 {
            get { return RC.GetStr("RES_TOK_18942"); }
        }
        [NotNull]
        public static string RES_TOK_18943 {
            get { return RC.GetStr("RES_TOK_18943"); }
        }
        [NotNull]
        public static string RES_TOK_18944 {
            get { return RC.GetStr("RES_TOK_18944"); }
        }
        [NotNull]
        public static string RES_TOK_18945 {
            get { return RC.GetStr("RES_TOK_18945"); }
        }
        [NotNull]
        public static string RES_TOK_18946 {
            get { return RC.GetStr("RES_TOK_18946"); }
        }
        [NotNull]
        public static string RES_TOK_18947 {
            get { return RC.GetStr("RES_TOK_18947"); }
        }
        [NotNull]
        public static string RES_TOK_18948 {
            get { return RC.GetStr("RES_TOK_18948"); }
        }
        [NotNull]
        public static string RES_TOK_18949 {
            get { return RC.GetStr("RES_TOK_18949"); }
        }
        [NotNull]
        public static string RES_TOK_1895 {
            get { return RC.GetStr("RES_TOK_1895"); }
        }
        [NotNull]
        public static string RES_TOK_18950 {
            get { return RC.GetStr("RES_TOK_18950"); }
        }
        [NotNull]
        public static string RES_TOK_18951 {
            get { return RC.GetStr("RES_TOK_18951"); }
        }
        [NotNull]
        public static string RES_TOK_18952 {
            get { return RC.GetStr("RES_TOK_18952"); }
        }
        [NotNull]
        public static string RES_TOK_18953 {
            get { return RC.GetStr("RES_TOK_18953"); }
        }
        [NotNull]
        public static string RES_TOK_18954 {
            get { return RC.GetStr("RES_TOK_18954"); }
        }
        [NotNull]
        public static string RES_TOK_18955 {
            get { return RC.GetStr("RES_TOK_18955"); }
        }
        [NotNull]
        public static string RES_TOK_18956 {
            get { return RC.GetStr("RES_TOK_18956"); }
        }
        [NotNull]
        public static string RES_TOK_18957 {
            get { return RC.GetStr("RES_TOK_18957"); }
        }
        [NotNull]
        public static string RES_TOK_18958 {
            get { return RC.GetStr("RES_TOK_18958"); }
        }
        [NotNull]
        public static string RES_TOK_18959 {
            get { return RC.GetStr("RES_TOK_18959"); }
        }
        /// <summary>
        /// Keys of equal length sort in the same order by text as by value. RES_TOK_18950 through
        /// RES_TOK_18959 therefore run in plain counting order, and only a key of a different
        /// length, such as RES_TOK_1896 here, breaks the sequence.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1896 {
            get { return RC.GetStr("RES_TOK_1896"); }
        }
        [NotNull]
        public static string RES_TOK_18960 {
            get { return RC.GetStr("RES_TOK_18960"); }
        }
        [NotNull]
        public static string RES_TOK_18961 {
            get { return RC.GetStr("RES_TOK_18961"); }
        }
        [NotNull]
        public static string RES_TOK_18962 {
            get { return RC.GetStr("RES_TOK_18962"); }
        }
        [NotNull]
        public static string RES_TOK_18963 {
            get { return RC.GetStr("RES_TOK_18963"); }
        }
        [NotNull]
        public static string RES_TOK_18964 {
            get { return RC.GetStr("RES_TOK_18964"); }
        }
        [NotNull]
        public static string RES_TOK_18965 {
            get { return RC.GetStr("RES_TOK_18965"); }
        }
        [NotNull]
        public static string RES_TOK_18966 {
            get { return RC.GetStr("RES_TOK_18966"); }
        }
        [NotNull]
        public static string RES_TOK_18967 {
            get { return RC.GetStr("RES_TOK_18967"); }
        }
        [NotNull]
        public static string RES_TOK_18968 {
            get { return RC.GetStr("RES_TOK_18968"); }
        }
        [NotNull]
        public static string RES_TOK_18969 {
            get { return RC.GetStr("RES_TOK_18969"); }
        }
        [NotNull]
        public static string RES_TOK_1897 {
            get { return RC.GetStr("RES_TOK_1897"); }
        }
        [NotNull]
        public static string RES_TOK_18970 {
            get { return RC.GetStr("RES_TOK_18970"); }
        }
        [NotNull]
        public static string RES_TOK_18971 {
            get { return RC.GetStr("RES_TOK_18971"); }
        }
        [NotNull]
        public static string RES_TOK_18972 {
            get { return RC.GetStr("RES_TOK_18972"); }
        }
        [NotNull]
        public static string RES_TOK_18973 {
            get { return RC.GetStr("RES_TOK_18973"); }
        }
        [NotNull]
        public static string RES_TOK_18974 {
            get { return RC.GetStr("RES_TOK_18974"); }
        }
        [NotNull]
        public static string RES_TOK_18975 {
            get { return RC.GetStr("RES_TOK_18975"); }
        }
        [NotNull]
        public static string RES_TOK_18976 {
            get { return RC.GetStr("RES_TOK_18976"); }
        }
        [NotNull]
        public static string RES_TOK_18977 {
            get { return RC.GetStr("RES_TOK_18977"); }
        }
        [NotNull]
        public static string RES_TOK_18978 {
            get { return RC.GetStr("RES_TOK_18978"); }
        }
        [NotNull]
        public static string RES_TOK_18979 {
            get { return RC.GetStr("RES_TOK_18979"); }
        }
        [NotNull]
        public static string RES_TOK_1898 {
            get { return RC.GetStr("RES_TOK_1898"); }
        }
        [NotNull]
        public static string RES_TOK_18980 {
            get { return RC.GetStr("RES_TOK_18980"); }
        }
        [NotNull]
        public static string RES_TOK_18981 {
            get { return RC.GetStr("RES_TOK_18981"); }
        }
        [NotNull]
        public static string RES_TOK_18982 {
            get { return RC.GetStr("RES_TOK_18982"); }
        }
        [NotNull]
        public static string RES_TOK_18983 {
            get { return RC.GetStr("RES_TOK_18983"); }
        }
        [NotNull]
        public static string RES_TOK_18984 {
            get { return RC.GetStr("RES_TOK_18984"); }
        }
        [NotNull]
        public static string RES_TOK_18985 {
            get { return RC.GetStr("RES_TOK_18985"); }
        }
        [NotNull]
        public static string RES_TOK_18986 {
            get { return RC.GetStr("RES_TOK_18986"); }
        }
        [NotNull]
        public static string RES_TOK_18987 {
            get { return RC.GetStr("RES_TOK_18987"); }
        }
        [NotNull]
        public static string RES_TOK_18988 {
            get { return RC.GetStr("RES_TOK_18988"); }
        }
        [NotNull]
        public static string RES_TOK_18989 {
            get { return RC.GetStr("RES_TOK_18989"); }
        }
        /// <summary>
        /// RES_TOK_1899 sits after RES_TOK_18989, where the fourth character '9' beats '8'. It sits
        /// before RES_TOK_18990 because "1899" is a prefix of "18990".
        /// </summary>
        [NotNull]
        public static string RES_TOK_1899 {
            get { return RC.GetStr("RES_TOK_1899"); }
        }
        [NotNull]
        public static string RES_TOK_18990 {
            get { return RC.GetStr("RES_TOK_18990"); }
        }
        [NotNull]
        public static string RES_TOK_18991 {
            get { return RC.GetStr("RES_TOK_18991"); }
        }
        [NotNull]
        public static string RES_TOK_18992 {
            get { return RC.GetStr("RES_TOK_18992"); }
        }
        [NotNull]
        public static string RES_TOK_18993 {
            get { return RC.GetStr("RES_TOK_18993"); }
        }
        [NotNull]
        public static string RES_TOK_18994 {
            get { return RC.GetStr("RES_TOK_18994"); }
        }
        [NotNull]
        public static string RES_TOK_18995 {
            get { return RC.GetStr("RES_TOK_18995"); }
        }
        [NotNull]
        public static string RES_TOK_18996 {
            get { return RC.GetStr("RES_TOK_18996"); }
        }
        [NotNull]
        public static string RES_TOK_18997 {
            get { return RC.GetStr("RES_TOK_18997"); }
        }
        [NotNull]
        public static string RES_TOK_18998 {
            get { return RC.GetStr("RES_TOK_18998"); }
        }
        [NotNull]
        public static string RES_TOK_18999 {
            get { return RC.GetStr("RES_TOK_18999"); }
        }
        /// <summary>
        /// RES_TOK_19 follows RES_TOK_18999 because the second character '9' beats '8'. That single
        /// comparison places it after every key that starts with "18", however long that key is.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19 {
            get { return RC.GetStr("RES_TOK_19"); }
        }
        /// <summary>
        /// RES_TOK_190 follows RES_TOK_19 only because "19" is its prefix. The same rule puts
        /// RES_TOK_1900 and then RES_TOK_19000 directly after it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_190 {
            get { return RC.GetStr("RES_TOK_190"); }
        }
        /// <summary>
        /// RES_TOK_1900 is the third link in the prefix chain "19", "190", "1900", "19000". Each is
        /// one character longer than the previous key and has no other key between them.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1900 {
            get { return RC.GetStr("RES_TOK_1900"); }
        }
        /// <summary>
        /// RES_TOK_19000 begins the five-digit 190 run, which goes on in counting order through
        /// RES_TOK_19009, since all those keys have the same length.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19000 {
            get { return RC.GetStr("RES_TOK_19000"); }
        }
        [NotNull]
        public static string RES_TOK_19001 {
            get { return RC.GetStr("RES_TOK_19001"); }
        }
        [NotNull]
        public static string RES_TOK_19002 {
            get { return RC.GetStr("RES_TOK_19002"); }
        }
        [NotNull]
        public static string RES_TOK_19003 {
            get { return RC.GetStr("RES_TOK_19003"); }
        }
        [NotNull]
        public static string RES_TOK_19004 {
            get { return RC.GetStr("RES_TOK_19004"); }
        }
        [NotNull]
        public static string RES_TOK_19005 {
            get { return RC.GetStr("RES_TOK_19005"); }
        }
        [NotNull]
        public static string RES_TOK_19006 {
            get { return RC.GetStr("RES_TOK_19006"); }
        }
        [NotNull]
        public static string RES_TOK_19007 {
            get { return RC.GetStr("RES_TOK_19007"); }
        }
        [NotNull]
        public static string RES_TOK_19008 {
            get { return RC.GetStr("RES_TOK_19008"); }
        }
        [NotNull]
        public static string RES_TOK_19009 {
            get { return RC.GetStr("RES_TOK_19009"); }
        }
        /// <summary>
        /// RES_TOK_1901 follows RES_TOK_19009 because the fourth character '1' beats '0'. It
        /// precedes RES_TOK_19010, of which it is a prefix.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1901 {
            get { return RC.GetStr("RES_TOK_1901"); }
        }
        [NotNull]
        public static string RES_TOK_19010 {
            get { return RC.GetStr("RES_TOK_19010"); }
        }
        [NotNull]
        public static string RES_TOK_19011 {
            get { return RC.GetStr("RES_TOK_19011"); }
        }
        /// <summary>
        /// Under the same ordering, a RES_TOK_19013 would come right after RES_TOK_19012. A
        /// RES_TOK_1902 would go after RES_TOK_19019, since "1902" beats "19019" at the fourth
        /// character.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19012 {
            // Like every getter above, this one reads and writes no field of RS and only forwards
            // its own literal to RC.GetStr. Its result depends on nothing else in this block.
            get { return RC.GetStr("RES_TOK_19012"); }
        }
    }
}
