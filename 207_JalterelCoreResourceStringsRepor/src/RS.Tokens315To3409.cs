/*
 * Exposes a set of read-only static string properties, each of which hands a fixed key to
 * RC.GetStr and returns the result. No property holds a field or any state of its own, so nothing
 * here needs to be set up first and reads can happen in any order. In every getter the key is a
 * string literal spelled exactly like the property's own name. Callers therefore get the result of
 * RC.GetStr through a compile-time member name rather than by typing the key string themselves.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// There is no backing field, so the value is not stored here. Every read of the property
        /// calls RC.GetStr again, and two reads can only differ if RC.GetStr returns different
        /// results for the same key.
        /// </summary>
        public static string RES_TOK_315 { get { return RC.GetStr("RES_TOK_315"); } }
        /// <summary>
        /// As a worked case, reading RS.RES_TOK_3150 passes the literal "RES_TOK_3150" to
        /// RC.GetStr. Whatever comes back, null included, is returned to the caller without any
        /// check or change.
        /// </summary>
        public static string RES_TOK_3150 { get { return RC.GetStr("RES_TOK_3150"); } }
        public static string RES_TOK_3151 { get { return RC.GetStr("RES_TOK_3151"); } }
        public static string RES_TOK_3152 { get { return RC.GetStr("RES_TOK_3152"); } }
        public static string RES_TOK_3153 { get { return RC.GetStr("RES_TOK_3153"); } }
        public static string RES_TOK_3154 { get { return RC.GetStr("RES_TOK_3154"); } }
        public static string RES_TOK_3155 { get { return RC.GetStr("RES_TOK_3155"); } }
        public static string RES_TOK_3156 { get { return RC.GetStr("RES_TOK_3156"); } }
        public static string RES_TOK_3157 { get { return RC.GetStr("RES_TOK_3157"); } }
        public static string RES_TOK_3158 { get { return RC.GetStr("RES_TOK_3158"); } }
        public static string RES_TOK_3159 { get { return RC.GetStr("RES_TOK_3159"); } }
        /// <summary>
        /// The members are sorted by comparing their names character by character, not by numeric
        /// value. That is why RES_TOK_316 follows the ten RES_TOK_315x entries instead of sitting
        /// next to RES_TOK_315.
        /// </summary>
        public static string RES_TOK_316 { get { return RC.GetStr("RES_TOK_316"); } }
        public static string RES_TOK_3160 { get { return RC.GetStr("RES_TOK_3160"); } }
        public static string RES_TOK_3161 { get { return RC.GetStr("RES_TOK_3161"); } }
        public static string RES_TOK_3162 { get { return RC.GetStr("RES_TOK_3162"); } }
        public static string RES_TOK_3163 { get { return RC.GetStr("RES_TOK_3163"); } }
        public static string RES_TOK_3164 { get { return RC.GetStr("RES_TOK_3164"); } }
        public static string RES_TOK_3165 { get { return RC.GetStr("RES_TOK_3165"); } }
        public static string RES_TOK_3166 { get { return RC.GetStr("RES_TOK_3166"); } }
        public static string RES_TOK_3167 { get { return RC.GetStr("RES_TOK_3167"); } }
        public static string RES_TOK_3168 { get { return RC.GetStr("RES_TOK_3168"); } }
        public static string RES_TOK_3169 { get { return RC.GetStr("RES_TOK_3169"); } }
        public static string RES_TOK_317 { get { return RC.GetStr("RES_TOK_317"); } }
        public static string RES_TOK_3170 { get { return RC.GetStr("RES_TOK_3170"); } }
        public static string RES_TOK_3171 { get { return RC.GetStr("RES_TOK_3171"); } }
        public static string RES_TOK_3172 { get { return RC.GetStr("RES_TOK_3172"); } }
        public static string RES_TOK_3173 { get { return RC.GetStr("RES_TOK_3173"); } }
        public static string RES_TOK_3174 { get { return RC.GetStr("RES_TOK_3174"); } }
        public static string RES_TOK_3175 { get { return RC.GetStr("RES_TOK_3175"); } }
        public static string RES_TOK_3176 { get { return RC.GetStr("RES_TOK_3176"); } }
        public static string RES_TOK_3177 { get { return RC.GetStr("RES_TOK_3177"); } }
        public static string RES_TOK_3178 { get { return RC.GetStr("RES_TOK_3178"); } }
        public static string RES_TOK_3179 { get { return RC.GetStr("RES_TOK_3179"); } }
        public static string RES_TOK_318 { get { return RC.GetStr("RES_TOK_318"); } }
        public static string RES_TOK_3180 { get { return RC.GetStr("RES_TOK_3180"); } }
        public static string RES_TOK_3181 { get { return RC.GetStr("RES_TOK_3181"); } }
        public static string RES_TOK_3182 { get { return RC.GetStr("RES_TOK_3182"); } }
        public static string RES_TOK_3183 { get { return RC.GetStr("RES_TOK_3183"); } }
        public static string RES_TOK_3184 { get { return RC.GetStr("RES_TOK_3184"); } }
        public static string RES_TOK_3185 { get { return RC.GetStr("RES_TOK_3185"); } }
        public static string RES_TOK_3186 { get { return RC.GetStr("RES_TOK_3186"); } }
        public static string RES_TOK_3187 { get { return RC.GetStr("RES_TOK_3187"); } }
        public static string RES_TOK_3188 { get { return RC.GetStr("RES_TOK_3188"); } }
        public static string RES_TOK_3189 { get { return RC.GetStr("RES_TOK_3189"); } }
        public static string RES_TOK_319 { get { return RC.GetStr("RES_TOK_319"); } }
        public static string RES_TOK_3190 { get { return RC.GetStr("RES_TOK_3190"); } }
        public static string RES_TOK_3191 { get { return RC.GetStr("RES_TOK_3191"); } }
        public static string RES_TOK_3192 { get { return RC.GetStr("RES_TOK_3192"); } }
        public static string RES_TOK_3193 { get { return RC.GetStr("RES_TOK_3193"); } }
        public static string RES_TOK_3194 { get { return RC.GetStr("RES_TOK_3194"); } }
        public static string RES_TOK_3195 { get { return RC.GetStr("RES_TOK_3195"); } }
        public static string RES_TOK_3196 { get { return RC.GetStr("RES_TOK_3196"); } }
        public static string RES_TOK_3197 { get { return RC.GetStr("RES_TOK_3197"); } }
        public static string RES_TOK_3198 { get { return RC.GetStr("RES_TOK_3198"); } }
        public static string RES_TOK_3199 { get { return RC.GetStr("RES_TOK_3199"); } }
        /// <summary>
        /// A trace of the ordering: "RES_TOK_3199" and "RES_TOK_32" agree up to "3", then '1' sorts
        /// before '2', so 3199 comes first. "RES_TOK_32" is a prefix of "RES_TOK_320", so the
        /// shorter name comes before it, and "320" then precedes "3200".
        /// </summary>
        public static string RES_TOK_32 { get { return RC.GetStr("RES_TOK_32"); } }
        public static string RES_TOK_320 { get { return RC.GetStr("RES_TOK_320"); } }
        public static string RES_TOK_3200 { get { return RC.GetStr("RES_TOK_3200"); } }
        public static string RES_TOK_3201 { get { return RC.GetStr("RES_TOK_3201"); } }
        public static string RES_TOK_3202 { get { return RC.GetStr("RES_TOK_3202"); } }
        public static string RES_TOK_3203 { get { return RC.GetStr("RES_TOK_3203"); } }
        public static string RES_TOK_3204 { get { return RC.GetStr("RES_TOK_3204"); } }
        public static string RES_TOK_3205 { get { return RC.GetStr("RES_TOK_3205"); } }
        public static string RES_TOK_3206 { get { return RC.GetStr("RES_TOK_3206"); } }
        public static string RES_TOK_3207 { get { return RC.GetStr("RES_TOK_3207"); } }
        public static string RES_TOK_3208 { get { return RC.GetStr("RES_TOK_3208"); } }
        public static string RES_TOK_3209 { get { return RC.GetStr("RES_TOK_3209"); } }
        public static string RES_TOK_321 { get { return RC.GetStr("RES_TOK_321"); } }
        public static string RES_TOK_3210 { get { return RC.GetStr("RES_TOK_3210"); } }
        public static string RES_TOK_3211 { get { return RC.GetStr("RES_TOK_3211"); } }
        public static string RES_TOK_3212 { get { return RC.GetStr("RES_TOK_3212"); } }
        public static string RES_TOK_3213 { get { return RC.GetStr("RES_TOK_3213"); } }
        public static string RES_TOK_3214 { get { return RC.GetStr("RES_TOK_3214"); } }
        public static string RES_TOK_3215 { get { return RC.GetStr("RES_TOK_3215"); } }
        public static string RES_TOK_3216 { get { return RC.GetStr("RES_TOK_3216"); } }
        public static string RES_TOK_3217 { get { return RC.GetStr("RES_TOK_3217"); } }
        public static string RES_TOK_3218 { get { return RC.GetStr("RES_TOK_3218"); } }
        public static string RES_TOK_3219 { get { return RC.GetStr("RES_TOK_3219"); } }
        /// <summary>
        /// A new property belongs at the spot its name takes in that character-wise order. Here,
        /// for example, RES_TOK_322 sits after RES_TOK_3219 and before RES_TOK_3220; the compiler
        /// does not require this order, but the listing keeps it throughout.
        /// </summary>
        public static string RES_TOK_322 { get { return RC.GetStr("RES_TOK_322"); } }
        public static string RES_TOK_3220 { get { return RC.GetStr("RES_TOK_3220"); } }
        public static string RES_TOK_3221 { get { return RC.GetStr("RES_TOK_3221"); } }
        public static string RES_TOK_3222 { get { return RC.GetStr("RES_TOK_3222"); } }
        public static string RES_TOK_3223 { get { return RC.GetStr("RES_TOK_3223"); } }
        public static string RES_TOK_3224 { get { return RC.GetStr("RES_TOK_3224"); } }
        public static string RES_TOK_3225 { get { return RC.GetStr("RES_TOK_3225"); } }
        public static string RES_TOK_3226 { get { return RC.GetStr("RES_TOK_3226"); } }
        public static string RES_TOK_3227 { get { return RC.GetStr("RES_TOK_3227"); } }
        public static string RES_TOK_3228 { get { return RC.GetStr("RES_TOK_3228"); } }
        public static string RES_TOK_3229 { get { return RC.GetStr("RES_TOK_3229"); } }
        public static string RES_TOK_323 { get { return RC.GetStr("RES_TOK_323"); } }
        public static string RES_TOK_3230 { get { return RC.GetStr("RES_TOK_3230"); } }
        public static string RES_TOK_3231 { get { return RC.GetStr("RES_TOK_3231"); } }
        public static string RES_TOK_3232 { get { return RC.GetStr("RES_TOK_3232"); } }
        public static string RES_TOK_3233 { get { return RC.GetStr("RES_TOK_3233"); } }
        public static string RES_TOK_3234 { get { return RC.GetStr("RES_TOK_3234"); } }
        public static string RES_TOK_3235 { get { return RC.GetStr("RES_TOK_3235"); } }
        public static string RES_TOK_3236 { get { return RC.GetStr("RES_TOK_3236"); } }
        public static string RES_TOK_3237 { get { return RC.GetStr("RES_TOK_3237"); } }
        public static string RES_TOK_3238 { get { return RC.GetStr("RES_TOK_3238"); } }
        public static string RES_TOK_3239 { get { return RC.GetStr("RES_TOK_3239"); } }
        public static string RES_TOK_324 { get { return RC.GetStr("RES_TOK_324"); } }
        public static string RES_TOK_3240 { get { return RC.GetStr("RES_TOK_3240"); } }
        public static string RES_TOK_3241 { get { return RC.GetStr("RES_TOK_3241"); } }
        public static string RES_TOK_3242 { get { return RC.GetStr("RES_TOK_3242"); } }
        public static string RES_TOK_3243 { get { return RC.GetStr("RES_TOK_3243"); } }
        public static string RES_TOK_3244 { get { return RC.GetStr("RES_TOK_3244"); } }
        public static string RES_TOK_3245 { get { return RC.GetStr("RES_TOK_3245"); } }
        public static string RES_TOK_3246 { get { return RC.GetStr("RES_TOK_3246"); } }
        public static string RES_TOK_3247 { get { return RC.GetStr("RES_TOK_3247"); } }
        public static string RES_TOK_3248 { get { return RC.GetStr("RES_TOK_3248"); } }
        public static string RES_TOK_3249 { get { return RC.GetStr("RES_TOK_3249"); } }
        public static string RES_TOK_325 { get { return RC.GetStr("RES_TOK_325"); } }
        public static string RES_TOK_3250 { get { return RC.GetStr("RES_TOK_3250"); } }
        public static string RES_TOK_3251 { get { return RC.GetStr("RES_TOK_3251"); } }
        public static string RES_TOK_3252 { get { return RC.GetStr("RES_TOK_3252"); } }
        public static string RES_TOK_3253 { get { return RC.GetStr("RES_TOK_3253"); } }
        public static string RES_TOK_3254 { get { return RC.GetStr("RES_TOK_3254"); } }
        public static string RES_TOK_3255 { get { return RC.GetStr("RES_TOK_3255"); } }
        public static string RES_TOK_3256 { get { return RC.GetStr("RES_TOK_3256"); } }
        public static string RES_TOK_3257 { get { return RC.GetStr("RES_TOK_3257"); } }
        public static string RES_TOK_3258 { get { return RC.GetStr("RES_TOK_3258"); } }
        public static string RES_TOK_3259 { get { return RC.GetStr("RES_TOK_3259"); } }
        public static string RES_TOK_326 { get { return RC.GetStr("RES_TOK_326"); } }
        public static string RES_TOK_3260 { get { return RC.GetStr("RES_TOK_3260"); } }
        public static string RES_TOK_3261 { get { return RC.GetStr("RES_TOK_3261"); } }
        public static string RES_TOK_3262 { get { return RC.GetStr("RES_TOK_3262"); } }
        public static string RES_TOK_3263 { get { return RC.GetStr("RES_TOK_3263"); } }
        public static string RES_TOK_3264 { get { return RC.GetStr("RES_TOK_3264"); } }
        public static string RES_TOK_3265 { get { return RC.GetStr("RES_TOK_3265"); } }
        public static string RES_TOK_3266 { get { return RC.GetStr("RES_TOK_3266"); } }
        public static string RES_TOK_3267 { get { return RC.GetStr("RES_TOK_3267"); } }
        public static string RES_TOK_3268 { get { return RC.GetStr("RES_TOK_3268"); } }
        public static string RES_TOK_3269 { get { return RC.GetStr("RES_TOK_3269"); } }
        public static string RES_TOK_327 { get { return RC.GetStr("RES_TOK_327"); } }
        public static string RES_TOK_3270 { get { return RC.GetStr("RES_TOK_3270"); } }
        public static string RES_TOK_3271 { get { return RC.GetStr("RES_TOK_3271"); } }
        public static string RES_TOK_3272 { get { return RC.GetStr("RES_TOK_3272"); } }
        public static string RES_TOK_3273 { get { return RC.GetStr("RES_TOK_3273"); } }
        public static string RES_TOK_3274 { get { return RC.GetStr("RES_TOK_3274"); } }
        public static string RES_TOK_3275 { get { return RC.GetStr("RES_TOK_3275"); } }
        public static string RES_TOK_3276 { get { return RC.GetStr("RES_TOK_3276"); } }
        public static string RES_TOK_3277 { get { return RC.GetStr("RES_TOK_3277"); } }
        public static string RES_TOK_3278 { get { return RC.GetStr("RES_TOK_3278"); } }
        public static string RES_TOK_3279 { get { return RC.GetStr("RES_TOK_3279"); } }
        public static string RES_TOK_328 { get { return RC.GetStr("RES_TOK_328"); } }
        public static string RES_TOK_3280 { get { return RC.GetStr("RES_TOK_3280"); } }
        public static string RES_TOK_3281 { get { return RC.GetStr("RES_TOK_3281"); } }
        public static string RES_TOK_3282 { get { return RC.GetStr("RES_TOK_3282"); } }
        public static string RES_TOK_3283 { get { return RC.GetStr("RES_TOK_3283"); } }
        public static string RES_TOK_3284 { get { return RC.GetStr("RES_TOK_3284"); } }
        public static string RES_TOK_3285 { get { return RC.GetStr("RES_TOK_3285"); } }
        public static string RES_TOK_3286 { get { return RC.GetStr("RES_TOK_3286"); } }
        public static string RES_TOK_3287 { get { return RC.GetStr("RES_TOK_3287"); } }
        public static string RES_TOK_3288 { get { return RC.GetStr("RES_TOK_3288"); } }
        public static string RES_TOK_3289 { get { return RC.GetStr("RES_TOK_3289"); } }
        public static string RES_TOK_329 { get { return RC.GetStr("RES_TOK_329"); } }
        public static string RES_TOK_3290 { get { return RC.GetStr("RES_TOK_3290"); } }
        public static string RES_TOK_3291 { get { return RC.GetStr("RES_TOK_3291"); } }
        public static string RES_TOK_3292 { get { return RC.GetStr("RES_TOK_3292"); } }
        public static string RES_TOK_3293 { get { return RC.GetStr("RES_TOK_3293"); } }
        public static string RES_TOK_3294 { get { return RC.GetStr("RES_TOK_3294"); } }
        public static string RES_TOK_3296 { get { return RC.GetStr("RES_TOK_3296"); } }
        public static string RES_TOK_3297 { get { return RC.GetStr("RES_TOK_3297"); } }
        public static string RES_TOK_3298 { get { return RC.GetStr("RES_TOK_3298"); } }
        public static string RES_TOK_3299 { get { return RC.GetStr("RES_TOK_3299"); } }
        /// <summary>
        /// The key is written as a plain literal rather than derived from the member name. Renaming
        /// a property such as RES_TOK_33 with a refactoring tool leaves its literal unchanged, so
        /// the literal has to be edited by hand to keep the two spelled alike.
        /// </summary>
        public static string RES_TOK_33 { get { return RC.GetStr("RES_TOK_33"); } }
        public static string RES_TOK_330 { get { return RC.GetStr("RES_TOK_330"); } }
        public static string RES_TOK_3300 { get { return RC.GetStr("RES_TOK_3300"); } }
        public static string RES_TOK_3301 { get { return RC.GetStr("RES_TOK_3301"); } }
        public static string RES_TOK_3302 { get { return RC.GetStr("RES_TOK_3302"); } }
        public static string RES_TOK_3303 { get { return RC.GetStr("RES_TOK_3303"); } }
        public static string RES_TOK_3304 { get { return RC.GetStr("RES_TOK_3304"); } }
        public static string RES_TOK_3305 { get { return RC.GetStr("RES_TOK_3305"); } }
        public static string RES_TOK_3306 { get { return RC.GetStr("RES_TOK_3306"); } }
        public static string RES_TOK_3307 { get { return RC.GetStr("RES_TOK_3307"); } }
        public static string RES_TOK_3308 { get { return RC.GetStr("RES_TOK_3308"); } }
        public static string RES_TOK_3309 { get { return RC.GetStr("RES_TOK_3309"); } }
        public static string RES_TOK_331 { get { return RC.GetStr("RES_TOK_331"); } }
        public static string RES_TOK_3310 { get { return RC.GetStr("RES_TOK_3310"); } }
        public static string RES_TOK_3311 { get { return RC.GetStr("RES_TOK_3311"); } }
        public static string RES_TOK_3312 { get { return RC.GetStr("RES_TOK_3312"); } }
        public static string RES_TOK_3313 { get { return RC.GetStr("RES_TOK_3313"); } }
        public static string RES_TOK_3314 { get { return RC.GetStr("RES_TOK_3314"); } }
        public static string RES_TOK_3315 { get { return RC.GetStr("RES_TOK_3315"); } }
        public static string RES_TOK_3316 { get { return RC.GetStr("RES_TOK_3316"); } }
        public static string RES_TOK_3317 { get { return RC.GetStr("RES_TOK_3317"); } }
        public static string RES_TOK_3318 { get { return RC.GetStr("RES_TOK_3318"); } }
        public static string RES_TOK_3319 { get { return RC.GetStr("RES_TOK_3319"); } }
        public static string RES_TOK_332 { get { return RC.GetStr("RES_TOK_332"); } }
        public static string RES_TOK_3320 { get { return RC.GetStr("RES_TOK_3320"); } }
        public static string RES_TOK_3322 { get { return RC.GetStr("RES_TOK_3322"); } }
        public static string RES_TOK_3323 { get { return RC.GetStr("RES_TOK_3323"); } }
        public static string RES_TOK_3324 { get { return RC.GetStr("RES_TOK_3324"); } }
        public static string RES_TOK_3325 { get { return RC.GetStr("RES_TOK_3325"); } }
        public static string RES_TOK_3326 { get { return RC.GetStr("RES_TOK_3326"); } }
        public static string RES_TOK_3327 { get { return RC.GetStr("RES_TOK_3327"); } }
        public static string RES_TOK_3328 { get { return RC.GetStr("RES_TOK_3328"); } }
        public static string RES_TOK_3329 { get { return RC.GetStr("RES_TOK_3329"); } }
        public static string RES_TOK_333 { get { return RC.GetStr("RES_TOK_333"); } }
        public static string RES_TOK_3330 { get { return RC.GetStr("RES_TOK_3330"); } }
        public static string RES_TOK_3331 { get { return RC.GetStr("RES_TOK_3331"); } }
        public static string RES_TOK_3332 { get { return RC.GetStr("RES_TOK_3332"); } }
        public static string RES_TOK_3333 { get { return RC.GetStr("RES_TOK_3333"); } }
        public static string RES_TOK_3334 { get { return RC.GetStr("RES_TOK_3334"); } }
        public static string RES_TOK_3335 { get { return RC.GetStr("RES_TOK_3335"); } }
        public static string RES_TOK_3336 { get { return RC.GetStr("RES_TOK_3336"); } }
        public static string RES_TOK_3337 { get { return RC.GetStr("RES_TOK_3337"); } }
        public static string RES_TOK_3338 { get { return RC.GetStr("RES_TOK_3338"); } }
        public static string RES_TOK_3339 { get { return RC.GetStr("RES_TOK_3339"); } }
        public static string RES_TOK_334 { get { return RC.GetStr("RES_TOK_334"); } }
        public static string RES_TOK_3340 { get { return RC.GetStr("RES_TOK_3340"); } }
        public static string RES_TOK_3341 { get { return RC.GetStr("RES_TOK_3341"); } }
        public static string RES_TOK_3342 { get { return RC.GetStr("RES_TOK_3342"); } }
        public static string RES_TOK_3343 { get { return RC.GetStr("RES_TOK_3343"); } }
        public static string RES_TOK_3344 { get { return RC.GetStr("RES_TOK_3344"); } }
        public static string RES_TOK_3345 { get { return RC.GetStr("RES_TOK_3345"); } }
        public static string RES_TOK_3346 { get { return RC.GetStr("RES_TOK_3346"); } }
        public static string RES_TOK_3347 { get { return RC.GetStr("RES_TOK_3347"); } }
        public static string RES_TOK_3348 { get { return RC.GetStr("RES_TOK_3348"); } }
        public static string RES_TOK_3349 { get { return RC.GetStr("RES_TOK_3349"); } }
        public static string RES_TOK_335 { get { return RC.GetStr("RES_TOK_335"); } }
        public static string RES_TOK_3350 { get { return RC.GetStr("RES_TOK_3350"); } }
        public static string RES_TOK_3351 { get { return RC.GetStr("RES_TOK_3351"); } }
        public static string RES_TOK_3352 { get { return RC.GetStr("RES_TOK_3352"); } }
        public static string RES_TOK_3353 { get { return RC.GetStr("RES_TOK_3353"); } }
        public static string RES_TOK_3354 { get { return RC.GetStr("RES_TOK_3354"); } }
        public static string RES_TOK_3355 { get { return RC.GetStr("RES_TOK_3355"); } }
        public static string RES_TOK_3356 { get { return RC.GetStr("RES_TOK_3356"); } }
        public static string RES_TOK_3357 { get { return RC.GetStr("RES_TOK_3357"); } }
        public static string RES_TOK_3358 { get { return RC.GetStr("RES_TOK_3358"); } }
        public static string RES_TOK_3359 { get { return RC.GetStr("RES_TOK_3359"); } }
        public static string RES_TOK_336 { get { return RC.GetStr("RES_TOK_336"); } }
        public static string RES_TOK_3360 { get { return RC.GetStr("RES_TOK_3360"); } }
        public static string RES_TOK_3361 { get { return RC.GetStr("RES_TOK_3361"); } }
        public static string RES_TOK_3362 { get { return RC.GetStr("RES_TOK_3362"); } }
        public static string RES_TOK_3363 { get { return RC.GetStr("RES_TOK_3363"); } }
        public static string RES_TOK_3364 { get { return RC.GetStr("RES_TOK_3364"); } }
        public static string RES_TOK_3365 { get { return RC.GetStr("RES_TOK_3365"); } }
        public static string RES_TOK_3366 { get { return RC.GetStr("RES_TOK_3366"); } }
        public static string RES_TOK_3367 { get { return RC.GetStr("RES_TOK_3367"); } }
        public static string RES_TOK_3368 { get { return RC.GetStr("RES_TOK_3368"); } }
        public static string RES_TOK_3369 { get { return RC.GetStr("RES_TOK_3369"); } }
        public static string RES_TOK_337 { get { return RC.GetStr("RES_TOK_337"); } }
        public static string RES_TOK_3370 { get { return RC.GetStr("RES_TOK_3370"); } }
        public static string RES_TOK_3371 { get { return RC.GetStr("RES_TOK_3371"); } }
        public static string RES_TOK_3372 { get { return RC.GetStr("RES_TOK_3372"); } }
        public static string RES_TOK_3373 { get { return RC.GetStr("RES_TOK_3373"); } }
        /// <summary>
        /// Every property has the same shape, a static getter with a single return statement and no
        /// branches. A property added to this list should follow that shape, passing its own name
        /// as the key.
        /// </summary>
        public static string RES_TOK_3375 { get { return RC.GetStr("RES_TOK_3375"); } }
        public static string RES_TOK_3376 { get { return RC.GetStr("RES_TOK_3376"); } }
        public static string RES_TOK_3377 { get { return RC.GetStr("RES_TOK_3377"); } }
        public static string RES_TOK_3379 { get { return RC.GetStr("RES_TOK_3379"); } }
        public static string RES_TOK_338 { get { return RC.GetStr("RES_TOK_338"); } }
        public static string RES_TOK_3380 { get { return RC.GetStr("RES_TOK_3380"); } }
        public static string RES_TOK_3381 { get { return RC.GetStr("RES_TOK_3381"); } }
        public static string RES_TOK_3382 { get { return RC.GetStr("RES_TOK_3382"); } }
        public static string RES_TOK_3383 { get { return RC.GetStr("RES_TOK_3383"); } }
        public static string RES_TOK_3384 { get { return RC.GetStr("RES_TOK_3384"); } }
        public static string RES_TOK_3385 { get { return RC.GetStr("RES_TOK_3385"); } }
        public static string RES_TOK_3386 { get { return RC.GetStr("RES_TOK_3386"); } }
        public static string RES_TOK_3387 { get { return RC.GetStr("RES_TOK_3387"); } }
        public static string RES_TOK_3388 { get { return RC.GetStr("RES_TOK_3388"); } }
        public static string RES_TOK_3389 { get { return RC.GetStr("RES_TOK_3389"); } }
        public static string RES_TOK_339 { get { return RC.GetStr("RES_TOK_339"); } }
        public static string RES_TOK_3390 { get { return RC.GetStr("RES_TOK_3390"); } }
        public static string RES_TOK_3391 { get { return RC.GetStr("RES_TOK_3391"); } }
        public static string RES_TOK_3392 { get { return RC.GetStr("RES_TOK_3392"); } }
        public static string RES_TOK_3393 { get { return RC.GetStr("RES_TOK_3393"); } }
        public static string RES_TOK_3394 { get { return RC.GetStr("RES_TOK_3394"); } }
        public static string RES_TOK_3395 { get { return RC.GetStr("RES_TOK_3395"); } }
        public static string RES_TOK_3396 { get { return RC.GetStr("RES_TOK_3396"); } }
        public static string RES_TOK_3397 { get { return RC.GetStr("RES_TOK_3397"); } }
        public static string RES_TOK_3398 { get { return RC.GetStr("RES_TOK_3398"); } }
        public static string RES_TOK_3399 { get { return RC.GetStr("RES_TOK_3399"); } }
        /// <summary>
        /// RES_TOK_34 follows the same ordering rule as RES_TOK_32 and RES_TOK_33. It comes after
        /// the whole RES_TOK_33xx run and before RES_TOK_340.
        /// </summary>
        public static string RES_TOK_34 { get { return RC.GetStr("RES_TOK_34"); } }
        public static string RES_TOK_340 { get { return RC.GetStr("RES_TOK_340"); } }
        public static string RES_TOK_3400 { get { return RC.GetStr("RES_TOK_3400"); } }
        public static string RES_TOK_3402 { get { return RC.GetStr("RES_TOK_3402"); } }
        public static string RES_TOK_3403 { get { return RC.GetStr("RES_TOK_3403"); } }
        public static string RES_TOK_3404 { get { return RC.GetStr("RES_TOK_3404"); } }
        public static string RES_TOK_3406 { get { return RC.GetStr("RES_TOK_3406"); } }
        public static string RES_TOK_3407 { get { return RC.GetStr("RES_TOK_3407"); } }
        public static string RES_TOK_3408 { get { return RC.GetStr("RES_TOK_3408"); } }
        /// <summary>
        /// RES_TOK_3409 is the last name in the sort order and so closes the list. Like every
        /// getter above it, it passes its name to RC.GetStr and returns the result as it stands.
        /// </summary>
        public static string RES_TOK_3409 { get { return RC.GetStr("RES_TOK_3409"); } }
    }
}
