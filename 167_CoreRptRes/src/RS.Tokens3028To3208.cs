/*
 * Exposes a block of string resources as static read-only properties of the partial class RS.
 * There are 201 of them: RES_TOK_3028 through RES_TOK_3208, plus the shorter keys RES_TOK_303 to
 * RES_TOK_320, RES_TOK_31 and RES_TOK_32, which fall inside that span in text order. Every getter
 * passes a string literal identical to its own property name to RC.GetStr and returns that call's
 * result unchanged, so callers reach a value by member name instead of typing the key. No field or
 * other state is kept here, and nothing in this file makes one property depend on another having
 * been read first.
 */
using Core.Sys;

namespace Core.Rpt.Res {
	public static partial class RS {

		/// <summary>
		/// This is the pattern shared by every property below: the key literal equals the property
		/// name, so a rename has to change both or the getter would ask RC.GetStr for a different
		/// key. Being expression-bodied, the getter calls RC.GetStr again on each read instead of
		/// storing a result. Because RS is partial, each name may be declared only once across all
		/// of its parts, or the build fails.
		/// </summary>
		[NotNull] public static string RES_TOK_3028 => RC.GetStr("RES_TOK_3028");
		[NotNull] public static string RES_TOK_3029 => RC.GetStr("RES_TOK_3029");
		/// <summary>
		/// Entries follow ordinal text order of their names, not numeric order. RES_TOK_3029,
		/// RES_TOK_303 and RES_TOK_3030 all start with RES_TOK_30, and the next digit, 2 against 3,
		/// puts 3029 first. RES_TOK_303 is then a prefix of RES_TOK_3030, and a shorter prefix
		/// sorts first, which places 303 between them.
		/// </summary>
		[NotNull] public static string RES_TOK_303 => RC.GetStr("RES_TOK_303");
		[NotNull] public static string RES_TOK_3030 => RC.GetStr("RES_TOK_3030");
		[NotNull] public static string RES_TOK_3031 => RC.GetStr("RES_TOK_3031");
		[NotNull] public static string RES_TOK_3032 => RC.GetStr("RES_TOK_3032");
		[NotNull] public static string RES_TOK_3033 => RC.GetStr("RES_TOK_3033");
		[NotNull] public static string RES_TOK_3034 => RC.GetStr("RES_TOK_3034");
		[NotNull] public static string RES_TOK_3035 => RC.GetStr("RES_TOK_3035");
		[NotNull] public static string RES_TOK_3036 => RC.GetStr("RES_TOK_3036");
		[NotNull] public static string RES_TOK_3037 => RC.GetStr("RES_TOK_3037");
		[NotNull] public static string RES_TOK_3038 => RC.GetStr("RES_TOK_3038");
		[NotNull] public static string RES_TOK_3039 => RC.GetStr("RES_TOK_3039");
		/// <summary>
		/// The same rule puts RES_TOK_304 right after RES_TOK_3039 and ahead of RES_TOK_3040, since
		/// it is that name's prefix. Each three-digit key from 303 to 309 sits just before its own
		/// ten four-digit extensions, for example 305 before 3050 through 3059.
		/// </summary>
		[NotNull] public static string RES_TOK_304 => RC.GetStr("RES_TOK_304");
		[NotNull] public static string RES_TOK_3040 => RC.GetStr("RES_TOK_3040");
		[NotNull] public static string RES_TOK_3041 => RC.GetStr("RES_TOK_3041");
		[NotNull] public static string RES_TOK_3042 => RC.GetStr("RES_TOK_3042");
		[NotNull] public static string RES_TOK_3043 => RC.GetStr("RES_TOK_3043");
		[NotNull] public static string RES_TOK_3044 => RC.GetStr("RES_TOK_3044");
		[NotNull] public static string RES_TOK_3045 => RC.GetStr("RES_TOK_3045");
		[NotNull] public static string RES_TOK_3046 => RC.GetStr("RES_TOK_3046");
		[NotNull] public static string RES_TOK_3047 => RC.GetStr("RES_TOK_3047");
		[NotNull] public static string RES_TOK_3048 => RC.GetStr("RES_TOK_3048");
		[NotNull] public static string RES_TOK_3049 => RC.GetStr("RES_TOK_3049");
		/// <summary>
		/// RES_TOK_305 follows RES_TOK_3049 because 5 outranks 4 in the digit after RES_TOK_30, and
		/// it precedes RES_TOK_3050 as its prefix.
		/// </summary>
		[NotNull] public static string RES_TOK_305 => RC.GetStr("RES_TOK_305");
		[NotNull] public static string RES_TOK_3050 => RC.GetStr("RES_TOK_3050");
		[NotNull] public static string RES_TOK_3051 => RC.GetStr("RES_TOK_3051");
		[NotNull] public static string RES_TOK_3052 => RC.GetStr("RES_TOK_3052");
		[NotNull] public static string RES_TOK_3053 => RC.GetStr("RES_TOK_3053");
		[NotNull] public static string RES_TOK_3054 => RC.GetStr("RES_TOK_3054");
		[NotNull] public static string RES_TOK_3055 => RC.GetStr("RES_TOK_3055");
		[NotNull] public static string RES_TOK_3056 => RC.GetStr("RES_TOK_3056");
		[NotNull] public static string RES_TOK_3057 => RC.GetStr("RES_TOK_3057");
		[NotNull] public static string RES_TOK_3058 => RC.GetStr("RES_TOK_3058");
		[NotNull] public static string RES_TOK_3059 => RC.GetStr("RES_TOK_3059");
		[NotNull] public static string RES_TOK_306 => RC.GetStr("RES_TOK_306");
		[NotNull] public static string RES_TOK_3060 => RC.GetStr("RES_TOK_3060");
		[NotNull] public static string RES_TOK_3061 => RC.GetStr("RES_TOK_3061");
		[NotNull] public static string RES_TOK_3062 => RC.GetStr("RES_TOK_3062");
		[NotNull] public static string RES_TOK_3063 => RC.GetStr("RES_TOK_3063");
		[NotNull] public static string RES_TOK_3064 => RC.GetStr("RES_TOK_3064");
		[NotNull] public static string RES_TOK_3065 => RC.GetStr("RES_TOK_3065");
		[NotNull] public static string RES_TOK_3066 => RC.GetStr("RES_TOK_3066");
		[NotNull] public static string RES_TOK_3067 => RC.GetStr("RES_TOK_3067");
		[NotNull] public static string RES_TOK_3068 => RC.GetStr("RES_TOK_3068");
		[NotNull] public static string RES_TOK_3069 => RC.GetStr("RES_TOK_3069");
		[NotNull] public static string RES_TOK_307 => RC.GetStr("RES_TOK_307");
		[NotNull] public static string RES_TOK_3070 => RC.GetStr("RES_TOK_3070");
		[NotNull] public static string RES_TOK_3071 => RC.GetStr("RES_TOK_3071");
		[NotNull] public static string RES_TOK_3072 => RC.GetStr("RES_TOK_3072");
		[NotNull] public static string RES_TOK_3073 => RC.GetStr("RES_TOK_3073");
		[NotNull] public static string RES_TOK_3074 => RC.GetStr("RES_TOK_3074");
		[NotNull] public static string RES_TOK_3075 => RC.GetStr("RES_TOK_3075");
		[NotNull] public static string RES_TOK_3076 => RC.GetStr("RES_TOK_3076");
		[NotNull] public static string RES_TOK_3077 => RC.GetStr("RES_TOK_3077");
		[NotNull] public static string RES_TOK_3078 => RC.GetStr("RES_TOK_3078");
		[NotNull] public static string RES_TOK_3079 => RC.GetStr("RES_TOK_3079");
		[NotNull] public static string RES_TOK_308 => RC.GetStr("RES_TOK_308");
		[NotNull] public static string RES_TOK_3080 => RC.GetStr("RES_TOK_3080");
		[NotNull] public static string RES_TOK_3081 => RC.GetStr("RES_TOK_3081");
		[NotNull] public static string RES_TOK_3082 => RC.GetStr("RES_TOK_3082");
		[NotNull] public static string RES_TOK_3083 => RC.GetStr("RES_TOK_3083");
		[NotNull] public static string RES_TOK_3084 => RC.GetStr("RES_TOK_3084");
		[NotNull] public static string RES_TOK_3085 => RC.GetStr("RES_TOK_3085");
		[NotNull] public static string RES_TOK_3086 => RC.GetStr("RES_TOK_3086");
		[NotNull] public static string RES_TOK_3087 => RC.GetStr("RES_TOK_3087");
		[NotNull] public static string RES_TOK_3088 => RC.GetStr("RES_TOK_3088");
		[NotNull] public static string RES_TOK_3089 => RC.GetStr("RES_TOK_3089");
		[NotNull] public static string RES_TOK_309 => RC.GetStr("RES_TOK_309");
		[NotNull] public static string RES_TOK_3090 => RC.GetStr("RES_TOK_3090");
		[NotNull] public static string RES_TOK_3091 => RC.GetStr("RES_TOK_3091");
		[NotNull] public static string RES_TOK_3092 => RC.GetStr("RES_TOK_3092");
		[NotNull] public static string RES_TOK_3093 => RC.GetStr("RES_TOK_3093");
		[NotNull] public static string RES_TOK_3094 => RC.GetStr("RES_TOK_3094");
		[NotNull] public static string RES_TOK_3095 => RC.GetStr("RES_TOK_3095");
		[NotNull] public static string RES_TOK_3096 => RC.GetStr("RES_TOK_3096");
		[NotNull] public static string RES_TOK_3097 => RC.GetStr("RES_TOK_3097");
		[NotNull] public static string RES_TOK_3098 => RC.GetStr("RES_TOK_3098");
		[NotNull] public static string RES_TOK_3099 => RC.GetStr("RES_TOK_3099");
		/// <summary>
		/// RES_TOK_31 lands after RES_TOK_3099 because the digit after RES_TOK_3 is 1 here, greater
		/// than the 0 in every RES_TOK_30 name above. It is also a prefix of RES_TOK_310, so it
		/// comes before that one.
		/// </summary>
		[NotNull] public static string RES_TOK_31 => RC.GetStr("RES_TOK_31");
		/// <summary>
		/// RES_TOK_310 opens the RES_TOK_31 group: it is the prefix of RES_TOK_3100 through
		/// RES_TOK_3109, so it precedes them. RES_TOK_311 then follows RES_TOK_3109, and the cycle
		/// repeats up to RES_TOK_319.
		/// </summary>
		[NotNull] public static string RES_TOK_310 => RC.GetStr("RES_TOK_310");
		[NotNull] public static string RES_TOK_3100 => RC.GetStr("RES_TOK_3100");
		[NotNull] public static string RES_TOK_3101 => RC.GetStr("RES_TOK_3101");
		[NotNull] public static string RES_TOK_3102 => RC.GetStr("RES_TOK_3102");
		[NotNull] public static string RES_TOK_3103 => RC.GetStr("RES_TOK_3103");
		[NotNull] public static string RES_TOK_3104 => RC.GetStr("RES_TOK_3104");
		[NotNull] public static string RES_TOK_3105 => RC.GetStr("RES_TOK_3105");
		[NotNull] public static string RES_TOK_3106 => RC.GetStr("RES_TOK_3106");
		[NotNull] public static string RES_TOK_3107 => RC.GetStr("RES_TOK_3107");
		[NotNull] public static string RES_TOK_3108 => RC.GetStr("RES_TOK_3108");
		[NotNull] public static string RES_TOK_3109 => RC.GetStr("RES_TOK_3109");
		[NotNull] public static string RES_TOK_311 => RC.GetStr("RES_TOK_311");
		[NotNull] public static string RES_TOK_3110 => RC.GetStr("RES_TOK_3110");
		[NotNull] public static string RES_TOK_3111 => RC.GetStr("RES_TOK_3111");
		[NotNull] public static string RES_TOK_3112 => RC.GetStr("RES_TOK_3112");
		[NotNull] public static string RES_TOK_3113 => RC.GetStr("RES_TOK_3113");
		[NotNull] public static string RES_TOK_3114 => RC.GetStr("RES_TOK_3114");
		[NotNull] public static string RES_TOK_3115 => RC.GetStr("RES_TOK_3115");
		[NotNull] public static string RES_TOK_3116 => RC.GetStr("RES_TOK_3116");
		[NotNull] public static string RES_TOK_3117 => RC.GetStr("RES_TOK_3117");
		[NotNull] public static string RES_TOK_3118 => RC.GetStr("RES_TOK_3118");
		[NotNull] public static string RES_TOK_3119 => RC.GetStr("RES_TOK_3119");
		[NotNull] public static string RES_TOK_312 => RC.GetStr("RES_TOK_312");
		[NotNull] public static string RES_TOK_3120 => RC.GetStr("RES_TOK_3120");
		[NotNull] public static string RES_TOK_3121 => RC.GetStr("RES_TOK_3121");
		[NotNull] public static string RES_TOK_3122 => RC.GetStr("RES_TOK_3122");
		[NotNull] public static string RES_TOK_3123 => RC.GetStr("RES_TOK_3123");
		[NotNull] public static string RES_TOK_3124 => RC.GetStr("RES_TOK_3124");
		[NotNull] public static string RES_TOK_3125 => RC.GetStr("RES_TOK_3125");
		[NotNull] public static string RES_TOK_3126 => RC.GetStr("RES_TOK_3126");
		[NotNull] public static string RES_TOK_3127 => RC.GetStr("RES_TOK_3127");
		[NotNull] public static string RES_TOK_3128 => RC.GetStr("RES_TOK_3128");
		[NotNull] public static string RES_TOK_3129 => RC.GetStr("RES_TOK_3129");
		[NotNull] public static string RES_TOK_313 => RC.GetStr("RES_TOK_313");
		[NotNull] public static string RES_TOK_3130 => RC.GetStr("RES_TOK_3130");
		[NotNull] public static string RES_TOK_3131 => RC.GetStr("RES_TOK_3131");
		[NotNull] public static string RES_TOK_3132 => RC.GetStr("RES_TOK_3132");
		[NotNull] public static string RES_TOK_3133 => RC.GetStr("RES_TOK_3133");
		[NotNull] public static string RES_TOK_3134 => RC.GetStr("RES_TOK_3134");
		[NotNull] public static string RES_TOK_3135 => RC.GetStr("RES_TOK_3135");
		[NotNull] public static string RES_TOK_3136 => RC.GetStr("RES_TOK_3136");
		[NotNull] public static string RES_TOK_3137 => RC.GetStr("RES_TOK_3137");
		[NotNull] public static string RES_TOK_3138 => RC.GetStr("RES_TOK_3138");
		[NotNull] public static string RES_TOK_3139 => RC.GetStr("RES_TOK_3139");
		[NotNull] public static string RES_TOK_314 => RC.GetStr("RES_TOK_314");
		[NotNull] public static string RES_TOK_3140 => RC.GetStr("RES_TOK_3140");
		[NotNull] public static string RES_TOK_3141 => RC.GetStr("RES_TOK_3141");
		[NotNull] public static string RES_TOK_3142 => RC.GetStr("RES_TOK_3142");
		[NotNull] public static string RES_TOK_3143 => RC.GetStr("RES_TOK_3143");
		[NotNull] public static string RES_TOK_3144 => RC.GetStr("RES_TOK_3144");
		[NotNull] public static string RES_TOK_3145 => RC.GetStr("RES_TOK_3145");
		[NotNull] public static string RES_TOK_3146 => RC.GetStr("RES_TOK_3146");
		[NotNull] public static string RES_TOK_3147 => RC.GetStr("RES_TOK_3147");
		[NotNull] public static string RES_TOK_3148 => RC.GetStr("RES_TOK_3148");
		[NotNull] public static string RES_TOK_3149 => RC.GetStr("RES_TOK_3149");
		/// <summary>
		/// From here the ten-step cycle continues unchanged: each three-digit key from 315 to 319
		/// heads its ten four-digit extensions, e.g. RES_TOK_315 before RES_TOK_3150 to
		/// RES_TOK_3159.
		/// </summary>
		[NotNull] public static string RES_TOK_315 => RC.GetStr("RES_TOK_315");
		[NotNull] public static string RES_TOK_3150 => RC.GetStr("RES_TOK_3150");
		[NotNull] public static string RES_TOK_3151 => RC.GetStr("RES_TOK_3151");
		[NotNull] public static string RES_TOK_3152 => RC.GetStr("RES_TOK_3152");
		[NotNull] public static string RES_TOK_3153 => RC.GetStr("RES_TOK_3153");
		[NotNull] public static string RES_TOK_3154 => RC.GetStr("RES_TOK_3154");
		[NotNull] public static string RES_TOK_3155 => RC.GetStr("RES_TOK_3155");
		[NotNull] public static string RES_TOK_3156 => RC.GetStr("RES_TOK_3156");
		[NotNull] public static string RES_TOK_3157 => RC.GetStr("RES_TOK_3157");
		[NotNull] public static string RES_TOK_3158 => RC.GetStr("RES_TOK_3158");
		[NotNull] public static string RES_TOK_3159 => RC.GetStr("RES_TOK_3159");
		[NotNull] public static string RES_TOK_316 => RC.GetStr("RES_TOK_316");
		[NotNull] public static string RES_TOK_3160 => RC.GetStr("RES_TOK_3160");
		[NotNull] public static string RES_TOK_3161 => RC.GetStr("RES_TOK_3161");
		[NotNull] public static string RES_TOK_3162 => RC.GetStr("RES_TOK_3162");
		[NotNull] public static string RES_TOK_3163 => RC.GetStr("RES_TOK_3163");
		[NotNull] public static string RES_TOK_3164 => RC.GetStr("RES_TOK_3164");
		[NotNull] public static string RES_TOK_3165 => RC.GetStr("RES_TOK_3165");
		[NotNull] public static string RES_TOK_3166 => RC.GetStr("RES_TOK_3166");
		[NotNull] public static string RES_TOK_3167 => RC.GetStr("RES_TOK_3167");
		[NotNull] public static string RES_TOK_3168 => RC.GetStr("RES_TOK_3168");
		[NotNull] public static string RES_TOK_3169 => RC.GetStr("RES_TOK_3169");
		[NotNull] public static string RES_TOK_317 => RC.GetStr("RES_TOK_317");
		[NotNull] public static string RES_TOK_3170 => RC.GetStr("RES_TOK_3170");
		[NotNull] public static string RES_TOK_3171 => RC.GetStr("RES_TOK_3171");
		[NotNull] public static string RES_TOK_3172 => RC.GetStr("RES_TOK_3172");
		[NotNull] public static string RES_TOK_3173 => RC.GetStr("RES_TOK_3173");
		[NotNull] public static string RES_TOK_3174 => RC.GetStr("RES_TOK_3174");
		[NotNull] public static string RES_TOK_3175 => RC.GetStr("RES_TOK_3175");
		[NotNull] public static string RES_TOK_3176 => RC.GetStr("RES_TOK_3176");
		[NotNull] public static string RES_TOK_3177 => RC.GetStr("RES_TOK_3177");
		[NotNull] public static string RES_TOK_3178 => RC.GetStr("RES_TOK_3178");
		[NotNull] public static string RES_TOK_3179 => RC.GetStr("RES_TOK_3179");
		[NotNull] public static string RES_TOK_318 => RC.GetStr("RES_TOK_318");
		[NotNull] public static string RES_TOK_3180 => RC.GetStr("RES_TOK_3180");
		[NotNull] public static string RES_TOK_3181 => RC.GetStr("RES_TOK_3181");
		[NotNull] public static string RES_TOK_3182 => RC.GetStr("RES_TOK_3182");
		[NotNull] public static string RES_TOK_3183 => RC.GetStr("RES_TOK_3183");
		[NotNull] public static string RES_TOK_3184 => RC.GetStr("RES_TOK_3184");
		[NotNull] public static string RES_TOK_3185 => RC.GetStr("RES_TOK_3185");
		[NotNull] public static string RES_TOK_3186 => RC.GetStr("RES_TOK_3186");
		[NotNull] public static string RES_TOK_3187 => RC.GetStr("RES_TOK_3187");
		[NotNull] public static string RES_TOK_3188 => RC.GetStr("RES_TOK_3188");
		[NotNull] public static string RES_TOK_3189 => RC.GetStr("RES_TOK_3189");
		[NotNull] public static string RES_TOK_319 => RC.GetStr("RES_TOK_319");
		[NotNull] public static string RES_TOK_3190 => RC.GetStr("RES_TOK_3190");
		[NotNull] public static string RES_TOK_3191 => RC.GetStr("RES_TOK_3191");
		[NotNull] public static string RES_TOK_3192 => RC.GetStr("RES_TOK_3192");
		[NotNull] public static string RES_TOK_3193 => RC.GetStr("RES_TOK_3193");
		[NotNull] public static string RES_TOK_3194 => RC.GetStr("RES_TOK_3194");
		[NotNull] public static string RES_TOK_3195 => RC.GetStr("RES_TOK_3195");
		[NotNull] public static string RES_TOK_3196 => RC.GetStr("RES_TOK_3196");
		[NotNull] public static string RES_TOK_3197 => RC.GetStr("RES_TOK_3197");
		[NotNull] public static string RES_TOK_3198 => RC.GetStr("RES_TOK_3198");
		[NotNull] public static string RES_TOK_3199 => RC.GetStr("RES_TOK_3199");
		/// <summary>
		/// RES_TOK_32 follows RES_TOK_3199 for the same reason RES_TOK_31 follows RES_TOK_3099: 2
		/// is greater than 1 in the digit after RES_TOK_3. It also precedes RES_TOK_320, of which
		/// it is a prefix.
		/// </summary>
		[NotNull] public static string RES_TOK_32 => RC.GetStr("RES_TOK_32");
		/// <summary>
		/// RES_TOK_320 is the last three-digit key here and, as the prefix of RES_TOK_3200, comes
		/// right before it.
		/// </summary>
		[NotNull] public static string RES_TOK_320 => RC.GetStr("RES_TOK_320");
		/// <summary>
		/// The final run, RES_TOK_3200 to RES_TOK_3208, holds nine keys. Under the same ordering, a
		/// name such as RES_TOK_3209 or RES_TOK_321 would sort after RES_TOK_3208, beyond the end
		/// of this block.
		/// </summary>
		[NotNull] public static string RES_TOK_3200 => RC.GetStr("RES_TOK_3200");
		[NotNull] public static string RES_TOK_3201 => RC.GetStr("RES_TOK_3201");
		[NotNull] public static string RES_TOK_3202 => RC.GetStr("RES_TOK_3202");
		[NotNull] public static string RES_TOK_3203 => RC.GetStr("RES_TOK_3203");
		[NotNull] public static string RES_TOK_3204 => RC.GetStr("RES_TOK_3204");
		[NotNull] public static string RES_TOK_3205 => RC.GetStr("RES_TOK_3205");
		[NotNull] public static string RES_TOK_3206 => RC.GetStr("RES_TOK_3206");
		[NotNull] public static string RES_TOK_3207 => RC.GetStr("RES_TOK_3207");
		/// <summary>
		/// RES_TOK_3208 is the last property of the block. A key added to this range keeps the
		/// layout by going in at its text-order position, with a literal equal to its name, like
		/// every entry above.
		/// </summary>
		[NotNull] public static string RES_TOK_3208 => RC.GetStr("RES_TOK_3208");
	}

}
