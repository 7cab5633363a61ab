/*
 * Exposes read-only static string properties named RES_TOK_ followed by digits, and each of them
 * returns the result of RC.GetStr called with a string literal spelled exactly like its own name.
 * The class holds no field or other state, so every read makes a new call and nothing runs before
 * a property is first read. Members follow the ordinal string order of their names rather than
 * numeric order, which is why short names such as RES_TOK_1996 and RES_TOK_2 sit between longer
 * ones.
 */
using Core.Sys;
 
namespace Core.Rpt.Res {
  public static partial class RS {
    /// <summary>
    /// RES_TOK_19959 is first in the ordinal sequence here. The [NotNull] mark tells callers and
    /// analyzers to treat the result as non-null, but the getter makes no check of its own, so that
    /// promise rests entirely on what RC.GetStr returns.
    /// </summary>
    [NotNull]
    public static string RES_TOK_19959 {
      // There is no backing field, so each read of RS.RES_TOK_19959 calls RC.GetStr again. A
      // caller that reads the same property inside a loop makes one call per iteration unless it
      // keeps the value in a local.
      get {
        // The key is written as a literal rather than produced with nameof. Renaming the property
        // therefore leaves the requested key unchanged, and editing the literal changes which
        // entry is requested while the property name stays the same.
        return RC.GetStr("RES_TOK_19959");
      }
    }
    /// <summary>
    /// RES_TOK_1996 sits after RES_TOK_19959 because ordinal comparison of the digits goes 1, 9, 9
    /// equal and then '6' beats '5'. It comes before RES_TOK_19960 because a string that is a
    /// prefix of another sorts first.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1996 {
      get {
        // The literal has four digits, matching the property name. Adding or dropping a digit
        // would silently request a different key, such as RES_TOK_19960 directly below, with no
        // compile-time error.
        return RC.GetStr("RES_TOK_1996");
      }
    }
    /// <summary>
    /// RES_TOK_19960 opens the five-digit 1996x run, which continues in numeric order up to
    /// RES_TOK_19969 because names of equal length compare digit by digit.
    /// </summary>
    [NotNull]
    public static string RES_TOK_19960 {
      get {
        return RC.GetStr("RES_TOK_19960");
      }
    }
    [NotNull]
    public static string RES_TOK_19961 {
      get {
        // The argument is a constant string, so nothing the caller supplies can change which key
        // is requested. Each property maps to exactly one fixed key.
        return RC.GetStr("RES_TOK_19961");
      }
    }
    [NotNull]
    public static string RES_TOK_19962 {
      get {
        return RC.GetStr("RES_TOK_19962");
      }
    }
    [NotNull]
    public static string RES_TOK_19963 {
      get {
        return RC.GetStr("RES_TOK_19963");
      }
    }
    /// <summary>
    /// Every property in this class has the same shape: the attribute, a get-only accessor and one
    /// return statement. Keeping that shape lets entries be added or checked mechanically by
    /// comparing the name with the literal.
    /// </summary>
    [NotNull]
    public static string RES_TOK_19964 {
      get {
        return RC.GetStr("RES_TOK_19964");
      }
    }
    [NotNull]
    public static string RES_TOK_19965 {
      get {
        return RC.GetStr("RES_TOK_19965");
      }
    }
    [NotNull]
    public static string RES_TOK_19966 {
      get {
        return RC.GetStr("RES_TOK_19966");
      }
    }
    [NotNull]
    public static string RES_TOK_19967 {
      get {
        return RC.GetStr("RES_TOK_19967");
      }
    }
    [NotNull]
    public static string RES_TOK_19968 {
      get {
        return RC.GetStr("RES_TOK_19968");
      }
    }
    [NotNull]
    public static string RES_TOK_19969 {
      get {
        return RC.GetStr("RES_TOK_19969");
      }
    }
    /// <summary>
    /// RES_TOK_1997 closes the 1996x group. Against RES_TOK_19969, its fourth digit '7' beats '6',
    /// and it precedes RES_TOK_19970 as that name's prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1997 {
      get {
        return RC.GetStr("RES_TOK_1997");
      }
    }
    [NotNull]
    public static string RES_TOK_19970 {
      get {
        return RC.GetStr("RES_TOK_19970");
      }
    }
    [NotNull]
    public static string RES_TOK_19971 {
      get {
        return RC.GetStr("RES_TOK_19971");
      }
    }
    [NotNull]
    public static string RES_TOK_19972 {
      get {
        // No setter is declared, so assignments such as RS.RES_TOK_19972 = value do not compile.
        // The only way to change the text is through whatever RC.GetStr reads.
        return RC.GetStr("RES_TOK_19972");
      }
    }
    [NotNull]
    public static string RES_TOK_19973 {
      get {
        return RC.GetStr("RES_TOK_19973");
      }
    }
    [NotNull]
    public static string RES_TOK_19974 {
      get {
        return RC.GetStr("RES_TOK_19974");
      }
    }
    [NotNull]
    public static string RES_TOK_19975 {
      get {
        return RC.GetStr("RES_TOK_19975");
      }
    }
    [NotNull]
    public static string RES_TOK_19976 {
      get {
        return RC.GetStr("RES_TOK_19976");
      }
    }
    [NotNull]
    public static string RES_TOK_19977 {
      get {
        return RC.GetStr("RES_TOK_19977");
      }
    }
    [NotNull]
    public static string RES_TOK_19978 {
      get {
        return RC.GetStr("RES_TOK_19978");
      }
    }
    [NotNull]
    public static string RES_TOK_19979 {
      get {
        return RC.GetStr("RES_TOK_19979");
      }
    }
    /// <summary>
    /// RES_TOK_1998 follows the same rule as RES_TOK_1997. It is placed after RES_TOK_19979 and
    /// before RES_TOK_19980.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1998 {
      get {
        return RC.GetStr("RES_TOK_1998");
      }
    }
    [NotNull]
    public static string RES_TOK_19980 {
      get {
        return RC.GetStr("RES_TOK_19980");
      }
    }
    [NotNull]
    public static string RES_TOK_19981 {
      get {
        return RC.GetStr("RES_TOK_19981");
      }
    }
    [NotNull]
    public static string RES_TOK_19982 {
      get {
        return RC.GetStr("RES_TOK_19982");
      }
    }
    [NotNull]
    public static string RES_TOK_19983 {
      get {
        return RC.GetStr("RES_TOK_19983");
      }
    }
    [NotNull]
    public static string RES_TOK_19984 {
      get {
        return RC.GetStr("RES_TOK_19984");
      }
    }
    [NotNull]
    public static string RES_TOK_19985 {
      get {
        return RC.GetStr("RES_TOK_19985");
      }
    }
    [NotNull]
    public static string RES_TOK_19986 {
      get {
        return RC.GetStr("RES_TOK_19986");
      }
    }
    [NotNull]
    public static string RES_TOK_19987 {
      get {
        return RC.GetStr("RES_TOK_19987");
      }
    }
    [NotNull]
    public static string RES_TOK_19988 {
      get {
        return RC.GetStr("RES_TOK_19988");
      }
    }
    [NotNull]
    public static string RES_TOK_19989 {
      get {
        return RC.GetStr("RES_TOK_19989");
      }
    }
    /// <summary>
    /// RES_TOK_1999 comes after RES_TOK_19989 and before RES_TOK_19990, so the four-digit names
    /// recur once per ten five-digit names in this part of the class.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1999 {
      get {
        return RC.GetStr("RES_TOK_1999");
      }
    }
    [NotNull]
    public static string RES_TOK_19990 {
      get {
        return RC.GetStr("RES_TOK_19990");
      }
    }
    [NotNull]
    public static string RES_TOK_19991 {
      get {
        return RC.GetStr("RES_TOK_19991");
      }
    }
    [NotNull]
    public static string RES_TOK_19992 {
      get {
        return RC.GetStr("RES_TOK_19992");
      }
    }
    [NotNull]
    public static string RES_TOK_19993 {
      get {
        return RC.GetStr("RES_TOK_19993");
      }
    }
    [NotNull]
    public static string RES_TOK_19994 {
      get {
        return RC.GetStr("RES_TOK_19994");
      }
    }
    [NotNull]
    public static string RES_TOK_19995 {
      get {
        return RC.GetStr("RES_TOK_19995");
      }
    }
    [NotNull]
    public static string RES_TOK_19996 {
      get {
        return RC.GetStr("RES_TOK_19996");
      }
    }
    [NotNull]
    public static string RES_TOK_19997 {
      get {
        return RC.GetStr("RES_TOK_19997");
      }
    }
    [NotNull]
    public static string RES_TOK_19998 {
      get {
        return RC.GetStr("RES_TOK_19998");
      }
    }
    /// <summary>
    /// RES_TOK_19999 is the last name here whose digits start with '1'. Every name after it starts
    /// with '2'.
    /// </summary>
    [NotNull]
    public static string RES_TOK_19999 {
      get {
        return RC.GetStr("RES_TOK_19999");
      }
    }
    /// <summary>
    /// The single-digit RES_TOK_2 follows RES_TOK_19999 because its first digit '2' exceeds '1'. It
    /// precedes RES_TOK_20 because it is that name's prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2 {
      get {
        // The result of RC.GetStr is returned unchanged. This class does no trimming, formatting,
        // substitution or fallback, so any such handling must happen in the caller or in
        // RC.GetStr.
        return RC.GetStr("RES_TOK_2");
      }
    }
    /// <summary>
    /// RES_TOK_20, RES_TOK_200, RES_TOK_2000 and RES_TOK_20000 form a chain in which each name is a
    /// prefix of the next. That is why these four appear in a row before RES_TOK_20001.
    /// </summary>
    [NotNull]
    public static string RES_TOK_20 {
      get {
        return RC.GetStr("RES_TOK_20");
      }
    }
    [NotNull]
    public static string RES_TOK_200 {
      get {
        return RC.GetStr("RES_TOK_200");
      }
    }
    [NotNull]
    public static string RES_TOK_2000 {
      get {
        return RC.GetStr("RES_TOK_2000");
      }
    }
    /// <summary>
    /// RES_TOK_20000 starts the five-digit run beginning 2000, which runs through RES_TOK_20009
    /// before the four-digit RES_TOK_2001 interrupts it.
    /// </summary>
    [NotNull]
    public static string RES_TOK_20000 {
      get {
        return RC.GetStr("RES_TOK_20000");
      }
    }
    [NotNull]
    public static string RES_TOK_20001 {
      get {
        return RC.GetStr("RES_TOK_20001");
      }
    }
    [NotNull]
    public static string RES_TOK_20002 {
      get {
        return RC.GetStr("RES_TOK_20002");
      }
    }
    [NotNull]
    public static string RES_TOK_20003 {
      get {
        return RC.GetStr("RES_TOK_20003");
      }
    }
    [NotNull]
    public static string RES_TOK_20004 {
      get {
        return RC.GetStr("RES_TOK_20004");
      }
    }
    [NotNull]
    public static string RES_TOK_20005 {
      get {
        return RC.GetStr("RES_TOK_20005");
      }
    }
    [NotNull]
    public static string RES_TOK_20006 {
      get {
        return RC.GetStr("RES_TOK_20006");
      }
    }
    [NotNull]
    public static string RES_TOK_20007 {
      get {
        return RC.GetStr("RES_TOK_20007");
      }
    }
    [NotNull]
    public static string RES_TOK_20008 {
      get {
        return RC.GetStr("RES_TOK_20008");
      }
    }
    [NotNull]
    public static string RES_TOK_20009 {
      get {
        return RC.GetStr("RES_TOK_20009");
      }
    }
    /// <summary>
    /// RES_TOK_2001 lands between RES_TOK_20009 and RES_TOK_20010. Against 20009 its fourth digit
    /// '1' beats '0', and against 20010 it is a prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2001 {
      get {
        return RC.GetStr("RES_TOK_2001");
      }
    }
    [NotNull]
    public static string RES_TOK_20010 {
      get {
        return RC.GetStr("RES_TOK_20010");
      }
    }
    [NotNull]
    public static string RES_TOK_20011 {
      get {
        return RC.GetStr("RES_TOK_20011");
      }
    }
    [NotNull]
    public static string RES_TOK_20012 {
      get {
        return RC.GetStr("RES_TOK_20012");
      }
    }
    [NotNull]
    public static string RES_TOK_20013 {
      get {
        return RC.GetStr("RES_TOK_20013");
      }
    }
    [NotNull]
    public static string RES_TOK_20014 {
      get {
        return RC.GetStr("RES_TOK_20014");
      }
    }
    [NotNull]
    public static string RES_TOK_20015 {
      get {
        return RC.GetStr("RES_TOK_20015");
      }
    }
    [NotNull]
    public static string RES_TOK_20016 {
      get {
        return RC.GetStr("RES_TOK_20016");
      }
    }
    [NotNull]
    public static string RES_TOK_20017 {
      get {
        return RC.GetStr("RES_TOK_20017");
      }
    }
    [NotNull]
    public static string RES_TOK_20018 {
      get {
        return RC.GetStr("RES_TOK_20018");
      }
    }
    [NotNull]
    public static string RES_TOK_20019 {
      get {
        return RC.GetStr("RES_TOK_20019");
      }
    }
    /// <summary>
    /// RES_TOK_2002 repeats the pattern of RES_TOK_2001. It sits after RES_TOK_20019 and opens the
    /// 2002x group.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2002 {
      get {
        return RC.GetStr("RES_TOK_2002");
      }
    }
    [NotNull]
    public static string RES_TOK_20020 {
      get {
        return RC.GetStr("RES_TOK_20020");
      }
    }
    [NotNull]
    public static string RES_TOK_20021 {
      get {
        return RC.GetStr("RES_TOK_20021");
      }
    }
    [NotNull]
    public static string RES_TOK_20022 {
      get {
        return RC.GetStr("RES_TOK_20022");
      }
    }
    [NotNull]
    public static string RES_TOK_20023 {
      get {
        return RC.GetStr("RES_TOK_20023");
      }
    }
    [NotNull]
    public static string RES_TOK_20024 {
      get {
        // Reading a property never changes any state of RS. Concurrent reads of this or any other
        // property share nothing inside this class, and any locking or caching is RC.GetStr's
        // concern.
        return RC.GetStr("RES_TOK_20024");
      }
    }
    [NotNull]
    public static string RES_TOK_20025 {
      get {
        return RC.GetStr("RES_TOK_20025");
      }
    }
    [NotNull]
    public static string RES_TOK_20026 {
      get {
        return RC.GetStr("RES_TOK_20026");
      }
    }
    [NotNull]
    public static string RES_TOK_20027 {
      get {
        return RC.GetStr("RES_TOK_20027");
      }
    }
    [NotNull]
    public static string RES_TOK_20028 {
      get {
        return RC.GetStr("RES_TOK_20028");
      }
    }
    [NotNull]
    public static string RES_TOK_20029 {
      get {
        return RC.GetStr("RES_TOK_20029");
      }
    }
    [NotNull]
    public static string RES_TOK_2003 {
      get {
        return RC.GetStr("RES_TOK_2003");
      }
    }
    [NotNull]
    public static string RES_TOK_20030 {
      get {
        return RC.GetStr("RES_TOK_20030");
      }
    }
    [NotNull]
    public static string RES_TOK_20031 {
      get {
        return RC.GetStr("RES_TOK_20031");
      }
    }
    [NotNull]
    public static string RES_TOK_20032 {
      get {
        return RC.GetStr("RES_TOK_20032");
      }
    }
    [NotNull]
    public static string RES_TOK_20033 {
      get {
        return RC.GetStr("RES_TOK_20033");
      }
    }
    [NotNull]
    public static string RES_TOK_20034 {
      get {
        return RC.GetStr("RES_TOK_20034");
      }
    }
    [NotNull]
    public static string RES_TOK_20035 {
      get {
        return RC.GetStr("RES_TOK_20035");
      }
    }
    [NotNull]
    public static string RES_TOK_20036 {
      get {
        return RC.GetStr("RES_TOK_20036");
      }
    }
    [NotNull]
    public static string RES_TOK_20037 {
      get {
        return RC.GetStr("RES_TOK_20037");
      }
    }
    [NotNull]
    public static string RES_TOK_20038 {
      get {
        return RC.GetStr("RES_TOK_20038");
      }
    }
    [NotNull]
    public static string RES_TOK_20039 {
      get {
        return RC.GetStr("RES_TOK_20039");
      }
    }
    /// <summary>
    /// RES_TOK_2004 comes after RES_TOK_20039 and before RES_TOK_20040, following the same prefix
    /// rule as the other four-digit names.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2004 {
      get {
        return RC.GetStr("RES_TOK_2004");
      }
    }
    [NotNull]
    public static string RES_TOK_20040 {
      get {
        return RC.GetStr("RES_TOK_20040");
      }
    }
    [NotNull]
    public static string RES_TOK_20041 {
      get {
        return RC.GetStr("RES_TOK_20041");
      }
    }
    [NotNull]
    public static string RES_TOK_20042 {
      get {
        return RC.GetStr("RES_TOK_20042");
      }
    }
    [NotNull]
    public static string RES_TOK_20043 {
      get {
        return RC.GetStr("RES_TOK_20043");
      }
    }
    [NotNull]
    public static string RES_TOK_20044 {
      get {
        return RC.GetStr("RES_TOK_20044");
      }
    }
    [NotNull]
    public static string RES_TOK_20045 {
      get {
        return RC.GetStr("RES_TOK_20045");
      }
    }
    [NotNull]
    public static string RES_TOK_20046 {
      get {
        return RC.GetStr("RES_TOK_20046");
      }
    }
    [NotNull]
    public static string RES_TOK_20047 {
      get {
        return RC.GetStr("RES_TOK_20047");
      }
    }
    [NotNull]
    public static string RES_TOK_20048 {
      get {
        return RC.GetStr("RES_TOK_20048");
      }
    }
    [NotNull]
    public static string RES_TOK_20049 {
      get {
        // The [NotNull] contract covers each property separately. A caller may rely on it for
        // RES_TOK_20049 only as far as RC.GetStr actually honours it for this key.
        return RC.GetStr("RES_TOK_20049");
      }
    }
    [NotNull]
    public static string RES_TOK_2005 {
      get {
        return RC.GetStr("RES_TOK_2005");
      }
    }
    [NotNull]
    public static string RES_TOK_20050 {
      get {
        return RC.GetStr("RES_TOK_20050");
      }
    }
    [NotNull]
    public static string RES_TOK_20051 {
      get {
        return RC.GetStr("RES_TOK_20051");
      }
    }
    [NotNull]
    public static string RES_TOK_20052 {
      get {
        return RC.GetStr("RES_TOK_20052");
      }
    }
    [NotNull]
    public static string RES_TOK_20053 {
      get {
        return RC.GetStr("RES_TOK_20053");
      }
    }
    [NotNull]
    public static string RES_TOK_20054 {
      get {
        return RC.GetStr("RES_TOK_20054");
      }
    }
    [NotNull]
    public static string RES_TOK_20055 {
      get {
        return RC.GetStr("RES_TOK_20055");
      }
    }
    [NotNull]
    public static string RES_TOK_20056 {
      get {
        return RC.GetStr("RES_TOK_20056");
      }
    }
    [NotNull]
    public static string RES_TOK_20057 {
      get {
        return RC.GetStr("RES_TOK_20057");
      }
    }
    [NotNull]
    public static string RES_TOK_20058 {
      get {
        return RC.GetStr("RES_TOK_20058");
      }
    }
    [NotNull]
    public static string RES_TOK_20059 {
      get {
        return RC.GetStr("RES_TOK_20059");
      }
    }
    /// <summary>
    /// RES_TOK_2006 follows RES_TOK_20059. Its fourth digit '6' beats '5', and it then leads the
    /// 2006x group.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2006 {
      get {
        return RC.GetStr("RES_TOK_2006");
      }
    }
    [NotNull]
    public static string RES_TOK_20060 {
      get {
        return RC.GetStr("RES_TOK_20060");
      }
    }
    [NotNull]
    public static string RES_TOK_20061 {
      get {
        return RC.GetStr("RES_TOK_20061");
      }
    }
    [NotNull]
    public static string RES_TOK_20062 {
      get {
        return RC.GetStr("RES_TOK_20062");
      }
    }
    [NotNull]
    public static string RES_TOK_20063 {
      get {
        return RC.GetStr("RES_TOK_20063");
      }
    }
    [NotNull]
    public static string RES_TOK_20064 {
      get {
        return RC.GetStr("RES_TOK_20064");
      }
    }
    [NotNull]
    public static string RES_TOK_20065 {
      get {
        return RC.GetStr("RES_TOK_20065");
      }
    }
    [NotNull]
    public static string RES_TOK_20066 {
      get {
        return RC.GetStr("RES_TOK_20066");
      }
    }
    [NotNull]
    public static string RES_TOK_20067 {
      get {
        return RC.GetStr("RES_TOK_20067");
      }
    }
    [NotNull]
    public static string RES_TOK_20068 {
      get {
        return RC.GetStr("RES_TOK_20068");
      }
    }
    [NotNull]
    public static string RES_TOK_20069 {
      get {
        return RC.GetStr("RES_TOK_20069");
      }
    }
    /// <summary>
    /// RES_TOK_2007 is placed after RES_TOK_20069 and ahead of RES_TOK_20070.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2007 {
      get {
        return RC.GetStr("RES_TOK_2007");
      }
    }
    [NotNull]
    public static string RES_TOK_20070 {
      get {
        return RC.GetStr("RES_TOK_20070");
      }
    }
    [NotNull]
    public static string RES_TOK_20071 {
      get {
        return RC.GetStr("RES_TOK_20071");
      }
    }
    [NotNull]
    public static string RES_TOK_20072 {
      get {
        return RC.GetStr("RES_TOK_20072");
      }
    }
    [NotNull]
    public static string RES_TOK_20073 {
      get {
        return RC.GetStr("RES_TOK_20073");
      }
    }
    [NotNull]
    public static string RES_TOK_20074 {
      get {
        return RC.GetStr("RES_TOK_20074");
      }
    }
    [NotNull]
    public static string RES_TOK_20075 {
      get {
        return RC.GetStr("RES_TOK_20075");
      }
    }
    [NotNull]
    public static string RES_TOK_20076 {
      get {
        return RC.GetStr("RES_TOK_20076");
      }
    }
    [NotNull]
    public static string RES_TOK_20077 {
      get {
        return RC.GetStr("RES_TOK_20077");
      }
    }
    [NotNull]
    public static string RES_TOK_20078 {
      get {
        return RC.GetStr("RES_TOK_20078");
      }
    }
    [NotNull]
    public static string RES_TOK_20079 {
      get {
        return RC.GetStr("RES_TOK_20079");
      }
    }
    /// <summary>
    /// RES_TOK_2008 comes after RES_TOK_20079. Inserting a new name out of ordinal order would not
    /// break compilation, but it would break the ordering that makes entries easy to locate.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2008 {
      get {
        return RC.GetStr("RES_TOK_2008");
      }
    }
    [NotNull]
    public static string RES_TOK_20080 {
      get {
        return RC.GetStr("RES_TOK_20080");
      }
    }
    [NotNull]
    public static string RES_TOK_20081 {
      get {
        return RC.GetStr("RES_TOK_20081");
      }
    }
    [NotNull]
    public static string RES_TOK_20082 {
      get {
        return RC.GetStr("RES_TOK_20082");
      }
    }
    [NotNull]
    public static string RES_TOK_20083 {
      get {
        return RC.GetStr("RES_TOK_20083");
      }
    }
    [NotNull]
    public static string RES_TOK_20084 {
      get {
        return RC.GetStr("RES_TOK_20084");
      }
    }
    [NotNull]
    public static string RES_TOK_20085 {
      get {
        return RC.GetStr("RES_TOK_20085");
      }
    }
    [NotNull]
    public static string RES_TOK_20086 {
      get {
        return RC.GetStr("RES_TOK_20086");
      }
    }
    [NotNull]
    public static string RES_TOK_20087 {
      get {
        return RC.GetStr("RES_TOK_20087");
      }
    }
    [NotNull]
    public static string RES_TOK_20088 {
      get {
        return RC.GetStr("RES_TOK_20088");
      }
    }
    [NotNull]
    public static string RES_TOK_20089 {
      get {
        return RC.GetStr("RES_TOK_20089");
      }
    }
    /// <summary>
    /// RES_TOK_2009 follows RES_TOK_20089 and begins the last 200xx group, which ends at
    /// RES_TOK_20099.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2009 {
      get {
        return RC.GetStr("RES_TOK_2009");
      }
    }
    [NotNull]
    public static string RES_TOK_20090 {
      get {
        return RC.GetStr("RES_TOK_20090");
      }
    }
    [NotNull]
    public static string RES_TOK_20091 {
      get {
        return RC.GetStr("RES_TOK_20091");
      }
    }
    [NotNull]
    public static string RES_TOK_20092 {
      get {
        return RC.GetStr("RES_TOK_20092");
      }
    }
    [NotNull]
    public static string RES_TOK_20093 {
      get {
        return RC.GetStr("RES_TOK_20093");
      }
    }
    [NotNull]
    public static string RES_TOK_20094 {
      get {
        return RC.GetStr("RES_TOK_20094");
      }
    }
    [NotNull]
    public static string RES_TOK_20095 {
      get {
        return RC.GetStr("RES_TOK_20095");
      }
    }
    [NotNull]
    public static string RES_TOK_20096 {
      get {
        return RC.GetStr("RES_TOK_20096");
      }
    }
    [NotNull]
    public static string RES_TOK_20097 {
      get {
        return RC.GetStr("RES_TOK_20097");
      }
    }
    [NotNull]
    public static string RES_TOK_20098 {
      get {
        return RC.GetStr("RES_TOK_20098");
      }
    }
    [NotNull]
    public static string RES_TOK_20099 {
      get {
        return RC.GetStr("RES_TOK_20099");
      }
    }
    /// <summary>
    /// RES_TOK_201 follows RES_TOK_20099 because their third digits compare as '1' against '0'. It
    /// precedes RES_TOK_2010 because it is that name's prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_201 {
      get {
        return RC.GetStr("RES_TOK_201");
      }
    }
    /// <summary>
    /// RES_TOK_2010 and RES_TOK_20100 continue the prefix chain begun by RES_TOK_201, in the same
    /// way that RES_TOK_20 led to RES_TOK_20000.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2010 {
      get {
        return RC.GetStr("RES_TOK_2010");
      }
    }
    [NotNull]
    public static string RES_TOK_20100 {
      get {
        return RC.GetStr("RES_TOK_20100");
      }
    }
    [NotNull]
    public static string RES_TOK_20101 {
      get {
        return RC.GetStr("RES_TOK_20101");
      }
    }
    [NotNull]
    public static string RES_TOK_20102 {
      get {
        return RC.GetStr("RES_TOK_20102");
      }
    }
    [NotNull]
    public static string RES_TOK_20103 {
      get {
        return RC.GetStr("RES_TOK_20103");
      }
    }
    [NotNull]
    public static string RES_TOK_20104 {
      get {
        return RC.GetStr("RES_TOK_20104");
      }
    }
    [NotNull]
    public static string RES_TOK_20105 {
      get {
        return RC.GetStr("RES_TOK_20105");
      }
    }
    [NotNull]
    public static string RES_TOK_20106 {
      get {
        return RC.GetStr("RES_TOK_20106");
      }
    }
    [NotNull]
    public static string RES_TOK_20107 {
      get {
        return RC.GetStr("RES_TOK_20107");
      }
    }
    [NotNull]
    public static string RES_TOK_20108 {
      get {
        return RC.GetStr("RES_TOK_20108");
      }
    }
    [NotNull]
    public static string RES_TOK_20109 {
      get {
        return RC.GetStr("RES_TOK_20109");
      }
    }
    /// <summary>
    /// RES_TOK_2011 sits after RES_TOK_20109 and before RES_TOK_20110, following the rule used for
    /// RES_TOK_2001 through RES_TOK_2009.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2011 {
      get {
        return RC.GetStr("RES_TOK_2011");
      }
    }
    [NotNull]
    public static string RES_TOK_20110 {
      get {
        return RC.GetStr("RES_TOK_20110");
      }
    }
    [NotNull]
    public static string RES_TOK_20111 {
      get {
        return RC.GetStr("RES_TOK_20111");
      }
    }
    [NotNull]
    public static string RES_TOK_20112 {
      get {
        return RC.GetStr("RES_TOK_20112");
      }
    }
    [NotNull]
    public static string RES_TOK_20113 {
      get {
        return RC.GetStr("RES_TOK_20113");
      }
    }
    [NotNull]
    public static string RES_TOK_20114 {
      get {
        return RC.GetStr("RES_TOK_20114");
      }
    }
    [NotNull]
    public static string RES_TOK_20115 {
      get {
        return RC.GetStr("RES_TOK_20115");
      }
    }
    [NotNull]
    public static string RES_TOK_20116 {
      get {
        return RC.GetStr("RES_TOK_20116");
      }
    }
    [NotNull]
    public static string RES_TOK_20117 {
      get {
        return RC.GetStr("RES_TOK_20117");
      }
    }
    [NotNull]
    public static string RES_TOK_20118 {
      get {
        return RC.GetStr("RES_TOK_20118");
      }
    }
    [NotNull]
    public static string RES_TOK_20119 {
      get {
        return RC.GetStr("RES_TOK_20119");
      }
    }
    /// <summary>
    /// RES_TOK_2012 follows RES_TOK_20119, and its group runs through RES_TOK_20129.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2012 {
      get {
        return RC.GetStr("RES_TOK_2012");
      }
    }
    [NotNull]
    public static string RES_TOK_20120 {
      get {
        return RC.GetStr("RES_TOK_20120");
      }
    }
    [NotNull]
    public static string RES_TOK_20121 {
      get {
        return RC.GetStr("RES_TOK_20121");
      }
    }
    [NotNull]
    public static string RES_TOK_20122 {
      get {
        return RC.GetStr("RES_TOK_20122");
      }
    }
    [NotNull]
    public static string RES_TOK_20123 {
      get {
        return RC.GetStr("RES_TOK_20123");
      }
    }
    [NotNull]
    public static string RES_TOK_20124 {
      get {
        return RC.GetStr("RES_TOK_20124");
      }
    }
    [NotNull]
    public static string RES_TOK_20125 {
      get {
        return RC.GetStr("RES_TOK_20125");
      }
    }
    [NotNull]
    public static string RES_TOK_20126 {
      get {
        return RC.GetStr("RES_TOK_20126");
      }
    }
    [NotNull]
    public static string RES_TOK_20127 {
      get {
        return RC.GetStr("RES_TOK_20127");
      }
    }
    [NotNull]
    public static string RES_TOK_20128 {
      get {
        return RC.GetStr("RES_TOK_20128");
      }
    }
    [NotNull]
    public static string RES_TOK_20129 {
      get {
        return RC.GetStr("RES_TOK_20129");
      }
    }
    /// <summary>
    /// RES_TOK_2013 comes after RES_TOK_20129 and opens the last group here, which stops partway
    /// through at RES_TOK_20137.
    /// </summary>
    [NotNull]
    public static string RES_TOK_2013 {
      get {
        return RC.GetStr("RES_TOK_2013");
      }
    }
    [NotNull]
    public static string RES_TOK_20130 {
      get {
        return RC.GetStr("RES_TOK_20130");
      }
    }
    [NotNull]
    public static string RES_TOK_20131 {
      get {
        return RC.GetStr("RES_TOK_20131");
      }
    }
    [NotNull]
    public static string RES_TOK_20132 {
      get {
        return RC.GetStr("RES_TOK_20132");
      }
    }
    [NotNull]
    public static string RES_TOK_20133 {
      get {
        // Like every getter here, this one passes a literal that matches its own name, so
        // RS.RES_TOK_20133 always asks RC.GetStr for the key RES_TOK_20133.
        return RC.GetStr("RES_TOK_20133");
      }
    }
    [NotNull]
    public static string RES_TOK_20134 {
      get {
        return RC.GetStr("RES_TOK_20134");
      }
    }
    [NotNull]
    public static string RES_TOK_20135 {
      get {
        return RC.GetStr("RES_TOK_20135");
      }
    }
    [NotNull]
    public static string RES_TOK_20136 {
      get {
        return RC.GetStr("RES_TOK_20136");
      }
    }
    /// <summary>
    /// RES_TOK_20137 is the last name in ordinal order here. A new RES_TOK_20138 would go directly
    /// after it, and RES_TOK_2014 would also go after it because the fourth digit '4' beats '3'.
    /// </summary>
    [NotNull]
    public static string RES_TOK_20137 {
      get {
        // A new property should copy this pattern exactly, with the literal matching the property
        // name. A mismatch compiles cleanly and simply requests a different key than the name
        // suggests.
        return RC.GetStr("RES_TOK_20137");
      }
    }
  }
}
