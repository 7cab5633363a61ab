/*
 * Exposes a run of string resources as read-only static properties on the partial class RS. Each
 * getter passes a fixed text key to RC.GetStr and returns the result unchanged. Nothing here holds
 * state or caches anything, so every read makes a fresh call, and any caching, fallback or culture
 * handling happens inside GetStr. Each key is a string literal that repeats its property's own
 * name, so the name and the key have to be kept identical by hand. Properties are laid out in
 * character-by-character order of their names rather than numeric order, which is why short names
 * such as RES_TOK_1018 or RES_TOK_102 sit among longer ones.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
  public static partial class RS
  {
    /// <summary>
    /// Every member in this file has this shape: a [NotNull] static property with only a getter,
    /// whose body is a single call. The attribute is an annotation only. The getter adds no null
    /// check or default value of its own, so whatever the annotation promises depends on the value
    /// GetStr returns for the key.
    /// </summary>
    [NotNull]
    public static string RES_TOK_10179
    {
      // There is no setter, so callers cannot assign the property. The value it yields can differ
      // between reads only if GetStr returns something different for the same key.
      get
      {
        // The key is a literal, not nameof(RES_TOK_10179), so renaming the property leaves this
        // key as it is, and renaming the resource entry means editing the literal by hand. The two
        // stay matched only while both are changed together.
        return RC.GetStr("RES_TOK_10179");
      }
    }
    /// <summary>
    /// RES_TOK_1018 sits after RES_TOK_10179 and before RES_TOK_10180 because names compare
    /// character by character. Against 10179 the first difference is the fourth digit, 8 over 7.
    /// Against 10180 the shorter name is a prefix, and a prefix sorts first. The compiler ignores
    /// member order, so this placement only keeps the file easy to search.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1018
    {
      get
      {
        // This key has four digits and is separate from RES_TOK_10180, not a shortened form of it,
        // so the two properties make two distinct lookups.
        return RC.GetStr("RES_TOK_1018");
      }
    }
    /// <summary>
    /// Callers read these as RS.RES_TOK_10180 and so on. RS is a static class, so there is no
    /// instance to create or pass around, and each read goes straight to GetStr.
    /// </summary>
    [NotNull]
    public static string RES_TOK_10180
    {
      get
      {
        // The getter has no try or catch, so any exception GetStr throws for this key reaches the
        // caller unchanged, at the point where the property is read.
        return RC.GetStr("RES_TOK_10180");
      }
    }
    [NotNull]
    public static string RES_TOK_10181
    {
      get
      {
        return RC.GetStr("RES_TOK_10181");
      }
    }
    [NotNull]
    public static string RES_TOK_10182
    {
      get
      {
        // The getter reads no field, so concurrent reads of it share nothing in this class. Any
        // contention between threads can arise only inside GetStr.
        return RC.GetStr("RES_TOK_10182");
      }
    }
    [NotNull]
    public static string RES_TOK_10183
    {
      get
      {
        return RC.GetStr("RES_TOK_10183");
      }
    }
    [NotNull]
    public static string RES_TOK_10184
    {
      get
      {
        return RC.GetStr("RES_TOK_10184");
      }
    }
    [NotNull]
    public static string RES_TOK_10185
    {
      get
      {
        return RC.GetStr("RES_TOK_10185");
      }
    }
    [NotNull]
    public static string RES_TOK_10186
    {
      get
      {
        return RC.GetStr("RES_TOK_10186");
      }
    }
    [NotNull]
    public static string RES_TOK_10187
    {
      get
      {
        return RC.GetStr("RES_TOK_10187");
      }
    }
    [NotNull]
    public static string RES_TOK_10188
    {
      get
      {
        return RC.GetStr("RES_TOK_10188");
      }
    }
    [NotNull]
    public static string RES_TOK_10189
    {
      get
      {
        return RC.GetStr("RES_TOK_10189");
      }
    }
    /// <summary>
    /// RES_TOK_1019 is placed by the same rule as RES_TOK_1018. It follows 10189 because its fourth
    /// digit, 9, beats 8, and it precedes 10190 because it is that name's prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1019
    {
      get
      {
        return RC.GetStr("RES_TOK_1019");
      }
    }
    [NotNull]
    public static string RES_TOK_10190
    {
      get
      {
        return RC.GetStr("RES_TOK_10190");
      }
    }
    [NotNull]
    public static string RES_TOK_10191
    {
      get
      {
        return RC.GetStr("RES_TOK_10191");
      }
    }
    [NotNull]
    public static string RES_TOK_10192
    {
      get
      {
        return RC.GetStr("RES_TOK_10192");
      }
    }
    [NotNull]
    public static string RES_TOK_10193
    {
      get
      {
        return RC.GetStr("RES_TOK_10193");
      }
    }
    [NotNull]
    public static string RES_TOK_10194
    {
      get
      {
        return RC.GetStr("RES_TOK_10194");
      }
    }
    [NotNull]
    public static string RES_TOK_10195
    {
      get
      {
        return RC.GetStr("RES_TOK_10195");
      }
    }
    [NotNull]
    public static string RES_TOK_10196
    {
      get
      {
        return RC.GetStr("RES_TOK_10196");
      }
    }
    [NotNull]
    public static string RES_TOK_10197
    {
      get
      {
        return RC.GetStr("RES_TOK_10197");
      }
    }
    [NotNull]
    public static string RES_TOK_10198
    {
      get
      {
        return RC.GetStr("RES_TOK_10198");
      }
    }
    [NotNull]
    public static string RES_TOK_10199
    {
      get
      {
        return RC.GetStr("RES_TOK_10199");
      }
    }
    /// <summary>
    /// With only three digits, RES_TOK_102 lands after RES_TOK_10199 and ahead of RES_TOK_1020.
    /// Against 10199 the third digit decides, 2 over 1. It is a prefix of 1020 and of every 102xx
    /// name after it, so it comes before all of them.
    /// </summary>
    [NotNull]
    public static string RES_TOK_102
    {
      get
      {
        return RC.GetStr("RES_TOK_102");
      }
    }
    /// <summary>
    /// From here on, each four-digit name such as RES_TOK_1020 heads the ten five-digit names that
    /// extend it, here 10200 through 10209, and the next four-digit name follows them. The pattern
    /// repeats up to RES_TOK_1035, with RES_TOK_103 inserted once, ahead of RES_TOK_1030.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1020
    {
      get
      {
        return RC.GetStr("RES_TOK_1020");
      }
    }
    [NotNull]
    public static string RES_TOK_10200
    {
      get
      {
        // Each read of the property runs this call again. A caller that reads it many times in a
        // loop repeats the lookup on every pass, and storing the result in a local variable avoids
        // that.
        return RC.GetStr("RES_TOK_10200");
      }
    }
    [NotNull]
    public static string RES_TOK_10201
    {
      get
      {
        return RC.GetStr("RES_TOK_10201");
      }
    }
    [NotNull]
    public static string RES_TOK_10202
    {
      get
      {
        return RC.GetStr("RES_TOK_10202");
      }
    }
    [NotNull]
    public static string RES_TOK_10203
    {
      get
      {
        return RC.GetStr("RES_TOK_10203");
      }
    }
    [NotNull]
    public static string RES_TOK_10204
    {
      get
      {
        return RC.GetStr("RES_TOK_10204");
      }
    }
    [NotNull]
    public static string RES_TOK_10205
    {
      get
      {
        return RC.GetStr("RES_TOK_10205");
      }
    }
    [NotNull]
    public static string RES_TOK_10206
    {
      get
      {
        return RC.GetStr("RES_TOK_10206");
      }
    }
    [NotNull]
    public static string RES_TOK_10207
    {
      get
      {
        return RC.GetStr("RES_TOK_10207");
      }
    }
    [NotNull]
    public static string RES_TOK_10208
    {
      get
      {
        return RC.GetStr("RES_TOK_10208");
      }
    }
    [NotNull]
    public static string RES_TOK_10209
    {
      get
      {
        return RC.GetStr("RES_TOK_10209");
      }
    }
    /// <summary>
    /// RES_TOK_1021 follows RES_TOK_10209 because the fourth digit differs, 1 over 0. It precedes
    /// RES_TOK_10210 because it is that name's prefix.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1021
    {
      get
      {
        return RC.GetStr("RES_TOK_1021");
      }
    }
    [NotNull]
    public static string RES_TOK_10210
    {
      get
      {
        return RC.GetStr("RES_TOK_10210");
      }
    }
    [NotNull]
    public static string RES_TOK_10211
    {
      get
      {
        return RC.GetStr("RES_TOK_10211");
      }
    }
    [NotNull]
    public static string RES_TOK_10212
    {
      get
      {
        return RC.GetStr("RES_TOK_10212");
      }
    }
    [NotNull]
    public static string RES_TOK_10213
    {
      get
      {
        return RC.GetStr("RES_TOK_10213");
      }
    }
    [NotNull]
    public static string RES_TOK_10214
    {
      get
      {
        return RC.GetStr("RES_TOK_10214");
      }
    }
    [NotNull]
    public static string RES_TOK_10215
    {
      get
      {
        return RC.GetStr("RES_TOK_10215");
      }
    }
    [NotNull]
    public static string RES_TOK_10216
    {
      get
      {
        return RC.GetStr("RES_TOK_10216");
      }
    }
    [NotNull]
    public static string RES_TOK_10217
    {
      get
      {
        return RC.GetStr("RES_TOK_10217");
      }
    }
    [NotNull]
    public static string RES_TOK_10218
    {
      get
      {
        return RC.GetStr("RES_TOK_10218");
      }
    }
    [NotNull]
    public static string RES_TOK_10219
    {
      get
      {
        return RC.GetStr("RES_TOK_10219");
      }
    }
    [NotNull]
    public static string RES_TOK_1022
    {
      get
      {
        return RC.GetStr("RES_TOK_1022");
      }
    }
    [NotNull]
    public static string RES_TOK_10220
    {
      get
      {
        return RC.GetStr("RES_TOK_10220");
      }
    }
    [NotNull]
    public static string RES_TOK_10221
    {
      get
      {
        return RC.GetStr("RES_TOK_10221");
      }
    }
    [NotNull]
    public static string RES_TOK_10222
    {
      get
      {
        return RC.GetStr("RES_TOK_10222");
      }
    }
    [NotNull]
    public static string RES_TOK_10223
    {
      get
      {
        return RC.GetStr("RES_TOK_10223");
      }
    }
    [NotNull]
    public static string RES_TOK_10224
    {
      get
      {
        return RC.GetStr("RES_TOK_10224");
      }
    }
    [NotNull]
    public static string RES_TOK_10225
    {
      get
      {
        return RC.GetStr("RES_TOK_10225");
      }
    }
    [NotNull]
    public static string RES_TOK_10226
    {
      get
      {
        return RC.GetStr("RES_TOK_10226");
      }
    }
    [NotNull]
    public static string RES_TOK_10227
    {
      get
      {
        return RC.GetStr("RES_TOK_10227");
      }
    }
    [NotNull]
    public static string RES_TOK_10228
    {
      get
      {
        return RC.GetStr("RES_TOK_10228");
      }
    }
    [NotNull]
    public static string RES_TOK_10229
    {
      get
      {
        return RC.GetStr("RES_TOK_10229");
      }
    }
    [NotNull]
    public static string RES_TOK_1023
    {
      get
      {
        return RC.GetStr("RES_TOK_1023");
      }
    }
    [NotNull]
    public static string RES_TOK_10230
    {
      get
      {
        return RC.GetStr("RES_TOK_10230");
      }
    }
    [NotNull]
    public static string RES_TOK_10231
    {
      get
      {
        return RC.GetStr("RES_TOK_10231");
      }
    }
    [NotNull]
    public static string RES_TOK_10232
    {
      get
      {
        return RC.GetStr("RES_TOK_10232");
      }
    }
    [NotNull]
    public static string RES_TOK_10233
    {
      get
      {
        return RC.GetStr("RES_TOK_10233");
      }
    }
    [NotNull]
    public static string RES_TOK_10234
    {
      get
      {
        return RC.GetStr("RES_TOK_10234");
      }
    }
    [NotNull]
    public static string RES_TOK_10235
    {
      get
      {
        return RC.GetStr("RES_TOK_10235");
      }
    }
    [NotNull]
    public static string RES_TOK_10236
    {
      get
      {
        return RC.GetStr("RES_TOK_10236");
      }
    }
    [NotNull]
    public static string RES_TOK_10237
    {
      get
      {
        return RC.GetStr("RES_TOK_10237");
      }
    }
    [NotNull]
    public static string RES_TOK_10238
    {
      get
      {
        return RC.GetStr("RES_TOK_10238");
      }
    }
    [NotNull]
    public static string RES_TOK_10239
    {
      get
      {
        return RC.GetStr("RES_TOK_10239");
      }
    }
    /// <summary>
    /// To find a numeric key such as 10247, look in the block that starts at RES_TOK_1024. The
    /// five-digit names 10240 to 10249 follow it in order, so RES_TOK_10247 is the eighth property
    /// after RES_TOK_1024.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1024
    {
      get
      {
        // The literal here has four digits, matching the property name exactly. A one-digit slip
        // in either the name or the literal would quietly point the property at a different key,
        // and the compiler would not notice.
        return RC.GetStr("RES_TOK_1024");
      }
    }
    [NotNull]
    public static string RES_TOK_10240
    {
      get
      {
        return RC.GetStr("RES_TOK_10240");
      }
    }
    [NotNull]
    public static string RES_TOK_10241
    {
      get
      {
        return RC.GetStr("RES_TOK_10241");
      }
    }
    [NotNull]
    public static string RES_TOK_10242
    {
      get
      {
        return RC.GetStr("RES_TOK_10242");
      }
    }
    [NotNull]
    public static string RES_TOK_10243
    {
      get
      {
        return RC.GetStr("RES_TOK_10243");
      }
    }
    [NotNull]
    public static string RES_TOK_10244
    {
      get
      {
        return RC.GetStr("RES_TOK_10244");
      }
    }
    [NotNull]
    public static string RES_TOK_10245
    {
      get
      {
        return RC.GetStr("RES_TOK_10245");
      }
    }
    [NotNull]
    public static string RES_TOK_10246
    {
      get
      {
        return RC.GetStr("RES_TOK_10246");
      }
    }
    [NotNull]
    public static string RES_TOK_10247
    {
      get
      {
        return RC.GetStr("RES_TOK_10247");
      }
    }
    [NotNull]
    public static string RES_TOK_10248
    {
      get
      {
        return RC.GetStr("RES_TOK_10248");
      }
    }
    [NotNull]
    public static string RES_TOK_10249
    {
      get
      {
        return RC.GetStr("RES_TOK_10249");
      }
    }
    [NotNull]
    public static string RES_TOK_1025
    {
      get
      {
        return RC.GetStr("RES_TOK_1025");
      }
    }
    [NotNull]
    public static string RES_TOK_10250
    {
      get
      {
        return RC.GetStr("RES_TOK_10250");
      }
    }
    [NotNull]
    public static string RES_TOK_10251
    {
      get
      {
        return RC.GetStr("RES_TOK_10251");
      }
    }
    [NotNull]
    public static string RES_TOK_10252
    {
      get
      {
        return RC.GetStr("RES_TOK_10252");
      }
    }
    [NotNull]
    public static string RES_TOK_10253
    {
      get
      {
        return RC.GetStr("RES_TOK_10253");
      }
    }
    [NotNull]
    public static string RES_TOK_10254
    {
      get
      {
        return RC.GetStr("RES_TOK_10254");
      }
    }
    [NotNull]
    public static string RES_TOK_10255
    {
      get
      {
        return RC.GetStr("RES_TOK_10255");
      }
    }
    [NotNull]
    public static string RES_TOK_10256
    {
      get
      {
        return RC.GetStr("RES_TOK_10256");
      }
    }
    [NotNull]
    public static string RES_TOK_10257
    {
      get
      {
        return RC.GetStr("RES_TOK_10257");
      }
    }
    [NotNull]
    public static string RES_TOK_10258
    {
      get
      {
        return RC.GetStr("RES_TOK_10258");
      }
    }
    [NotNull]
    public static string RES_TOK_10259
    {
      get
      {
        return RC.GetStr("RES_TOK_10259");
      }
    }
    [NotNull]
    public static string RES_TOK_1026
    {
      get
      {
        return RC.GetStr("RES_TOK_1026");
      }
    }
    [NotNull]
    public static string RES_TOK_10260
    {
      get
      {
        return RC.GetStr("RES_TOK_10260");
      }
    }
    [NotNull]
    public static string RES_TOK_10261
    {
      get
      {
        return RC.GetStr("RES_TOK_10261");
      }
    }
    [NotNull]
    public static string RES_TOK_10262
    {
      get
      {
        return RC.GetStr("RES_TOK_10262");
      }
    }
    [NotNull]
    public static string RES_TOK_10263
    {
      get
      {
        return RC.GetStr("RES_TOK_10263");
      }
    }
    [NotNull]
    public static string RES_TOK_10264
    {
      get
      {
        return RC.GetStr("RES_TOK_10264");
      }
    }
    [NotNull]
    public static string RES_TOK_10265
    {
      get
      {
        return RC.GetStr("RES_TOK_10265");
      }
    }
    [NotNull]
    public static string RES_TOK_10266
    {
      get
      {
        return RC.GetStr("RES_TOK_10266");
      }
    }
    [NotNull]
    public static string RES_TOK_10267
    {
      get
      {
        return RC.GetStr("RES_TOK_10267");
      }
    }
    [NotNull]
    public static string RES_TOK_10268
    {
      get
      {
        return RC.GetStr("RES_TOK_10268");
      }
    }
    [NotNull]
    public static string RES_TOK_10269
    {
      get
      {
        return RC.GetStr("RES_TOK_10269");
      }
    }
    [NotNull]
    public static string RES_TOK_1027
    {
      get
      {
        return RC.GetStr("RES_TOK_1027");
      }
    }
    [NotNull]
    public static string RES_TOK_10270
    {
      get
      {
        return RC.GetStr("RES_TOK_10270");
      }
    }
    [NotNull]
    public static string RES_TOK_10271
    {
      get
      {
        return RC.GetStr("RES_TOK_10271");
      }
    }
    [NotNull]
    public static string RES_TOK_10272
    {
      get
      {
        return RC.GetStr("RES_TOK_10272");
      }
    }
    [NotNull]
    public static string RES_TOK_10273
    {
      get
      {
        return RC.GetStr("RES_TOK_10273");
      }
    }
    [NotNull]
    public static string RES_TOK_10274
    {
      get
      {
        return RC.GetStr("RES_TOK_10274");
      }
    }
    [NotNull]
    public static string RES_TOK_10275
    {
      get
      {
        return RC.GetStr("RES_TOK_10275");
      }
    }
    [NotNull]
    public static string RES_TOK_10276
    {
      get
      {
        return RC.GetStr("RES_TOK_10276");
      }
    }
    [NotNull]
    public static string RES_TOK_10277
    {
      get
      {
        return RC.GetStr("RES_TOK_10277");
      }
    }
    [NotNull]
    public static string RES_TOK_10278
    {
      get
      {
        return RC.GetStr("RES_TOK_10278");
      }
    }
    [NotNull]
    public static string RES_TOK_10279
    {
      get
      {
        return RC.GetStr("RES_TOK_10279");
      }
    }
    [NotNull]
    public static string RES_TOK_1028
    {
      get
      {
        return RC.GetStr("RES_TOK_1028");
      }
    }
    [NotNull]
    public static string RES_TOK_10280
    {
      get
      {
        return RC.GetStr("RES_TOK_10280");
      }
    }
    [NotNull]
    public static string RES_TOK_10281
    {
      get
      {
        return RC.GetStr("RES_TOK_10281");
      }
    }
    [NotNull]
    public static string RES_TOK_10282
    {
      get
      {
        return RC.GetStr("RES_TOK_10282");
      }
    }
    [NotNull]
    public static string RES_TOK_10283
    {
      get
      {
        return RC.GetStr("RES_TOK_10283");
      }
    }
    [NotNull]
    public static string RES_TOK_10284
    {
      get
      {
        return RC.GetStr("RES_TOK_10284");
      }
    }
    [NotNull]
    public static string RES_TOK_10285
    {
      get
      {
        return RC.GetStr("RES_TOK_10285");
      }
    }
    [NotNull]
    public static string RES_TOK_10286
    {
      get
      {
        return RC.GetStr("RES_TOK_10286");
      }
    }
    [NotNull]
    public static string RES_TOK_10287
    {
      get
      {
        return RC.GetStr("RES_TOK_10287");
      }
    }
    [NotNull]
    public static string RES_TOK_10288
    {
      get
      {
        return RC.GetStr("RES_TOK_10288");
      }
    }
    [NotNull]
    public static string RES_TOK_10289
    {
      get
      {
        return RC.GetStr("RES_TOK_10289");
      }
    }
    /// <summary>
    /// RES_TOK_1029 is the last four-digit name before the three-digit RES_TOK_103. Its block ends
    /// with RES_TOK_10299, and RES_TOK_103 comes straight after it.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1029
    {
      get
      {
        return RC.GetStr("RES_TOK_1029");
      }
    }
    [NotNull]
    public static string RES_TOK_10290
    {
      get
      {
        return RC.GetStr("RES_TOK_10290");
      }
    }
    [NotNull]
    public static string RES_TOK_10291
    {
      get
      {
        return RC.GetStr("RES_TOK_10291");
      }
    }
    [NotNull]
    public static string RES_TOK_10292
    {
      get
      {
        return RC.GetStr("RES_TOK_10292");
      }
    }
    [NotNull]
    public static string RES_TOK_10293
    {
      get
      {
        return RC.GetStr("RES_TOK_10293");
      }
    }
    [NotNull]
    public static string RES_TOK_10294
    {
      get
      {
        return RC.GetStr("RES_TOK_10294");
      }
    }
    [NotNull]
    public static string RES_TOK_10295
    {
      get
      {
        return RC.GetStr("RES_TOK_10295");
      }
    }
    [NotNull]
    public static string RES_TOK_10296
    {
      get
      {
        return RC.GetStr("RES_TOK_10296");
      }
    }
    [NotNull]
    public static string RES_TOK_10297
    {
      get
      {
        return RC.GetStr("RES_TOK_10297");
      }
    }
    [NotNull]
    public static string RES_TOK_10298
    {
      get
      {
        return RC.GetStr("RES_TOK_10298");
      }
    }
    [NotNull]
    public static string RES_TOK_10299
    {
      get
      {
        return RC.GetStr("RES_TOK_10299");
      }
    }
    /// <summary>
    /// RES_TOK_103 comes after RES_TOK_10299 because the third digit differs, 3 over 2, and before
    /// RES_TOK_1030 because it is that name's prefix. It and RES_TOK_102 are the only names here
    /// with three digits.
    /// </summary>
    [NotNull]
    public static string RES_TOK_103
    {
      get
      {
        return RC.GetStr("RES_TOK_103");
      }
    }
    /// <summary>
    /// RES_TOK_1030 follows RES_TOK_103 because it extends that name by one character. The same
    /// rule puts it ahead of RES_TOK_10300 through RES_TOK_10309.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1030
    {
      get
      {
        return RC.GetStr("RES_TOK_1030");
      }
    }
    [NotNull]
    public static string RES_TOK_10300
    {
      get
      {
        return RC.GetStr("RES_TOK_10300");
      }
    }
    [NotNull]
    public static string RES_TOK_10301
    {
      get
      {
        return RC.GetStr("RES_TOK_10301");
      }
    }
    [NotNull]
    public static string RES_TOK_10302
    {
      get
      {
        return RC.GetStr("RES_TOK_10302");
      }
    }
    [NotNull]
    public static string RES_TOK_10303
    {
      get
      {
        return RC.GetStr("RES_TOK_10303");
      }
    }
    [NotNull]
    public static string RES_TOK_10304
    {
      get
      {
        return RC.GetStr("RES_TOK_10304");
      }
    }
    [NotNull]
    public static string RES_TOK_10305
    {
      get
      {
        return RC.GetStr("RES_TOK_10305");
      }
    }
    [NotNull]
    public static string RES_TOK_10306
    {
      get
      {
        return RC.GetStr("RES_TOK_10306");
      }
    }
    [NotNull]
    public static string RES_TOK_10307
    {
      get
      {
        return RC.GetStr("RES_TOK_10307");
      }
    }
    [NotNull]
    public static string RES_TOK_10308
    {
      get
      {
        return RC.GetStr("RES_TOK_10308");
      }
    }
    [NotNull]
    public static string RES_TOK_10309
    {
      get
      {
        return RC.GetStr("RES_TOK_10309");
      }
    }
    [NotNull]
    public static string RES_TOK_1031
    {
      get
      {
        return RC.GetStr("RES_TOK_1031");
      }
    }
    [NotNull]
    public static string RES_TOK_10310
    {
      get
      {
        return RC.GetStr("RES_TOK_10310");
      }
    }
    [NotNull]
    public static string RES_TOK_10311
    {
      get
      {
        return RC.GetStr("RES_TOK_10311");
      }
    }
    [NotNull]
    public static string RES_TOK_10312
    {
      get
      {
        return RC.GetStr("RES_TOK_10312");
      }
    }
    [NotNull]
    public static string RES_TOK_10313
    {
      get
      {
        return RC.GetStr("RES_TOK_10313");
      }
    }
    [NotNull]
    public static string RES_TOK_10314
    {
      get
      {
        return RC.GetStr("RES_TOK_10314");
      }
    }
    [NotNull]
    public static string RES_TOK_10315
    {
      get
      {
        return RC.GetStr("RES_TOK_10315");
      }
    }
    [NotNull]
    public static string RES_TOK_10316
    {
      get
      {
        return RC.GetStr("RES_TOK_10316");
      }
    }
    [NotNull]
    public static string RES_TOK_10317
    {
      get
      {
        return RC.GetStr("RES_TOK_10317");
      }
    }
    [NotNull]
    public static string RES_TOK_10318
    {
      get
      {
        return RC.GetStr("RES_TOK_10318");
      }
    }
    [NotNull]
    public static string RES_TOK_10319
    {
      get
      {
        return RC.GetStr("RES_TOK_10319");
      }
    }
    /// <summary>
    /// RES_TOK_1032 follows RES_TOK_10319 because its fourth digit, 2, beats 1. Its block then runs
    /// from RES_TOK_10320 to RES_TOK_10329, as each block from RES_TOK_1018 onward does.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1032
    {
      get
      {
        return RC.GetStr("RES_TOK_1032");
      }
    }
    [NotNull]
    public static string RES_TOK_10320
    {
      get
      {
        return RC.GetStr("RES_TOK_10320");
      }
    }
    [NotNull]
    public static string RES_TOK_10321
    {
      get
      {
        return RC.GetStr("RES_TOK_10321");
      }
    }
    [NotNull]
    public static string RES_TOK_10322
    {
      get
      {
        return RC.GetStr("RES_TOK_10322");
      }
    }
    [NotNull]
    public static string RES_TOK_10323
    {
      get
      {
        return RC.GetStr("RES_TOK_10323");
      }
    }
    [NotNull]
    public static string RES_TOK_10324
    {
      get
      {
        return RC.GetStr("RES_TOK_10324");
      }
    }
    [NotNull]
    public static string RES_TOK_10325
    {
      get
      {
        return RC.GetStr("RES_TOK_10325");
      }
    }
    [NotNull]
    public static string RES_TOK_10326
    {
      get
      {
        return RC.GetStr("RES_TOK_10326");
      }
    }
    [NotNull]
    public static string RES_TOK_10327
    {
      get
      {
        return RC.GetStr("RES_TOK_10327");
      }
    }
    [NotNull]
    public static string RES_TOK_10328
    {
      get
      {
        return RC.GetStr("RES_TOK_10328");
      }
    }
    [NotNull]
    public static string RES_TOK_10329
    {
      get
      {
        return RC.GetStr("RES_TOK_10329");
      }
    }
    [NotNull]
    public static string RES_TOK_1033
    {
      get
      {
        return RC.GetStr("RES_TOK_1033");
      }
    }
    [NotNull]
    public static string RES_TOK_10330
    {
      get
      {
        return RC.GetStr("RES_TOK_10330");
      }
    }
    [NotNull]
    public static string RES_TOK_10331
    {
      get
      {
        return RC.GetStr("RES_TOK_10331");
      }
    }
    [NotNull]
    public static string RES_TOK_10332
    {
      get
      {
        return RC.GetStr("RES_TOK_10332");
      }
    }
    [NotNull]
    public static string RES_TOK_10333
    {
      get
      {
        return RC.GetStr("RES_TOK_10333");
      }
    }
    [NotNull]
    public static string RES_TOK_10334
    {
      get
      {
        return RC.GetStr("RES_TOK_10334");
      }
    }
    [NotNull]
    public static string RES_TOK_10335
    {
      get
      {
        return RC.GetStr("RES_TOK_10335");
      }
    }
    [NotNull]
    public static string RES_TOK_10336
    {
      get
      {
        return RC.GetStr("RES_TOK_10336");
      }
    }
    [NotNull]
    public static string RES_TOK_10337
    {
      get
      {
        return RC.GetStr("RES_TOK_10337");
      }
    }
    [NotNull]
    public static string RES_TOK_10338
    {
      get
      {
        return RC.GetStr("RES_TOK_10338");
      }
    }
    [NotNull]
    public static string RES_TOK_10339
    {
      get
      {
        return RC.GetStr("RES_TOK_10339");
      }
    }
    [NotNull]
    public static string RES_TOK_1034
    {
      get
      {
        return RC.GetStr("RES_TOK_1034");
      }
    }
    [NotNull]
    public static string RES_TOK_10340
    {
      get
      {
        return RC.GetStr("RES_TOK_10340");
      }
    }
    [NotNull]
    public static string RES_TOK_10341
    {
      get
      {
        return RC.GetStr("RES_TOK_10341");
      }
    }
    [NotNull]
    public static string RES_TOK_10342
    {
      get
      {
        return RC.GetStr("RES_TOK_10342");
      }
    }
    [NotNull]
    public static string RES_TOK_10343
    {
      get
      {
        return RC.GetStr("RES_TOK_10343");
      }
    }
    [NotNull]
    public static string RES_TOK_10344
    {
      get
      {
        return RC.GetStr("RES_TOK_10344");
      }
    }
    [NotNull]
    public static string RES_TOK_10345
    {
      get
      {
        return RC.GetStr("RES_TOK_10345");
      }
    }
    [NotNull]
    public static string RES_TOK_10346
    {
      get
      {
        return RC.GetStr("RES_TOK_10346");
      }
    }
    [NotNull]
    public static string RES_TOK_10347
    {
      get
      {
        return RC.GetStr("RES_TOK_10347");
      }
    }
    [NotNull]
    public static string RES_TOK_10348
    {
      get
      {
        return RC.GetStr("RES_TOK_10348");
      }
    }
    [NotNull]
    public static string RES_TOK_10349
    {
      get
      {
        return RC.GetStr("RES_TOK_10349");
      }
    }
    /// <summary>
    /// RES_TOK_1035 is the last four-digit name in this file and follows RES_TOK_10349 because its
    /// fourth digit, 5, beats 4. The ten names that extend it, RES_TOK_10350 to RES_TOK_10359,
    /// close the file.
    /// </summary>
    [NotNull]
    public static string RES_TOK_1035
    {
      get
      {
        return RC.GetStr("RES_TOK_1035");
      }
    }
    [NotNull]
    public static string RES_TOK_10350
    {
      get
      {
        return RC.GetStr("RES_TOK_10350");
      }
    }
    [NotNull]
    public static string RES_TOK_10351
    {
      get
      {
        return RC.GetStr("RES_TOK_10351");
      }
    }
    [NotNull]
    public static string RES_TOK_10352
    {
      get
      {
        return RC.GetStr("RES_TOK_10352");
      }
    }
    [NotNull]
    public static string RES_TOK_10353
    {
      get
      {
        return RC.GetStr("RES_TOK_10353");
      }
    }
    [NotNull]
    public static string RES_TOK_10354
    {
      get
      {
        return RC.GetStr("RES_TOK_10354");
      }
    }
    [NotNull]
    public static string RES_TOK_10355
    {
      get
      {
        return RC.GetStr("RES_TOK_10355");
      }
    }
    [NotNull]
    public static string RES_TOK_10356
    {
      get
      {
        return RC.GetStr("RES_TOK_10356");
      }
    }
    [NotNull]
    public static string RES_TOK_10357
    {
      get
      {
        return RC.GetStr("RES_TOK_10357");
      }
    }
    [NotNull]
    public static string RES_TOK_10358
    {
      get
      {
        return RC.GetStr("RES_TOK_10358");
      }
    }
    /// <summary>
    /// A new property needs only another block of this same shape, placed by the character order
    /// above. RS is partial, so declaring a name already present in another part of RS fails to
    /// compile, and each property name can exist in only one part.
    /// </summary>
    [NotNull]
    public static string RES_TOK_10359
    {
      get
      {
        // As in every getter here, the literal is exactly the property's name and is passed to
        // GetStr as it stands.
        return RC.GetStr("RES_TOK_10359");
      }
    }
  }
}
