#pragma warning disable

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        /// <summary>
        /// Each property below follows this same pattern: a get-only accessor with no setter, so
        /// callers can read the value but never assign it through RS, and the text comes straight
        /// from RC.GetStr with no trimming, formatting, caching or fallback in this class.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_3209
        {
            // The key is a separate string literal rather than nameof(RES_TOK_3209), so renaming
            // the property leaves the key unchanged; in this file the literal matches the property
            // name in every getter, and a new entry should keep that pairing, e.g. RES_TOK_3209
            // passes "RES_TOK_3209".
            get { return RC.GetStr("RES_TOK_3209"); }
        }

        /// <summary>
        /// RES_TOK_321 sits between RES_TOK_3209 and RES_TOK_3210 because names are ordered by
        /// character, not by number: after the shared prefix RES_TOK_32, '0' sorts before '1', so
        /// 3209 comes first, and RES_TOK_321 is a prefix of RES_TOK_3210, so the shorter name comes
        /// before the longer one.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_321
        {
            get { return RC.GetStr("RES_TOK_321"); }
        }

        /// <summary>
        /// The NotNull attribute is metadata on the property only; the getter body does no null
        /// check of its own, so what the caller gets is exactly what RC.GetStr returns for the key.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_3210
        {
            get { return RC.GetStr("RES_TOK_3210"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3211
        {
            get { return RC.GetStr("RES_TOK_3211"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3212
        {
            get { return RC.GetStr("RES_TOK_3212"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3213
        {
            get { return RC.GetStr("RES_TOK_3213"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3214
        {
            get { return RC.GetStr("RES_TOK_3214"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3215
        {
            get { return RC.GetStr("RES_TOK_3215"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3216
        {
            get { return RC.GetStr("RES_TOK_3216"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3217
        {
            get { return RC.GetStr("RES_TOK_3217"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3218
        {
            get { return RC.GetStr("RES_TOK_3218"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3219
        {
            get { return RC.GetStr("RES_TOK_3219"); }
        }

        /// <summary>
        /// The same ordering rule places RES_TOK_322 after the whole RES_TOK_321x run: comparing
        /// RES_TOK_3219 with RES_TOK_322, the first difference is '1' against '2', so 3219 sorts
        /// first, and RES_TOK_322 then precedes RES_TOK_3220 as its prefix.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_322
        {
            get { return RC.GetStr("RES_TOK_322"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3220
        {
            get { return RC.GetStr("RES_TOK_3220"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3221
        {
            get { return RC.GetStr("RES_TOK_3221"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3222
        {
            get { return RC.GetStr("RES_TOK_3222"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3223
        {
            get { return RC.GetStr("RES_TOK_3223"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3224
        {
            get { return RC.GetStr("RES_TOK_3224"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3225
        {
            get { return RC.GetStr("RES_TOK_3225"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3226
        {
            get { return RC.GetStr("RES_TOK_3226"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3227
        {
            get { return RC.GetStr("RES_TOK_3227"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3228
        {
            get { return RC.GetStr("RES_TOK_3228"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3229
        {
            get { return RC.GetStr("RES_TOK_3229"); }
        }

        /// <summary>
        /// RES_TOK_323 follows RES_TOK_3229 and precedes RES_TOK_3230 for the same reason, so
        /// inserting a property by numeric value instead of ordinal name order would break the
        /// layout used throughout the file.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_323
        {
            get { return RC.GetStr("RES_TOK_323"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3230
        {
            get { return RC.GetStr("RES_TOK_3230"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3231
        {
            get { return RC.GetStr("RES_TOK_3231"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3232
        {
            get { return RC.GetStr("RES_TOK_3232"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3233
        {
            get { return RC.GetStr("RES_TOK_3233"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3234
        {
            get { return RC.GetStr("RES_TOK_3234"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3235
        {
            get { return RC.GetStr("RES_TOK_3235"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3236
        {
            get { return RC.GetStr("RES_TOK_3236"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3237
        {
            get { return RC.GetStr("RES_TOK_3237"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3238
        {
            get { return RC.GetStr("RES_TOK_3238"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3239
        {
            get { return RC.GetStr("RES_TOK_3239"); }
        }

        /// <summary>
        /// As with the other three-digit names, RES_TOK_324 appears after RES_TOK_3239 because '3'
        /// sorts before '4' at the first differing character.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_324
        {
            get { return RC.GetStr("RES_TOK_324"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3240
        {
            get { return RC.GetStr("RES_TOK_3240"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3241
        {
            get { return RC.GetStr("RES_TOK_3241"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3242
        {
            get { return RC.GetStr("RES_TOK_3242"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3243
        {
            get { return RC.GetStr("RES_TOK_3243"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3244
        {
            get { return RC.GetStr("RES_TOK_3244"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3245
        {
            get { return RC.GetStr("RES_TOK_3245"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3246
        {
            get { return RC.GetStr("RES_TOK_3246"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3247
        {
            get { return RC.GetStr("RES_TOK_3247"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3248
        {
            get { return RC.GetStr("RES_TOK_3248"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3249
        {
            get { return RC.GetStr("RES_TOK_3249"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_325
        {
            get { return RC.GetStr("RES_TOK_325"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3250
        {
            get { return RC.GetStr("RES_TOK_3250"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3251
        {
            get { return RC.GetStr("RES_TOK_3251"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3252
        {
            get { return RC.GetStr("RES_TOK_3252"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3253
        {
            get { return RC.GetStr("RES_TOK_3253"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3254
        {
            get { return RC.GetStr("RES_TOK_3254"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3255
        {
            get { return RC.GetStr("RES_TOK_3255"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3256
        {
            get { return RC.GetStr("RES_TOK_3256"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3257
        {
            get { return RC.GetStr("RES_TOK_3257"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3258
        {
            get { return RC.GetStr("RES_TOK_3258"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3259
        {
            get { return RC.GetStr("RES_TOK_3259"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_326
        {
            get { return RC.GetStr("RES_TOK_326"); }
        }

        /// <summary>
        /// Because the property stores nothing, reading it inside a loop calls RC.GetStr once per
        /// iteration; a caller that needs the same text many times can read it once into a local
        /// variable.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_3260
        {
            get { return RC.GetStr("RES_TOK_3260"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3261
        {
            get { return RC.GetStr("RES_TOK_3261"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3262
        {
            get { return RC.GetStr("RES_TOK_3262"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3263
        {
            get { return RC.GetStr("RES_TOK_3263"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3264
        {
            get { return RC.GetStr("RES_TOK_3264"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3265
        {
            get { return RC.GetStr("RES_TOK_3265"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3266
        {
            get { return RC.GetStr("RES_TOK_3266"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3267
        {
            get { return RC.GetStr("RES_TOK_3267"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3268
        {
            get { return RC.GetStr("RES_TOK_3268"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3269
        {
            get { return RC.GetStr("RES_TOK_3269"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_327
        {
            get { return RC.GetStr("RES_TOK_327"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3270
        {
            get { return RC.GetStr("RES_TOK_3270"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3271
        {
            get { return RC.GetStr("RES_TOK_3271"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3272
        {
            get { return RC.GetStr("RES_TOK_3272"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3273
        {
            get { return RC.GetStr("RES_TOK_3273"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3274
        {
            get { return RC.GetStr("RES_TOK_3274"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3275
        {
            get { return RC.GetStr("RES_TOK_3275"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3276
        {
            get { return RC.GetStr("RES_TOK_3276"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3277
        {
            get { return RC.GetStr("RES_TOK_3277"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3278
        {
            get { return RC.GetStr("RES_TOK_3278"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3279
        {
            get { return RC.GetStr("RES_TOK_3279"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_328
        {
            get { return RC.GetStr("RES_TOK_328"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3280
        {
            get { return RC.GetStr("RES_TOK_3280"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3281
        {
            get { return RC.GetStr("RES_TOK_3281"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3282
        {
            get { return RC.GetStr("RES_TOK_3282"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3283
        {
            get { return RC.GetStr("RES_TOK_3283"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3284
        {
            get { return RC.GetStr("RES_TOK_3284"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3285
        {
            get { return RC.GetStr("RES_TOK_3285"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3286
        {
            get { return RC.GetStr("RES_TOK_3286"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3287
        {
            get { return RC.GetStr("RES_TOK_3287"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3288
        {
            get { return RC.GetStr("RES_TOK_3288"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3289
        {
            get { return RC.GetStr("RES_TOK_3289"); }
        }

        /// <summary>
        /// RES_TOK_329 opens the block after RES_TOK_3289 and before RES_TOK_3290, following the
        /// same character-by-character order as RES_TOK_321 through RES_TOK_328 above.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_329
        {
            get { return RC.GetStr("RES_TOK_329"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3290
        {
            get { return RC.GetStr("RES_TOK_3290"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3291
        {
            get { return RC.GetStr("RES_TOK_3291"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3292
        {
            get { return RC.GetStr("RES_TOK_3292"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3293
        {
            get { return RC.GetStr("RES_TOK_3293"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3294
        {
            get { return RC.GetStr("RES_TOK_3294"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3296
        {
            get { return RC.GetStr("RES_TOK_3296"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3297
        {
            get { return RC.GetStr("RES_TOK_3297"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3298
        {
            get { return RC.GetStr("RES_TOK_3298"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3299
        {
            get { return RC.GetStr("RES_TOK_3299"); }
        }

        /// <summary>
        /// RES_TOK_33 comes after RES_TOK_3299 because, past the shared prefix RES_TOK_3, the next
        /// characters are '2' and '3' and '2' sorts first; it then precedes RES_TOK_330, since a
        /// name that is a prefix of another sorts before it.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_33
        {
            get { return RC.GetStr("RES_TOK_33"); }
        }

        /// <summary>
        /// RES_TOK_330 follows RES_TOK_33 as its extension and precedes RES_TOK_3300, which extends
        /// it in turn, so the three names sit next to each other here rather than far apart as
        /// numeric order would place them.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_330
        {
            get { return RC.GetStr("RES_TOK_330"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3300
        {
            get { return RC.GetStr("RES_TOK_3300"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3301
        {
            get { return RC.GetStr("RES_TOK_3301"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3302
        {
            get { return RC.GetStr("RES_TOK_3302"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3303
        {
            get { return RC.GetStr("RES_TOK_3303"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3304
        {
            get { return RC.GetStr("RES_TOK_3304"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3305
        {
            get { return RC.GetStr("RES_TOK_3305"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3306
        {
            get { return RC.GetStr("RES_TOK_3306"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3307
        {
            get { return RC.GetStr("RES_TOK_3307"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3308
        {
            get { return RC.GetStr("RES_TOK_3308"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3309
        {
            get { return RC.GetStr("RES_TOK_3309"); }
        }

        /// <summary>
        /// RES_TOK_331 sorts after RES_TOK_3309, where the first difference is '0' against '1', and
        /// before RES_TOK_3310, which it prefixes.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_331
        {
            get { return RC.GetStr("RES_TOK_331"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3310
        {
            get { return RC.GetStr("RES_TOK_3310"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3311
        {
            get { return RC.GetStr("RES_TOK_3311"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3312
        {
            get { return RC.GetStr("RES_TOK_3312"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3313
        {
            get { return RC.GetStr("RES_TOK_3313"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3314
        {
            get { return RC.GetStr("RES_TOK_3314"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3315
        {
            get { return RC.GetStr("RES_TOK_3315"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3316
        {
            get { return RC.GetStr("RES_TOK_3316"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3317
        {
            get { return RC.GetStr("RES_TOK_3317"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3318
        {
            get { return RC.GetStr("RES_TOK_3318"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3319
        {
            get { return RC.GetStr("RES_TOK_3319"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_332
        {
            get { return RC.GetStr("RES_TOK_332"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3320
        {
            get { return RC.GetStr("RES_TOK_3320"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3322
        {
            get { return RC.GetStr("RES_TOK_3322"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3323
        {
            get { return RC.GetStr("RES_TOK_3323"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3324
        {
            get { return RC.GetStr("RES_TOK_3324"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3325
        {
            get { return RC.GetStr("RES_TOK_3325"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3326
        {
            get { return RC.GetStr("RES_TOK_3326"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3327
        {
            get { return RC.GetStr("RES_TOK_3327"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3328
        {
            get { return RC.GetStr("RES_TOK_3328"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3329
        {
            get { return RC.GetStr("RES_TOK_3329"); }
        }

        /// <summary>
        /// The key literal here is the only link between this property and its text, so a typo in
        /// the quoted name changes which key RC.GetStr receives even though the code still
        /// compiles.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_333
        {
            get { return RC.GetStr("RES_TOK_333"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3330
        {
            get { return RC.GetStr("RES_TOK_3330"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3331
        {
            get { return RC.GetStr("RES_TOK_3331"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3332
        {
            get { return RC.GetStr("RES_TOK_3332"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3333
        {
            get { return RC.GetStr("RES_TOK_3333"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3334
        {
            get { return RC.GetStr("RES_TOK_3334"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3335
        {
            get { return RC.GetStr("RES_TOK_3335"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3336
        {
            get { return RC.GetStr("RES_TOK_3336"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3337
        {
            get { return RC.GetStr("RES_TOK_3337"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3338
        {
            get { return RC.GetStr("RES_TOK_3338"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3339
        {
            get { return RC.GetStr("RES_TOK_3339"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_334
        {
            get { return RC.GetStr("RES_TOK_334"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3340
        {
            get { return RC.GetStr("RES_TOK_3340"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3341
        {
            get { return RC.GetStr("RES_TOK_3341"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3342
        {
            get { return RC.GetStr("RES_TOK_3342"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3343
        {
            get { return RC.GetStr("RES_TOK_3343"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3344
        {
            get { return RC.GetStr("RES_TOK_3344"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3345
        {
            get { return RC.GetStr("RES_TOK_3345"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3346
        {
            get { return RC.GetStr("RES_TOK_3346"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3347
        {
            get { return RC.GetStr("RES_TOK_3347"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3348
        {
            get { return RC.GetStr("RES_TOK_3348"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3349
        {
            get { return RC.GetStr("RES_TOK_3349"); }
        }

        /// <summary>
        /// RES_TOK_335 lands between RES_TOK_3349 and RES_TOK_3350 under the same ordinal rule used
        /// for every three-digit name in this block.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_335
        {
            get { return RC.GetStr("RES_TOK_335"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3350
        {
            get { return RC.GetStr("RES_TOK_3350"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3351
        {
            get { return RC.GetStr("RES_TOK_3351"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3352
        {
            get { return RC.GetStr("RES_TOK_3352"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3353
        {
            get { return RC.GetStr("RES_TOK_3353"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3354
        {
            get { return RC.GetStr("RES_TOK_3354"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3355
        {
            get { return RC.GetStr("RES_TOK_3355"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3356
        {
            get { return RC.GetStr("RES_TOK_3356"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3357
        {
            get { return RC.GetStr("RES_TOK_3357"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3358
        {
            get { return RC.GetStr("RES_TOK_3358"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3359
        {
            get { return RC.GetStr("RES_TOK_3359"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_336
        {
            get { return RC.GetStr("RES_TOK_336"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3360
        {
            get { return RC.GetStr("RES_TOK_3360"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3361
        {
            get { return RC.GetStr("RES_TOK_3361"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3362
        {
            get { return RC.GetStr("RES_TOK_3362"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3363
        {
            get { return RC.GetStr("RES_TOK_3363"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3364
        {
            get { return RC.GetStr("RES_TOK_3364"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3365
        {
            get { return RC.GetStr("RES_TOK_3365"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3366
        {
            get { return RC.GetStr("RES_TOK_3366"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3367
        {
            get { return RC.GetStr("RES_TOK_3367"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3368
        {
            get { return RC.GetStr("RES_TOK_3368"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3369
        {
            get { return RC.GetStr("RES_TOK_3369"); }
        }

        /// <summary>
        /// RES_TOK_337 follows RES_TOK_3369 and precedes RES_TOK_3370, keeping the file's ordinal
        /// name order.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_337
        {
            get { return RC.GetStr("RES_TOK_337"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3370
        {
            get { return RC.GetStr("RES_TOK_3370"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3371
        {
            get { return RC.GetStr("RES_TOK_3371"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3372
        {
            get { return RC.GetStr("RES_TOK_3372"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3373
        {
            get { return RC.GetStr("RES_TOK_3373"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3375
        {
            get { return RC.GetStr("RES_TOK_3375"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3376
        {
            get { return RC.GetStr("RES_TOK_3376"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3377
        {
            get { return RC.GetStr("RES_TOK_3377"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3379
        {
            get { return RC.GetStr("RES_TOK_3379"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_338
        {
            get { return RC.GetStr("RES_TOK_338"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3380
        {
            get { return RC.GetStr("RES_TOK_3380"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3381
        {
            get { return RC.GetStr("RES_TOK_3381"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3382
        {
            get { return RC.GetStr("RES_TOK_3382"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3383
        {
            get { return RC.GetStr("RES_TOK_3383"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3384
        {
            get { return RC.GetStr("RES_TOK_3384"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3385
        {
            get { return RC.GetStr("RES_TOK_3385"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3386
        {
            get { return RC.GetStr("RES_TOK_3386"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3387
        {
            get { return RC.GetStr("RES_TOK_3387"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3388
        {
            get { return RC.GetStr("RES_TOK_3388"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3389
        {
            get { return RC.GetStr("RES_TOK_3389"); }
        }

        /// <summary>
        /// RES_TOK_339 sorts after RES_TOK_3389, where '8' sorts before '9' at the first differing
        /// character, and before RES_TOK_3390, which it prefixes.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_339
        {
            get { return RC.GetStr("RES_TOK_339"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3390
        {
            get { return RC.GetStr("RES_TOK_3390"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3391
        {
            get { return RC.GetStr("RES_TOK_3391"); }
        }

        [Core.Sys.NotNull]
        public static string RES_TOK_3392
        {
            get { return RC.GetStr("RES_TOK_3392"); }
        }

        /// <summary>
        /// RES_TOK_3393 is the last name in this block; by the same ordinal order, a name such as
        /// RES_TOK_34 would sort after RES_TOK_3393, since '3' sorts before '4' at the first
        /// differing character.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_3393
        {
            get { return RC.GetStr("RES_TOK_3393"); }
        }
    }
}
