/*
 * Exposes a set of read-only string members on the static class RS, each of which fetches its
 * value by calling RC.GetStr with a key equal to the member's own name. All but one are
 * expression-bodied properties, so the lookup runs on every access and nothing is stored in this
 * class between reads. RES_TOK_16950 is the exception: it is a method that also forwards two
 * caller-supplied arguments to RC.GetStr. The members are ordered by ordinal string comparison of
 * their names, not by numeric value.
 */
using Core.Sys;

namespace Core.Rpt.Res;

public static partial class RS
{
    /// <summary>
    /// Sets the pattern every property here follows: the return value is whatever RC.GetStr gives
    /// back for the key "RES_TOK_1681", fetched again on each read because the expression body has
    /// no backing field. The key is a plain string literal rather than nameof, so renaming the
    /// property leaves the key unchanged, while editing the literal alone changes which entry is
    /// read.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1681 => RC.GetStr("RES_TOK_1681");

    [NotNull]
    public static string RES_TOK_16810 => RC.GetStr("RES_TOK_16810");

    [NotNull]
    public static string RES_TOK_16811 => RC.GetStr("RES_TOK_16811");

    [NotNull]
    public static string RES_TOK_16812 => RC.GetStr("RES_TOK_16812");

    [NotNull]
    public static string RES_TOK_16813 => RC.GetStr("RES_TOK_16813");

    [NotNull]
    public static string RES_TOK_16814 => RC.GetStr("RES_TOK_16814");

    [NotNull]
    public static string RES_TOK_16815 => RC.GetStr("RES_TOK_16815");

    [NotNull]
    public static string RES_TOK_16816 => RC.GetStr("RES_TOK_16816");

    [NotNull]
    public static string RES_TOK_16817 => RC.GetStr("RES_TOK_16817");

    [NotNull]
    public static string RES_TOK_16818 => RC.GetStr("RES_TOK_16818");

    [NotNull]
    public static string RES_TOK_16819 => RC.GetStr("RES_TOK_16819");

    /// <summary>
    /// RES_TOK_1682 comes after RES_TOK_16819 because names are compared character by character.
    /// "16819" and "1682" share the prefix "168", and then '1' sorts before '2', so every
    /// five-digit name starting with 1681 sorts ahead of 1682.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1682 => RC.GetStr("RES_TOK_1682");

    [NotNull]
    public static string RES_TOK_16820 => RC.GetStr("RES_TOK_16820");

    [NotNull]
    public static string RES_TOK_16821 => RC.GetStr("RES_TOK_16821");

    [NotNull]
    public static string RES_TOK_16822 => RC.GetStr("RES_TOK_16822");

    [NotNull]
    public static string RES_TOK_16823 => RC.GetStr("RES_TOK_16823");

    [NotNull]
    public static string RES_TOK_16824 => RC.GetStr("RES_TOK_16824");

    [NotNull]
    public static string RES_TOK_16825 => RC.GetStr("RES_TOK_16825");

    [NotNull]
    public static string RES_TOK_16826 => RC.GetStr("RES_TOK_16826");

    [NotNull]
    public static string RES_TOK_1683 => RC.GetStr("RES_TOK_1683");

    [NotNull]
    public static string RES_TOK_16833 => RC.GetStr("RES_TOK_16833");

    [NotNull]
    public static string RES_TOK_16834 => RC.GetStr("RES_TOK_16834");

    [NotNull]
    public static string RES_TOK_16837 => RC.GetStr("RES_TOK_16837");

    [NotNull]
    public static string RES_TOK_16838 => RC.GetStr("RES_TOK_16838");

    [NotNull]
    public static string RES_TOK_16839 => RC.GetStr("RES_TOK_16839");

    [NotNull]
    public static string RES_TOK_1684 => RC.GetStr("RES_TOK_1684");

    [NotNull]
    public static string RES_TOK_16840 => RC.GetStr("RES_TOK_16840");

    [NotNull]
    public static string RES_TOK_1685 => RC.GetStr("RES_TOK_1685");

    [NotNull]
    public static string RES_TOK_1686 => RC.GetStr("RES_TOK_1686");

    [NotNull]
    public static string RES_TOK_1687 => RC.GetStr("RES_TOK_1687");

    [NotNull]
    public static string RES_TOK_1688 => RC.GetStr("RES_TOK_1688");

    [NotNull]
    public static string RES_TOK_1689 => RC.GetStr("RES_TOK_1689");

    /// <summary>
    /// RES_TOK_169 sorts after RES_TOK_1689 and before RES_TOK_1690, because "169" is a prefix of
    /// "1690" and a shorter prefix sorts first. Keeping this ordinal order when adding a member
    /// makes it easy to find and prevents declaring the same name twice.
    /// </summary>
    [NotNull]
    public static string RES_TOK_169 => RC.GetStr("RES_TOK_169");

    [NotNull]
    public static string RES_TOK_1690 => RC.GetStr("RES_TOK_1690");

    [NotNull]
    public static string RES_TOK_16900 => RC.GetStr("RES_TOK_16900");

    [NotNull]
    public static string RES_TOK_16901 => RC.GetStr("RES_TOK_16901");

    [NotNull]
    public static string RES_TOK_16902 => RC.GetStr("RES_TOK_16902");

    [NotNull]
    public static string RES_TOK_16903 => RC.GetStr("RES_TOK_16903");

    [NotNull]
    public static string RES_TOK_16904 => RC.GetStr("RES_TOK_16904");

    [NotNull]
    public static string RES_TOK_16905 => RC.GetStr("RES_TOK_16905");

    [NotNull]
    public static string RES_TOK_16906 => RC.GetStr("RES_TOK_16906");

    [NotNull]
    public static string RES_TOK_16907 => RC.GetStr("RES_TOK_16907");

    [NotNull]
    public static string RES_TOK_16908 => RC.GetStr("RES_TOK_16908");

    [NotNull]
    public static string RES_TOK_16909 => RC.GetStr("RES_TOK_16909");

    [NotNull]
    public static string RES_TOK_1691 => RC.GetStr("RES_TOK_1691");

    [NotNull]
    public static string RES_TOK_16910 => RC.GetStr("RES_TOK_16910");

    [NotNull]
    public static string RES_TOK_16911 => RC.GetStr("RES_TOK_16911");

    [NotNull]
    public static string RES_TOK_16912 => RC.GetStr("RES_TOK_16912");

    [NotNull]
    public static string RES_TOK_16913 => RC.GetStr("RES_TOK_16913");

    [NotNull]
    public static string RES_TOK_16914 => RC.GetStr("RES_TOK_16914");

    [NotNull]
    public static string RES_TOK_16915 => RC.GetStr("RES_TOK_16915");

    [NotNull]
    public static string RES_TOK_16916 => RC.GetStr("RES_TOK_16916");

    [NotNull]
    public static string RES_TOK_16917 => RC.GetStr("RES_TOK_16917");

    [NotNull]
    public static string RES_TOK_16918 => RC.GetStr("RES_TOK_16918");

    [NotNull]
    public static string RES_TOK_16919 => RC.GetStr("RES_TOK_16919");

    [NotNull]
    public static string RES_TOK_1692 => RC.GetStr("RES_TOK_1692");

    [NotNull]
    public static string RES_TOK_16920 => RC.GetStr("RES_TOK_16920");

    [NotNull]
    public static string RES_TOK_16921 => RC.GetStr("RES_TOK_16921");

    [NotNull]
    public static string RES_TOK_16922 => RC.GetStr("RES_TOK_16922");

    [NotNull]
    public static string RES_TOK_16923 => RC.GetStr("RES_TOK_16923");

    [NotNull]
    public static string RES_TOK_16924 => RC.GetStr("RES_TOK_16924");

    [NotNull]
    public static string RES_TOK_16925 => RC.GetStr("RES_TOK_16925");

    [NotNull]
    public static string RES_TOK_16926 => RC.GetStr("RES_TOK_16926");

    [NotNull]
    public static string RES_TOK_16927 => RC.GetStr("RES_TOK_16927");

    [NotNull]
    public static string RES_TOK_16928 => RC.GetStr("RES_TOK_16928");

    [NotNull]
    public static string RES_TOK_16929 => RC.GetStr("RES_TOK_16929");

    [NotNull]
    public static string RES_TOK_1693 => RC.GetStr("RES_TOK_1693");

    [NotNull]
    public static string RES_TOK_16930 => RC.GetStr("RES_TOK_16930");

    [NotNull]
    public static string RES_TOK_16931 => RC.GetStr("RES_TOK_16931");

    [NotNull]
    public static string RES_TOK_16932 => RC.GetStr("RES_TOK_16932");

    [NotNull]
    public static string RES_TOK_16933 => RC.GetStr("RES_TOK_16933");

    [NotNull]
    public static string RES_TOK_16934 => RC.GetStr("RES_TOK_16934");

    [NotNull]
    public static string RES_TOK_16935 => RC.GetStr("RES_TOK_16935");

    [NotNull]
    public static string RES_TOK_16936 => RC.GetStr("RES_TOK_16936");

    [NotNull]
    public static string RES_TOK_16937 => RC.GetStr("RES_TOK_16937");

    [NotNull]
    public static string RES_TOK_16938 => RC.GetStr("RES_TOK_16938");

    [NotNull]
    public static string RES_TOK_16939 => RC.GetStr("RES_TOK_16939");

    [NotNull]
    public static string RES_TOK_1694 => RC.GetStr("RES_TOK_1694");

    [NotNull]
    public static string RES_TOK_16940 => RC.GetStr("RES_TOK_16940");

    [NotNull]
    public static string RES_TOK_16941 => RC.GetStr("RES_TOK_16941");

    [NotNull]
    public static string RES_TOK_16942 => RC.GetStr("RES_TOK_16942");

    [NotNull]
    public static string RES_TOK_16943 => RC.GetStr("RES_TOK_16943");

    [NotNull]
    public static string RES_TOK_16944 => RC.GetStr("RES_TOK_16944");

    [NotNull]
    public static string RES_TOK_16945 => RC.GetStr("RES_TOK_16945");

    [NotNull]
    public static string RES_TOK_16946 => RC.GetStr("RES_TOK_16946");

    [NotNull]
    public static string RES_TOK_16947 => RC.GetStr("RES_TOK_16947");

    [NotNull]
    public static string RES_TOK_16948 => RC.GetStr("RES_TOK_16948");

    [NotNull]
    public static string RES_TOK_16949 => RC.GetStr("RES_TOK_16949");

    [NotNull]
    public static string RES_TOK_1695 => RC.GetStr("RES_TOK_1695");

    /// <summary>
    /// Unlike its neighbours, this is a method, so callers must pass both values. It builds a new
    /// two-element object array on every call, with arg0 at index 0 and arg1 at index 1, and passes
    /// that array to RC.GetStr along with the key "RES_TOK_16950". Swapping the arguments at a call
    /// site changes which value lands at which index. Both parameters and the result carry
    /// [NotNull].
    /// </summary>
    [NotNull]
    public static string RES_TOK_16950([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("RES_TOK_16950", new object[] { arg0, arg1 });

    /// <summary>
    /// The members return to the parameterless property form from here on. Any code that called
    /// RES_TOK_16950 must keep supplying two arguments, while these members are read without
    /// parentheses.
    /// </summary>
    [NotNull]
    public static string RES_TOK_16951 => RC.GetStr("RES_TOK_16951");

    [NotNull]
    public static string RES_TOK_16952 => RC.GetStr("RES_TOK_16952");

    [NotNull]
    public static string RES_TOK_16953 => RC.GetStr("RES_TOK_16953");

    [NotNull]
    public static string RES_TOK_16954 => RC.GetStr("RES_TOK_16954");

    [NotNull]
    public static string RES_TOK_16955 => RC.GetStr("RES_TOK_16955");

    [NotNull]
    public static string RES_TOK_16956 => RC.GetStr("RES_TOK_16956");

    [NotNull]
    public static string RES_TOK_16957 => RC.GetStr("RES_TOK_16957");

    [NotNull]
    public static string RES_TOK_16958 => RC.GetStr("RES_TOK_16958");

    [NotNull]
    public static string RES_TOK_16959 => RC.GetStr("RES_TOK_16959");

    [NotNull]
    public static string RES_TOK_1696 => RC.GetStr("RES_TOK_1696");

    [NotNull]
    public static string RES_TOK_16960 => RC.GetStr("RES_TOK_16960");

    [NotNull]
    public static string RES_TOK_16961 => RC.GetStr("RES_TOK_16961");

    [NotNull]
    public static string RES_TOK_16962 => RC.GetStr("RES_TOK_16962");

    [NotNull]
    public static string RES_TOK_16963 => RC.GetStr("RES_TOK_16963");

    [NotNull]
    public static string RES_TOK_16964 => RC.GetStr("RES_TOK_16964");

    [NotNull]
    public static string RES_TOK_16965 => RC.GetStr("RES_TOK_16965");

    [NotNull]
    public static string RES_TOK_16966 => RC.GetStr("RES_TOK_16966");

    [NotNull]
    public static string RES_TOK_16967 => RC.GetStr("RES_TOK_16967");

    [NotNull]
    public static string RES_TOK_16968 => RC.GetStr("RES_TOK_16968");

    [NotNull]
    public static string RES_TOK_16969 => RC.GetStr("RES_TOK_16969");

    [NotNull]
    public static string RES_TOK_1697 => RC.GetStr("RES_TOK_1697");

    [NotNull]
    public static string RES_TOK_16970 => RC.GetStr("RES_TOK_16970");

    [NotNull]
    public static string RES_TOK_16971 => RC.GetStr("RES_TOK_16971");

    [NotNull]
    public static string RES_TOK_16972 => RC.GetStr("RES_TOK_16972");

    [NotNull]
    public static string RES_TOK_16973 => RC.GetStr("RES_TOK_16973");

    [NotNull]
    public static string RES_TOK_16974 => RC.GetStr("RES_TOK_16974");

    [NotNull]
    public static string RES_TOK_16975 => RC.GetStr("RES_TOK_16975");

    [NotNull]
    public static string RES_TOK_16976 => RC.GetStr("RES_TOK_16976");

    [NotNull]
    public static string RES_TOK_16977 => RC.GetStr("RES_TOK_16977");

    [NotNull]
    public static string RES_TOK_16978 => RC.GetStr("RES_TOK_16978");

    [NotNull]
    public static string RES_TOK_16979 => RC.GetStr("RES_TOK_16979");

    [NotNull]
    public static string RES_TOK_1698 => RC.GetStr("RES_TOK_1698");

    [NotNull]
    public static string RES_TOK_16980 => RC.GetStr("RES_TOK_16980");

    [NotNull]
    public static string RES_TOK_16981 => RC.GetStr("RES_TOK_16981");

    [NotNull]
    public static string RES_TOK_16982 => RC.GetStr("RES_TOK_16982");

    [NotNull]
    public static string RES_TOK_16983 => RC.GetStr("RES_TOK_16983");

    [NotNull]
    public static string RES_TOK_16984 => RC.GetStr("RES_TOK_16984");

    [NotNull]
    public static string RES_TOK_16985 => RC.GetStr("RES_TOK_16985");

    [NotNull]
    public static string RES_TOK_16986 => RC.GetStr("RES_TOK_16986");

    [NotNull]
    public static string RES_TOK_16987 => RC.GetStr("RES_TOK_16987");

    [NotNull]
    public static string RES_TOK_16988 => RC.GetStr("RES_TOK_16988");

    [NotNull]
    public static string RES_TOK_16989 => RC.GetStr("RES_TOK_16989");

    [NotNull]
    public static string RES_TOK_1699 => RC.GetStr("RES_TOK_1699");

    [NotNull]
    public static string RES_TOK_16990 => RC.GetStr("RES_TOK_16990");

    [NotNull]
    public static string RES_TOK_16991 => RC.GetStr("RES_TOK_16991");

    [NotNull]
    public static string RES_TOK_16992 => RC.GetStr("RES_TOK_16992");

    [NotNull]
    public static string RES_TOK_16993 => RC.GetStr("RES_TOK_16993");

    [NotNull]
    public static string RES_TOK_16994 => RC.GetStr("RES_TOK_16994");

    [NotNull]
    public static string RES_TOK_16995 => RC.GetStr("RES_TOK_16995");

    [NotNull]
    public static string RES_TOK_16996 => RC.GetStr("RES_TOK_16996");

    [NotNull]
    public static string RES_TOK_16997 => RC.GetStr("RES_TOK_16997");

    [NotNull]
    public static string RES_TOK_16998 => RC.GetStr("RES_TOK_16998");

    [NotNull]
    public static string RES_TOK_16999 => RC.GetStr("RES_TOK_16999");

    /// <summary>
    /// RES_TOK_17 follows RES_TOK_16999 because '6' sorts before '7' at the second digit. It
    /// precedes RES_TOK_170 because "17" is a prefix of "170". As with every property here, the
    /// lookup key matches the member name exactly.
    /// </summary>
    [NotNull]
    public static string RES_TOK_17 => RC.GetStr("RES_TOK_17");

    [NotNull]
    public static string RES_TOK_170 => RC.GetStr("RES_TOK_170");

    [NotNull]
    public static string RES_TOK_1700 => RC.GetStr("RES_TOK_1700");

    /// <summary>
    /// RES_TOK_17000 follows RES_TOK_1700 because "1700" is a prefix of "17000". It comes before
    /// RES_TOK_1701 because the fifth character of "17000", '0', is compared against the end of
    /// "1700" first, so all 1700x names come before 1701.
    /// </summary>
    [NotNull]
    public static string RES_TOK_17000 => RC.GetStr("RES_TOK_17000");

    [NotNull]
    public static string RES_TOK_17001 => RC.GetStr("RES_TOK_17001");

    [NotNull]
    public static string RES_TOK_17002 => RC.GetStr("RES_TOK_17002");

    [NotNull]
    public static string RES_TOK_17003 => RC.GetStr("RES_TOK_17003");

    [NotNull]
    public static string RES_TOK_17004 => RC.GetStr("RES_TOK_17004");

    [NotNull]
    public static string RES_TOK_17005 => RC.GetStr("RES_TOK_17005");

    [NotNull]
    public static string RES_TOK_17006 => RC.GetStr("RES_TOK_17006");

    [NotNull]
    public static string RES_TOK_17007 => RC.GetStr("RES_TOK_17007");

    [NotNull]
    public static string RES_TOK_17008 => RC.GetStr("RES_TOK_17008");

    [NotNull]
    public static string RES_TOK_17009 => RC.GetStr("RES_TOK_17009");

    [NotNull]
    public static string RES_TOK_1701 => RC.GetStr("RES_TOK_1701");

    [NotNull]
    public static string RES_TOK_17010 => RC.GetStr("RES_TOK_17010");

    [NotNull]
    public static string RES_TOK_17011 => RC.GetStr("RES_TOK_17011");

    [NotNull]
    public static string RES_TOK_17012 => RC.GetStr("RES_TOK_17012");

    [NotNull]
    public static string RES_TOK_17013 => RC.GetStr("RES_TOK_17013");

    [NotNull]
    public static string RES_TOK_17014 => RC.GetStr("RES_TOK_17014");

    [NotNull]
    public static string RES_TOK_17015 => RC.GetStr("RES_TOK_17015");

    [NotNull]
    public static string RES_TOK_17016 => RC.GetStr("RES_TOK_17016");

    [NotNull]
    public static string RES_TOK_17017 => RC.GetStr("RES_TOK_17017");

    [NotNull]
    public static string RES_TOK_17018 => RC.GetStr("RES_TOK_17018");

    [NotNull]
    public static string RES_TOK_17019 => RC.GetStr("RES_TOK_17019");

    [NotNull]
    public static string RES_TOK_1702 => RC.GetStr("RES_TOK_1702");

    [NotNull]
    public static string RES_TOK_17020 => RC.GetStr("RES_TOK_17020");

    [NotNull]
    public static string RES_TOK_17021 => RC.GetStr("RES_TOK_17021");

    [NotNull]
    public static string RES_TOK_17022 => RC.GetStr("RES_TOK_17022");

    [NotNull]
    public static string RES_TOK_17023 => RC.GetStr("RES_TOK_17023");

    [NotNull]
    public static string RES_TOK_17024 => RC.GetStr("RES_TOK_17024");

    [NotNull]
    public static string RES_TOK_17025 => RC.GetStr("RES_TOK_17025");

    [NotNull]
    public static string RES_TOK_17026 => RC.GetStr("RES_TOK_17026");

    [NotNull]
    public static string RES_TOK_17027 => RC.GetStr("RES_TOK_17027");

    [NotNull]
    public static string RES_TOK_17028 => RC.GetStr("RES_TOK_17028");

    [NotNull]
    public static string RES_TOK_17029 => RC.GetStr("RES_TOK_17029");

    [NotNull]
    public static string RES_TOK_1703 => RC.GetStr("RES_TOK_1703");

    [NotNull]
    public static string RES_TOK_17030 => RC.GetStr("RES_TOK_17030");

    [NotNull]
    public static string RES_TOK_17031 => RC.GetStr("RES_TOK_17031");

    [NotNull]
    public static string RES_TOK_17032 => RC.GetStr("RES_TOK_17032");

    [NotNull]
    public static string RES_TOK_17033 => RC.GetStr("RES_TOK_17033");

    [NotNull]
    public static string RES_TOK_17034 => RC.GetStr("RES_TOK_17034");

    [NotNull]
    public static string RES_TOK_17035 => RC.GetStr("RES_TOK_17035");

    [NotNull]
    public static string RES_TOK_17036 => RC.GetStr("RES_TOK_17036");

    [NotNull]
    public static string RES_TOK_17037 => RC.GetStr("RES_TOK_17037");

    [NotNull]
    public static string RES_TOK_17038 => RC.GetStr("RES_TOK_17038");

    [NotNull]
    public static string RES_TOK_17039 => RC.GetStr("RES_TOK_17039");

    [NotNull]
    public static string RES_TOK_1704 => RC.GetStr("RES_TOK_1704");

    [NotNull]
    public static string RES_TOK_17040 => RC.GetStr("RES_TOK_17040");

    [NotNull]
    public static string RES_TOK_17041 => RC.GetStr("RES_TOK_17041");

    [NotNull]
    public static string RES_TOK_17042 => RC.GetStr("RES_TOK_17042");

    [NotNull]
    public static string RES_TOK_17043 => RC.GetStr("RES_TOK_17043");

    [NotNull]
    public static string RES_TOK_17044 => RC.GetStr("RES_TOK_17044");

    [NotNull]
    public static string RES_TOK_17045 => RC.GetStr("RES_TOK_17045");

    [NotNull]
    public static string RES_TOK_17046 => RC.GetStr("RES_TOK_17046");

    [NotNull]
    public static string RES_TOK_17047 => RC.GetStr("RES_TOK_17047");

    /// <summary>
    /// This is the last member in ordinal order. A new key that sorts after "RES_TOK_17048" would
    /// go below this line, and each new property should use the same name and key string so the
    /// member name and the RC.GetStr key stay identical.
    /// </summary>
    [NotNull]
    public static string RES_TOK_17048 => RC.GetStr("RES_TOK_17048");
}
