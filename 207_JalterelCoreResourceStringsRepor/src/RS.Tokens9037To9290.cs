/*
 * Exposes a block of read-only static string properties on the partial class RS, each of which
 * passes a fixed key to RC.GetStr and returns the result unchanged. Each key is `RES_TOK_`
 * followed by digits. Callers read a property such as RS.RES_TOK_9100 instead of writing the key
 * literal themselves, so each key is spelled in one place. Nothing is stored here: every read of a
 * property makes a new call to RC.GetStr, and no getter checks or replaces what comes back. The
 * properties are ordered by comparing their names as text, not as numbers, which is why shorter
 * keys such as RES_TOK_904 appear inside the four-digit run.
 */
using System;

namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
		/// <summary>
		/// Every getter in this list has the same shape: a static, get-only property of type
		/// System.String whose body passes one string literal to RC.GetStr. The literal, not the
		/// property name, is what reaches RC.GetStr. Renaming a property therefore leaves its key
		/// unchanged, while editing the literal changes the key without touching any caller.
		/// Keeping the two spelled alike is what lets a reader map a key back to its property by
		/// name.
		/// </summary>
		public static System.String RES_TOK_9037 { get { return RC.GetStr("RES_TOK_9037"); } }
		public static System.String RES_TOK_9038 { get { return RC.GetStr("RES_TOK_9038"); } }
		public static System.String RES_TOK_9039 { get { return RC.GetStr("RES_TOK_9039"); } }
		/// <summary>
		/// RES_TOK_904 sits between RES_TOK_9039 and RES_TOK_9040 because names are compared
		/// character by character. After the shared prefix, 9039 and 904 differ at the third digit,
		/// 3 before 4, so 9039 comes first. 904 is a prefix of 9040, so the shorter name comes
		/// before it. The same rule puts each three-digit key just ahead of the four-digit keys
		/// that start with it.
		/// </summary>
		public static System.String RES_TOK_904 { get { return RC.GetStr("RES_TOK_904"); } }
		public static System.String RES_TOK_9040 { get { return RC.GetStr("RES_TOK_9040"); } }
		public static System.String RES_TOK_9041 { get { return RC.GetStr("RES_TOK_9041"); } }
		public static System.String RES_TOK_9042 { get { return RC.GetStr("RES_TOK_9042"); } }
		public static System.String RES_TOK_9043 { get { return RC.GetStr("RES_TOK_9043"); } }
		public static System.String RES_TOK_9044 { get { return RC.GetStr("RES_TOK_9044"); } }
		public static System.String RES_TOK_9045 { get { return RC.GetStr("RES_TOK_9045"); } }
		public static System.String RES_TOK_9046 { get { return RC.GetStr("RES_TOK_9046"); } }
		public static System.String RES_TOK_9047 { get { return RC.GetStr("RES_TOK_9047"); } }
		public static System.String RES_TOK_9048 { get { return RC.GetStr("RES_TOK_9048"); } }
		public static System.String RES_TOK_9049 { get { return RC.GetStr("RES_TOK_9049"); } }
		/// <summary>
		/// RES_TOK_905 follows RES_TOK_9049 by the same text ordering: comparing 9049 with 905, the
		/// third characters are 4 and 5. Member order has no effect on behaviour in C#. Placing a
		/// new key by this same comparison keeps it where a reader scanning the list would look for
		/// it.
		/// </summary>
		public static System.String RES_TOK_905 { get { return RC.GetStr("RES_TOK_905"); } }
		public static System.String RES_TOK_9050 { get { return RC.GetStr("RES_TOK_9050"); } }
		public static System.String RES_TOK_9051 { get { return RC.GetStr("RES_TOK_9051"); } }
		public static System.String RES_TOK_9052 { get { return RC.GetStr("RES_TOK_9052"); } }
		public static System.String RES_TOK_9053 { get { return RC.GetStr("RES_TOK_9053"); } }
		public static System.String RES_TOK_9054 { get { return RC.GetStr("RES_TOK_9054"); } }
		public static System.String RES_TOK_9055 { get { return RC.GetStr("RES_TOK_9055"); } }
		public static System.String RES_TOK_9056 { get { return RC.GetStr("RES_TOK_9056"); } }
		public static System.String RES_TOK_9057 { get { return RC.GetStr("RES_TOK_9057"); } }
		public static System.String RES_TOK_9058 { get { return RC.GetStr("RES_TOK_9058"); } }
		public static System.String RES_TOK_9059 { get { return RC.GetStr("RES_TOK_9059"); } }
		public static System.String RES_TOK_906 { get { return RC.GetStr("RES_TOK_906"); } }
		public static System.String RES_TOK_9060 { get { return RC.GetStr("RES_TOK_9060"); } }
		public static System.String RES_TOK_9061 { get { return RC.GetStr("RES_TOK_9061"); } }
		public static System.String RES_TOK_9062 { get { return RC.GetStr("RES_TOK_9062"); } }
		public static System.String RES_TOK_9063 { get { return RC.GetStr("RES_TOK_9063"); } }
		public static System.String RES_TOK_9064 { get { return RC.GetStr("RES_TOK_9064"); } }
		public static System.String RES_TOK_9065 { get { return RC.GetStr("RES_TOK_9065"); } }
		public static System.String RES_TOK_9066 { get { return RC.GetStr("RES_TOK_9066"); } }
		public static System.String RES_TOK_9067 { get { return RC.GetStr("RES_TOK_9067"); } }
		public static System.String RES_TOK_9068 { get { return RC.GetStr("RES_TOK_9068"); } }
		public static System.String RES_TOK_9069 { get { return RC.GetStr("RES_TOK_9069"); } }
		/// <summary>
		/// The value returned for a key like RES_TOK_907 is whatever RC.GetStr gives back, passed
		/// through with no null check, trimming or fallback in this getter. Any handling of an
		/// unknown or absent key rests entirely with RC.GetStr.
		/// </summary>
		public static System.String RES_TOK_907 { get { return RC.GetStr("RES_TOK_907"); } }
		public static System.String RES_TOK_9070 { get { return RC.GetStr("RES_TOK_9070"); } }
		public static System.String RES_TOK_9071 { get { return RC.GetStr("RES_TOK_9071"); } }
		public static System.String RES_TOK_9072 { get { return RC.GetStr("RES_TOK_9072"); } }
		public static System.String RES_TOK_9073 { get { return RC.GetStr("RES_TOK_9073"); } }
		public static System.String RES_TOK_9074 { get { return RC.GetStr("RES_TOK_9074"); } }
		public static System.String RES_TOK_9075 { get { return RC.GetStr("RES_TOK_9075"); } }
		public static System.String RES_TOK_9076 { get { return RC.GetStr("RES_TOK_9076"); } }
		public static System.String RES_TOK_9077 { get { return RC.GetStr("RES_TOK_9077"); } }
		public static System.String RES_TOK_9078 { get { return RC.GetStr("RES_TOK_9078"); } }
		public static System.String RES_TOK_9079 { get { return RC.GetStr("RES_TOK_9079"); } }
		public static System.String RES_TOK_908 { get { return RC.GetStr("RES_TOK_908"); } }
		public static System.String RES_TOK_9080 { get { return RC.GetStr("RES_TOK_9080"); } }
		public static System.String RES_TOK_9081 { get { return RC.GetStr("RES_TOK_9081"); } }
		public static System.String RES_TOK_9082 { get { return RC.GetStr("RES_TOK_9082"); } }
		public static System.String RES_TOK_9083 { get { return RC.GetStr("RES_TOK_9083"); } }
		public static System.String RES_TOK_9084 { get { return RC.GetStr("RES_TOK_9084"); } }
		public static System.String RES_TOK_9085 { get { return RC.GetStr("RES_TOK_9085"); } }
		public static System.String RES_TOK_9086 { get { return RC.GetStr("RES_TOK_9086"); } }
		public static System.String RES_TOK_9087 { get { return RC.GetStr("RES_TOK_9087"); } }
		public static System.String RES_TOK_9088 { get { return RC.GetStr("RES_TOK_9088"); } }
		public static System.String RES_TOK_9089 { get { return RC.GetStr("RES_TOK_9089"); } }
		public static System.String RES_TOK_909 { get { return RC.GetStr("RES_TOK_909"); } }
		public static System.String RES_TOK_9090 { get { return RC.GetStr("RES_TOK_9090"); } }
		public static System.String RES_TOK_9091 { get { return RC.GetStr("RES_TOK_9091"); } }
		public static System.String RES_TOK_9092 { get { return RC.GetStr("RES_TOK_9092"); } }
		public static System.String RES_TOK_9093 { get { return RC.GetStr("RES_TOK_9093"); } }
		public static System.String RES_TOK_9094 { get { return RC.GetStr("RES_TOK_9094"); } }
		public static System.String RES_TOK_9095 { get { return RC.GetStr("RES_TOK_9095"); } }
		public static System.String RES_TOK_9096 { get { return RC.GetStr("RES_TOK_9096"); } }
		public static System.String RES_TOK_9097 { get { return RC.GetStr("RES_TOK_9097"); } }
		public static System.String RES_TOK_9098 { get { return RC.GetStr("RES_TOK_9098"); } }
		public static System.String RES_TOK_9099 { get { return RC.GetStr("RES_TOK_9099"); } }
		/// <summary>
		/// RES_TOK_91 lands after RES_TOK_9099 and before RES_TOK_910. Comparing 9099 with 91, the
		/// second characters are 0 and 1, so 9099 comes first. 91 is a prefix of 910, so it comes
		/// before 910. Two-digit keys therefore appear where the hundreds digit changes, not at the
		/// start of the list.
		/// </summary>
		public static System.String RES_TOK_91 { get { return RC.GetStr("RES_TOK_91"); } }
		public static System.String RES_TOK_910 { get { return RC.GetStr("RES_TOK_910"); } }
		public static System.String RES_TOK_9100 { get { return RC.GetStr("RES_TOK_9100"); } }
		public static System.String RES_TOK_9101 { get { return RC.GetStr("RES_TOK_9101"); } }
		public static System.String RES_TOK_9102 { get { return RC.GetStr("RES_TOK_9102"); } }
		public static System.String RES_TOK_9103 { get { return RC.GetStr("RES_TOK_9103"); } }
		public static System.String RES_TOK_9104 { get { return RC.GetStr("RES_TOK_9104"); } }
		public static System.String RES_TOK_9105 { get { return RC.GetStr("RES_TOK_9105"); } }
		public static System.String RES_TOK_9106 { get { return RC.GetStr("RES_TOK_9106"); } }
		public static System.String RES_TOK_9107 { get { return RC.GetStr("RES_TOK_9107"); } }
		public static System.String RES_TOK_9108 { get { return RC.GetStr("RES_TOK_9108"); } }
		public static System.String RES_TOK_9109 { get { return RC.GetStr("RES_TOK_9109"); } }
		public static System.String RES_TOK_911 { get { return RC.GetStr("RES_TOK_911"); } }
		public static System.String RES_TOK_9110 { get { return RC.GetStr("RES_TOK_9110"); } }
		public static System.String RES_TOK_9111 { get { return RC.GetStr("RES_TOK_9111"); } }
		public static System.String RES_TOK_9112 { get { return RC.GetStr("RES_TOK_9112"); } }
		public static System.String RES_TOK_9113 { get { return RC.GetStr("RES_TOK_9113"); } }
		public static System.String RES_TOK_9114 { get { return RC.GetStr("RES_TOK_9114"); } }
		public static System.String RES_TOK_9115 { get { return RC.GetStr("RES_TOK_9115"); } }
		public static System.String RES_TOK_9116 { get { return RC.GetStr("RES_TOK_9116"); } }
		public static System.String RES_TOK_9117 { get { return RC.GetStr("RES_TOK_9117"); } }
		public static System.String RES_TOK_9118 { get { return RC.GetStr("RES_TOK_9118"); } }
		public static System.String RES_TOK_9119 { get { return RC.GetStr("RES_TOK_9119"); } }
		/// <summary>
		/// Each property is static and reads no instance data, so it is used as RS.RES_TOK_912
		/// without creating any object. RS is a static class, so it cannot be instantiated at all.
		/// </summary>
		public static System.String RES_TOK_912 { get { return RC.GetStr("RES_TOK_912"); } }
		public static System.String RES_TOK_9120 { get { return RC.GetStr("RES_TOK_9120"); } }
		public static System.String RES_TOK_9121 { get { return RC.GetStr("RES_TOK_9121"); } }
		public static System.String RES_TOK_9122 { get { return RC.GetStr("RES_TOK_9122"); } }
		public static System.String RES_TOK_9123 { get { return RC.GetStr("RES_TOK_9123"); } }
		public static System.String RES_TOK_9124 { get { return RC.GetStr("RES_TOK_9124"); } }
		public static System.String RES_TOK_9125 { get { return RC.GetStr("RES_TOK_9125"); } }
		public static System.String RES_TOK_9126 { get { return RC.GetStr("RES_TOK_9126"); } }
		public static System.String RES_TOK_9127 { get { return RC.GetStr("RES_TOK_9127"); } }
		public static System.String RES_TOK_9128 { get { return RC.GetStr("RES_TOK_9128"); } }
		public static System.String RES_TOK_9129 { get { return RC.GetStr("RES_TOK_9129"); } }
		public static System.String RES_TOK_913 { get { return RC.GetStr("RES_TOK_913"); } }
		public static System.String RES_TOK_9130 { get { return RC.GetStr("RES_TOK_9130"); } }
		public static System.String RES_TOK_9131 { get { return RC.GetStr("RES_TOK_9131"); } }
		public static System.String RES_TOK_9132 { get { return RC.GetStr("RES_TOK_9132"); } }
		public static System.String RES_TOK_9133 { get { return RC.GetStr("RES_TOK_9133"); } }
		public static System.String RES_TOK_9134 { get { return RC.GetStr("RES_TOK_9134"); } }
		public static System.String RES_TOK_9135 { get { return RC.GetStr("RES_TOK_9135"); } }
		public static System.String RES_TOK_9136 { get { return RC.GetStr("RES_TOK_9136"); } }
		public static System.String RES_TOK_9137 { get { return RC.GetStr("RES_TOK_9137"); } }
		public static System.String RES_TOK_9138 { get { return RC.GetStr("RES_TOK_9138"); } }
		public static System.String RES_TOK_9139 { get { return RC.GetStr("RES_TOK_9139"); } }
		public static System.String RES_TOK_914 { get { return RC.GetStr("RES_TOK_914"); } }
		public static System.String RES_TOK_9140 { get { return RC.GetStr("RES_TOK_9140"); } }
		public static System.String RES_TOK_9141 { get { return RC.GetStr("RES_TOK_9141"); } }
		public static System.String RES_TOK_9142 { get { return RC.GetStr("RES_TOK_9142"); } }
		public static System.String RES_TOK_9143 { get { return RC.GetStr("RES_TOK_9143"); } }
		public static System.String RES_TOK_9144 { get { return RC.GetStr("RES_TOK_9144"); } }
		public static System.String RES_TOK_9145 { get { return RC.GetStr("RES_TOK_9145"); } }
		public static System.String RES_TOK_9146 { get { return RC.GetStr("RES_TOK_9146"); } }
		public static System.String RES_TOK_9147 { get { return RC.GetStr("RES_TOK_9147"); } }
		public static System.String RES_TOK_9148 { get { return RC.GetStr("RES_TOK_9148"); } }
		public static System.String RES_TOK_9149 { get { return RC.GetStr("RES_TOK_9149"); } }
		/// <summary>
		/// Every property body is a method call rather than a constant. None of these members can
		/// be used where C# requires a compile-time constant, such as a case label, an attribute
		/// argument or a default parameter value.
		/// </summary>
		public static System.String RES_TOK_915 { get { return RC.GetStr("RES_TOK_915"); } }
		public static System.String RES_TOK_9150 { get { return RC.GetStr("RES_TOK_9150"); } }
		public static System.String RES_TOK_9151 { get { return RC.GetStr("RES_TOK_9151"); } }
		public static System.String RES_TOK_9152 { get { return RC.GetStr("RES_TOK_9152"); } }
		public static System.String RES_TOK_9153 { get { return RC.GetStr("RES_TOK_9153"); } }
		public static System.String RES_TOK_9154 { get { return RC.GetStr("RES_TOK_9154"); } }
		public static System.String RES_TOK_9155 { get { return RC.GetStr("RES_TOK_9155"); } }
		public static System.String RES_TOK_9156 { get { return RC.GetStr("RES_TOK_9156"); } }
		public static System.String RES_TOK_9157 { get { return RC.GetStr("RES_TOK_9157"); } }
		public static System.String RES_TOK_9158 { get { return RC.GetStr("RES_TOK_9158"); } }
		public static System.String RES_TOK_9159 { get { return RC.GetStr("RES_TOK_9159"); } }
		public static System.String RES_TOK_916 { get { return RC.GetStr("RES_TOK_916"); } }
		public static System.String RES_TOK_9160 { get { return RC.GetStr("RES_TOK_9160"); } }
		public static System.String RES_TOK_9161 { get { return RC.GetStr("RES_TOK_9161"); } }
		public static System.String RES_TOK_9162 { get { return RC.GetStr("RES_TOK_9162"); } }
		public static System.String RES_TOK_9163 { get { return RC.GetStr("RES_TOK_9163"); } }
		public static System.String RES_TOK_9164 { get { return RC.GetStr("RES_TOK_9164"); } }
		public static System.String RES_TOK_9165 { get { return RC.GetStr("RES_TOK_9165"); } }
		public static System.String RES_TOK_9166 { get { return RC.GetStr("RES_TOK_9166"); } }
		public static System.String RES_TOK_9167 { get { return RC.GetStr("RES_TOK_9167"); } }
		public static System.String RES_TOK_9168 { get { return RC.GetStr("RES_TOK_9168"); } }
		public static System.String RES_TOK_9169 { get { return RC.GetStr("RES_TOK_9169"); } }
		public static System.String RES_TOK_917 { get { return RC.GetStr("RES_TOK_917"); } }
		public static System.String RES_TOK_9170 { get { return RC.GetStr("RES_TOK_9170"); } }
		public static System.String RES_TOK_9171 { get { return RC.GetStr("RES_TOK_9171"); } }
		public static System.String RES_TOK_9172 { get { return RC.GetStr("RES_TOK_9172"); } }
		public static System.String RES_TOK_9173 { get { return RC.GetStr("RES_TOK_9173"); } }
		public static System.String RES_TOK_9174 { get { return RC.GetStr("RES_TOK_9174"); } }
		public static System.String RES_TOK_9175 { get { return RC.GetStr("RES_TOK_9175"); } }
		public static System.String RES_TOK_9176 { get { return RC.GetStr("RES_TOK_9176"); } }
		public static System.String RES_TOK_9177 { get { return RC.GetStr("RES_TOK_9177"); } }
		public static System.String RES_TOK_9178 { get { return RC.GetStr("RES_TOK_9178"); } }
		public static System.String RES_TOK_9179 { get { return RC.GetStr("RES_TOK_9179"); } }
		/// <summary>
		/// All partial declarations of RS share one set of member names. Adding a property whose
		/// name already exists in any declaration of RS is a compile error rather than a
		/// replacement.
		/// </summary>
		public static System.String RES_TOK_918 { get { return RC.GetStr("RES_TOK_918"); } }
		public static System.String RES_TOK_9180 { get { return RC.GetStr("RES_TOK_9180"); } }
		public static System.String RES_TOK_9181 { get { return RC.GetStr("RES_TOK_9181"); } }
		public static System.String RES_TOK_9182 { get { return RC.GetStr("RES_TOK_9182"); } }
		public static System.String RES_TOK_9183 { get { return RC.GetStr("RES_TOK_9183"); } }
		public static System.String RES_TOK_9184 { get { return RC.GetStr("RES_TOK_9184"); } }
		public static System.String RES_TOK_9185 { get { return RC.GetStr("RES_TOK_9185"); } }
		public static System.String RES_TOK_9186 { get { return RC.GetStr("RES_TOK_9186"); } }
		public static System.String RES_TOK_9187 { get { return RC.GetStr("RES_TOK_9187"); } }
		public static System.String RES_TOK_9188 { get { return RC.GetStr("RES_TOK_9188"); } }
		public static System.String RES_TOK_9189 { get { return RC.GetStr("RES_TOK_9189"); } }
		public static System.String RES_TOK_919 { get { return RC.GetStr("RES_TOK_919"); } }
		public static System.String RES_TOK_9190 { get { return RC.GetStr("RES_TOK_9190"); } }
		public static System.String RES_TOK_9191 { get { return RC.GetStr("RES_TOK_9191"); } }
		public static System.String RES_TOK_9192 { get { return RC.GetStr("RES_TOK_9192"); } }
		public static System.String RES_TOK_9193 { get { return RC.GetStr("RES_TOK_9193"); } }
		public static System.String RES_TOK_9194 { get { return RC.GetStr("RES_TOK_9194"); } }
		public static System.String RES_TOK_9195 { get { return RC.GetStr("RES_TOK_9195"); } }
		public static System.String RES_TOK_9196 { get { return RC.GetStr("RES_TOK_9196"); } }
		public static System.String RES_TOK_9197 { get { return RC.GetStr("RES_TOK_9197"); } }
		public static System.String RES_TOK_9198 { get { return RC.GetStr("RES_TOK_9198"); } }
		public static System.String RES_TOK_9199 { get { return RC.GetStr("RES_TOK_9199"); } }
		/// <summary>
		/// RES_TOK_92 is placed between RES_TOK_9199 and RES_TOK_920 by the same comparison as
		/// RES_TOK_91. 9199 and 92 differ at the second digit, 1 before 2, and 92 is a prefix of
		/// 920.
		/// </summary>
		public static System.String RES_TOK_92 { get { return RC.GetStr("RES_TOK_92"); } }
		public static System.String RES_TOK_920 { get { return RC.GetStr("RES_TOK_920"); } }
		public static System.String RES_TOK_9200 { get { return RC.GetStr("RES_TOK_9200"); } }
		public static System.String RES_TOK_9201 { get { return RC.GetStr("RES_TOK_9201"); } }
		public static System.String RES_TOK_9202 { get { return RC.GetStr("RES_TOK_9202"); } }
		public static System.String RES_TOK_9203 { get { return RC.GetStr("RES_TOK_9203"); } }
		public static System.String RES_TOK_9204 { get { return RC.GetStr("RES_TOK_9204"); } }
		public static System.String RES_TOK_9205 { get { return RC.GetStr("RES_TOK_9205"); } }
		public static System.String RES_TOK_9206 { get { return RC.GetStr("RES_TOK_9206"); } }
		public static System.String RES_TOK_9207 { get { return RC.GetStr("RES_TOK_9207"); } }
		public static System.String RES_TOK_9208 { get { return RC.GetStr("RES_TOK_9208"); } }
		public static System.String RES_TOK_9209 { get { return RC.GetStr("RES_TOK_9209"); } }
		public static System.String RES_TOK_921 { get { return RC.GetStr("RES_TOK_921"); } }
		public static System.String RES_TOK_9210 { get { return RC.GetStr("RES_TOK_9210"); } }
		public static System.String RES_TOK_9211 { get { return RC.GetStr("RES_TOK_9211"); } }
		public static System.String RES_TOK_9212 { get { return RC.GetStr("RES_TOK_9212"); } }
		public static System.String RES_TOK_9213 { get { return RC.GetStr("RES_TOK_9213"); } }
		public static System.String RES_TOK_9214 { get { return RC.GetStr("RES_TOK_9214"); } }
		public static System.String RES_TOK_9215 { get { return RC.GetStr("RES_TOK_9215"); } }
		public static System.String RES_TOK_9216 { get { return RC.GetStr("RES_TOK_9216"); } }
		public static System.String RES_TOK_9217 { get { return RC.GetStr("RES_TOK_9217"); } }
		public static System.String RES_TOK_9218 { get { return RC.GetStr("RES_TOK_9218"); } }
		public static System.String RES_TOK_9219 { get { return RC.GetStr("RES_TOK_9219"); } }
		public static System.String RES_TOK_922 { get { return RC.GetStr("RES_TOK_922"); } }
		public static System.String RES_TOK_9220 { get { return RC.GetStr("RES_TOK_9220"); } }
		public static System.String RES_TOK_9221 { get { return RC.GetStr("RES_TOK_9221"); } }
		public static System.String RES_TOK_9222 { get { return RC.GetStr("RES_TOK_9222"); } }
		public static System.String RES_TOK_9223 { get { return RC.GetStr("RES_TOK_9223"); } }
		public static System.String RES_TOK_9224 { get { return RC.GetStr("RES_TOK_9224"); } }
		public static System.String RES_TOK_9225 { get { return RC.GetStr("RES_TOK_9225"); } }
		public static System.String RES_TOK_9226 { get { return RC.GetStr("RES_TOK_9226"); } }
		public static System.String RES_TOK_9227 { get { return RC.GetStr("RES_TOK_9227"); } }
		public static System.String RES_TOK_9228 { get { return RC.GetStr("RES_TOK_9228"); } }
		public static System.String RES_TOK_9229 { get { return RC.GetStr("RES_TOK_9229"); } }
		/// <summary>
		/// A getter runs its call each time the property is evaluated. Reading RS.RES_TOK_923
		/// inside a loop, or inspecting it in a debugger, calls RC.GetStr on every evaluation.
		/// </summary>
		public static System.String RES_TOK_923 { get { return RC.GetStr("RES_TOK_923"); } }
		public static System.String RES_TOK_9230 { get { return RC.GetStr("RES_TOK_9230"); } }
		public static System.String RES_TOK_9231 { get { return RC.GetStr("RES_TOK_9231"); } }
		public static System.String RES_TOK_9232 { get { return RC.GetStr("RES_TOK_9232"); } }
		public static System.String RES_TOK_9233 { get { return RC.GetStr("RES_TOK_9233"); } }
		public static System.String RES_TOK_9234 { get { return RC.GetStr("RES_TOK_9234"); } }
		public static System.String RES_TOK_9235 { get { return RC.GetStr("RES_TOK_9235"); } }
		public static System.String RES_TOK_9236 { get { return RC.GetStr("RES_TOK_9236"); } }
		public static System.String RES_TOK_9237 { get { return RC.GetStr("RES_TOK_9237"); } }
		public static System.String RES_TOK_9238 { get { return RC.GetStr("RES_TOK_9238"); } }
		public static System.String RES_TOK_9239 { get { return RC.GetStr("RES_TOK_9239"); } }
		public static System.String RES_TOK_924 { get { return RC.GetStr("RES_TOK_924"); } }
		public static System.String RES_TOK_9240 { get { return RC.GetStr("RES_TOK_9240"); } }
		public static System.String RES_TOK_9241 { get { return RC.GetStr("RES_TOK_9241"); } }
		public static System.String RES_TOK_9242 { get { return RC.GetStr("RES_TOK_9242"); } }
		public static System.String RES_TOK_9243 { get { return RC.GetStr("RES_TOK_9243"); } }
		public static System.String RES_TOK_9244 { get { return RC.GetStr("RES_TOK_9244"); } }
		public static System.String RES_TOK_9245 { get { return RC.GetStr("RES_TOK_9245"); } }
		public static System.String RES_TOK_9246 { get { return RC.GetStr("RES_TOK_9246"); } }
		public static System.String RES_TOK_9247 { get { return RC.GetStr("RES_TOK_9247"); } }
		public static System.String RES_TOK_9248 { get { return RC.GetStr("RES_TOK_9248"); } }
		public static System.String RES_TOK_9249 { get { return RC.GetStr("RES_TOK_9249"); } }
		public static System.String RES_TOK_925 { get { return RC.GetStr("RES_TOK_925"); } }
		public static System.String RES_TOK_9250 { get { return RC.GetStr("RES_TOK_9250"); } }
		public static System.String RES_TOK_9251 { get { return RC.GetStr("RES_TOK_9251"); } }
		public static System.String RES_TOK_9252 { get { return RC.GetStr("RES_TOK_9252"); } }
		public static System.String RES_TOK_9253 { get { return RC.GetStr("RES_TOK_9253"); } }
		public static System.String RES_TOK_9254 { get { return RC.GetStr("RES_TOK_9254"); } }
		public static System.String RES_TOK_9255 { get { return RC.GetStr("RES_TOK_9255"); } }
		public static System.String RES_TOK_9256 { get { return RC.GetStr("RES_TOK_9256"); } }
		public static System.String RES_TOK_9257 { get { return RC.GetStr("RES_TOK_9257"); } }
		public static System.String RES_TOK_9258 { get { return RC.GetStr("RES_TOK_9258"); } }
		public static System.String RES_TOK_9259 { get { return RC.GetStr("RES_TOK_9259"); } }
		/// <summary>
		/// Within each block of ten four-digit keys, the last digit runs from 0 to 9 in plain
		/// numeric order. Names of equal length sort the same whether compared as text or as
		/// numbers. The placement only looks out of sequence where name lengths differ, as with
		/// RES_TOK_926 before RES_TOK_9260.
		/// </summary>
		public static System.String RES_TOK_926 { get { return RC.GetStr("RES_TOK_926"); } }
		public static System.String RES_TOK_9260 { get { return RC.GetStr("RES_TOK_9260"); } }
		public static System.String RES_TOK_9261 { get { return RC.GetStr("RES_TOK_9261"); } }
		public static System.String RES_TOK_9262 { get { return RC.GetStr("RES_TOK_9262"); } }
		public static System.String RES_TOK_9263 { get { return RC.GetStr("RES_TOK_9263"); } }
		public static System.String RES_TOK_9264 { get { return RC.GetStr("RES_TOK_9264"); } }
		public static System.String RES_TOK_9265 { get { return RC.GetStr("RES_TOK_9265"); } }
		public static System.String RES_TOK_9266 { get { return RC.GetStr("RES_TOK_9266"); } }
		public static System.String RES_TOK_9267 { get { return RC.GetStr("RES_TOK_9267"); } }
		public static System.String RES_TOK_9268 { get { return RC.GetStr("RES_TOK_9268"); } }
		public static System.String RES_TOK_9269 { get { return RC.GetStr("RES_TOK_9269"); } }
		public static System.String RES_TOK_927 { get { return RC.GetStr("RES_TOK_927"); } }
		public static System.String RES_TOK_9270 { get { return RC.GetStr("RES_TOK_9270"); } }
		public static System.String RES_TOK_9271 { get { return RC.GetStr("RES_TOK_9271"); } }
		public static System.String RES_TOK_9272 { get { return RC.GetStr("RES_TOK_9272"); } }
		public static System.String RES_TOK_9273 { get { return RC.GetStr("RES_TOK_9273"); } }
		public static System.String RES_TOK_9274 { get { return RC.GetStr("RES_TOK_9274"); } }
		public static System.String RES_TOK_9275 { get { return RC.GetStr("RES_TOK_9275"); } }
		public static System.String RES_TOK_9276 { get { return RC.GetStr("RES_TOK_9276"); } }
		public static System.String RES_TOK_9277 { get { return RC.GetStr("RES_TOK_9277"); } }
		public static System.String RES_TOK_9278 { get { return RC.GetStr("RES_TOK_9278"); } }
		public static System.String RES_TOK_9279 { get { return RC.GetStr("RES_TOK_9279"); } }
		public static System.String RES_TOK_928 { get { return RC.GetStr("RES_TOK_928"); } }
		public static System.String RES_TOK_9280 { get { return RC.GetStr("RES_TOK_9280"); } }
		public static System.String RES_TOK_9281 { get { return RC.GetStr("RES_TOK_9281"); } }
		public static System.String RES_TOK_9282 { get { return RC.GetStr("RES_TOK_9282"); } }
		public static System.String RES_TOK_9283 { get { return RC.GetStr("RES_TOK_9283"); } }
		public static System.String RES_TOK_9284 { get { return RC.GetStr("RES_TOK_9284"); } }
		public static System.String RES_TOK_9285 { get { return RC.GetStr("RES_TOK_9285"); } }
		public static System.String RES_TOK_9286 { get { return RC.GetStr("RES_TOK_9286"); } }
		public static System.String RES_TOK_9287 { get { return RC.GetStr("RES_TOK_9287"); } }
		public static System.String RES_TOK_9288 { get { return RC.GetStr("RES_TOK_9288"); } }
		public static System.String RES_TOK_9289 { get { return RC.GetStr("RES_TOK_9289"); } }
		/// <summary>
		/// RES_TOK_92890 has five digits and sorts between RES_TOK_9289 and RES_TOK_929. 9289 is a
		/// prefix of 92890, so it comes first, and 92890 and 929 differ at the third digit, 8
		/// before 9. Its literal matches its property name like the other entries, so it passes
		/// RES_TOK_92890 to RC.GetStr.
		/// </summary>
		public static System.String RES_TOK_92890 { get { return RC.GetStr("RES_TOK_92890"); } }
		public static System.String RES_TOK_929 { get { return RC.GetStr("RES_TOK_929"); } }
		/// <summary>
		/// RES_TOK_9290 is the last entry in this block. A key that compares greater as text, such
		/// as RES_TOK_9291 or RES_TOK_93, would come after it under the same ordering.
		/// </summary>
		public static System.String RES_TOK_9290 { get { return RC.GetStr("RES_TOK_9290"); } }
	}
}
