/*
 * Exposes string resources as static read-only properties of the partial class RS, one property
 * per key. Each getter passes a string literal equal to its own property name to RC.GetStr and
 * returns that result unchanged, so callers write RS.RES_TOK_20005 instead of passing a raw key
 * string. The class holds no fields or cached values here, so every property read makes a new
 * call. The members run in text order of their keys from RES_TOK_1992 to RES_TOK_20163, and then a
 * numeric run of keys from RES_TOK_19912 to RES_TOK_19999 follows.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// The literal inside each getter must match the property name character for character,
        /// because the compiler does not link the two. If RES_TOK_1992 were renamed to
        /// RES_TOK_1992A and only the identifier changed, the getter would still pass
        /// "RES_TOK_1992", and callers would silently get the old key's text.
        /// </summary>
        public static string RES_TOK_1992 { get { return RC.GetStr("RES_TOK_1992"); } }
        /// <summary>
        /// RS is partial, so every part of it shares one set of member names. Declaring
        /// RES_TOK_1993 again in any other part of RS is a compile error, not an override or a
        /// second key.
        /// </summary>
        public static string RES_TOK_1993 { get { return RC.GetStr("RES_TOK_1993"); } }
        public static string RES_TOK_1994 { get { return RC.GetStr("RES_TOK_1994"); } }
        /// <summary>
        /// Each property has only a get accessor and no backing field. An assignment such as
        /// RS.RES_TOK_1995 = "x" does not compile, and the returned value cannot be changed through
        /// RS.
        /// </summary>
        public static string RES_TOK_1995 { get { return RC.GetStr("RES_TOK_1995"); } }
        public static string RES_TOK_1996 { get { return RC.GetStr("RES_TOK_1996"); } }
        public static string RES_TOK_1997 { get { return RC.GetStr("RES_TOK_1997"); } }
        /// <summary>
        /// A getter body runs on every read. Two reads of RES_TOK_1998 therefore make two GetStr
        /// calls, and each read returns whatever GetStr gives at that moment, not a value captured
        /// when the type was first used.
        /// </summary>
        public static string RES_TOK_1998 { get { return RC.GetStr("RES_TOK_1998"); } }
        public static string RES_TOK_1999 { get { return RC.GetStr("RES_TOK_1999"); } }
        /// <summary>
        /// The order follows ordinal text comparison, not numeric value. Comparing "RES_TOK_1999"
        /// with "RES_TOK_2", the first differing character is '1' against '2', so 1999 comes first.
        /// That is why the single digit 2 appears after a four-digit key.
        /// </summary>
        public static string RES_TOK_2 { get { return RC.GetStr("RES_TOK_2"); } }
        /// <summary>
        /// When one key is a prefix of another, the shorter key sorts first. That gives the chain
        /// RES_TOK_2, RES_TOK_20, RES_TOK_200, RES_TOK_2000, RES_TOK_20000 seen here, even though
        /// the numbers jump by factors of ten.
        /// </summary>
        public static string RES_TOK_20 { get { return RC.GetStr("RES_TOK_20"); } }
        public static string RES_TOK_200 { get { return RC.GetStr("RES_TOK_200"); } }
        public static string RES_TOK_2000 { get { return RC.GetStr("RES_TOK_2000"); } }
        public static string RES_TOK_20000 { get { return RC.GetStr("RES_TOK_20000"); } }
        public static string RES_TOK_20001 { get { return RC.GetStr("RES_TOK_20001"); } }
        public static string RES_TOK_20002 { get { return RC.GetStr("RES_TOK_20002"); } }
        public static string RES_TOK_20003 { get { return RC.GetStr("RES_TOK_20003"); } }
        public static string RES_TOK_20004 { get { return RC.GetStr("RES_TOK_20004"); } }
        /// <summary>
        /// The getter adds no null check, default text or formatting. If GetStr returns null or an
        /// empty string for "RES_TOK_20005", callers receive exactly that.
        /// </summary>
        public static string RES_TOK_20005 { get { return RC.GetStr("RES_TOK_20005"); } }
        public static string RES_TOK_20006 { get { return RC.GetStr("RES_TOK_20006"); } }
        public static string RES_TOK_20007 { get { return RC.GetStr("RES_TOK_20007"); } }
        public static string RES_TOK_20008 { get { return RC.GetStr("RES_TOK_20008"); } }
        public static string RES_TOK_20009 { get { return RC.GetStr("RES_TOK_20009"); } }
        /// <summary>
        /// As a worked case of the text order, compare "20009" with "2001". The fourth digits are
        /// '0' and '1', so every key from 20000 through 20009 sorts before 2001, and 2001 lands
        /// between 20009 and 20010.
        /// </summary>
        public static string RES_TOK_2001 { get { return RC.GetStr("RES_TOK_2001"); } }
        public static string RES_TOK_20010 { get { return RC.GetStr("RES_TOK_20010"); } }
        public static string RES_TOK_20011 { get { return RC.GetStr("RES_TOK_20011"); } }
        public static string RES_TOK_20012 { get { return RC.GetStr("RES_TOK_20012"); } }
        public static string RES_TOK_20013 { get { return RC.GetStr("RES_TOK_20013"); } }
        public static string RES_TOK_20014 { get { return RC.GetStr("RES_TOK_20014"); } }
        public static string RES_TOK_20015 { get { return RC.GetStr("RES_TOK_20015"); } }
        public static string RES_TOK_20016 { get { return RC.GetStr("RES_TOK_20016"); } }
        public static string RES_TOK_20017 { get { return RC.GetStr("RES_TOK_20017"); } }
        public static string RES_TOK_20018 { get { return RC.GetStr("RES_TOK_20018"); } }
        public static string RES_TOK_20019 { get { return RC.GetStr("RES_TOK_20019"); } }
        /// <summary>
        /// Digits compare by character code, '0' through '9', so the length of the number is
        /// ignored. The four-digit key 2002 therefore sits among the five-digit keys, right after
        /// 20019 and before 20020.
        /// </summary>
        public static string RES_TOK_2002 { get { return RC.GetStr("RES_TOK_2002"); } }
        public static string RES_TOK_20020 { get { return RC.GetStr("RES_TOK_20020"); } }
        public static string RES_TOK_20021 { get { return RC.GetStr("RES_TOK_20021"); } }
        public static string RES_TOK_20022 { get { return RC.GetStr("RES_TOK_20022"); } }
        public static string RES_TOK_20023 { get { return RC.GetStr("RES_TOK_20023"); } }
        public static string RES_TOK_20024 { get { return RC.GetStr("RES_TOK_20024"); } }
        public static string RES_TOK_20025 { get { return RC.GetStr("RES_TOK_20025"); } }
        public static string RES_TOK_20026 { get { return RC.GetStr("RES_TOK_20026"); } }
        public static string RES_TOK_20027 { get { return RC.GetStr("RES_TOK_20027"); } }
        public static string RES_TOK_20028 { get { return RC.GetStr("RES_TOK_20028"); } }
        public static string RES_TOK_20029 { get { return RC.GetStr("RES_TOK_20029"); } }
        public static string RES_TOK_2003 { get { return RC.GetStr("RES_TOK_2003"); } }
        public static string RES_TOK_20030 { get { return RC.GetStr("RES_TOK_20030"); } }
        public static string RES_TOK_20031 { get { return RC.GetStr("RES_TOK_20031"); } }
        public static string RES_TOK_20032 { get { return RC.GetStr("RES_TOK_20032"); } }
        public static string RES_TOK_20033 { get { return RC.GetStr("RES_TOK_20033"); } }
        public static string RES_TOK_20034 { get { return RC.GetStr("RES_TOK_20034"); } }
        public static string RES_TOK_20035 { get { return RC.GetStr("RES_TOK_20035"); } }
        public static string RES_TOK_20036 { get { return RC.GetStr("RES_TOK_20036"); } }
        public static string RES_TOK_20037 { get { return RC.GetStr("RES_TOK_20037"); } }
        public static string RES_TOK_20038 { get { return RC.GetStr("RES_TOK_20038"); } }
        public static string RES_TOK_20039 { get { return RC.GetStr("RES_TOK_20039"); } }
        public static string RES_TOK_2004 { get { return RC.GetStr("RES_TOK_2004"); } }
        public static string RES_TOK_20040 { get { return RC.GetStr("RES_TOK_20040"); } }
        public static string RES_TOK_20041 { get { return RC.GetStr("RES_TOK_20041"); } }
        public static string RES_TOK_20042 { get { return RC.GetStr("RES_TOK_20042"); } }
        public static string RES_TOK_20043 { get { return RC.GetStr("RES_TOK_20043"); } }
        public static string RES_TOK_20044 { get { return RC.GetStr("RES_TOK_20044"); } }
        public static string RES_TOK_20045 { get { return RC.GetStr("RES_TOK_20045"); } }
        public static string RES_TOK_20046 { get { return RC.GetStr("RES_TOK_20046"); } }
        public static string RES_TOK_20047 { get { return RC.GetStr("RES_TOK_20047"); } }
        public static string RES_TOK_20048 { get { return RC.GetStr("RES_TOK_20048"); } }
        public static string RES_TOK_20049 { get { return RC.GetStr("RES_TOK_20049"); } }
        public static string RES_TOK_2005 { get { return RC.GetStr("RES_TOK_2005"); } }
        /// <summary>
        /// A caller that names a property missing from RS fails at compile time. A property whose
        /// literal names a key that GetStr cannot resolve still compiles, and the problem only
        /// shows up at run time through whatever GetStr does with that key.
        /// </summary>
        public static string RES_TOK_20050 { get { return RC.GetStr("RES_TOK_20050"); } }
        public static string RES_TOK_20051 { get { return RC.GetStr("RES_TOK_20051"); } }
        public static string RES_TOK_20052 { get { return RC.GetStr("RES_TOK_20052"); } }
        public static string RES_TOK_20053 { get { return RC.GetStr("RES_TOK_20053"); } }
        public static string RES_TOK_20054 { get { return RC.GetStr("RES_TOK_20054"); } }
        public static string RES_TOK_20055 { get { return RC.GetStr("RES_TOK_20055"); } }
        public static string RES_TOK_20056 { get { return RC.GetStr("RES_TOK_20056"); } }
        public static string RES_TOK_20057 { get { return RC.GetStr("RES_TOK_20057"); } }
        public static string RES_TOK_20058 { get { return RC.GetStr("RES_TOK_20058"); } }
        public static string RES_TOK_20059 { get { return RC.GetStr("RES_TOK_20059"); } }
        public static string RES_TOK_2006 { get { return RC.GetStr("RES_TOK_2006"); } }
        public static string RES_TOK_20060 { get { return RC.GetStr("RES_TOK_20060"); } }
        public static string RES_TOK_20061 { get { return RC.GetStr("RES_TOK_20061"); } }
        public static string RES_TOK_20062 { get { return RC.GetStr("RES_TOK_20062"); } }
        public static string RES_TOK_20063 { get { return RC.GetStr("RES_TOK_20063"); } }
        public static string RES_TOK_20064 { get { return RC.GetStr("RES_TOK_20064"); } }
        public static string RES_TOK_20065 { get { return RC.GetStr("RES_TOK_20065"); } }
        public static string RES_TOK_20066 { get { return RC.GetStr("RES_TOK_20066"); } }
        public static string RES_TOK_20067 { get { return RC.GetStr("RES_TOK_20067"); } }
        public static string RES_TOK_20068 { get { return RC.GetStr("RES_TOK_20068"); } }
        public static string RES_TOK_20069 { get { return RC.GetStr("RES_TOK_20069"); } }
        /// <summary>
        /// Each key is a string literal, and C# interns literals. Repeated reads of RES_TOK_2007
        /// reuse one key string rather than building a new one per call.
        /// </summary>
        public static string RES_TOK_2007 { get { return RC.GetStr("RES_TOK_2007"); } }
        public static string RES_TOK_20070 { get { return RC.GetStr("RES_TOK_20070"); } }
        public static string RES_TOK_20071 { get { return RC.GetStr("RES_TOK_20071"); } }
        public static string RES_TOK_20072 { get { return RC.GetStr("RES_TOK_20072"); } }
        public static string RES_TOK_20073 { get { return RC.GetStr("RES_TOK_20073"); } }
        public static string RES_TOK_20074 { get { return RC.GetStr("RES_TOK_20074"); } }
        public static string RES_TOK_20075 { get { return RC.GetStr("RES_TOK_20075"); } }
        public static string RES_TOK_20076 { get { return RC.GetStr("RES_TOK_20076"); } }
        public static string RES_TOK_20077 { get { return RC.GetStr("RES_TOK_20077"); } }
        public static string RES_TOK_20078 { get { return RC.GetStr("RES_TOK_20078"); } }
        public static string RES_TOK_20079 { get { return RC.GetStr("RES_TOK_20079"); } }
        public static string RES_TOK_2008 { get { return RC.GetStr("RES_TOK_2008"); } }
        public static string RES_TOK_20080 { get { return RC.GetStr("RES_TOK_20080"); } }
        public static string RES_TOK_20081 { get { return RC.GetStr("RES_TOK_20081"); } }
        public static string RES_TOK_20082 { get { return RC.GetStr("RES_TOK_20082"); } }
        public static string RES_TOK_20083 { get { return RC.GetStr("RES_TOK_20083"); } }
        public static string RES_TOK_20084 { get { return RC.GetStr("RES_TOK_20084"); } }
        public static string RES_TOK_20085 { get { return RC.GetStr("RES_TOK_20085"); } }
        public static string RES_TOK_20086 { get { return RC.GetStr("RES_TOK_20086"); } }
        public static string RES_TOK_20087 { get { return RC.GetStr("RES_TOK_20087"); } }
        public static string RES_TOK_20088 { get { return RC.GetStr("RES_TOK_20088"); } }
        public static string RES_TOK_20089 { get { return RC.GetStr("RES_TOK_20089"); } }
        public static string RES_TOK_2009 { get { return RC.GetStr("RES_TOK_2009"); } }
        public static string RES_TOK_20090 { get { return RC.GetStr("RES_TOK_20090"); } }
        public static string RES_TOK_20091 { get { return RC.GetStr("RES_TOK_20091"); } }
        public static string RES_TOK_20092 { get { return RC.GetStr("RES_TOK_20092"); } }
        public static string RES_TOK_20093 { get { return RC.GetStr("RES_TOK_20093"); } }
        public static string RES_TOK_20094 { get { return RC.GetStr("RES_TOK_20094"); } }
        public static string RES_TOK_20095 { get { return RC.GetStr("RES_TOK_20095"); } }
        public static string RES_TOK_20096 { get { return RC.GetStr("RES_TOK_20096"); } }
        public static string RES_TOK_20097 { get { return RC.GetStr("RES_TOK_20097"); } }
        public static string RES_TOK_20098 { get { return RC.GetStr("RES_TOK_20098"); } }
        public static string RES_TOK_20099 { get { return RC.GetStr("RES_TOK_20099"); } }
        /// <summary>
        /// The same text rule puts RES_TOK_201 here. "20099" against "201" first differs at the
        /// third digit, '0' against '1', so all of 20000 through 20099 come before it, and 2010
        /// follows as its extension.
        /// </summary>
        public static string RES_TOK_201 { get { return RC.GetStr("RES_TOK_201"); } }
        public static string RES_TOK_2010 { get { return RC.GetStr("RES_TOK_2010"); } }
        public static string RES_TOK_20100 { get { return RC.GetStr("RES_TOK_20100"); } }
        public static string RES_TOK_20101 { get { return RC.GetStr("RES_TOK_20101"); } }
        public static string RES_TOK_20102 { get { return RC.GetStr("RES_TOK_20102"); } }
        public static string RES_TOK_20103 { get { return RC.GetStr("RES_TOK_20103"); } }
        public static string RES_TOK_20104 { get { return RC.GetStr("RES_TOK_20104"); } }
        public static string RES_TOK_20105 { get { return RC.GetStr("RES_TOK_20105"); } }
        public static string RES_TOK_20106 { get { return RC.GetStr("RES_TOK_20106"); } }
        public static string RES_TOK_20107 { get { return RC.GetStr("RES_TOK_20107"); } }
        public static string RES_TOK_20108 { get { return RC.GetStr("RES_TOK_20108"); } }
        public static string RES_TOK_20109 { get { return RC.GetStr("RES_TOK_20109"); } }
        public static string RES_TOK_2011 { get { return RC.GetStr("RES_TOK_2011"); } }
        public static string RES_TOK_20110 { get { return RC.GetStr("RES_TOK_20110"); } }
        public static string RES_TOK_20111 { get { return RC.GetStr("RES_TOK_20111"); } }
        public static string RES_TOK_20112 { get { return RC.GetStr("RES_TOK_20112"); } }
        public static string RES_TOK_20113 { get { return RC.GetStr("RES_TOK_20113"); } }
        public static string RES_TOK_20114 { get { return RC.GetStr("RES_TOK_20114"); } }
        public static string RES_TOK_20115 { get { return RC.GetStr("RES_TOK_20115"); } }
        public static string RES_TOK_20116 { get { return RC.GetStr("RES_TOK_20116"); } }
        public static string RES_TOK_20117 { get { return RC.GetStr("RES_TOK_20117"); } }
        public static string RES_TOK_20118 { get { return RC.GetStr("RES_TOK_20118"); } }
        public static string RES_TOK_20119 { get { return RC.GetStr("RES_TOK_20119"); } }
        /// <summary>
        /// A plain text search for RES_TOK_2012 also matches RES_TOK_20120 through RES_TOK_20129,
        /// because each of those names starts with that string. Searching for the quoted literal
        /// "RES_TOK_2012" or for a whole word finds only this key.
        /// </summary>
        public static string RES_TOK_2012 { get { return RC.GetStr("RES_TOK_2012"); } }
        public static string RES_TOK_20120 { get { return RC.GetStr("RES_TOK_20120"); } }
        public static string RES_TOK_20121 { get { return RC.GetStr("RES_TOK_20121"); } }
        public static string RES_TOK_20122 { get { return RC.GetStr("RES_TOK_20122"); } }
        public static string RES_TOK_20123 { get { return RC.GetStr("RES_TOK_20123"); } }
        public static string RES_TOK_20124 { get { return RC.GetStr("RES_TOK_20124"); } }
        public static string RES_TOK_20125 { get { return RC.GetStr("RES_TOK_20125"); } }
        public static string RES_TOK_20126 { get { return RC.GetStr("RES_TOK_20126"); } }
        public static string RES_TOK_20127 { get { return RC.GetStr("RES_TOK_20127"); } }
        public static string RES_TOK_20128 { get { return RC.GetStr("RES_TOK_20128"); } }
        public static string RES_TOK_20129 { get { return RC.GetStr("RES_TOK_20129"); } }
        public static string RES_TOK_2013 { get { return RC.GetStr("RES_TOK_2013"); } }
        public static string RES_TOK_20130 { get { return RC.GetStr("RES_TOK_20130"); } }
        public static string RES_TOK_20131 { get { return RC.GetStr("RES_TOK_20131"); } }
        public static string RES_TOK_20132 { get { return RC.GetStr("RES_TOK_20132"); } }
        public static string RES_TOK_20133 { get { return RC.GetStr("RES_TOK_20133"); } }
        public static string RES_TOK_20134 { get { return RC.GetStr("RES_TOK_20134"); } }
        public static string RES_TOK_20135 { get { return RC.GetStr("RES_TOK_20135"); } }
        public static string RES_TOK_20136 { get { return RC.GetStr("RES_TOK_20136"); } }
        public static string RES_TOK_20137 { get { return RC.GetStr("RES_TOK_20137"); } }
        public static string RES_TOK_20138 { get { return RC.GetStr("RES_TOK_20138"); } }
        public static string RES_TOK_20139 { get { return RC.GetStr("RES_TOK_20139"); } }
        /// <summary>
        /// RS is a static class, so it has no instances and cannot be derived from. Every access
        /// goes through the type name, as in RS.RES_TOK_2014.
        /// </summary>
        public static string RES_TOK_2014 { get { return RC.GetStr("RES_TOK_2014"); } }
        public static string RES_TOK_20140 { get { return RC.GetStr("RES_TOK_20140"); } }
        public static string RES_TOK_20141 { get { return RC.GetStr("RES_TOK_20141"); } }
        public static string RES_TOK_20142 { get { return RC.GetStr("RES_TOK_20142"); } }
        public static string RES_TOK_20143 { get { return RC.GetStr("RES_TOK_20143"); } }
        public static string RES_TOK_20144 { get { return RC.GetStr("RES_TOK_20144"); } }
        public static string RES_TOK_20145 { get { return RC.GetStr("RES_TOK_20145"); } }
        public static string RES_TOK_20146 { get { return RC.GetStr("RES_TOK_20146"); } }
        public static string RES_TOK_20147 { get { return RC.GetStr("RES_TOK_20147"); } }
        public static string RES_TOK_20148 { get { return RC.GetStr("RES_TOK_20148"); } }
        public static string RES_TOK_20149 { get { return RC.GetStr("RES_TOK_20149"); } }
        /// <summary>
        /// The getter body is a single return with no branches. Apart from an exception raised
        /// inside GetStr, nothing in the property can fail, and any such exception reaches the
        /// caller unchanged.
        /// </summary>
        public static string RES_TOK_2015 { get { return RC.GetStr("RES_TOK_2015"); } }
        public static string RES_TOK_20150 { get { return RC.GetStr("RES_TOK_20150"); } }
        public static string RES_TOK_20151 { get { return RC.GetStr("RES_TOK_20151"); } }
        public static string RES_TOK_20152 { get { return RC.GetStr("RES_TOK_20152"); } }
        public static string RES_TOK_20153 { get { return RC.GetStr("RES_TOK_20153"); } }
        public static string RES_TOK_20154 { get { return RC.GetStr("RES_TOK_20154"); } }
        public static string RES_TOK_20155 { get { return RC.GetStr("RES_TOK_20155"); } }
        public static string RES_TOK_20156 { get { return RC.GetStr("RES_TOK_20156"); } }
        public static string RES_TOK_20157 { get { return RC.GetStr("RES_TOK_20157"); } }
        public static string RES_TOK_20158 { get { return RC.GetStr("RES_TOK_20158"); } }
        /// <summary>
        /// RES_TOK_201589 has six digits and is a separate key from both RES_TOK_20158 and
        /// RES_TOK_20159. It sorts between them because "20158" is a prefix of "201589", and
        /// "201589" against "20159" first differs at the fifth digit, '8' against '9'.
        /// </summary>
        public static string RES_TOK_201589 { get { return RC.GetStr("RES_TOK_201589"); } }
        public static string RES_TOK_20159 { get { return RC.GetStr("RES_TOK_20159"); } }
        public static string RES_TOK_2016 { get { return RC.GetStr("RES_TOK_2016"); } }
        public static string RES_TOK_20160 { get { return RC.GetStr("RES_TOK_20160"); } }
        public static string RES_TOK_20161 { get { return RC.GetStr("RES_TOK_20161"); } }
        public static string RES_TOK_20162 { get { return RC.GetStr("RES_TOK_20162"); } }
        /// <summary>
        /// RES_TOK_20163 ends the run kept in text order, which began with RES_TOK_1992 at the top
        /// of the class.
        /// </summary>
        public static string RES_TOK_20163 { get { return RC.GetStr("RES_TOK_20163"); } }
        /// <summary>
        /// From here on, 88 keys run in plain numeric order, from 19912 to 19999 in steps of one,
        /// and this run does not follow the text order of the block above. In C#, the order in
        /// which members are declared has no effect on lookup, compilation or the values returned.
        /// </summary>
        public static string RES_TOK_19912 { get { return RC.GetStr("RES_TOK_19912"); } }
        public static string RES_TOK_19913 { get { return RC.GetStr("RES_TOK_19913"); } }
        public static string RES_TOK_19914 { get { return RC.GetStr("RES_TOK_19914"); } }
        public static string RES_TOK_19915 { get { return RC.GetStr("RES_TOK_19915"); } }
        public static string RES_TOK_19916 { get { return RC.GetStr("RES_TOK_19916"); } }
        public static string RES_TOK_19917 { get { return RC.GetStr("RES_TOK_19917"); } }
        public static string RES_TOK_19918 { get { return RC.GetStr("RES_TOK_19918"); } }
        public static string RES_TOK_19919 { get { return RC.GetStr("RES_TOK_19919"); } }
        public static string RES_TOK_19920 { get { return RC.GetStr("RES_TOK_19920"); } }
        public static string RES_TOK_19921 { get { return RC.GetStr("RES_TOK_19921"); } }
        public static string RES_TOK_19922 { get { return RC.GetStr("RES_TOK_19922"); } }
        public static string RES_TOK_19923 { get { return RC.GetStr("RES_TOK_19923"); } }
        public static string RES_TOK_19924 { get { return RC.GetStr("RES_TOK_19924"); } }
        public static string RES_TOK_19925 { get { return RC.GetStr("RES_TOK_19925"); } }
        public static string RES_TOK_19926 { get { return RC.GetStr("RES_TOK_19926"); } }
        public static string RES_TOK_19927 { get { return RC.GetStr("RES_TOK_19927"); } }
        public static string RES_TOK_19928 { get { return RC.GetStr("RES_TOK_19928"); } }
        public static string RES_TOK_19929 { get { return RC.GetStr("RES_TOK_19929"); } }
        public static string RES_TOK_19930 { get { return RC.GetStr("RES_TOK_19930"); } }
        public static string RES_TOK_19931 { get { return RC.GetStr("RES_TOK_19931"); } }
        public static string RES_TOK_19932 { get { return RC.GetStr("RES_TOK_19932"); } }
        public static string RES_TOK_19933 { get { return RC.GetStr("RES_TOK_19933"); } }
        public static string RES_TOK_19934 { get { return RC.GetStr("RES_TOK_19934"); } }
        public static string RES_TOK_19935 { get { return RC.GetStr("RES_TOK_19935"); } }
        public static string RES_TOK_19936 { get { return RC.GetStr("RES_TOK_19936"); } }
        public static string RES_TOK_19937 { get { return RC.GetStr("RES_TOK_19937"); } }
        public static string RES_TOK_19938 { get { return RC.GetStr("RES_TOK_19938"); } }
        public static string RES_TOK_19939 { get { return RC.GetStr("RES_TOK_19939"); } }
        public static string RES_TOK_19940 { get { return RC.GetStr("RES_TOK_19940"); } }
        public static string RES_TOK_19941 { get { return RC.GetStr("RES_TOK_19941"); } }
        public static string RES_TOK_19942 { get { return RC.GetStr("RES_TOK_19942"); } }
        public static string RES_TOK_19943 { get { return RC.GetStr("RES_TOK_19943"); } }
        public static string RES_TOK_19944 { get { return RC.GetStr("RES_TOK_19944"); } }
        public static string RES_TOK_19945 { get { return RC.GetStr("RES_TOK_19945"); } }
        public static string RES_TOK_19946 { get { return RC.GetStr("RES_TOK_19946"); } }
        public static string RES_TOK_19947 { get { return RC.GetStr("RES_TOK_19947"); } }
        public static string RES_TOK_19948 { get { return RC.GetStr("RES_TOK_19948"); } }
        public static string RES_TOK_19949 { get { return RC.GetStr("RES_TOK_19949"); } }
        public static string RES_TOK_19950 { get { return RC.GetStr("RES_TOK_19950"); } }
        public static string RES_TOK_19951 { get { return RC.GetStr("RES_TOK_19951"); } }
        /// <summary>
        /// Within this run, each key is one higher than the one above it, so a key's position
        /// follows from its number. For example, 19950 minus 19912 plus 1 makes RES_TOK_19950 the
        /// 39th entry of the run.
        /// </summary>
        public static string RES_TOK_19952 { get { return RC.GetStr("RES_TOK_19952"); } }
        public static string RES_TOK_19953 { get { return RC.GetStr("RES_TOK_19953"); } }
        public static string RES_TOK_19954 { get { return RC.GetStr("RES_TOK_19954"); } }
        public static string RES_TOK_19955 { get { return RC.GetStr("RES_TOK_19955"); } }
        public static string RES_TOK_19956 { get { return RC.GetStr("RES_TOK_19956"); } }
        public static string RES_TOK_19957 { get { return RC.GetStr("RES_TOK_19957"); } }
        public static string RES_TOK_19958 { get { return RC.GetStr("RES_TOK_19958"); } }
        public static string RES_TOK_19959 { get { return RC.GetStr("RES_TOK_19959"); } }
        public static string RES_TOK_19960 { get { return RC.GetStr("RES_TOK_19960"); } }
        public static string RES_TOK_19961 { get { return RC.GetStr("RES_TOK_19961"); } }
        public static string RES_TOK_19962 { get { return RC.GetStr("RES_TOK_19962"); } }
        public static string RES_TOK_19963 { get { return RC.GetStr("RES_TOK_19963"); } }
        public static string RES_TOK_19964 { get { return RC.GetStr("RES_TOK_19964"); } }
        public static string RES_TOK_19965 { get { return RC.GetStr("RES_TOK_19965"); } }
        public static string RES_TOK_19966 { get { return RC.GetStr("RES_TOK_19966"); } }
        public static string RES_TOK_19967 { get { return RC.GetStr("RES_TOK_19967"); } }
        public static string RES_TOK_19968 { get { return RC.GetStr("RES_TOK_19968"); } }
        public static string RES_TOK_19969 { get { return RC.GetStr("RES_TOK_19969"); } }
        public static string RES_TOK_19970 { get { return RC.GetStr("RES_TOK_19970"); } }
        public static string RES_TOK_19971 { get { return RC.GetStr("RES_TOK_19971"); } }
        public static string RES_TOK_19972 { get { return RC.GetStr("RES_TOK_19972"); } }
        public static string RES_TOK_19973 { get { return RC.GetStr("RES_TOK_19973"); } }
        public static string RES_TOK_19974 { get { return RC.GetStr("RES_TOK_19974"); } }
        public static string RES_TOK_19975 { get { return RC.GetStr("RES_TOK_19975"); } }
        public static string RES_TOK_19976 { get { return RC.GetStr("RES_TOK_19976"); } }
        public static string RES_TOK_19977 { get { return RC.GetStr("RES_TOK_19977"); } }
        public static string RES_TOK_19978 { get { return RC.GetStr("RES_TOK_19978"); } }
        public static string RES_TOK_19979 { get { return RC.GetStr("RES_TOK_19979"); } }
        public static string RES_TOK_19980 { get { return RC.GetStr("RES_TOK_19980"); } }
        public static string RES_TOK_19981 { get { return RC.GetStr("RES_TOK_19981"); } }
        public static string RES_TOK_19982 { get { return RC.GetStr("RES_TOK_19982"); } }
        public static string RES_TOK_19983 { get { return RC.GetStr("RES_TOK_19983"); } }
        public static string RES_TOK_19984 { get { return RC.GetStr("RES_TOK_19984"); } }
        public static string RES_TOK_19985 { get { return RC.GetStr("RES_TOK_19985"); } }
        public static string RES_TOK_19986 { get { return RC.GetStr("RES_TOK_19986"); } }
        public static string RES_TOK_19987 { get { return RC.GetStr("RES_TOK_19987"); } }
        public static string RES_TOK_19988 { get { return RC.GetStr("RES_TOK_19988"); } }
        public static string RES_TOK_19989 { get { return RC.GetStr("RES_TOK_19989"); } }
        public static string RES_TOK_19990 { get { return RC.GetStr("RES_TOK_19990"); } }
        public static string RES_TOK_19991 { get { return RC.GetStr("RES_TOK_19991"); } }
        public static string RES_TOK_19992 { get { return RC.GetStr("RES_TOK_19992"); } }
        public static string RES_TOK_19993 { get { return RC.GetStr("RES_TOK_19993"); } }
        public static string RES_TOK_19994 { get { return RC.GetStr("RES_TOK_19994"); } }
        public static string RES_TOK_19995 { get { return RC.GetStr("RES_TOK_19995"); } }
        public static string RES_TOK_19996 { get { return RC.GetStr("RES_TOK_19996"); } }
        public static string RES_TOK_19997 { get { return RC.GetStr("RES_TOK_19997"); } }
        public static string RES_TOK_19998 { get { return RC.GetStr("RES_TOK_19998"); } }
        /// <summary>
        /// RES_TOK_19999 closes both the run and the class. A new entry takes the same one-line
        /// shape, with the literal equal to the identifier and a name not already used in any part
        /// of RS.
        /// </summary>
        public static string RES_TOK_19999 { get { return RC.GetStr("RES_TOK_19999"); } }
    }
}
