#pragma warning disable

using System;
using Core.Sys;

namespace Core.Rpt.Res
{
	public static partial class RS
	{
		/// <summary>
		/// Each getter is one expression, and the string literal it passes to RC.GetStr is spelled
		/// exactly like the property name, so RES_TOK_594 asks for key "RES_TOK_594". Renaming the
		/// property without editing the literal keeps the old key. Editing only the literal makes
		/// the same property fetch a different entry, so the two must change together. The getter
		/// does no null check of its own, so the [NotNull] promise to callers holds only as far as
		/// RC.GetStr's result does.
		/// </summary>
		[NotNull]
		public static String RES_TOK_594 { get { return RC.GetStr("RES_TOK_594"); } }
		/// <summary>
		/// RES_TOK_5940 follows RES_TOK_594 because, under ordinal comparison, a name that is a
		/// prefix of another sorts first. The ten keys RES_TOK_5940 through RES_TOK_5949 therefore
		/// come before RES_TOK_595.
		/// </summary>
		[NotNull]
		public static String RES_TOK_5940 { get { return RC.GetStr("RES_TOK_5940"); } }
		/// <summary>
		/// No backing field exists, so reading RS.RES_TOK_5941 twice calls RC.GetStr twice. A
		/// caller that needs one stable value across a loop or a comparison has to hold it in a
		/// local.
		/// </summary>
		[NotNull]
		public static String RES_TOK_5941 { get { return RC.GetStr("RES_TOK_5941"); } }
		[NotNull]
		public static String RES_TOK_5942 { get { return RC.GetStr("RES_TOK_5942"); } }
		[NotNull]
		public static String RES_TOK_5943 { get { return RC.GetStr("RES_TOK_5943"); } }
		[NotNull]
		public static String RES_TOK_5944 { get { return RC.GetStr("RES_TOK_5944"); } }
		[NotNull]
		public static String RES_TOK_5945 { get { return RC.GetStr("RES_TOK_5945"); } }
		[NotNull]
		public static String RES_TOK_5946 { get { return RC.GetStr("RES_TOK_5946"); } }
		[NotNull]
		public static String RES_TOK_5947 { get { return RC.GetStr("RES_TOK_5947"); } }
		[NotNull]
		public static String RES_TOK_5948 { get { return RC.GetStr("RES_TOK_5948"); } }
		[NotNull]
		public static String RES_TOK_5949 { get { return RC.GetStr("RES_TOK_5949"); } }
		/// <summary>
		/// RES_TOK_595 comes after RES_TOK_5949 because the digit parts "5949" and "595" agree on
		/// "59" and then differ, with '4' below '5'. The same pattern repeats for 596 through 599,
		/// each followed by its ten four-digit extensions.
		/// </summary>
		[NotNull]
		public static String RES_TOK_595 { get { return RC.GetStr("RES_TOK_595"); } }
		[NotNull]
		public static String RES_TOK_5950 { get { return RC.GetStr("RES_TOK_5950"); } }
		[NotNull]
		public static String RES_TOK_5951 { get { return RC.GetStr("RES_TOK_5951"); } }
		[NotNull]
		public static String RES_TOK_5952 { get { return RC.GetStr("RES_TOK_5952"); } }
		[NotNull]
		public static String RES_TOK_5953 { get { return RC.GetStr("RES_TOK_5953"); } }
		[NotNull]
		public static String RES_TOK_5954 { get { return RC.GetStr("RES_TOK_5954"); } }
		[NotNull]
		public static String RES_TOK_5955 { get { return RC.GetStr("RES_TOK_5955"); } }
		[NotNull]
		public static String RES_TOK_5956 { get { return RC.GetStr("RES_TOK_5956"); } }
		[NotNull]
		public static String RES_TOK_5957 { get { return RC.GetStr("RES_TOK_5957"); } }
		[NotNull]
		public static String RES_TOK_5958 { get { return RC.GetStr("RES_TOK_5958"); } }
		[NotNull]
		public static String RES_TOK_5959 { get { return RC.GetStr("RES_TOK_5959"); } }
		[NotNull]
		public static String RES_TOK_596 { get { return RC.GetStr("RES_TOK_596"); } }
		[NotNull]
		public static String RES_TOK_5960 { get { return RC.GetStr("RES_TOK_5960"); } }
		[NotNull]
		public static String RES_TOK_5961 { get { return RC.GetStr("RES_TOK_5961"); } }
		[NotNull]
		public static String RES_TOK_5962 { get { return RC.GetStr("RES_TOK_5962"); } }
		[NotNull]
		public static String RES_TOK_5963 { get { return RC.GetStr("RES_TOK_5963"); } }
		[NotNull]
		public static String RES_TOK_5964 { get { return RC.GetStr("RES_TOK_5964"); } }
		[NotNull]
		public static String RES_TOK_5965 { get { return RC.GetStr("RES_TOK_5965"); } }
		[NotNull]
		public static String RES_TOK_5966 { get { return RC.GetStr("RES_TOK_5966"); } }
		[NotNull]
		public static String RES_TOK_5967 { get { return RC.GetStr("RES_TOK_5967"); } }
		[NotNull]
		public static String RES_TOK_5968 { get { return RC.GetStr("RES_TOK_5968"); } }
		[NotNull]
		public static String RES_TOK_5969 { get { return RC.GetStr("RES_TOK_5969"); } }
		[NotNull]
		public static String RES_TOK_597 { get { return RC.GetStr("RES_TOK_597"); } }
		[NotNull]
		public static String RES_TOK_5970 { get { return RC.GetStr("RES_TOK_5970"); } }
		[NotNull]
		public static String RES_TOK_5971 { get { return RC.GetStr("RES_TOK_5971"); } }
		[NotNull]
		public static String RES_TOK_5972 { get { return RC.GetStr("RES_TOK_5972"); } }
		[NotNull]
		public static String RES_TOK_5973 { get { return RC.GetStr("RES_TOK_5973"); } }
		[NotNull]
		public static String RES_TOK_5974 { get { return RC.GetStr("RES_TOK_5974"); } }
		[NotNull]
		public static String RES_TOK_5975 { get { return RC.GetStr("RES_TOK_5975"); } }
		[NotNull]
		public static String RES_TOK_5976 { get { return RC.GetStr("RES_TOK_5976"); } }
		[NotNull]
		public static String RES_TOK_5977 { get { return RC.GetStr("RES_TOK_5977"); } }
		[NotNull]
		public static String RES_TOK_5978 { get { return RC.GetStr("RES_TOK_5978"); } }
		[NotNull]
		public static String RES_TOK_5979 { get { return RC.GetStr("RES_TOK_5979"); } }
		[NotNull]
		public static String RES_TOK_598 { get { return RC.GetStr("RES_TOK_598"); } }
		[NotNull]
		public static String RES_TOK_5980 { get { return RC.GetStr("RES_TOK_5980"); } }
		[NotNull]
		public static String RES_TOK_5981 { get { return RC.GetStr("RES_TOK_5981"); } }
		[NotNull]
		public static String RES_TOK_5982 { get { return RC.GetStr("RES_TOK_5982"); } }
		[NotNull]
		public static String RES_TOK_5983 { get { return RC.GetStr("RES_TOK_5983"); } }
		[NotNull]
		public static String RES_TOK_5984 { get { return RC.GetStr("RES_TOK_5984"); } }
		[NotNull]
		public static String RES_TOK_5985 { get { return RC.GetStr("RES_TOK_5985"); } }
		[NotNull]
		public static String RES_TOK_5986 { get { return RC.GetStr("RES_TOK_5986"); } }
		[NotNull]
		public static String RES_TOK_5987 { get { return RC.GetStr("RES_TOK_5987"); } }
		[NotNull]
		public static String RES_TOK_5988 { get { return RC.GetStr("RES_TOK_5988"); } }
		[NotNull]
		public static String RES_TOK_5989 { get { return RC.GetStr("RES_TOK_5989"); } }
		/// <summary>
		/// RES_TOK_599 and its extensions RES_TOK_5990 to RES_TOK_5999 close the 59x run. The next
		/// name in ordinal order is RES_TOK_6, since '5' sorts below '6' at the first digit.
		/// </summary>
		[NotNull]
		public static String RES_TOK_599 { get { return RC.GetStr("RES_TOK_599"); } }
		[NotNull]
		public static String RES_TOK_5990 { get { return RC.GetStr("RES_TOK_5990"); } }
		[NotNull]
		public static String RES_TOK_5991 { get { return RC.GetStr("RES_TOK_5991"); } }
		[NotNull]
		public static String RES_TOK_5992 { get { return RC.GetStr("RES_TOK_5992"); } }
		[NotNull]
		public static String RES_TOK_5993 { get { return RC.GetStr("RES_TOK_5993"); } }
		[NotNull]
		public static String RES_TOK_5994 { get { return RC.GetStr("RES_TOK_5994"); } }
		[NotNull]
		public static String RES_TOK_5995 { get { return RC.GetStr("RES_TOK_5995"); } }
		[NotNull]
		public static String RES_TOK_5996 { get { return RC.GetStr("RES_TOK_5996"); } }
		[NotNull]
		public static String RES_TOK_5997 { get { return RC.GetStr("RES_TOK_5997"); } }
		[NotNull]
		public static String RES_TOK_5998 { get { return RC.GetStr("RES_TOK_5998"); } }
		[NotNull]
		public static String RES_TOK_5999 { get { return RC.GetStr("RES_TOK_5999"); } }
		/// <summary>
		/// RES_TOK_6 is placed here, not at the head of a numeric sequence, because the list is
		/// ordered as text rather than as numbers: "6" sorts after "5999" and before "60".
		/// </summary>
		[NotNull]
		public static String RES_TOK_6 { get { return RC.GetStr("RES_TOK_6"); } }
		/// <summary>
		/// RES_TOK_60 has "6" as a prefix, so it sorts right after RES_TOK_6. It is itself a prefix
		/// of "600", which follows it.
		/// </summary>
		[NotNull]
		public static String RES_TOK_60 { get { return RC.GetStr("RES_TOK_60"); } }
		/// <summary>
		/// From RES_TOK_600 on, each three-digit key is followed by its four-digit extensions
		/// before the next three-digit key. For example, RES_TOK_600 is followed by RES_TOK_6000,
		/// RES_TOK_6001 and so on, and only then by RES_TOK_601.
		/// </summary>
		[NotNull]
		public static String RES_TOK_600 { get { return RC.GetStr("RES_TOK_600"); } }
		/// <summary>
		/// The return type String resolves through the using System directive to System.String.
		/// That is the same type as the C# keyword string, so callers may assign these values to a
		/// variable declared with either spelling.
		/// </summary>
		[NotNull]
		public static String RES_TOK_6000 { get { return RC.GetStr("RES_TOK_6000"); } }
		[NotNull]
		public static String RES_TOK_6001 { get { return RC.GetStr("RES_TOK_6001"); } }
		[NotNull]
		public static String RES_TOK_6002 { get { return RC.GetStr("RES_TOK_6002"); } }
		[NotNull]
		public static String RES_TOK_6003 { get { return RC.GetStr("RES_TOK_6003"); } }
		[NotNull]
		public static String RES_TOK_6005 { get { return RC.GetStr("RES_TOK_6005"); } }
		[NotNull]
		public static String RES_TOK_6006 { get { return RC.GetStr("RES_TOK_6006"); } }
		[NotNull]
		public static String RES_TOK_6007 { get { return RC.GetStr("RES_TOK_6007"); } }
		[NotNull]
		public static String RES_TOK_6008 { get { return RC.GetStr("RES_TOK_6008"); } }
		[NotNull]
		public static String RES_TOK_6009 { get { return RC.GetStr("RES_TOK_6009"); } }
		/// <summary>
		/// RES_TOK_601 sorts after RES_TOK_6009 because "601" and "6009" first differ at the third
		/// character, where '1' exceeds '0'.
		/// </summary>
		[NotNull]
		public static String RES_TOK_601 { get { return RC.GetStr("RES_TOK_601"); } }
		[NotNull]
		public static String RES_TOK_6010 { get { return RC.GetStr("RES_TOK_6010"); } }
		[NotNull]
		public static String RES_TOK_6011 { get { return RC.GetStr("RES_TOK_6011"); } }
		[NotNull]
		public static String RES_TOK_6012 { get { return RC.GetStr("RES_TOK_6012"); } }
		[NotNull]
		public static String RES_TOK_6013 { get { return RC.GetStr("RES_TOK_6013"); } }
		[NotNull]
		public static String RES_TOK_6014 { get { return RC.GetStr("RES_TOK_6014"); } }
		[NotNull]
		public static String RES_TOK_6015 { get { return RC.GetStr("RES_TOK_6015"); } }
		[NotNull]
		public static String RES_TOK_6016 { get { return RC.GetStr("RES_TOK_6016"); } }
		[NotNull]
		public static String RES_TOK_6017 { get { return RC.GetStr("RES_TOK_6017"); } }
		[NotNull]
		public static String RES_TOK_6018 { get { return RC.GetStr("RES_TOK_6018"); } }
		[NotNull]
		public static String RES_TOK_6019 { get { return RC.GetStr("RES_TOK_6019"); } }
		[NotNull]
		public static String RES_TOK_602 { get { return RC.GetStr("RES_TOK_602"); } }
		[NotNull]
		public static String RES_TOK_6020 { get { return RC.GetStr("RES_TOK_6020"); } }
		[NotNull]
		public static String RES_TOK_6021 { get { return RC.GetStr("RES_TOK_6021"); } }
		[NotNull]
		public static String RES_TOK_6022 { get { return RC.GetStr("RES_TOK_6022"); } }
		[NotNull]
		public static String RES_TOK_6023 { get { return RC.GetStr("RES_TOK_6023"); } }
		[NotNull]
		public static String RES_TOK_6024 { get { return RC.GetStr("RES_TOK_6024"); } }
		[NotNull]
		public static String RES_TOK_6025 { get { return RC.GetStr("RES_TOK_6025"); } }
		[NotNull]
		public static String RES_TOK_6026 { get { return RC.GetStr("RES_TOK_6026"); } }
		[NotNull]
		public static String RES_TOK_6027 { get { return RC.GetStr("RES_TOK_6027"); } }
		[NotNull]
		public static String RES_TOK_6028 { get { return RC.GetStr("RES_TOK_6028"); } }
		[NotNull]
		public static String RES_TOK_6029 { get { return RC.GetStr("RES_TOK_6029"); } }
		[NotNull]
		public static String RES_TOK_603 { get { return RC.GetStr("RES_TOK_603"); } }
		[NotNull]
		public static String RES_TOK_6030 { get { return RC.GetStr("RES_TOK_6030"); } }
		[NotNull]
		public static String RES_TOK_6031 { get { return RC.GetStr("RES_TOK_6031"); } }
		[NotNull]
		public static String RES_TOK_6032 { get { return RC.GetStr("RES_TOK_6032"); } }
		[NotNull]
		public static String RES_TOK_6033 { get { return RC.GetStr("RES_TOK_6033"); } }
		[NotNull]
		public static String RES_TOK_6034 { get { return RC.GetStr("RES_TOK_6034"); } }
		[NotNull]
		public static String RES_TOK_6035 { get { return RC.GetStr("RES_TOK_6035"); } }
		[NotNull]
		public static String RES_TOK_6036 { get { return RC.GetStr("RES_TOK_6036"); } }
		[NotNull]
		public static String RES_TOK_6037 { get { return RC.GetStr("RES_TOK_6037"); } }
		[NotNull]
		public static String RES_TOK_6038 { get { return RC.GetStr("RES_TOK_6038"); } }
		[NotNull]
		public static String RES_TOK_6039 { get { return RC.GetStr("RES_TOK_6039"); } }
		[NotNull]
		public static String RES_TOK_604 { get { return RC.GetStr("RES_TOK_604"); } }
		[NotNull]
		public static String RES_TOK_6040 { get { return RC.GetStr("RES_TOK_6040"); } }
		[NotNull]
		public static String RES_TOK_6041 { get { return RC.GetStr("RES_TOK_6041"); } }
		[NotNull]
		public static String RES_TOK_6042 { get { return RC.GetStr("RES_TOK_6042"); } }
		[NotNull]
		public static String RES_TOK_6043 { get { return RC.GetStr("RES_TOK_6043"); } }
		[NotNull]
		public static String RES_TOK_6044 { get { return RC.GetStr("RES_TOK_6044"); } }
		[NotNull]
		public static String RES_TOK_6045 { get { return RC.GetStr("RES_TOK_6045"); } }
		[NotNull]
		public static String RES_TOK_6046 { get { return RC.GetStr("RES_TOK_6046"); } }
		[NotNull]
		public static String RES_TOK_6047 { get { return RC.GetStr("RES_TOK_6047"); } }
		[NotNull]
		public static String RES_TOK_6048 { get { return RC.GetStr("RES_TOK_6048"); } }
		[NotNull]
		public static String RES_TOK_6049 { get { return RC.GetStr("RES_TOK_6049"); } }
		[NotNull]
		public static String RES_TOK_605 { get { return RC.GetStr("RES_TOK_605"); } }
		[NotNull]
		public static String RES_TOK_6050 { get { return RC.GetStr("RES_TOK_6050"); } }
		[NotNull]
		public static String RES_TOK_6051 { get { return RC.GetStr("RES_TOK_6051"); } }
		[NotNull]
		public static String RES_TOK_6052 { get { return RC.GetStr("RES_TOK_6052"); } }
		[NotNull]
		public static String RES_TOK_6053 { get { return RC.GetStr("RES_TOK_6053"); } }
		[NotNull]
		public static String RES_TOK_6054 { get { return RC.GetStr("RES_TOK_6054"); } }
		[NotNull]
		public static String RES_TOK_6055 { get { return RC.GetStr("RES_TOK_6055"); } }
		[NotNull]
		public static String RES_TOK_6056 { get { return RC.GetStr("RES_TOK_6056"); } }
		[NotNull]
		public static String RES_TOK_6057 { get { return RC.GetStr("RES_TOK_6057"); } }
		[NotNull]
		public static String RES_TOK_6058 { get { return RC.GetStr("RES_TOK_6058"); } }
		[NotNull]
		public static String RES_TOK_6059 { get { return RC.GetStr("RES_TOK_6059"); } }
		[NotNull]
		public static String RES_TOK_606 { get { return RC.GetStr("RES_TOK_606"); } }
		[NotNull]
		public static String RES_TOK_6060 { get { return RC.GetStr("RES_TOK_6060"); } }
		[NotNull]
		public static String RES_TOK_6061 { get { return RC.GetStr("RES_TOK_6061"); } }
		[NotNull]
		public static String RES_TOK_6062 { get { return RC.GetStr("RES_TOK_6062"); } }
		[NotNull]
		public static String RES_TOK_6063 { get { return RC.GetStr("RES_TOK_6063"); } }
		[NotNull]
		public static String RES_TOK_6064 { get { return RC.GetStr("RES_TOK_6064"); } }
		[NotNull]
		public static String RES_TOK_6065 { get { return RC.GetStr("RES_TOK_6065"); } }
		[NotNull]
		public static String RES_TOK_6066 { get { return RC.GetStr("RES_TOK_6066"); } }
		[NotNull]
		public static String RES_TOK_6067 { get { return RC.GetStr("RES_TOK_6067"); } }
		[NotNull]
		public static String RES_TOK_6068 { get { return RC.GetStr("RES_TOK_6068"); } }
		[NotNull]
		public static String RES_TOK_6069 { get { return RC.GetStr("RES_TOK_6069"); } }
		/// <summary>
		/// Each property has only a getter, so an assignment such as RS.RES_TOK_607 = "x" does not
		/// compile. Changing the text a caller sees means changing what RC.GetStr returns for the
		/// key "RES_TOK_607".
		/// </summary>
		[NotNull]
		public static String RES_TOK_607 { get { return RC.GetStr("RES_TOK_607"); } }
		[NotNull]
		public static String RES_TOK_6070 { get { return RC.GetStr("RES_TOK_6070"); } }
		[NotNull]
		public static String RES_TOK_6071 { get { return RC.GetStr("RES_TOK_6071"); } }
		[NotNull]
		public static String RES_TOK_6072 { get { return RC.GetStr("RES_TOK_6072"); } }
		[NotNull]
		public static String RES_TOK_6073 { get { return RC.GetStr("RES_TOK_6073"); } }
		[NotNull]
		public static String RES_TOK_6074 { get { return RC.GetStr("RES_TOK_6074"); } }
		[NotNull]
		public static String RES_TOK_6075 { get { return RC.GetStr("RES_TOK_6075"); } }
		[NotNull]
		public static String RES_TOK_6076 { get { return RC.GetStr("RES_TOK_6076"); } }
		[NotNull]
		public static String RES_TOK_6077 { get { return RC.GetStr("RES_TOK_6077"); } }
		[NotNull]
		public static String RES_TOK_6078 { get { return RC.GetStr("RES_TOK_6078"); } }
		[NotNull]
		public static String RES_TOK_6079 { get { return RC.GetStr("RES_TOK_6079"); } }
		[NotNull]
		public static String RES_TOK_608 { get { return RC.GetStr("RES_TOK_608"); } }
		[NotNull]
		public static String RES_TOK_6080 { get { return RC.GetStr("RES_TOK_6080"); } }
		[NotNull]
		public static String RES_TOK_6081 { get { return RC.GetStr("RES_TOK_6081"); } }
		[NotNull]
		public static String RES_TOK_6082 { get { return RC.GetStr("RES_TOK_6082"); } }
		[NotNull]
		public static String RES_TOK_6083 { get { return RC.GetStr("RES_TOK_6083"); } }
		[NotNull]
		public static String RES_TOK_6084 { get { return RC.GetStr("RES_TOK_6084"); } }
		[NotNull]
		public static String RES_TOK_6085 { get { return RC.GetStr("RES_TOK_6085"); } }
		[NotNull]
		public static String RES_TOK_6086 { get { return RC.GetStr("RES_TOK_6086"); } }
		[NotNull]
		public static String RES_TOK_6087 { get { return RC.GetStr("RES_TOK_6087"); } }
		[NotNull]
		public static String RES_TOK_6088 { get { return RC.GetStr("RES_TOK_6088"); } }
		[NotNull]
		public static String RES_TOK_6089 { get { return RC.GetStr("RES_TOK_6089"); } }
		/// <summary>
		/// RES_TOK_609 and its extensions 6090 to 6099 form the last 60x group. The name that
		/// follows RES_TOK_6099 is RES_TOK_61, not RES_TOK_610.
		/// </summary>
		[NotNull]
		public static String RES_TOK_609 { get { return RC.GetStr("RES_TOK_609"); } }
		[NotNull]
		public static String RES_TOK_6090 { get { return RC.GetStr("RES_TOK_6090"); } }
		[NotNull]
		public static String RES_TOK_6091 { get { return RC.GetStr("RES_TOK_6091"); } }
		[NotNull]
		public static String RES_TOK_6092 { get { return RC.GetStr("RES_TOK_6092"); } }
		[NotNull]
		public static String RES_TOK_6093 { get { return RC.GetStr("RES_TOK_6093"); } }
		[NotNull]
		public static String RES_TOK_6094 { get { return RC.GetStr("RES_TOK_6094"); } }
		[NotNull]
		public static String RES_TOK_6095 { get { return RC.GetStr("RES_TOK_6095"); } }
		[NotNull]
		public static String RES_TOK_6096 { get { return RC.GetStr("RES_TOK_6096"); } }
		[NotNull]
		public static String RES_TOK_6097 { get { return RC.GetStr("RES_TOK_6097"); } }
		[NotNull]
		public static String RES_TOK_6098 { get { return RC.GetStr("RES_TOK_6098"); } }
		[NotNull]
		public static String RES_TOK_6099 { get { return RC.GetStr("RES_TOK_6099"); } }
		/// <summary>
		/// RES_TOK_61 lands after RES_TOK_6099 because "61" and "6099" differ at the second
		/// character, '1' against '0'. As a result, every 60x key, whether three or four digits,
		/// comes before it.
		/// </summary>
		[NotNull]
		public static String RES_TOK_61 { get { return RC.GetStr("RES_TOK_61"); } }
		/// <summary>
		/// RES_TOK_610 follows RES_TOK_61 as its one-digit extension. Its own four-digit
		/// extensions, 6100 to 6109, come before RES_TOK_611.
		/// </summary>
		[NotNull]
		public static String RES_TOK_610 { get { return RC.GetStr("RES_TOK_610"); } }
		[NotNull]
		public static String RES_TOK_6100 { get { return RC.GetStr("RES_TOK_6100"); } }
		[NotNull]
		public static String RES_TOK_6101 { get { return RC.GetStr("RES_TOK_6101"); } }
		[NotNull]
		public static String RES_TOK_6102 { get { return RC.GetStr("RES_TOK_6102"); } }
		[NotNull]
		public static String RES_TOK_6103 { get { return RC.GetStr("RES_TOK_6103"); } }
		[NotNull]
		public static String RES_TOK_6104 { get { return RC.GetStr("RES_TOK_6104"); } }
		[NotNull]
		public static String RES_TOK_6105 { get { return RC.GetStr("RES_TOK_6105"); } }
		[NotNull]
		public static String RES_TOK_6106 { get { return RC.GetStr("RES_TOK_6106"); } }
		[NotNull]
		public static String RES_TOK_6107 { get { return RC.GetStr("RES_TOK_6107"); } }
		[NotNull]
		public static String RES_TOK_6108 { get { return RC.GetStr("RES_TOK_6108"); } }
		[NotNull]
		public static String RES_TOK_6109 { get { return RC.GetStr("RES_TOK_6109"); } }
		/// <summary>
		/// RES_TOK_611 follows RES_TOK_6109 because "611" and "6109" differ at the third character,
		/// where '1' exceeds '0'. Its extensions 6110 to 6119 then follow in order.
		/// </summary>
		[NotNull]
		public static String RES_TOK_611 { get { return RC.GetStr("RES_TOK_611"); } }
		[NotNull]
		public static String RES_TOK_6110 { get { return RC.GetStr("RES_TOK_6110"); } }
		[NotNull]
		public static String RES_TOK_6111 { get { return RC.GetStr("RES_TOK_6111"); } }
		[NotNull]
		public static String RES_TOK_6112 { get { return RC.GetStr("RES_TOK_6112"); } }
		[NotNull]
		public static String RES_TOK_6113 { get { return RC.GetStr("RES_TOK_6113"); } }
		[NotNull]
		public static String RES_TOK_6114 { get { return RC.GetStr("RES_TOK_6114"); } }
		[NotNull]
		public static String RES_TOK_6115 { get { return RC.GetStr("RES_TOK_6115"); } }
		[NotNull]
		public static String RES_TOK_6116 { get { return RC.GetStr("RES_TOK_6116"); } }
		[NotNull]
		public static String RES_TOK_6117 { get { return RC.GetStr("RES_TOK_6117"); } }
		[NotNull]
		public static String RES_TOK_6118 { get { return RC.GetStr("RES_TOK_6118"); } }
		[NotNull]
		public static String RES_TOK_6119 { get { return RC.GetStr("RES_TOK_6119"); } }
		/// <summary>
		/// RES_TOK_612 is the last entry, since "612" follows "6119" where the third character '2'
		/// exceeds '1'. A key added later belongs where ordinal comparison places it; for example,
		/// a new RES_TOK_6120 would go directly after this property.
		/// </summary>
		[NotNull]
		public static String RES_TOK_612 { get { return RC.GetStr("RES_TOK_612"); } }
	} //class
} //ns

#region boilerplate

#pragma warning restore

#endregion
