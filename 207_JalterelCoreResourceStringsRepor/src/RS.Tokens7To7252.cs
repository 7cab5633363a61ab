/*
 * Exposes read-only static string properties on RS. Each getter forwards one hard-coded key,
 * spelled the same as its property name, to RC.GetStr and returns whatever that call gives back.
 * No property keeps a field or caches a result, so every read makes a fresh call, and any state,
 * cost or failure behaviour comes from RC.GetStr alone. The 283 properties cover every number of
 * one to four digits whose decimal text sorts, in ordinal order, between 7 and 7252. That is why
 * RES_TOK_701 follows RES_TOK_7009 rather than RES_TOK_700.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	#region RS Class
	/// <summary>
	/// Jalterel.Core.ResourceStrings.Report.RS provides grouped and named access to resource(string) data
	/// </summary>
	public static partial class RS
	{
#pragma warning disable 1591

        /// <summary>
        /// Single-digit key at the head of the block: the text "7" is a prefix of every other
        /// suffix here, so it sorts first. Like every property below, it has only a getter, so
        /// callers can read but never assign it. Only the string literal, not the property name,
        /// reaches RC.GetStr. Renaming the property without editing the literal keeps the old key,
        /// and a typo in the literal still compiles.
        /// </summary>
        public static string RES_TOK_7
        {
	        // The global:: prefix resolves the whole path from the root namespace. A type or
	        // namespace named Jalterel declared nearer to RS, such as inside
	        // Jalterel.Core.ResourceStrings.Report, therefore cannot shadow the call. The getter
	        // keeps nothing between reads, so two reads of RES_TOK_7 make two separate RC.GetStr
	        // calls.
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7"); }
        }

        /// <summary>
        /// Key 70 starts the first of three runs (70, 71, 72). Within a run, each three-digit key
        /// is followed at once by its ten four-digit extensions, because a string that is a strict
        /// prefix of another sorts first: "70" &lt; "700" &lt; "7000".
        /// </summary>
        public static string RES_TOK_70
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_70"); }
        }

        /// <summary>
        /// Key 700 precedes 7000 through 7009, which all begin with "700". Its getter has exactly
        /// the same shape as the other 282, so changing how one property obtains its value means
        /// changing every copy in step.
        /// </summary>
        public static string RES_TOK_700
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_700"); }
        }

        /// <summary>
        /// 7000 is the first four-digit key. The number exists only inside a literal: nothing here
        /// parses it, checks a range or computes it, so keys are matched only as whole strings.
        /// </summary>
        public static string RES_TOK_7000
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7000"); }
        }

        public static string RES_TOK_7001
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7001"); }
        }

        public static string RES_TOK_7002
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7002"); }
        }

        public static string RES_TOK_7003
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7003"); }
        }

        public static string RES_TOK_7004
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7004"); }
        }

        public static string RES_TOK_7005
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7005"); }
        }

        public static string RES_TOK_7006
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7006"); }
        }

        public static string RES_TOK_7007
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7007"); }
        }

        public static string RES_TOK_7008
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7008"); }
        }

        public static string RES_TOK_7009
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7009"); }
        }

        /// <summary>
        /// Worked ordering: "7009" and "701" share "70", then '0' is compared with '1'. Since '0'
        /// is smaller, 7009 comes before 701 even though 701 is the smaller number. Member order
        /// inside a class has no effect on behaviour, so a property inserted out of this order
        /// still works and only breaks the pattern for readers.
        /// </summary>
        public static string RES_TOK_701
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_701"); }
        }

        /// <summary>
        /// Keys 7010 to 7019 follow 701 as its four-digit extensions. No five-digit key such as
        /// 70100 appears, so each three-digit key in the full runs is followed by exactly ten
        /// entries.
        /// </summary>
        public static string RES_TOK_7010
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7010"); }
        }

        public static string RES_TOK_7011
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7011"); }
        }

        public static string RES_TOK_7012
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7012"); }
        }

        public static string RES_TOK_7013
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7013"); }
        }

        public static string RES_TOK_7014
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7014"); }
        }

        public static string RES_TOK_7015
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7015"); }
        }

        public static string RES_TOK_7016
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7016"); }
        }

        public static string RES_TOK_7017
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7017"); }
        }

        public static string RES_TOK_7018
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7018"); }
        }

        public static string RES_TOK_7019
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7019"); }
        }

        /// <summary>
        /// No getter catches or wraps anything, so an exception thrown by RC.GetStr while reading
        /// RES_TOK_702 reaches the caller exactly as raised.
        /// </summary>
        public static string RES_TOK_702
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_702"); }
        }

        public static string RES_TOK_7020
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7020"); }
        }

        public static string RES_TOK_7021
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7021"); }
        }

        public static string RES_TOK_7022
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7022"); }
        }

        public static string RES_TOK_7023
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7023"); }
        }

        public static string RES_TOK_7024
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7024"); }
        }

        public static string RES_TOK_7025
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7025"); }
        }

        public static string RES_TOK_7026
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7026"); }
        }

        public static string RES_TOK_7027
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7027"); }
        }

        public static string RES_TOK_7028
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7028"); }
        }

        public static string RES_TOK_7029
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7029"); }
        }

        /// <summary>
        /// No getter checks its result, so a null returned by RC.GetStr reaches the caller as is.
        /// Callers that format or concatenate these values must handle that themselves.
        /// </summary>
        public static string RES_TOK_703
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_703"); }
        }

        public static string RES_TOK_7030
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7030"); }
        }

        public static string RES_TOK_7031
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7031"); }
        }

        public static string RES_TOK_7032
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7032"); }
        }

        public static string RES_TOK_7033
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7033"); }
        }

        public static string RES_TOK_7034
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7034"); }
        }

        public static string RES_TOK_7035
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7035"); }
        }

        public static string RES_TOK_7036
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7036"); }
        }

        public static string RES_TOK_7037
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7037"); }
        }

        public static string RES_TOK_7038
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7038"); }
        }

        public static string RES_TOK_7039
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7039"); }
        }

        /// <summary>
        /// These are properties rather than constants, so their values cannot be used where C#
        /// requires a compile-time constant. That rules out a case label, an attribute argument and
        /// an optional-parameter default.
        /// </summary>
        public static string RES_TOK_704
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_704"); }
        }

        public static string RES_TOK_7040
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7040"); }
        }

        public static string RES_TOK_7041
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7041"); }
        }

        public static string RES_TOK_7042
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7042"); }
        }

        public static string RES_TOK_7043
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7043"); }
        }

        public static string RES_TOK_7044
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7044"); }
        }

        public static string RES_TOK_7045
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7045"); }
        }

        public static string RES_TOK_7046
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7046"); }
        }

        public static string RES_TOK_7047
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7047"); }
        }

        public static string RES_TOK_7048
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7048"); }
        }

        public static string RES_TOK_7049
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7049"); }
        }

        /// <summary>
        /// Code that reads the same property repeatedly, for example inside a loop over many rows,
        /// calls RC.GetStr once per read. Copying the value into a local saves those calls but will
        /// not reflect a different result that RC.GetStr might give later.
        /// </summary>
        public static string RES_TOK_705
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_705"); }
        }

        public static string RES_TOK_7050
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7050"); }
        }

        public static string RES_TOK_7051
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7051"); }
        }

        public static string RES_TOK_7052
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7052"); }
        }

        public static string RES_TOK_7053
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7053"); }
        }

        public static string RES_TOK_7054
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7054"); }
        }

        public static string RES_TOK_7055
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7055"); }
        }

        public static string RES_TOK_7056
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7056"); }
        }

        public static string RES_TOK_7057
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7057"); }
        }

        public static string RES_TOK_7058
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7058"); }
        }

        public static string RES_TOK_7059
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7059"); }
        }

        /// <summary>
        /// The getters hold no state of their own, so concurrent reads from several threads do not
        /// interfere inside this class. Whatever sharing rules apply come only from RC.GetStr.
        /// </summary>
        public static string RES_TOK_706
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_706"); }
        }

        public static string RES_TOK_7060
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7060"); }
        }

        public static string RES_TOK_7061
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7061"); }
        }

        public static string RES_TOK_7062
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7062"); }
        }

        public static string RES_TOK_7063
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7063"); }
        }

        public static string RES_TOK_7064
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7064"); }
        }

        public static string RES_TOK_7065
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7065"); }
        }

        public static string RES_TOK_7066
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7066"); }
        }

        public static string RES_TOK_7067
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7067"); }
        }

        public static string RES_TOK_7068
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7068"); }
        }

        public static string RES_TOK_7069
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7069"); }
        }

        /// <summary>
        /// Turning one of these getters into a const or a field would change how compiled callers
        /// bind to it. Callers invoke a getter method for a property but read a field directly, or
        /// copy a constant's value into their own code, so existing names should keep the property
        /// form.
        /// </summary>
        public static string RES_TOK_707
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_707"); }
        }

        public static string RES_TOK_7070
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7070"); }
        }

        public static string RES_TOK_7071
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7071"); }
        }

        public static string RES_TOK_7072
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7072"); }
        }

        public static string RES_TOK_7073
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7073"); }
        }

        public static string RES_TOK_7074
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7074"); }
        }

        public static string RES_TOK_7075
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7075"); }
        }

        public static string RES_TOK_7076
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7076"); }
        }

        public static string RES_TOK_7077
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7077"); }
        }

        public static string RES_TOK_7078
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7078"); }
        }

        public static string RES_TOK_7079
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7079"); }
        }

        /// <summary>
        /// Debugger watch windows and tooltips evaluate property getters, so expanding RS in a
        /// debugger calls RC.GetStr once for every property it shows.
        /// </summary>
        public static string RES_TOK_708
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_708"); }
        }

        public static string RES_TOK_7080
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7080"); }
        }

        public static string RES_TOK_7081
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7081"); }
        }

        public static string RES_TOK_7082
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7082"); }
        }

        public static string RES_TOK_7083
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7083"); }
        }

        public static string RES_TOK_7084
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7084"); }
        }

        public static string RES_TOK_7085
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7085"); }
        }

        public static string RES_TOK_7086
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7086"); }
        }

        public static string RES_TOK_7087
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7087"); }
        }

        public static string RES_TOK_7088
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7088"); }
        }

        public static string RES_TOK_7089
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7089"); }
        }

        /// <summary>
        /// 709 is the last three-digit key starting with 70. It is followed by 7090 to 7099, after
        /// which the listing moves to 71.
        /// </summary>
        public static string RES_TOK_709
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_709"); }
        }

        public static string RES_TOK_7090
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7090"); }
        }

        public static string RES_TOK_7091
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7091"); }
        }

        public static string RES_TOK_7092
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7092"); }
        }

        public static string RES_TOK_7093
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7093"); }
        }

        public static string RES_TOK_7094
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7094"); }
        }

        public static string RES_TOK_7095
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7095"); }
        }

        public static string RES_TOK_7096
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7096"); }
        }

        public static string RES_TOK_7097
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7097"); }
        }

        public static string RES_TOK_7098
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7098"); }
        }

        /// <summary>
        /// 7099 closes the 70 run. Comparing "7099" with "71", the second characters '0' and '1'
        /// decide, so every key beginning "70" precedes every key beginning "71".
        /// </summary>
        public static string RES_TOK_7099
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7099"); }
        }

        /// <summary>
        /// 71 opens the second run, with the same shape as 70: one two-digit key, then ten
        /// three-digit keys 710 to 719, each followed by its ten four-digit extensions, 111
        /// properties in all.
        /// </summary>
        public static string RES_TOK_71
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_71"); }
        }

        /// <summary>
        /// As with 700, 710 is a strict prefix of 7100 and so precedes it. A key such as 7105
        /// therefore sits between 710 and 711, not after 719.
        /// </summary>
        public static string RES_TOK_710
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_710"); }
        }

        /// <summary>
        /// Keys from 7100 on have four digits and start with 71. They are passed as literal text,
        /// so the same number written with a leading zero or other padding would be a different
        /// key.
        /// </summary>
        public static string RES_TOK_7100
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7100"); }
        }

        public static string RES_TOK_7101
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7101"); }
        }

        public static string RES_TOK_7102
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7102"); }
        }

        public static string RES_TOK_7103
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7103"); }
        }

        public static string RES_TOK_7104
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7104"); }
        }

        public static string RES_TOK_7105
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7105"); }
        }

        public static string RES_TOK_7106
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7106"); }
        }

        public static string RES_TOK_7107
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7107"); }
        }

        public static string RES_TOK_7108
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7108"); }
        }

        public static string RES_TOK_7109
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7109"); }
        }

        /// <summary>
        /// Adding a second property named RES_TOK_7115 would not compile, because a member name may
        /// appear only once across all declarations of RS. Adding the same key under a new name
        /// does compile, and both properties would then forward the same string.
        /// </summary>
        public static string RES_TOK_711
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_711"); }
        }

        public static string RES_TOK_7110
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7110"); }
        }

        public static string RES_TOK_7111
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7111"); }
        }

        public static string RES_TOK_7112
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7112"); }
        }

        public static string RES_TOK_7113
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7113"); }
        }

        public static string RES_TOK_7114
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7114"); }
        }

        public static string RES_TOK_7115
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7115"); }
        }

        public static string RES_TOK_7116
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7116"); }
        }

        public static string RES_TOK_7117
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7117"); }
        }

        public static string RES_TOK_7118
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7118"); }
        }

        public static string RES_TOK_7119
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7119"); }
        }

        public static string RES_TOK_712
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_712"); }
        }

        public static string RES_TOK_7120
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7120"); }
        }

        public static string RES_TOK_7121
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7121"); }
        }

        public static string RES_TOK_7122
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7122"); }
        }

        public static string RES_TOK_7123
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7123"); }
        }

        public static string RES_TOK_7124
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7124"); }
        }

        public static string RES_TOK_7125
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7125"); }
        }

        public static string RES_TOK_7126
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7126"); }
        }

        public static string RES_TOK_7127
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7127"); }
        }

        public static string RES_TOK_7128
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7128"); }
        }

        public static string RES_TOK_7129
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7129"); }
        }

        public static string RES_TOK_713
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_713"); }
        }

        public static string RES_TOK_7130
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7130"); }
        }

        public static string RES_TOK_7131
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7131"); }
        }

        public static string RES_TOK_7132
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7132"); }
        }

        public static string RES_TOK_7133
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7133"); }
        }

        public static string RES_TOK_7134
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7134"); }
        }

        public static string RES_TOK_7135
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7135"); }
        }

        public static string RES_TOK_7136
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7136"); }
        }

        public static string RES_TOK_7137
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7137"); }
        }

        public static string RES_TOK_7138
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7138"); }
        }

        public static string RES_TOK_7139
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7139"); }
        }

        public static string RES_TOK_714
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_714"); }
        }

        public static string RES_TOK_7140
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7140"); }
        }

        public static string RES_TOK_7141
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7141"); }
        }

        public static string RES_TOK_7142
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7142"); }
        }

        public static string RES_TOK_7143
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7143"); }
        }

        public static string RES_TOK_7144
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7144"); }
        }

        public static string RES_TOK_7145
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7145"); }
        }

        public static string RES_TOK_7146
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7146"); }
        }

        public static string RES_TOK_7147
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7147"); }
        }

        public static string RES_TOK_7148
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7148"); }
        }

        public static string RES_TOK_7149
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7149"); }
        }

        public static string RES_TOK_715
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_715"); }
        }

        public static string RES_TOK_7150
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7150"); }
        }

        public static string RES_TOK_7151
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7151"); }
        }

        public static string RES_TOK_7152
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7152"); }
        }

        public static string RES_TOK_7153
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7153"); }
        }

        public static string RES_TOK_7154
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7154"); }
        }

        public static string RES_TOK_7155
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7155"); }
        }

        public static string RES_TOK_7156
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7156"); }
        }

        public static string RES_TOK_7157
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7157"); }
        }

        public static string RES_TOK_7158
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7158"); }
        }

        public static string RES_TOK_7159
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7159"); }
        }

        public static string RES_TOK_716
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_716"); }
        }

        public static string RES_TOK_7160
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7160"); }
        }

        public static string RES_TOK_7161
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7161"); }
        }

        public static string RES_TOK_7162
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7162"); }
        }

        public static string RES_TOK_7163
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7163"); }
        }

        public static string RES_TOK_7164
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7164"); }
        }

        public static string RES_TOK_7165
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7165"); }
        }

        public static string RES_TOK_7166
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7166"); }
        }

        public static string RES_TOK_7167
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7167"); }
        }

        public static string RES_TOK_7168
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7168"); }
        }

        public static string RES_TOK_7169
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7169"); }
        }

        public static string RES_TOK_717
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_717"); }
        }

        public static string RES_TOK_7170
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7170"); }
        }

        public static string RES_TOK_7171
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7171"); }
        }

        public static string RES_TOK_7172
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7172"); }
        }

        public static string RES_TOK_7173
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7173"); }
        }

        public static string RES_TOK_7174
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7174"); }
        }

        public static string RES_TOK_7175
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7175"); }
        }

        public static string RES_TOK_7176
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7176"); }
        }

        public static string RES_TOK_7177
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7177"); }
        }

        public static string RES_TOK_7178
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7178"); }
        }

        public static string RES_TOK_7179
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7179"); }
        }

        public static string RES_TOK_718
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_718"); }
        }

        public static string RES_TOK_7180
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7180"); }
        }

        public static string RES_TOK_7181
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7181"); }
        }

        public static string RES_TOK_7182
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7182"); }
        }

        public static string RES_TOK_7183
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7183"); }
        }

        public static string RES_TOK_7184
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7184"); }
        }

        public static string RES_TOK_7185
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7185"); }
        }

        public static string RES_TOK_7186
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7186"); }
        }

        public static string RES_TOK_7187
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7187"); }
        }

        public static string RES_TOK_7188
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7188"); }
        }

        public static string RES_TOK_7189
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7189"); }
        }

        public static string RES_TOK_719
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_719"); }
        }

        public static string RES_TOK_7190
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7190"); }
        }

        public static string RES_TOK_7191
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7191"); }
        }

        public static string RES_TOK_7192
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7192"); }
        }

        public static string RES_TOK_7193
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7193"); }
        }

        public static string RES_TOK_7194
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7194"); }
        }

        public static string RES_TOK_7195
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7195"); }
        }

        public static string RES_TOK_7196
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7196"); }
        }

        public static string RES_TOK_7197
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7197"); }
        }

        public static string RES_TOK_7198
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7198"); }
        }

        public static string RES_TOK_7199
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7199"); }
        }

        /// <summary>
        /// 72 opens the last and shorter run: 720 to 724 with full ten-key extensions, then 725
        /// with only 7250 to 7252. That gives 60 properties, against 111 for each of the 70 and 71
        /// runs.
        /// </summary>
        public static string RES_TOK_72
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_72"); }
        }

        /// <summary>
        /// Ordering check: comparing "7199" with "72" is decided by the second characters '1' and
        /// '2', so the whole 71 run precedes 72.
        /// </summary>
        public static string RES_TOK_720
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_720"); }
        }

        /// <summary>
        /// Callers reach these values as RS.RES_TOK_7200 and so on. RS is static, has no instances
        /// and declares no initialisation here, so nothing in this class must run before the first
        /// read.
        /// </summary>
        public static string RES_TOK_7200
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7200"); }
        }

        public static string RES_TOK_7201
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7201"); }
        }

        public static string RES_TOK_7202
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7202"); }
        }

        public static string RES_TOK_7203
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7203"); }
        }

        public static string RES_TOK_7204
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7204"); }
        }

        public static string RES_TOK_7205
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7205"); }
        }

        public static string RES_TOK_7206
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7206"); }
        }

        public static string RES_TOK_7207
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7207"); }
        }

        public static string RES_TOK_7208
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7208"); }
        }

        public static string RES_TOK_7209
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7209"); }
        }

        public static string RES_TOK_721
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_721"); }
        }

        public static string RES_TOK_7210
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7210"); }
        }

        public static string RES_TOK_7211
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7211"); }
        }

        public static string RES_TOK_7212
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7212"); }
        }

        public static string RES_TOK_7213
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7213"); }
        }

        public static string RES_TOK_7214
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7214"); }
        }

        public static string RES_TOK_7215
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7215"); }
        }

        public static string RES_TOK_7216
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7216"); }
        }

        public static string RES_TOK_7217
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7217"); }
        }

        public static string RES_TOK_7218
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7218"); }
        }

        public static string RES_TOK_7219
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7219"); }
        }

        public static string RES_TOK_722
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_722"); }
        }

        public static string RES_TOK_7220
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7220"); }
        }

        public static string RES_TOK_7221
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7221"); }
        }

        public static string RES_TOK_7222
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7222"); }
        }

        public static string RES_TOK_7223
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7223"); }
        }

        public static string RES_TOK_7224
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7224"); }
        }

        public static string RES_TOK_7225
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7225"); }
        }

        public static string RES_TOK_7226
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7226"); }
        }

        public static string RES_TOK_7227
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7227"); }
        }

        public static string RES_TOK_7228
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7228"); }
        }

        public static string RES_TOK_7229
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7229"); }
        }

        public static string RES_TOK_723
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_723"); }
        }

        public static string RES_TOK_7230
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7230"); }
        }

        public static string RES_TOK_7231
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7231"); }
        }

        public static string RES_TOK_7232
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7232"); }
        }

        public static string RES_TOK_7233
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7233"); }
        }

        public static string RES_TOK_7234
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7234"); }
        }

        public static string RES_TOK_7235
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7235"); }
        }

        public static string RES_TOK_7236
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7236"); }
        }

        public static string RES_TOK_7237
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7237"); }
        }

        public static string RES_TOK_7238
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7238"); }
        }

        public static string RES_TOK_7239
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7239"); }
        }

        /// <summary>
        /// 724 and its extensions 7240 to 7249 form the last complete block of ten. "7249" sorts
        /// before "725" because '4' is less than '5' at the third character.
        /// </summary>
        public static string RES_TOK_724
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_724"); }
        }

        public static string RES_TOK_7240
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7240"); }
        }

        public static string RES_TOK_7241
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7241"); }
        }

        public static string RES_TOK_7242
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7242"); }
        }

        public static string RES_TOK_7243
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7243"); }
        }

        public static string RES_TOK_7244
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7244"); }
        }

        public static string RES_TOK_7245
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7245"); }
        }

        public static string RES_TOK_7246
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7246"); }
        }

        public static string RES_TOK_7247
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7247"); }
        }

        public static string RES_TOK_7248
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7248"); }
        }

        public static string RES_TOK_7249
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7249"); }
        }

        /// <summary>
        /// 725 is a prefix of 7250, 7251 and 7252, so it comes first. Unlike the earlier
        /// three-digit keys it has only three extensions here, because the listing ends at 7252.
        /// </summary>
        public static string RES_TOK_725
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_725"); }
        }

        public static string RES_TOK_7250
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7250"); }
        }

        public static string RES_TOK_7251
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7251"); }
        }

        /// <summary>
        /// 7252 is the last key in text order here; RES_TOK_7253 or RES_TOK_726 would sort after
        /// it. A new property placed after this one must stay above the warning restore below.
        /// Otherwise, lacking an XML documentation comment, it raises the 1591 warning that the
        /// disable at the top suppresses for every member in between.
        /// </summary>
        public static string RES_TOK_7252
        {
	        get { return global::Jalterel.Core.ResourceStrings.RC.GetStr("RES_TOK_7252"); }
        }

#pragma warning restore 1591
	}
	#endregion
}
