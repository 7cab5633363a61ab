/*
 * Exposes read-only static string properties, each passing a fixed key to RC.GetStr and returning
 * whatever that call yields. Each key literal is the exact text of its property's name, so reading
 * RS.RES_TOK_19050 calls RC.GetStr("RES_TOK_19050"). Nothing is stored in this part of the class,
 * so every read repeats the call and reflects what RC.GetStr returns at that moment. Members are
 * ordered by comparing their names as text, not by numeric value, which is why shorter names such
 * as RES_TOK_1902 and RES_TOK_191 sit among the five-digit ones.
 */
using System.Resources;

using Core.Sys;

namespace Core.Rpt.Res
{
	public static partial class RS
	{

		/// <summary>
		/// Every member below follows this pattern: a [NotNull] mark on the property, and a getter
		/// that makes one call whose argument must match the property name character for character.
		/// Renaming the property breaks callers at compile time, but changing only the literal
		/// still compiles and silently requests a different key.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19013 { get { return RC.GetStr( "RES_TOK_19013" ); } }

		/// <summary>
		/// RS is static and partial, so these properties are reached only through the type name.
		/// Declaring any of these names again in another part of RS would be a duplicate-member
		/// compile error.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19014 { get { return RC.GetStr( "RES_TOK_19014" ); } }

		[NotNull]
		public static string RES_TOK_19015 { get { return RC.GetStr( "RES_TOK_19015" ); } }

		[NotNull]
		public static string RES_TOK_19016 { get { return RC.GetStr( "RES_TOK_19016" ); } }

		[NotNull]
		public static string RES_TOK_19017 { get { return RC.GetStr( "RES_TOK_19017" ); } }

		[NotNull]
		public static string RES_TOK_19018 { get { return RC.GetStr( "RES_TOK_19018" ); } }

		[NotNull]
		public static string RES_TOK_19019 { get { return RC.GetStr( "RES_TOK_19019" ); } }

		/// <summary>
		/// RES_TOK_1902 lands after RES_TOK_19019 because the names are compared as text. After the
		/// shared "190", the character '1' in 19019 is below '2', so 19019 comes first. "1902" is
		/// also a prefix of "19020", and the shorter name sorts ahead of it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1902 { get { return RC.GetStr( "RES_TOK_1902" ); } }

		[NotNull]
		public static string RES_TOK_19020 { get { return RC.GetStr( "RES_TOK_19020" ); } }

		[NotNull]
		public static string RES_TOK_19021 { get { return RC.GetStr( "RES_TOK_19021" ); } }

		[NotNull]
		public static string RES_TOK_19022 { get { return RC.GetStr( "RES_TOK_19022" ); } }

		[NotNull]
		public static string RES_TOK_19023 { get { return RC.GetStr( "RES_TOK_19023" ); } }

		[NotNull]
		public static string RES_TOK_19024 { get { return RC.GetStr( "RES_TOK_19024" ); } }

		[NotNull]
		public static string RES_TOK_19025 { get { return RC.GetStr( "RES_TOK_19025" ); } }

		[NotNull]
		public static string RES_TOK_19026 { get { return RC.GetStr( "RES_TOK_19026" ); } }

		[NotNull]
		public static string RES_TOK_19027 { get { return RC.GetStr( "RES_TOK_19027" ); } }

		[NotNull]
		public static string RES_TOK_19028 { get { return RC.GetStr( "RES_TOK_19028" ); } }

		[NotNull]
		public static string RES_TOK_19029 { get { return RC.GetStr( "RES_TOK_19029" ); } }

		/// <summary>
		/// The text order repeats here: "19029" precedes "1903" because its fourth digit 2 is below
		/// 3, and "1903" precedes "19030" because it is that name's prefix.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1903 { get { return RC.GetStr( "RES_TOK_1903" ); } }

		[NotNull]
		public static string RES_TOK_19030 { get { return RC.GetStr( "RES_TOK_19030" ); } }

		[NotNull]
		public static string RES_TOK_19031 { get { return RC.GetStr( "RES_TOK_19031" ); } }

		[NotNull]
		public static string RES_TOK_19032 { get { return RC.GetStr( "RES_TOK_19032" ); } }

		[NotNull]
		public static string RES_TOK_19033 { get { return RC.GetStr( "RES_TOK_19033" ); } }

		[NotNull]
		public static string RES_TOK_19034 { get { return RC.GetStr( "RES_TOK_19034" ); } }

		[NotNull]
		public static string RES_TOK_19035 { get { return RC.GetStr( "RES_TOK_19035" ); } }

		[NotNull]
		public static string RES_TOK_19036 { get { return RC.GetStr( "RES_TOK_19036" ); } }

		[NotNull]
		public static string RES_TOK_19037 { get { return RC.GetStr( "RES_TOK_19037" ); } }

		[NotNull]
		public static string RES_TOK_19038 { get { return RC.GetStr( "RES_TOK_19038" ); } }

		[NotNull]
		public static string RES_TOK_19039 { get { return RC.GetStr( "RES_TOK_19039" ); } }

		/// <summary>
		/// RES_TOK_1904 sits between RES_TOK_19039 and RES_TOK_19040 by the same rule. When adding
		/// a key, place it by comparing its name as text, not by its numeric value.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1904 { get { return RC.GetStr( "RES_TOK_1904" ); } }

		[NotNull]
		public static string RES_TOK_19040 { get { return RC.GetStr( "RES_TOK_19040" ); } }

		[NotNull]
		public static string RES_TOK_19041 { get { return RC.GetStr( "RES_TOK_19041" ); } }

		[NotNull]
		public static string RES_TOK_19042 { get { return RC.GetStr( "RES_TOK_19042" ); } }

		[NotNull]
		public static string RES_TOK_19043 { get { return RC.GetStr( "RES_TOK_19043" ); } }

		[NotNull]
		public static string RES_TOK_19044 { get { return RC.GetStr( "RES_TOK_19044" ); } }

		[NotNull]
		public static string RES_TOK_19045 { get { return RC.GetStr( "RES_TOK_19045" ); } }

		[NotNull]
		public static string RES_TOK_19046 { get { return RC.GetStr( "RES_TOK_19046" ); } }

		[NotNull]
		public static string RES_TOK_19047 { get { return RC.GetStr( "RES_TOK_19047" ); } }

		[NotNull]
		public static string RES_TOK_19048 { get { return RC.GetStr( "RES_TOK_19048" ); } }

		[NotNull]
		public static string RES_TOK_19049 { get { return RC.GetStr( "RES_TOK_19049" ); } }

		[NotNull]
		public static string RES_TOK_1905 { get { return RC.GetStr( "RES_TOK_1905" ); } }

		/// <summary>
		/// Reading two of these in one expression, such as RS.RES_TOK_19050 + RS.RES_TOK_19051,
		/// makes two separate RC.GetStr calls, because no earlier result is kept here.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19050 { get { return RC.GetStr( "RES_TOK_19050" ); } }

		[NotNull]
		public static string RES_TOK_19051 { get { return RC.GetStr( "RES_TOK_19051" ); } }

		[NotNull]
		public static string RES_TOK_19052 { get { return RC.GetStr( "RES_TOK_19052" ); } }

		[NotNull]
		public static string RES_TOK_19053 { get { return RC.GetStr( "RES_TOK_19053" ); } }

		[NotNull]
		public static string RES_TOK_19054 { get { return RC.GetStr( "RES_TOK_19054" ); } }

		[NotNull]
		public static string RES_TOK_19055 { get { return RC.GetStr( "RES_TOK_19055" ); } }

		[NotNull]
		public static string RES_TOK_19056 { get { return RC.GetStr( "RES_TOK_19056" ); } }

		[NotNull]
		public static string RES_TOK_19057 { get { return RC.GetStr( "RES_TOK_19057" ); } }

		[NotNull]
		public static string RES_TOK_19058 { get { return RC.GetStr( "RES_TOK_19058" ); } }

		[NotNull]
		public static string RES_TOK_19059 { get { return RC.GetStr( "RES_TOK_19059" ); } }

		[NotNull]
		public static string RES_TOK_1906 { get { return RC.GetStr( "RES_TOK_1906" ); } }

		/// <summary>
		/// The getter adds no check of its own, so if RC.GetStr returns null, that value passes
		/// straight to the caller. The [NotNull] mark is metadata on the property, and nothing
		/// shown here enforces it at runtime.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19060 { get { return RC.GetStr( "RES_TOK_19060" ); } }

		[NotNull]
		public static string RES_TOK_19061 { get { return RC.GetStr( "RES_TOK_19061" ); } }

		[NotNull]
		public static string RES_TOK_19062 { get { return RC.GetStr( "RES_TOK_19062" ); } }

		[NotNull]
		public static string RES_TOK_19063 { get { return RC.GetStr( "RES_TOK_19063" ); } }

		[NotNull]
		public static string RES_TOK_19064 { get { return RC.GetStr( "RES_TOK_19064" ); } }

		[NotNull]
		public static string RES_TOK_19065 { get { return RC.GetStr( "RES_TOK_19065" ); } }

		[NotNull]
		public static string RES_TOK_19066 { get { return RC.GetStr( "RES_TOK_19066" ); } }

		[NotNull]
		public static string RES_TOK_19067 { get { return RC.GetStr( "RES_TOK_19067" ); } }

		[NotNull]
		public static string RES_TOK_19068 { get { return RC.GetStr( "RES_TOK_19068" ); } }

		[NotNull]
		public static string RES_TOK_19069 { get { return RC.GetStr( "RES_TOK_19069" ); } }

		[NotNull]
		public static string RES_TOK_1907 { get { return RC.GetStr( "RES_TOK_1907" ); } }

		/// <summary>
		/// RES_TOK_19070 follows RES_TOK_1907 because "1907" is a prefix of "19070", the same
		/// prefix rule seen at 1902 and 1903.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19070 { get { return RC.GetStr( "RES_TOK_19070" ); } }

		[NotNull]
		public static string RES_TOK_19071 { get { return RC.GetStr( "RES_TOK_19071" ); } }

		[NotNull]
		public static string RES_TOK_19072 { get { return RC.GetStr( "RES_TOK_19072" ); } }

		[NotNull]
		public static string RES_TOK_19073 { get { return RC.GetStr( "RES_TOK_19073" ); } }

		[NotNull]
		public static string RES_TOK_19074 { get { return RC.GetStr( "RES_TOK_19074" ); } }

		[NotNull]
		public static string RES_TOK_19075 { get { return RC.GetStr( "RES_TOK_19075" ); } }

		[NotNull]
		public static string RES_TOK_19076 { get { return RC.GetStr( "RES_TOK_19076" ); } }

		[NotNull]
		public static string RES_TOK_19077 { get { return RC.GetStr( "RES_TOK_19077" ); } }

		[NotNull]
		public static string RES_TOK_19078 { get { return RC.GetStr( "RES_TOK_19078" ); } }

		[NotNull]
		public static string RES_TOK_19079 { get { return RC.GetStr( "RES_TOK_19079" ); } }

		[NotNull]
		public static string RES_TOK_1908 { get { return RC.GetStr( "RES_TOK_1908" ); } }

		/// <summary>
		/// The keys are literals, so a property can only ever ask RC.GetStr for its one fixed key.
		/// No argument or caller state can change which key is requested.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19080 { get { return RC.GetStr( "RES_TOK_19080" ); } }

		[NotNull]
		public static string RES_TOK_19081 { get { return RC.GetStr( "RES_TOK_19081" ); } }

		[NotNull]
		public static string RES_TOK_19082 { get { return RC.GetStr( "RES_TOK_19082" ); } }

		[NotNull]
		public static string RES_TOK_19083 { get { return RC.GetStr( "RES_TOK_19083" ); } }

		[NotNull]
		public static string RES_TOK_19084 { get { return RC.GetStr( "RES_TOK_19084" ); } }

		[NotNull]
		public static string RES_TOK_19085 { get { return RC.GetStr( "RES_TOK_19085" ); } }

		[NotNull]
		public static string RES_TOK_19086 { get { return RC.GetStr( "RES_TOK_19086" ); } }

		[NotNull]
		public static string RES_TOK_19087 { get { return RC.GetStr( "RES_TOK_19087" ); } }

		[NotNull]
		public static string RES_TOK_19088 { get { return RC.GetStr( "RES_TOK_19088" ); } }

		[NotNull]
		public static string RES_TOK_19089 { get { return RC.GetStr( "RES_TOK_19089" ); } }

		[NotNull]
		public static string RES_TOK_1909 { get { return RC.GetStr( "RES_TOK_1909" ); } }

		/// <summary>
		/// RES_TOK_19090 through RES_TOK_19099 end the names that begin "190". All of them sort
		/// before RES_TOK_191 because their third digit 0 is below 1.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19090 { get { return RC.GetStr( "RES_TOK_19090" ); } }

		[NotNull]
		public static string RES_TOK_19091 { get { return RC.GetStr( "RES_TOK_19091" ); } }

		[NotNull]
		public static string RES_TOK_19092 { get { return RC.GetStr( "RES_TOK_19092" ); } }

		[NotNull]
		public static string RES_TOK_19093 { get { return RC.GetStr( "RES_TOK_19093" ); } }

		[NotNull]
		public static string RES_TOK_19094 { get { return RC.GetStr( "RES_TOK_19094" ); } }

		[NotNull]
		public static string RES_TOK_19095 { get { return RC.GetStr( "RES_TOK_19095" ); } }

		[NotNull]
		public static string RES_TOK_19096 { get { return RC.GetStr( "RES_TOK_19096" ); } }

		[NotNull]
		public static string RES_TOK_19097 { get { return RC.GetStr( "RES_TOK_19097" ); } }

		[NotNull]
		public static string RES_TOK_19098 { get { return RC.GetStr( "RES_TOK_19098" ); } }

		[NotNull]
		public static string RES_TOK_19099 { get { return RC.GetStr( "RES_TOK_19099" ); } }

		/// <summary>
		/// RES_TOK_191 follows RES_TOK_19099: at the third digit "191" has '1' where "19099" has
		/// '0'. Being a prefix of "1910" and of every "191xx" name, it also comes before all of
		/// those.
		/// </summary>
		[NotNull]
		public static string RES_TOK_191 { get { return RC.GetStr( "RES_TOK_191" ); } }

		/// <summary>
		/// RES_TOK_1910 heads the 1910x names because "1910" is a prefix of "19100". Its
		/// predecessor RES_TOK_191 is in turn a prefix of it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1910 { get { return RC.GetStr( "RES_TOK_1910" ); } }

		[NotNull]
		public static string RES_TOK_19100 { get { return RC.GetStr( "RES_TOK_19100" ); } }

		[NotNull]
		public static string RES_TOK_19101 { get { return RC.GetStr( "RES_TOK_19101" ); } }

		[NotNull]
		public static string RES_TOK_19102 { get { return RC.GetStr( "RES_TOK_19102" ); } }

		[NotNull]
		public static string RES_TOK_19103 { get { return RC.GetStr( "RES_TOK_19103" ); } }

		[NotNull]
		public static string RES_TOK_19104 { get { return RC.GetStr( "RES_TOK_19104" ); } }

		[NotNull]
		public static string RES_TOK_19105 { get { return RC.GetStr( "RES_TOK_19105" ); } }

		[NotNull]
		public static string RES_TOK_19106 { get { return RC.GetStr( "RES_TOK_19106" ); } }

		[NotNull]
		public static string RES_TOK_19107 { get { return RC.GetStr( "RES_TOK_19107" ); } }

		[NotNull]
		public static string RES_TOK_19108 { get { return RC.GetStr( "RES_TOK_19108" ); } }

		[NotNull]
		public static string RES_TOK_19109 { get { return RC.GetStr( "RES_TOK_19109" ); } }

		/// <summary>
		/// Every getter here is expression-free apart from the call, so any exception RC.GetStr
		/// raises for a key reaches the caller unchanged.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1911 { get { return RC.GetStr( "RES_TOK_1911" ); } }

		[NotNull]
		public static string RES_TOK_19110 { get { return RC.GetStr( "RES_TOK_19110" ); } }

		[NotNull]
		public static string RES_TOK_19111 { get { return RC.GetStr( "RES_TOK_19111" ); } }

		[NotNull]
		public static string RES_TOK_19112 { get { return RC.GetStr( "RES_TOK_19112" ); } }

		[NotNull]
		public static string RES_TOK_19113 { get { return RC.GetStr( "RES_TOK_19113" ); } }

		[NotNull]
		public static string RES_TOK_19114 { get { return RC.GetStr( "RES_TOK_19114" ); } }

		[NotNull]
		public static string RES_TOK_19115 { get { return RC.GetStr( "RES_TOK_19115" ); } }

		[NotNull]
		public static string RES_TOK_19116 { get { return RC.GetStr( "RES_TOK_19116" ); } }

		[NotNull]
		public static string RES_TOK_19117 { get { return RC.GetStr( "RES_TOK_19117" ); } }

		[NotNull]
		public static string RES_TOK_19118 { get { return RC.GetStr( "RES_TOK_19118" ); } }

		[NotNull]
		public static string RES_TOK_19119 { get { return RC.GetStr( "RES_TOK_19119" ); } }

		/// <summary>
		/// RES_TOK_1912 sits between RES_TOK_19119 and RES_TOK_19120: the fourth digit 1 in 19119
		/// is below 2, and "1912" is a prefix of "19120".
		/// </summary>
		[NotNull]
		public static string RES_TOK_1912 { get { return RC.GetStr( "RES_TOK_1912" ); } }

		[NotNull]
		public static string RES_TOK_19120 { get { return RC.GetStr( "RES_TOK_19120" ); } }

		[NotNull]
		public static string RES_TOK_19121 { get { return RC.GetStr( "RES_TOK_19121" ); } }

		[NotNull]
		public static string RES_TOK_19122 { get { return RC.GetStr( "RES_TOK_19122" ); } }

		[NotNull]
		public static string RES_TOK_19123 { get { return RC.GetStr( "RES_TOK_19123" ); } }

		[NotNull]
		public static string RES_TOK_19124 { get { return RC.GetStr( "RES_TOK_19124" ); } }

		[NotNull]
		public static string RES_TOK_19125 { get { return RC.GetStr( "RES_TOK_19125" ); } }

		[NotNull]
		public static string RES_TOK_19126 { get { return RC.GetStr( "RES_TOK_19126" ); } }

		[NotNull]
		public static string RES_TOK_19127 { get { return RC.GetStr( "RES_TOK_19127" ); } }

		[NotNull]
		public static string RES_TOK_19128 { get { return RC.GetStr( "RES_TOK_19128" ); } }

		[NotNull]
		public static string RES_TOK_19129 { get { return RC.GetStr( "RES_TOK_19129" ); } }

		/// <summary>
		/// The four-digit names keep this slot each time: RES_TOK_1913 falls after the last 1912x
		/// name and before RES_TOK_19130.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1913 { get { return RC.GetStr( "RES_TOK_1913" ); } }

		[NotNull]
		public static string RES_TOK_19130 { get { return RC.GetStr( "RES_TOK_19130" ); } }

		[NotNull]
		public static string RES_TOK_19131 { get { return RC.GetStr( "RES_TOK_19131" ); } }

		[NotNull]
		public static string RES_TOK_19132 { get { return RC.GetStr( "RES_TOK_19132" ); } }

		[NotNull]
		public static string RES_TOK_19133 { get { return RC.GetStr( "RES_TOK_19133" ); } }

		[NotNull]
		public static string RES_TOK_19134 { get { return RC.GetStr( "RES_TOK_19134" ); } }

		[NotNull]
		public static string RES_TOK_19135 { get { return RC.GetStr( "RES_TOK_19135" ); } }

		[NotNull]
		public static string RES_TOK_19136 { get { return RC.GetStr( "RES_TOK_19136" ); } }

		[NotNull]
		public static string RES_TOK_19137 { get { return RC.GetStr( "RES_TOK_19137" ); } }

		[NotNull]
		public static string RES_TOK_19138 { get { return RC.GetStr( "RES_TOK_19138" ); } }

		[NotNull]
		public static string RES_TOK_19139 { get { return RC.GetStr( "RES_TOK_19139" ); } }

		/// <summary>
		/// As names are compared character by character, a new key such as RES_TOK_19145 would go
		/// after RES_TOK_19144 here, and RES_TOK_1914 stays ahead of the whole 1914x group.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1914 { get { return RC.GetStr( "RES_TOK_1914" ); } }

		[NotNull]
		public static string RES_TOK_19140 { get { return RC.GetStr( "RES_TOK_19140" ); } }

		[NotNull]
		public static string RES_TOK_19141 { get { return RC.GetStr( "RES_TOK_19141" ); } }

		[NotNull]
		public static string RES_TOK_19142 { get { return RC.GetStr( "RES_TOK_19142" ); } }

		[NotNull]
		public static string RES_TOK_19143 { get { return RC.GetStr( "RES_TOK_19143" ); } }

		[NotNull]
		public static string RES_TOK_19144 { get { return RC.GetStr( "RES_TOK_19144" ); } }

		[NotNull]
		public static string RES_TOK_19145 { get { return RC.GetStr( "RES_TOK_19145" ); } }

		[NotNull]
		public static string RES_TOK_19146 { get { return RC.GetStr( "RES_TOK_19146" ); } }

		[NotNull]
		public static string RES_TOK_19147 { get { return RC.GetStr( "RES_TOK_19147" ); } }

		[NotNull]
		public static string RES_TOK_19148 { get { return RC.GetStr( "RES_TOK_19148" ); } }

		[NotNull]
		public static string RES_TOK_19149 { get { return RC.GetStr( "RES_TOK_19149" ); } }

		/// <summary>
		/// RES_TOK_1915 is placed by the same text comparison; "19149" sorts before it because its
		/// fourth digit 4 is below 5.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1915 { get { return RC.GetStr( "RES_TOK_1915" ); } }

		[NotNull]
		public static string RES_TOK_19150 { get { return RC.GetStr( "RES_TOK_19150" ); } }

		[NotNull]
		public static string RES_TOK_19151 { get { return RC.GetStr( "RES_TOK_19151" ); } }

		[NotNull]
		public static string RES_TOK_19152 { get { return RC.GetStr( "RES_TOK_19152" ); } }

		[NotNull]
		public static string RES_TOK_19153 { get { return RC.GetStr( "RES_TOK_19153" ); } }

		[NotNull]
		public static string RES_TOK_19154 { get { return RC.GetStr( "RES_TOK_19154" ); } }

		[NotNull]
		public static string RES_TOK_19155 { get { return RC.GetStr( "RES_TOK_19155" ); } }

		[NotNull]
		public static string RES_TOK_19156 { get { return RC.GetStr( "RES_TOK_19156" ); } }

		[NotNull]
		public static string RES_TOK_19157 { get { return RC.GetStr( "RES_TOK_19157" ); } }

		[NotNull]
		public static string RES_TOK_19158 { get { return RC.GetStr( "RES_TOK_19158" ); } }

		[NotNull]
		public static string RES_TOK_19159 { get { return RC.GetStr( "RES_TOK_19159" ); } }

		/// <summary>
		/// Each property is independent of every other one here. Their order only eases lookup when
		/// reading the file and has no effect on behaviour.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1916 { get { return RC.GetStr( "RES_TOK_1916" ); } }

		[NotNull]
		public static string RES_TOK_19160 { get { return RC.GetStr( "RES_TOK_19160" ); } }

		[NotNull]
		public static string RES_TOK_19161 { get { return RC.GetStr( "RES_TOK_19161" ); } }

		[NotNull]
		public static string RES_TOK_19162 { get { return RC.GetStr( "RES_TOK_19162" ); } }

		[NotNull]
		public static string RES_TOK_19163 { get { return RC.GetStr( "RES_TOK_19163" ); } }

		[NotNull]
		public static string RES_TOK_19164 { get { return RC.GetStr( "RES_TOK_19164" ); } }

		[NotNull]
		public static string RES_TOK_19165 { get { return RC.GetStr( "RES_TOK_19165" ); } }

		[NotNull]
		public static string RES_TOK_19166 { get { return RC.GetStr( "RES_TOK_19166" ); } }

		[NotNull]
		public static string RES_TOK_19167 { get { return RC.GetStr( "RES_TOK_19167" ); } }

		[NotNull]
		public static string RES_TOK_19168 { get { return RC.GetStr( "RES_TOK_19168" ); } }

		[NotNull]
		public static string RES_TOK_19169 { get { return RC.GetStr( "RES_TOK_19169" ); } }

		/// <summary>
		/// RES_TOK_1917 sits after RES_TOK_19169 and before RES_TOK_19170, following the same
		/// prefix rule as the other four-digit names.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1917 { get { return RC.GetStr( "RES_TOK_1917" ); } }

		[NotNull]
		public static string RES_TOK_19170 { get { return RC.GetStr( "RES_TOK_19170" ); } }

		[NotNull]
		public static string RES_TOK_19171 { get { return RC.GetStr( "RES_TOK_19171" ); } }

		[NotNull]
		public static string RES_TOK_19172 { get { return RC.GetStr( "RES_TOK_19172" ); } }

		[NotNull]
		public static string RES_TOK_19173 { get { return RC.GetStr( "RES_TOK_19173" ); } }

		[NotNull]
		public static string RES_TOK_19174 { get { return RC.GetStr( "RES_TOK_19174" ); } }

		[NotNull]
		public static string RES_TOK_19175 { get { return RC.GetStr( "RES_TOK_19175" ); } }

		[NotNull]
		public static string RES_TOK_19176 { get { return RC.GetStr( "RES_TOK_19176" ); } }

		[NotNull]
		public static string RES_TOK_19177 { get { return RC.GetStr( "RES_TOK_19177" ); } }

		[NotNull]
		public static string RES_TOK_19178 { get { return RC.GetStr( "RES_TOK_19178" ); } }

		[NotNull]
		public static string RES_TOK_19179 { get { return RC.GetStr( "RES_TOK_19179" ); } }

		[NotNull]
		public static string RES_TOK_1918 { get { return RC.GetStr( "RES_TOK_1918" ); } }

		/// <summary>
		/// RES_TOK_19180 follows RES_TOK_1918 because "1918" is its prefix, and it precedes
		/// RES_TOK_19181 because its last digit 0 is below 1.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19180 { get { return RC.GetStr( "RES_TOK_19180" ); } }

		[NotNull]
		public static string RES_TOK_19181 { get { return RC.GetStr( "RES_TOK_19181" ); } }

		[NotNull]
		public static string RES_TOK_19182 { get { return RC.GetStr( "RES_TOK_19182" ); } }

		[NotNull]
		public static string RES_TOK_19183 { get { return RC.GetStr( "RES_TOK_19183" ); } }

		[NotNull]
		public static string RES_TOK_19184 { get { return RC.GetStr( "RES_TOK_19184" ); } }

		[NotNull]
		public static string RES_TOK_19185 { get { return RC.GetStr( "RES_TOK_19185" ); } }

		[NotNull]
		public static string RES_TOK_19186 { get { return RC.GetStr( "RES_TOK_19186" ); } }

		[NotNull]
		public static string RES_TOK_19187 { get { return RC.GetStr( "RES_TOK_19187" ); } }

		[NotNull]
		public static string RES_TOK_19188 { get { return RC.GetStr( "RES_TOK_19188" ); } }

		/// <summary>
		/// RES_TOK_1919 comes after RES_TOK_19188: the fourth character '8' of 19188 is below '9'.
		/// It also comes before RES_TOK_192, since at the third digit '1' is below '2'.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1919 { get { return RC.GetStr( "RES_TOK_1919" ); } }

		/// <summary>
		/// RES_TOK_192 is a prefix of "1920" and "19200", so it precedes both, even though 192 is
		/// numerically far smaller than the names around it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_192 { get { return RC.GetStr( "RES_TOK_192" ); } }

		/// <summary>
		/// RES_TOK_1920 lands between RES_TOK_192 and RES_TOK_19200 by the prefix rule: each name
		/// is a prefix of the next.
		/// </summary>
		[NotNull]
		public static string RES_TOK_1920 { get { return RC.GetStr( "RES_TOK_1920" ); } }

		/// <summary>
		/// RES_TOK_19200 to RES_TOK_19203 follow in plain digit order because they share the prefix
		/// "1920" and differ only in their last character.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19200 { get { return RC.GetStr( "RES_TOK_19200" ); } }

		[NotNull]
		public static string RES_TOK_19201 { get { return RC.GetStr( "RES_TOK_19201" ); } }

		[NotNull]
		public static string RES_TOK_19202 { get { return RC.GetStr( "RES_TOK_19202" ); } }

		/// <summary>
		/// Ends the run of names from RES_TOK_19013 to RES_TOK_19203 in text order. That span is
		/// measured as text, which is how RES_TOK_1902, RES_TOK_191 and RES_TOK_192 fall inside it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_19203 { get { return RC.GetStr( "RES_TOK_19203" ); } }

	} // class RS

} // namespace Core.Rpt.Res
