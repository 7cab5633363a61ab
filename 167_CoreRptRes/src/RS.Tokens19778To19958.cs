/*
 * Exposes a block of string entries as static read-only properties of the partial class RS, one
 * property for each key from RES_TOK_19778 through RES_TOK_19958, plus the shorter keys that fall
 * among them in text order. Each getter passes RC.GetStr a literal that matches its own property
 * name and returns that result unchanged, with no fallback, formatting or validation of its own.
 * The class declares no fields, so the properties share no state and can be read in any order.
 */
using Core.Sys;

namespace Core.Rpt.Res {
    /// <summary>
    /// Локализация.
    /// </summary>
    public static partial class RS {
        /// <summary>
        /// Each property is expression-bodied, so every read calls RC.GetStr again and nothing is
        /// cached here. A caller that holds the returned string keeps the text as it was when read.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19778 => RC.GetStr( "RES_TOK_19778" );

        /// <summary>
        /// The arrow form declares a getter and no setter. Code outside cannot assign
        /// RS.RES_TOK_19779, and any attempt to replace the text through this class is rejected at
        /// compile time.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19779 => RC.GetStr( "RES_TOK_19779" );

        /// <summary>
        /// Entries are sorted as text, not as numbers, so RES_TOK_1978 follows RES_TOK_19779 and
        /// comes before RES_TOK_19780. New keys should be inserted at their text position to keep
        /// that order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1978 => RC.GetStr( "RES_TOK_1978" );

        /// <summary>
        /// RES_TOK_19780 follows RES_TOK_1978 because "1978" is a prefix of "19780". When every
        /// shared character matches, the shorter name sorts first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19780 => RC.GetStr( "RES_TOK_19780" );

        /// <summary>
        /// When a new entry is made by copying a neighbour, both the property name and the literal
        /// must be edited. If only the name changes, two properties ask for the same key, for
        /// example both reading "RES_TOK_19781". Nothing fails until the wrong text is seen.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19781 => RC.GetStr( "RES_TOK_19781" );

        /// <summary>
        /// The spaces inside the parentheses are only layout. The key is the exact text between the
        /// quotes, so a stray space or a change of letter case there forms a different key while
        /// the code still compiles.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19782 => RC.GetStr( "RES_TOK_19782" );

        /// <summary>
        /// Because [NotNull] sits on the property, analysis of calling code treats RES_TOK_19783 as
        /// never null. It will not ask callers to test the value, so call sites usually carry no
        /// null check of their own.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19783 => RC.GetStr( "RES_TOK_19783" );

        /// <summary>
        /// RS is static, so there is no instance to create or pass around. Every use names the
        /// class, as in RS.RES_TOK_19784, and a derived type cannot override or replace the
        /// property.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19784 => RC.GetStr( "RES_TOK_19784" );

        /// <summary>
        /// The getter takes no arguments and catches nothing. Any exception raised inside RC.GetStr
        /// passes straight to the code that read the property, and no default text is substituted
        /// here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19785 => RC.GetStr( "RES_TOK_19785" );

        /// <summary>
        /// Each property makes its own call with its own literal. Reading RES_TOK_19786 has no
        /// effect on what any other property of RS returns.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19786 => RC.GetStr( "RES_TOK_19786" );

        /// <summary>
        /// A loop that reads RS.RES_TOK_19787 on each of 100 passes makes 100 calls to RC.GetStr,
        /// one per pass, because the getter performs its call on every read.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19787 => RC.GetStr( "RES_TOK_19787" );

        /// <summary>
        /// The getter never parses or compares the digits in its name. RES_TOK_19788 and
        /// RES_TOK_19787 are related only by where they sit in the file, not by any value computed
        /// from their numbers.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19788 => RC.GetStr( "RES_TOK_19788" );

        /// <summary>
        /// Renaming a property breaks every caller at compile time, which makes its uses easy to
        /// find. Editing only the literal inside the getter breaks nothing at compile time but
        /// changes which entry is read.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19789 => RC.GetStr( "RES_TOK_19789" );

        /// <summary>
        /// Every 1978x name comes before RES_TOK_1979. Comparing "19789" with "1979", the first
        /// three characters match and the fourth is '8' against '9', so here the longer name is the
        /// smaller one.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1979 => RC.GetStr( "RES_TOK_1979" );

        /// <summary>
        /// RES_TOK_19790 opens the 1979x run right after RES_TOK_1979. The same prefix rule places
        /// each four-digit key ahead of the five-digit keys that extend it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19790 => RC.GetStr( "RES_TOK_19790" );

        [NotNull]
        public static string RES_TOK_19791 => RC.GetStr( "RES_TOK_19791" );

        [NotNull]
        public static string RES_TOK_19792 => RC.GetStr( "RES_TOK_19792" );

        [NotNull]
        public static string RES_TOK_19793 => RC.GetStr( "RES_TOK_19793" );

        [NotNull]
        public static string RES_TOK_19794 => RC.GetStr( "RES_TOK_19794" );

        [NotNull]
        public static string RES_TOK_19795 => RC.GetStr( "RES_TOK_19795" );

        /// <summary>
        /// Every name shares the same RES_TOK_ prefix, so only the digits after it decide the
        /// order. The digits are compared by character code, where '0' through '9' rank in numeric
        /// order.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19796 => RC.GetStr( "RES_TOK_19796" );

        [NotNull]
        public static string RES_TOK_19797 => RC.GetStr( "RES_TOK_19797" );

        [NotNull]
        public static string RES_TOK_19798 => RC.GetStr( "RES_TOK_19798" );

        [NotNull]
        public static string RES_TOK_19799 => RC.GetStr( "RES_TOK_19799" );

        /// <summary>
        /// Under the same text order, the three-digit key RES_TOK_198 sorts after RES_TOK_19799 and
        /// before RES_TOK_1980.
        /// </summary>
        [NotNull]
        public static string RES_TOK_198 => RC.GetStr( "RES_TOK_198" );

        /// <summary>
        /// RES_TOK_1980 precedes RES_TOK_19800 because "1980" is a prefix of "19800". The run from
        /// 19800 to 19809 then follows before RES_TOK_1981.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1980 => RC.GetStr( "RES_TOK_1980" );

        [NotNull]
        public static string RES_TOK_19800 => RC.GetStr( "RES_TOK_19800" );

        [NotNull]
        public static string RES_TOK_19801 => RC.GetStr( "RES_TOK_19801" );

        [NotNull]
        public static string RES_TOK_19802 => RC.GetStr( "RES_TOK_19802" );

        [NotNull]
        public static string RES_TOK_19803 => RC.GetStr( "RES_TOK_19803" );

        [NotNull]
        public static string RES_TOK_19804 => RC.GetStr( "RES_TOK_19804" );

        [NotNull]
        public static string RES_TOK_19805 => RC.GetStr( "RES_TOK_19805" );

        [NotNull]
        public static string RES_TOK_19806 => RC.GetStr( "RES_TOK_19806" );

        [NotNull]
        public static string RES_TOK_19807 => RC.GetStr( "RES_TOK_19807" );

        [NotNull]
        public static string RES_TOK_19808 => RC.GetStr( "RES_TOK_19808" );

        [NotNull]
        public static string RES_TOK_19809 => RC.GetStr( "RES_TOK_19809" );

        /// <summary>
        /// Traced example: "19809" and "1981" match on "198", and then '0' is compared with '1'.
        /// '0' is smaller, so RES_TOK_19809 sits above RES_TOK_1981 even though 1981 is the smaller
        /// number.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1981 => RC.GetStr( "RES_TOK_1981" );

        [NotNull]
        public static string RES_TOK_19810 => RC.GetStr( "RES_TOK_19810" );

        [NotNull]
        public static string RES_TOK_19811 => RC.GetStr( "RES_TOK_19811" );

        [NotNull]
        public static string RES_TOK_19812 => RC.GetStr( "RES_TOK_19812" );

        [NotNull]
        public static string RES_TOK_19813 => RC.GetStr( "RES_TOK_19813" );

        [NotNull]
        public static string RES_TOK_19814 => RC.GetStr( "RES_TOK_19814" );

        [NotNull]
        public static string RES_TOK_19815 => RC.GetStr( "RES_TOK_19815" );

        [NotNull]
        public static string RES_TOK_19816 => RC.GetStr( "RES_TOK_19816" );

        [NotNull]
        public static string RES_TOK_19817 => RC.GetStr( "RES_TOK_19817" );

        [NotNull]
        public static string RES_TOK_19818 => RC.GetStr( "RES_TOK_19818" );

        [NotNull]
        public static string RES_TOK_19819 => RC.GetStr( "RES_TOK_19819" );

        /// <summary>
        /// The same pattern repeats for each four-digit key from RES_TOK_1978 up to RES_TOK_1995.
        /// Each key appears once, directly before the five-digit keys that begin with it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1982 => RC.GetStr( "RES_TOK_1982" );

        [NotNull]
        public static string RES_TOK_19820 => RC.GetStr( "RES_TOK_19820" );

        [NotNull]
        public static string RES_TOK_19821 => RC.GetStr( "RES_TOK_19821" );

        [NotNull]
        public static string RES_TOK_19822 => RC.GetStr( "RES_TOK_19822" );

        [NotNull]
        public static string RES_TOK_19823 => RC.GetStr( "RES_TOK_19823" );

        [NotNull]
        public static string RES_TOK_19824 => RC.GetStr( "RES_TOK_19824" );

        [NotNull]
        public static string RES_TOK_19825 => RC.GetStr( "RES_TOK_19825" );

        [NotNull]
        public static string RES_TOK_19826 => RC.GetStr( "RES_TOK_19826" );

        [NotNull]
        public static string RES_TOK_19827 => RC.GetStr( "RES_TOK_19827" );

        [NotNull]
        public static string RES_TOK_19828 => RC.GetStr( "RES_TOK_19828" );

        [NotNull]
        public static string RES_TOK_19829 => RC.GetStr( "RES_TOK_19829" );

        [NotNull]
        public static string RES_TOK_1983 => RC.GetStr( "RES_TOK_1983" );

        [NotNull]
        public static string RES_TOK_19830 => RC.GetStr( "RES_TOK_19830" );

        [NotNull]
        public static string RES_TOK_19831 => RC.GetStr( "RES_TOK_19831" );

        [NotNull]
        public static string RES_TOK_19832 => RC.GetStr( "RES_TOK_19832" );

        [NotNull]
        public static string RES_TOK_19833 => RC.GetStr( "RES_TOK_19833" );

        [NotNull]
        public static string RES_TOK_19834 => RC.GetStr( "RES_TOK_19834" );

        [NotNull]
        public static string RES_TOK_19835 => RC.GetStr( "RES_TOK_19835" );

        [NotNull]
        public static string RES_TOK_19836 => RC.GetStr( "RES_TOK_19836" );

        [NotNull]
        public static string RES_TOK_19837 => RC.GetStr( "RES_TOK_19837" );

        [NotNull]
        public static string RES_TOK_19838 => RC.GetStr( "RES_TOK_19838" );

        [NotNull]
        public static string RES_TOK_19839 => RC.GetStr( "RES_TOK_19839" );

        /// <summary>
        /// To find a key by scanning, compare its characters from left to right. Looking for
        /// RES_TOK_19841 means first finding RES_TOK_1984 and then taking the entry just after it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1984 => RC.GetStr( "RES_TOK_1984" );

        [NotNull]
        public static string RES_TOK_19840 => RC.GetStr( "RES_TOK_19840" );

        [NotNull]
        public static string RES_TOK_19841 => RC.GetStr( "RES_TOK_19841" );

        [NotNull]
        public static string RES_TOK_19842 => RC.GetStr( "RES_TOK_19842" );

        [NotNull]
        public static string RES_TOK_19843 => RC.GetStr( "RES_TOK_19843" );

        [NotNull]
        public static string RES_TOK_19844 => RC.GetStr( "RES_TOK_19844" );

        [NotNull]
        public static string RES_TOK_19845 => RC.GetStr( "RES_TOK_19845" );

        [NotNull]
        public static string RES_TOK_19846 => RC.GetStr( "RES_TOK_19846" );

        [NotNull]
        public static string RES_TOK_19847 => RC.GetStr( "RES_TOK_19847" );

        [NotNull]
        public static string RES_TOK_19848 => RC.GetStr( "RES_TOK_19848" );

        [NotNull]
        public static string RES_TOK_19849 => RC.GetStr( "RES_TOK_19849" );

        /// <summary>
        /// RES_TOK_1985 is a separate entry from RES_TOK_19850 even though one name begins the
        /// other. The getter passes its whole literal, not a prefix of it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1985 => RC.GetStr( "RES_TOK_1985" );

        [NotNull]
        public static string RES_TOK_19850 => RC.GetStr( "RES_TOK_19850" );

        [NotNull]
        public static string RES_TOK_19851 => RC.GetStr( "RES_TOK_19851" );

        [NotNull]
        public static string RES_TOK_19852 => RC.GetStr( "RES_TOK_19852" );

        [NotNull]
        public static string RES_TOK_19853 => RC.GetStr( "RES_TOK_19853" );

        [NotNull]
        public static string RES_TOK_19854 => RC.GetStr( "RES_TOK_19854" );

        [NotNull]
        public static string RES_TOK_19855 => RC.GetStr( "RES_TOK_19855" );

        [NotNull]
        public static string RES_TOK_19856 => RC.GetStr( "RES_TOK_19856" );

        [NotNull]
        public static string RES_TOK_19857 => RC.GetStr( "RES_TOK_19857" );

        [NotNull]
        public static string RES_TOK_19858 => RC.GetStr( "RES_TOK_19858" );

        [NotNull]
        public static string RES_TOK_19859 => RC.GetStr( "RES_TOK_19859" );

        /// <summary>
        /// The property is public, so any code that references this assembly can read it. A rename
        /// or removal can therefore affect callers outside the declaring project.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1986 => RC.GetStr( "RES_TOK_1986" );

        [NotNull]
        public static string RES_TOK_19860 => RC.GetStr( "RES_TOK_19860" );

        [NotNull]
        public static string RES_TOK_19861 => RC.GetStr( "RES_TOK_19861" );

        [NotNull]
        public static string RES_TOK_19862 => RC.GetStr( "RES_TOK_19862" );

        [NotNull]
        public static string RES_TOK_19863 => RC.GetStr( "RES_TOK_19863" );

        [NotNull]
        public static string RES_TOK_19864 => RC.GetStr( "RES_TOK_19864" );

        [NotNull]
        public static string RES_TOK_19865 => RC.GetStr( "RES_TOK_19865" );

        [NotNull]
        public static string RES_TOK_19866 => RC.GetStr( "RES_TOK_19866" );

        [NotNull]
        public static string RES_TOK_19867 => RC.GetStr( "RES_TOK_19867" );

        [NotNull]
        public static string RES_TOK_19868 => RC.GetStr( "RES_TOK_19868" );

        [NotNull]
        public static string RES_TOK_19869 => RC.GetStr( "RES_TOK_19869" );

        [NotNull]
        public static string RES_TOK_1987 => RC.GetStr( "RES_TOK_1987" );

        [NotNull]
        public static string RES_TOK_19870 => RC.GetStr( "RES_TOK_19870" );

        [NotNull]
        public static string RES_TOK_19871 => RC.GetStr( "RES_TOK_19871" );

        [NotNull]
        public static string RES_TOK_19872 => RC.GetStr( "RES_TOK_19872" );

        [NotNull]
        public static string RES_TOK_19873 => RC.GetStr( "RES_TOK_19873" );

        [NotNull]
        public static string RES_TOK_19874 => RC.GetStr( "RES_TOK_19874" );

        [NotNull]
        public static string RES_TOK_19875 => RC.GetStr( "RES_TOK_19875" );

        [NotNull]
        public static string RES_TOK_19876 => RC.GetStr( "RES_TOK_19876" );

        [NotNull]
        public static string RES_TOK_19877 => RC.GetStr( "RES_TOK_19877" );

        [NotNull]
        public static string RES_TOK_19878 => RC.GetStr( "RES_TOK_19878" );

        [NotNull]
        public static string RES_TOK_19879 => RC.GetStr( "RES_TOK_19879" );

        /// <summary>
        /// The returned string is immutable, so a caller cannot change its contents through the
        /// reference it receives.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1988 => RC.GetStr( "RES_TOK_1988" );

        [NotNull]
        public static string RES_TOK_19880 => RC.GetStr( "RES_TOK_19880" );

        [NotNull]
        public static string RES_TOK_19881 => RC.GetStr( "RES_TOK_19881" );

        [NotNull]
        public static string RES_TOK_19882 => RC.GetStr( "RES_TOK_19882" );

        [NotNull]
        public static string RES_TOK_19883 => RC.GetStr( "RES_TOK_19883" );

        [NotNull]
        public static string RES_TOK_19884 => RC.GetStr( "RES_TOK_19884" );

        [NotNull]
        public static string RES_TOK_19885 => RC.GetStr( "RES_TOK_19885" );

        [NotNull]
        public static string RES_TOK_19886 => RC.GetStr( "RES_TOK_19886" );

        [NotNull]
        public static string RES_TOK_19887 => RC.GetStr( "RES_TOK_19887" );

        [NotNull]
        public static string RES_TOK_19888 => RC.GetStr( "RES_TOK_19888" );

        [NotNull]
        public static string RES_TOK_19889 => RC.GetStr( "RES_TOK_19889" );

        /// <summary>
        /// RES_TOK_1989 is the last four-digit key of the 198x group. The next name in text order
        /// is RES_TOK_19890, which extends it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1989 => RC.GetStr( "RES_TOK_1989" );

        [NotNull]
        public static string RES_TOK_19890 => RC.GetStr( "RES_TOK_19890" );

        [NotNull]
        public static string RES_TOK_19891 => RC.GetStr( "RES_TOK_19891" );

        [NotNull]
        public static string RES_TOK_19892 => RC.GetStr( "RES_TOK_19892" );

        [NotNull]
        public static string RES_TOK_19893 => RC.GetStr( "RES_TOK_19893" );

        [NotNull]
        public static string RES_TOK_19894 => RC.GetStr( "RES_TOK_19894" );

        [NotNull]
        public static string RES_TOK_19895 => RC.GetStr( "RES_TOK_19895" );

        [NotNull]
        public static string RES_TOK_19896 => RC.GetStr( "RES_TOK_19896" );

        [NotNull]
        public static string RES_TOK_19897 => RC.GetStr( "RES_TOK_19897" );

        [NotNull]
        public static string RES_TOK_19898 => RC.GetStr( "RES_TOK_19898" );

        [NotNull]
        public static string RES_TOK_19899 => RC.GetStr( "RES_TOK_19899" );

        /// <summary>
        /// RES_TOK_199 sits between RES_TOK_19899 and RES_TOK_1990 for the same reason: the keys
        /// are compared character by character.
        /// </summary>
        [NotNull]
        public static string RES_TOK_199 => RC.GetStr( "RES_TOK_199" );

        /// <summary>
        /// "199" is a prefix of "1990", so RES_TOK_1990 follows RES_TOK_199 directly. From here the
        /// 199x keys repeat the layout used above.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1990 => RC.GetStr( "RES_TOK_1990" );

        [NotNull]
        public static string RES_TOK_19900 => RC.GetStr( "RES_TOK_19900" );

        [NotNull]
        public static string RES_TOK_19901 => RC.GetStr( "RES_TOK_19901" );

        [NotNull]
        public static string RES_TOK_19902 => RC.GetStr( "RES_TOK_19902" );

        [NotNull]
        public static string RES_TOK_19903 => RC.GetStr( "RES_TOK_19903" );

        [NotNull]
        public static string RES_TOK_19904 => RC.GetStr( "RES_TOK_19904" );

        [NotNull]
        public static string RES_TOK_19905 => RC.GetStr( "RES_TOK_19905" );

        [NotNull]
        public static string RES_TOK_19906 => RC.GetStr( "RES_TOK_19906" );

        [NotNull]
        public static string RES_TOK_19907 => RC.GetStr( "RES_TOK_19907" );

        [NotNull]
        public static string RES_TOK_19908 => RC.GetStr( "RES_TOK_19908" );

        [NotNull]
        public static string RES_TOK_19909 => RC.GetStr( "RES_TOK_19909" );

        /// <summary>
        /// Removing an entry such as RES_TOK_1991 turns each remaining reference into a compile
        /// error, which lists every caller. Nothing in this class touches the stored entry itself.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1991 => RC.GetStr( "RES_TOK_1991" );

        [NotNull]
        public static string RES_TOK_19910 => RC.GetStr( "RES_TOK_19910" );

        [NotNull]
        public static string RES_TOK_19911 => RC.GetStr( "RES_TOK_19911" );

        [NotNull]
        public static string RES_TOK_19912 => RC.GetStr( "RES_TOK_19912" );

        [NotNull]
        public static string RES_TOK_19913 => RC.GetStr( "RES_TOK_19913" );

        [NotNull]
        public static string RES_TOK_19914 => RC.GetStr( "RES_TOK_19914" );

        [NotNull]
        public static string RES_TOK_19915 => RC.GetStr( "RES_TOK_19915" );

        [NotNull]
        public static string RES_TOK_19916 => RC.GetStr( "RES_TOK_19916" );

        [NotNull]
        public static string RES_TOK_19917 => RC.GetStr( "RES_TOK_19917" );

        [NotNull]
        public static string RES_TOK_19918 => RC.GetStr( "RES_TOK_19918" );

        [NotNull]
        public static string RES_TOK_19919 => RC.GetStr( "RES_TOK_19919" );

        /// <summary>
        /// These properties are members of RS inside the namespace Core.Rpt.Res. Callers outside it
        /// need a using directive or the full name Core.Rpt.Res.RS.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1992 => RC.GetStr( "RES_TOK_1992" );

        [NotNull]
        public static string RES_TOK_19920 => RC.GetStr( "RES_TOK_19920" );

        [NotNull]
        public static string RES_TOK_19921 => RC.GetStr( "RES_TOK_19921" );

        [NotNull]
        public static string RES_TOK_19922 => RC.GetStr( "RES_TOK_19922" );

        [NotNull]
        public static string RES_TOK_19923 => RC.GetStr( "RES_TOK_19923" );

        [NotNull]
        public static string RES_TOK_19924 => RC.GetStr( "RES_TOK_19924" );

        [NotNull]
        public static string RES_TOK_19925 => RC.GetStr( "RES_TOK_19925" );

        [NotNull]
        public static string RES_TOK_19926 => RC.GetStr( "RES_TOK_19926" );

        [NotNull]
        public static string RES_TOK_19927 => RC.GetStr( "RES_TOK_19927" );

        [NotNull]
        public static string RES_TOK_19928 => RC.GetStr( "RES_TOK_19928" );

        [NotNull]
        public static string RES_TOK_19929 => RC.GetStr( "RES_TOK_19929" );

        [NotNull]
        public static string RES_TOK_1993 => RC.GetStr( "RES_TOK_1993" );

        [NotNull]
        public static string RES_TOK_19930 => RC.GetStr( "RES_TOK_19930" );

        [NotNull]
        public static string RES_TOK_19931 => RC.GetStr( "RES_TOK_19931" );

        [NotNull]
        public static string RES_TOK_19932 => RC.GetStr( "RES_TOK_19932" );

        [NotNull]
        public static string RES_TOK_19933 => RC.GetStr( "RES_TOK_19933" );

        [NotNull]
        public static string RES_TOK_19934 => RC.GetStr( "RES_TOK_19934" );

        [NotNull]
        public static string RES_TOK_19935 => RC.GetStr( "RES_TOK_19935" );

        [NotNull]
        public static string RES_TOK_19936 => RC.GetStr( "RES_TOK_19936" );

        [NotNull]
        public static string RES_TOK_19937 => RC.GetStr( "RES_TOK_19937" );

        [NotNull]
        public static string RES_TOK_19938 => RC.GetStr( "RES_TOK_19938" );

        [NotNull]
        public static string RES_TOK_19939 => RC.GetStr( "RES_TOK_19939" );

        /// <summary>
        /// The literal is the only thing this getter passes to RC.GetStr. No culture, user or
        /// argument reaches the call from here, so any change in the returned text comes from
        /// outside this property.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1994 => RC.GetStr( "RES_TOK_1994" );

        [NotNull]
        public static string RES_TOK_19940 => RC.GetStr( "RES_TOK_19940" );

        [NotNull]
        public static string RES_TOK_19941 => RC.GetStr( "RES_TOK_19941" );

        [NotNull]
        public static string RES_TOK_19942 => RC.GetStr( "RES_TOK_19942" );

        [NotNull]
        public static string RES_TOK_19943 => RC.GetStr( "RES_TOK_19943" );

        [NotNull]
        public static string RES_TOK_19944 => RC.GetStr( "RES_TOK_19944" );

        [NotNull]
        public static string RES_TOK_19945 => RC.GetStr( "RES_TOK_19945" );

        [NotNull]
        public static string RES_TOK_19946 => RC.GetStr( "RES_TOK_19946" );

        [NotNull]
        public static string RES_TOK_19947 => RC.GetStr( "RES_TOK_19947" );

        [NotNull]
        public static string RES_TOK_19948 => RC.GetStr( "RES_TOK_19948" );

        [NotNull]
        public static string RES_TOK_19949 => RC.GetStr( "RES_TOK_19949" );

        /// <summary>
        /// "1995" is a prefix of "19950", so RES_TOK_1995 leads the final group, which runs from
        /// RES_TOK_19950 to RES_TOK_19958.
        /// </summary>
        [NotNull]
        public static string RES_TOK_1995 => RC.GetStr( "RES_TOK_1995" );

        [NotNull]
        public static string RES_TOK_19950 => RC.GetStr( "RES_TOK_19950" );

        [NotNull]
        public static string RES_TOK_19951 => RC.GetStr( "RES_TOK_19951" );

        [NotNull]
        public static string RES_TOK_19952 => RC.GetStr( "RES_TOK_19952" );

        [NotNull]
        public static string RES_TOK_19953 => RC.GetStr( "RES_TOK_19953" );

        [NotNull]
        public static string RES_TOK_19954 => RC.GetStr( "RES_TOK_19954" );

        [NotNull]
        public static string RES_TOK_19955 => RC.GetStr( "RES_TOK_19955" );

        [NotNull]
        public static string RES_TOK_19956 => RC.GetStr( "RES_TOK_19956" );

        /// <summary>
        /// A key RES_TOK_1996 would belong after RES_TOK_19958 if added. "1996" and "19958" match
        /// on "199", and at the fourth character '6' is greater than '5'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19957 => RC.GetStr( "RES_TOK_19957" );

        /// <summary>
        /// The keys RES_TOK_19778 to RES_TOK_19958 appear without gaps, interleaved with the
        /// shorter keys that sort among them. A key added after this one still belongs at its text
        /// position in the sequence.
        /// </summary>
        [NotNull]
        public static string RES_TOK_19958 => RC.GetStr( "RES_TOK_19958" );
    }
}
