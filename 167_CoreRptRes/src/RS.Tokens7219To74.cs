/*
 * Exposes a run of static, read-only string properties on RS. Each one forwards a key string
 * identical to its own name to RC.GetStr and returns that call's result unchanged. None of the
 * getters stores anything, shares state with another or depends on call order, so each read is an
 * independent lookup. The properties are ordered by ordinal string comparison of their keys rather
 * than by numeric value, which is why two-digit keys such as RES_TOK_73 sit among four-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The getter makes no null check of its own, so the NotNull annotation holds only as far
        /// as RC.GetStr's result for this key does.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7219
        {
          // Only a getter is declared, so callers can read the property but cannot assign it or
          // point it at another key.
          get
          {
            // The literal is the real lookup key, and it matches the property name character for
            // character. Renaming the property leaves this key unchanged. Editing the literal
            // changes which entry is read while callers keep using the same name.
            return RC.GetStr("RES_TOK_7219");
          }
        }

        /// <summary>
        /// RES_TOK_722 comes after RES_TOK_7219 because the strings are compared character by
        /// character. "7219" and "722" agree on "72", then '1' is less than '2', so "7219" sorts
        /// first whatever the numeric values are.
        /// </summary>
        [NotNull]
        public static string RES_TOK_722
        {
          get
          {
            // Keys are not zero-padded or normalised. "722" and "7220" are different strings, so
            // RES_TOK_722 and RES_TOK_7220 reach separate entries even though one name is a prefix
            // of the other.
            return RC.GetStr("RES_TOK_722");
          }
        }

        /// <summary>
        /// RES_TOK_7220 follows RES_TOK_722 because "722" is a prefix of "7220", and in ordinal
        /// order the shorter string of such a pair sorts first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7220
        {
          get
          {
            // Nothing is cached in RS, so two reads of RES_TOK_7220 make two separate calls to
            // RC.GetStr. A caller that needs the value many times in one pass can keep it in a
            // local.
            return RC.GetStr("RES_TOK_7220");
          }
        }

        [NotNull]
        public static string RES_TOK_7221
        {
          get
          {
            return RC.GetStr("RES_TOK_7221");
          }
        }

        [NotNull]
        public static string RES_TOK_7222
        {
          // There is no try or catch in the getter, so any exception raised by RC.GetStr for this
          // key reaches the caller of RES_TOK_7222 directly.
          get
          {
            return RC.GetStr("RES_TOK_7222");
          }
        }

        [NotNull]
        public static string RES_TOK_7223
        {
          get
          {
            // Each getter builds its key from a compile-time literal, so the key is fixed and
            // cannot be influenced by the caller.
            return RC.GetStr("RES_TOK_7223");
          }
        }

        [NotNull]
        public static string RES_TOK_7224
        {
          get
          {
            return RC.GetStr("RES_TOK_7224");
          }
        }

        [NotNull]
        public static string RES_TOK_7225
        {
          get
          {
            return RC.GetStr("RES_TOK_7225");
          }
        }

        [NotNull]
        public static string RES_TOK_7226
        {
          get
          {
            return RC.GetStr("RES_TOK_7226");
          }
        }

        [NotNull]
        public static string RES_TOK_7227
        {
          get
          {
            return RC.GetStr("RES_TOK_7227");
          }
        }

        [NotNull]
        public static string RES_TOK_7228
        {
          get
          {
            return RC.GetStr("RES_TOK_7228");
          }
        }

        [NotNull]
        public static string RES_TOK_7229
        {
          get
          {
            return RC.GetStr("RES_TOK_7229");
          }
        }

        /// <summary>
        /// RES_TOK_723 follows RES_TOK_7229 because "7229" and "723" match on "72" and then differ
        /// at the third character, where '2' is less than '3'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_723
        {
          get
          {
            return RC.GetStr("RES_TOK_723");
          }
        }

        /// <summary>
        /// The same prefix rule that put 722 before 7220 puts "723" before "7230". The pattern
        /// repeats for every tens group here: the three-digit key 72N comes first, then 72N0
        /// through 72N9.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7230
        {
          get
          {
            return RC.GetStr("RES_TOK_7230");
          }
        }

        [NotNull]
        public static string RES_TOK_7231
        {
          get
          {
            return RC.GetStr("RES_TOK_7231");
          }
        }

        [NotNull]
        public static string RES_TOK_7232
        {
          get
          {
            return RC.GetStr("RES_TOK_7232");
          }
        }

        [NotNull]
        public static string RES_TOK_7233
        {
          get
          {
            return RC.GetStr("RES_TOK_7233");
          }
        }

        [NotNull]
        public static string RES_TOK_7234
        {
          get
          {
            return RC.GetStr("RES_TOK_7234");
          }
        }

        [NotNull]
        public static string RES_TOK_7235
        {
          get
          {
            return RC.GetStr("RES_TOK_7235");
          }
        }

        [NotNull]
        public static string RES_TOK_7236
        {
          get
          {
            return RC.GetStr("RES_TOK_7236");
          }
        }

        [NotNull]
        public static string RES_TOK_7237
        {
          get
          {
            return RC.GetStr("RES_TOK_7237");
          }
        }

        [NotNull]
        public static string RES_TOK_7238
        {
          get
          {
            return RC.GetStr("RES_TOK_7238");
          }
        }

        [NotNull]
        public static string RES_TOK_7239
        {
          get
          {
            return RC.GetStr("RES_TOK_7239");
          }
        }

        /// <summary>
        /// RES_TOK_724 sits after RES_TOK_7239 because "7239" and "724" differ at the third
        /// character, and '3' is less than '4'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_724
        {
          get
          {
            return RC.GetStr("RES_TOK_724");
          }
        }

        /// <summary>
        /// The order of these properties has no effect on behaviour, since each is looked up by
        /// name. Keeping ordinal order only makes a given key quick to find when adding or checking
        /// an entry.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7240
        {
          get
          {
            return RC.GetStr("RES_TOK_7240");
          }
        }

        [NotNull]
        public static string RES_TOK_7241
        {
          get
          {
            return RC.GetStr("RES_TOK_7241");
          }
        }

        [NotNull]
        public static string RES_TOK_7242
        {
          get
          {
            return RC.GetStr("RES_TOK_7242");
          }
        }

        [NotNull]
        public static string RES_TOK_7243
        {
          get
          {
            return RC.GetStr("RES_TOK_7243");
          }
        }

        [NotNull]
        public static string RES_TOK_7244
        {
          get
          {
            return RC.GetStr("RES_TOK_7244");
          }
        }

        [NotNull]
        public static string RES_TOK_7245
        {
          get
          {
            return RC.GetStr("RES_TOK_7245");
          }
        }

        [NotNull]
        public static string RES_TOK_7246
        {
          get
          {
            return RC.GetStr("RES_TOK_7246");
          }
        }

        [NotNull]
        public static string RES_TOK_7247
        {
          get
          {
            return RC.GetStr("RES_TOK_7247");
          }
        }

        [NotNull]
        public static string RES_TOK_7248
        {
          get
          {
            return RC.GetStr("RES_TOK_7248");
          }
        }

        [NotNull]
        public static string RES_TOK_7249
        {
          get
          {
            return RC.GetStr("RES_TOK_7249");
          }
        }

        /// <summary>
        /// Comparing "7249" with "725" at the third character, '4' against '5', places RES_TOK_725
        /// after the whole 7240 to 7249 group.
        /// </summary>
        [NotNull]
        public static string RES_TOK_725
        {
          get
          {
            return RC.GetStr("RES_TOK_725");
          }
        }

        [NotNull]
        public static string RES_TOK_7250
        {
          get
          {
            return RC.GetStr("RES_TOK_7250");
          }
        }

        [NotNull]
        public static string RES_TOK_7251
        {
          get
          {
            return RC.GetStr("RES_TOK_7251");
          }
        }

        [NotNull]
        public static string RES_TOK_7252
        {
          get
          {
            return RC.GetStr("RES_TOK_7252");
          }
        }

        [NotNull]
        public static string RES_TOK_7253
        {
          get
          {
            return RC.GetStr("RES_TOK_7253");
          }
        }

        [NotNull]
        public static string RES_TOK_7254
        {
          get
          {
            return RC.GetStr("RES_TOK_7254");
          }
        }

        [NotNull]
        public static string RES_TOK_7255
        {
          get
          {
            return RC.GetStr("RES_TOK_7255");
          }
        }

        [NotNull]
        public static string RES_TOK_7256
        {
          get
          {
            return RC.GetStr("RES_TOK_7256");
          }
        }

        [NotNull]
        public static string RES_TOK_7257
        {
          get
          {
            return RC.GetStr("RES_TOK_7257");
          }
        }

        [NotNull]
        public static string RES_TOK_7258
        {
          get
          {
            return RC.GetStr("RES_TOK_7258");
          }
        }

        [NotNull]
        public static string RES_TOK_7259
        {
          get
          {
            return RC.GetStr("RES_TOK_7259");
          }
        }

        /// <summary>
        /// RES_TOK_726 follows RES_TOK_7259 by the same third-character comparison, here '5'
        /// against '6'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_726
        {
          get
          {
            return RC.GetStr("RES_TOK_726");
          }
        }

        /// <summary>
        /// Every property in this run is independent, so one can be removed or added without
        /// touching its neighbours. Callers that name the property will still need to compile
        /// against it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7260
        {
          get
          {
            return RC.GetStr("RES_TOK_7260");
          }
        }

        [NotNull]
        public static string RES_TOK_7261
        {
          get
          {
            return RC.GetStr("RES_TOK_7261");
          }
        }

        [NotNull]
        public static string RES_TOK_7262
        {
          get
          {
            return RC.GetStr("RES_TOK_7262");
          }
        }

        [NotNull]
        public static string RES_TOK_7263
        {
          get
          {
            return RC.GetStr("RES_TOK_7263");
          }
        }

        [NotNull]
        public static string RES_TOK_7264
        {
          get
          {
            return RC.GetStr("RES_TOK_7264");
          }
        }

        [NotNull]
        public static string RES_TOK_7265
        {
          get
          {
            return RC.GetStr("RES_TOK_7265");
          }
        }

        [NotNull]
        public static string RES_TOK_7266
        {
          get
          {
            return RC.GetStr("RES_TOK_7266");
          }
        }

        [NotNull]
        public static string RES_TOK_7267
        {
          get
          {
            return RC.GetStr("RES_TOK_7267");
          }
        }

        [NotNull]
        public static string RES_TOK_7268
        {
          get
          {
            return RC.GetStr("RES_TOK_7268");
          }
        }

        [NotNull]
        public static string RES_TOK_7269
        {
          get
          {
            return RC.GetStr("RES_TOK_7269");
          }
        }

        /// <summary>
        /// "7269" and "727" differ at the third character, '6' against '7', which puts RES_TOK_727
        /// after the 7260 group.
        /// </summary>
        [NotNull]
        public static string RES_TOK_727
        {
          get
          {
            return RC.GetStr("RES_TOK_727");
          }
        }

        [NotNull]
        public static string RES_TOK_7270
        {
          get
          {
            return RC.GetStr("RES_TOK_7270");
          }
        }

        [NotNull]
        public static string RES_TOK_7271
        {
          get
          {
            return RC.GetStr("RES_TOK_7271");
          }
        }

        [NotNull]
        public static string RES_TOK_7272
        {
          get
          {
            return RC.GetStr("RES_TOK_7272");
          }
        }

        [NotNull]
        public static string RES_TOK_7273
        {
          get
          {
            return RC.GetStr("RES_TOK_7273");
          }
        }

        [NotNull]
        public static string RES_TOK_7274
        {
          get
          {
            return RC.GetStr("RES_TOK_7274");
          }
        }

        [NotNull]
        public static string RES_TOK_7275
        {
          get
          {
            return RC.GetStr("RES_TOK_7275");
          }
        }

        [NotNull]
        public static string RES_TOK_7276
        {
          get
          {
            return RC.GetStr("RES_TOK_7276");
          }
        }

        [NotNull]
        public static string RES_TOK_7277
        {
          get
          {
            return RC.GetStr("RES_TOK_7277");
          }
        }

        [NotNull]
        public static string RES_TOK_7278
        {
          get
          {
            return RC.GetStr("RES_TOK_7278");
          }
        }

        [NotNull]
        public static string RES_TOK_7279
        {
          get
          {
            return RC.GetStr("RES_TOK_7279");
          }
        }

        /// <summary>
        /// RES_TOK_728 follows RES_TOK_7279 because '7' is less than '8' at the third character.
        /// </summary>
        [NotNull]
        public static string RES_TOK_728
        {
          get
          {
            return RC.GetStr("RES_TOK_728");
          }
        }

        [NotNull]
        public static string RES_TOK_7280
        {
          get
          {
            return RC.GetStr("RES_TOK_7280");
          }
        }

        [NotNull]
        public static string RES_TOK_7281
        {
          get
          {
            return RC.GetStr("RES_TOK_7281");
          }
        }

        [NotNull]
        public static string RES_TOK_7282
        {
          get
          {
            return RC.GetStr("RES_TOK_7282");
          }
        }

        [NotNull]
        public static string RES_TOK_7283
        {
          get
          {
            return RC.GetStr("RES_TOK_7283");
          }
        }

        [NotNull]
        public static string RES_TOK_7284
        {
          get
          {
            return RC.GetStr("RES_TOK_7284");
          }
        }

        [NotNull]
        public static string RES_TOK_7285
        {
          get
          {
            return RC.GetStr("RES_TOK_7285");
          }
        }

        [NotNull]
        public static string RES_TOK_7286
        {
          get
          {
            return RC.GetStr("RES_TOK_7286");
          }
        }

        [NotNull]
        public static string RES_TOK_7287
        {
          get
          {
            return RC.GetStr("RES_TOK_7287");
          }
        }

        [NotNull]
        public static string RES_TOK_7288
        {
          get
          {
            return RC.GetStr("RES_TOK_7288");
          }
        }

        [NotNull]
        public static string RES_TOK_7289
        {
          get
          {
            return RC.GetStr("RES_TOK_7289");
          }
        }

        /// <summary>
        /// RES_TOK_729 follows RES_TOK_7289 because '8' is less than '9' at the third character.
        /// </summary>
        [NotNull]
        public static string RES_TOK_729
        {
          get
          {
            return RC.GetStr("RES_TOK_729");
          }
        }

        [NotNull]
        public static string RES_TOK_7290
        {
          get
          {
            return RC.GetStr("RES_TOK_7290");
          }
        }

        [NotNull]
        public static string RES_TOK_7291
        {
          get
          {
            return RC.GetStr("RES_TOK_7291");
          }
        }

        [NotNull]
        public static string RES_TOK_7292
        {
          get
          {
            return RC.GetStr("RES_TOK_7292");
          }
        }

        [NotNull]
        public static string RES_TOK_7293
        {
          get
          {
            return RC.GetStr("RES_TOK_7293");
          }
        }

        [NotNull]
        public static string RES_TOK_7294
        {
          get
          {
            return RC.GetStr("RES_TOK_7294");
          }
        }

        [NotNull]
        public static string RES_TOK_7295
        {
          get
          {
            return RC.GetStr("RES_TOK_7295");
          }
        }

        [NotNull]
        public static string RES_TOK_7296
        {
          get
          {
            return RC.GetStr("RES_TOK_7296");
          }
        }

        [NotNull]
        public static string RES_TOK_7297
        {
          get
          {
            return RC.GetStr("RES_TOK_7297");
          }
        }

        [NotNull]
        public static string RES_TOK_7298
        {
          get
          {
            return RC.GetStr("RES_TOK_7298");
          }
        }

        /// <summary>
        /// RES_TOK_7299 is the last key beginning with "72". The next key begins with "73".
        /// </summary>
        [NotNull]
        public static string RES_TOK_7299
        {
          get
          {
            return RC.GetStr("RES_TOK_7299");
          }
        }

        /// <summary>
        /// RES_TOK_73 is a two-digit key placed after RES_TOK_7299. Comparing "7299" with "73", the
        /// first characters match and the second differ, '2' against '3', so every "72…" key sorts
        /// before "73" however long it is.
        /// </summary>
        [NotNull]
        public static string RES_TOK_73
        {
          get
          {
            // The two-character literal "73" is a distinct key from "730" and "7300". A lookup
            // passes only this exact string, never a longer one that starts with it.
            return RC.GetStr("RES_TOK_73");
          }
        }

        /// <summary>
        /// RES_TOK_730 follows RES_TOK_73 because "73" is a prefix of "730", so the shorter key
        /// sorts first.
        /// </summary>
        [NotNull]
        public static string RES_TOK_730
        {
          get
          {
            return RC.GetStr("RES_TOK_730");
          }
        }

        /// <summary>
        /// RES_TOK_7300 follows RES_TOK_730 for the same prefix reason, which opens the 7300 to
        /// 7309 group.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7300
        {
          get
          {
            return RC.GetStr("RES_TOK_7300");
          }
        }

        [NotNull]
        public static string RES_TOK_7301
        {
          get
          {
            return RC.GetStr("RES_TOK_7301");
          }
        }

        [NotNull]
        public static string RES_TOK_7302
        {
          get
          {
            return RC.GetStr("RES_TOK_7302");
          }
        }

        [NotNull]
        public static string RES_TOK_7303
        {
          get
          {
            return RC.GetStr("RES_TOK_7303");
          }
        }

        [NotNull]
        public static string RES_TOK_7304
        {
          get
          {
            return RC.GetStr("RES_TOK_7304");
          }
        }

        [NotNull]
        public static string RES_TOK_7305
        {
          get
          {
            return RC.GetStr("RES_TOK_7305");
          }
        }

        [NotNull]
        public static string RES_TOK_7306
        {
          get
          {
            return RC.GetStr("RES_TOK_7306");
          }
        }

        [NotNull]
        public static string RES_TOK_7307
        {
          get
          {
            return RC.GetStr("RES_TOK_7307");
          }
        }

        [NotNull]
        public static string RES_TOK_7308
        {
          get
          {
            return RC.GetStr("RES_TOK_7308");
          }
        }

        [NotNull]
        public static string RES_TOK_7309
        {
          get
          {
            return RC.GetStr("RES_TOK_7309");
          }
        }

        /// <summary>
        /// RES_TOK_731 comes after RES_TOK_7309 because "7309" and "731" differ at the third
        /// character, where '0' is less than '1'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_731
        {
          get
          {
            return RC.GetStr("RES_TOK_731");
          }
        }

        [NotNull]
        public static string RES_TOK_7310
        {
          get
          {
            return RC.GetStr("RES_TOK_7310");
          }
        }

        [NotNull]
        public static string RES_TOK_7311
        {
          get
          {
            return RC.GetStr("RES_TOK_7311");
          }
        }

        [NotNull]
        public static string RES_TOK_7312
        {
          get
          {
            return RC.GetStr("RES_TOK_7312");
          }
        }

        [NotNull]
        public static string RES_TOK_7313
        {
          get
          {
            return RC.GetStr("RES_TOK_7313");
          }
        }

        [NotNull]
        public static string RES_TOK_7314
        {
          get
          {
            return RC.GetStr("RES_TOK_7314");
          }
        }

        [NotNull]
        public static string RES_TOK_7315
        {
          get
          {
            return RC.GetStr("RES_TOK_7315");
          }
        }

        [NotNull]
        public static string RES_TOK_7316
        {
          get
          {
            return RC.GetStr("RES_TOK_7316");
          }
        }

        [NotNull]
        public static string RES_TOK_7317
        {
          get
          {
            return RC.GetStr("RES_TOK_7317");
          }
        }

        [NotNull]
        public static string RES_TOK_7318
        {
          get
          {
            return RC.GetStr("RES_TOK_7318");
          }
        }

        [NotNull]
        public static string RES_TOK_7319
        {
          get
          {
            return RC.GetStr("RES_TOK_7319");
          }
        }

        /// <summary>
        /// "7319" against "732" differs at the third character, '1' against '2', which places
        /// RES_TOK_732 after the 7310 group.
        /// </summary>
        [NotNull]
        public static string RES_TOK_732
        {
          get
          {
            return RC.GetStr("RES_TOK_732");
          }
        }

        [NotNull]
        public static string RES_TOK_7320
        {
          get
          {
            return RC.GetStr("RES_TOK_7320");
          }
        }

        [NotNull]
        public static string RES_TOK_7321
        {
          get
          {
            return RC.GetStr("RES_TOK_7321");
          }
        }

        [NotNull]
        public static string RES_TOK_7322
        {
          get
          {
            return RC.GetStr("RES_TOK_7322");
          }
        }

        [NotNull]
        public static string RES_TOK_7323
        {
          get
          {
            return RC.GetStr("RES_TOK_7323");
          }
        }

        [NotNull]
        public static string RES_TOK_7324
        {
          get
          {
            return RC.GetStr("RES_TOK_7324");
          }
        }

        [NotNull]
        public static string RES_TOK_7325
        {
          get
          {
            return RC.GetStr("RES_TOK_7325");
          }
        }

        [NotNull]
        public static string RES_TOK_7326
        {
          get
          {
            return RC.GetStr("RES_TOK_7326");
          }
        }

        [NotNull]
        public static string RES_TOK_7327
        {
          get
          {
            return RC.GetStr("RES_TOK_7327");
          }
        }

        [NotNull]
        public static string RES_TOK_7328
        {
          get
          {
            return RC.GetStr("RES_TOK_7328");
          }
        }

        [NotNull]
        public static string RES_TOK_7329
        {
          get
          {
            return RC.GetStr("RES_TOK_7329");
          }
        }

        /// <summary>
        /// RES_TOK_733 follows RES_TOK_7329 by the third-character comparison '2' against '3'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_733
        {
          get
          {
            return RC.GetStr("RES_TOK_733");
          }
        }

        [NotNull]
        public static string RES_TOK_7330
        {
          get
          {
            return RC.GetStr("RES_TOK_7330");
          }
        }

        [NotNull]
        public static string RES_TOK_7331
        {
          get
          {
            return RC.GetStr("RES_TOK_7331");
          }
        }

        [NotNull]
        public static string RES_TOK_7332
        {
          get
          {
            return RC.GetStr("RES_TOK_7332");
          }
        }

        [NotNull]
        public static string RES_TOK_7333
        {
          get
          {
            return RC.GetStr("RES_TOK_7333");
          }
        }

        [NotNull]
        public static string RES_TOK_7334
        {
          get
          {
            return RC.GetStr("RES_TOK_7334");
          }
        }

        [NotNull]
        public static string RES_TOK_7335
        {
          get
          {
            return RC.GetStr("RES_TOK_7335");
          }
        }

        [NotNull]
        public static string RES_TOK_7336
        {
          get
          {
            return RC.GetStr("RES_TOK_7336");
          }
        }

        [NotNull]
        public static string RES_TOK_7337
        {
          get
          {
            return RC.GetStr("RES_TOK_7337");
          }
        }

        [NotNull]
        public static string RES_TOK_7338
        {
          get
          {
            return RC.GetStr("RES_TOK_7338");
          }
        }

        [NotNull]
        public static string RES_TOK_7339
        {
          get
          {
            return RC.GetStr("RES_TOK_7339");
          }
        }

        /// <summary>
        /// RES_TOK_734 follows RES_TOK_7339 by the third-character comparison '3' against '4'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_734
        {
          get
          {
            return RC.GetStr("RES_TOK_734");
          }
        }

        [NotNull]
        public static string RES_TOK_7340
        {
          get
          {
            return RC.GetStr("RES_TOK_7340");
          }
        }

        [NotNull]
        public static string RES_TOK_7341
        {
          get
          {
            return RC.GetStr("RES_TOK_7341");
          }
        }

        [NotNull]
        public static string RES_TOK_7342
        {
          get
          {
            return RC.GetStr("RES_TOK_7342");
          }
        }

        [NotNull]
        public static string RES_TOK_7343
        {
          get
          {
            return RC.GetStr("RES_TOK_7343");
          }
        }

        [NotNull]
        public static string RES_TOK_7344
        {
          get
          {
            return RC.GetStr("RES_TOK_7344");
          }
        }

        [NotNull]
        public static string RES_TOK_7345
        {
          get
          {
            return RC.GetStr("RES_TOK_7345");
          }
        }

        [NotNull]
        public static string RES_TOK_7346
        {
          get
          {
            return RC.GetStr("RES_TOK_7346");
          }
        }

        [NotNull]
        public static string RES_TOK_7347
        {
          get
          {
            return RC.GetStr("RES_TOK_7347");
          }
        }

        [NotNull]
        public static string RES_TOK_7348
        {
          get
          {
            return RC.GetStr("RES_TOK_7348");
          }
        }

        [NotNull]
        public static string RES_TOK_7349
        {
          get
          {
            return RC.GetStr("RES_TOK_7349");
          }
        }

        /// <summary>
        /// RES_TOK_735 follows RES_TOK_7349 by the third-character comparison '4' against '5'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_735
        {
          get
          {
            return RC.GetStr("RES_TOK_735");
          }
        }

        [NotNull]
        public static string RES_TOK_7350
        {
          get
          {
            return RC.GetStr("RES_TOK_7350");
          }
        }

        [NotNull]
        public static string RES_TOK_7351
        {
          get
          {
            return RC.GetStr("RES_TOK_7351");
          }
        }

        [NotNull]
        public static string RES_TOK_7352
        {
          get
          {
            return RC.GetStr("RES_TOK_7352");
          }
        }

        [NotNull]
        public static string RES_TOK_7353
        {
          get
          {
            return RC.GetStr("RES_TOK_7353");
          }
        }

        [NotNull]
        public static string RES_TOK_7354
        {
          get
          {
            return RC.GetStr("RES_TOK_7354");
          }
        }

        [NotNull]
        public static string RES_TOK_7355
        {
          get
          {
            return RC.GetStr("RES_TOK_7355");
          }
        }

        [NotNull]
        public static string RES_TOK_7356
        {
          get
          {
            return RC.GetStr("RES_TOK_7356");
          }
        }

        [NotNull]
        public static string RES_TOK_7357
        {
          get
          {
            return RC.GetStr("RES_TOK_7357");
          }
        }

        [NotNull]
        public static string RES_TOK_7358
        {
          get
          {
            return RC.GetStr("RES_TOK_7358");
          }
        }

        [NotNull]
        public static string RES_TOK_7359
        {
          get
          {
            return RC.GetStr("RES_TOK_7359");
          }
        }

        /// <summary>
        /// RES_TOK_736 follows RES_TOK_7359 by the third-character comparison '5' against '6'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_736
        {
          get
          {
            return RC.GetStr("RES_TOK_736");
          }
        }

        [NotNull]
        public static string RES_TOK_7360
        {
          get
          {
            return RC.GetStr("RES_TOK_7360");
          }
        }

        [NotNull]
        public static string RES_TOK_7361
        {
          get
          {
            return RC.GetStr("RES_TOK_7361");
          }
        }

        [NotNull]
        public static string RES_TOK_7362
        {
          get
          {
            return RC.GetStr("RES_TOK_7362");
          }
        }

        [NotNull]
        public static string RES_TOK_7363
        {
          get
          {
            return RC.GetStr("RES_TOK_7363");
          }
        }

        [NotNull]
        public static string RES_TOK_7364
        {
          get
          {
            return RC.GetStr("RES_TOK_7364");
          }
        }

        [NotNull]
        public static string RES_TOK_7365
        {
          get
          {
            return RC.GetStr("RES_TOK_7365");
          }
        }

        [NotNull]
        public static string RES_TOK_7366
        {
          get
          {
            return RC.GetStr("RES_TOK_7366");
          }
        }

        [NotNull]
        public static string RES_TOK_7367
        {
          get
          {
            return RC.GetStr("RES_TOK_7367");
          }
        }

        [NotNull]
        public static string RES_TOK_7368
        {
          get
          {
            return RC.GetStr("RES_TOK_7368");
          }
        }

        [NotNull]
        public static string RES_TOK_7369
        {
          get
          {
            return RC.GetStr("RES_TOK_7369");
          }
        }

        /// <summary>
        /// RES_TOK_737 follows RES_TOK_7369 by the third-character comparison '6' against '7'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_737
        {
          get
          {
            return RC.GetStr("RES_TOK_737");
          }
        }

        [NotNull]
        public static string RES_TOK_7370
        {
          get
          {
            return RC.GetStr("RES_TOK_7370");
          }
        }

        [NotNull]
        public static string RES_TOK_7371
        {
          get
          {
            return RC.GetStr("RES_TOK_7371");
          }
        }

        [NotNull]
        public static string RES_TOK_7372
        {
          get
          {
            return RC.GetStr("RES_TOK_7372");
          }
        }

        [NotNull]
        public static string RES_TOK_7373
        {
          get
          {
            return RC.GetStr("RES_TOK_7373");
          }
        }

        [NotNull]
        public static string RES_TOK_7374
        {
          get
          {
            return RC.GetStr("RES_TOK_7374");
          }
        }

        [NotNull]
        public static string RES_TOK_7375
        {
          get
          {
            return RC.GetStr("RES_TOK_7375");
          }
        }

        [NotNull]
        public static string RES_TOK_7376
        {
          get
          {
            return RC.GetStr("RES_TOK_7376");
          }
        }

        [NotNull]
        public static string RES_TOK_7377
        {
          get
          {
            return RC.GetStr("RES_TOK_7377");
          }
        }

        [NotNull]
        public static string RES_TOK_7378
        {
          get
          {
            return RC.GetStr("RES_TOK_7378");
          }
        }

        [NotNull]
        public static string RES_TOK_7379
        {
          get
          {
            return RC.GetStr("RES_TOK_7379");
          }
        }

        /// <summary>
        /// RES_TOK_738 follows RES_TOK_7379 by the third-character comparison '7' against '8'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_738
        {
          get
          {
            return RC.GetStr("RES_TOK_738");
          }
        }

        [NotNull]
        public static string RES_TOK_7380
        {
          get
          {
            return RC.GetStr("RES_TOK_7380");
          }
        }

        [NotNull]
        public static string RES_TOK_7381
        {
          get
          {
            return RC.GetStr("RES_TOK_7381");
          }
        }

        [NotNull]
        public static string RES_TOK_7382
        {
          get
          {
            return RC.GetStr("RES_TOK_7382");
          }
        }

        [NotNull]
        public static string RES_TOK_7383
        {
          get
          {
            return RC.GetStr("RES_TOK_7383");
          }
        }

        [NotNull]
        public static string RES_TOK_7384
        {
          get
          {
            return RC.GetStr("RES_TOK_7384");
          }
        }

        [NotNull]
        public static string RES_TOK_7385
        {
          get
          {
            return RC.GetStr("RES_TOK_7385");
          }
        }

        [NotNull]
        public static string RES_TOK_7386
        {
          get
          {
            return RC.GetStr("RES_TOK_7386");
          }
        }

        [NotNull]
        public static string RES_TOK_7387
        {
          get
          {
            return RC.GetStr("RES_TOK_7387");
          }
        }

        [NotNull]
        public static string RES_TOK_7388
        {
          get
          {
            return RC.GetStr("RES_TOK_7388");
          }
        }

        [NotNull]
        public static string RES_TOK_7389
        {
          get
          {
            return RC.GetStr("RES_TOK_7389");
          }
        }

        /// <summary>
        /// RES_TOK_739 follows RES_TOK_7389 by the third-character comparison '8' against '9'.
        /// </summary>
        [NotNull]
        public static string RES_TOK_739
        {
          get
          {
            return RC.GetStr("RES_TOK_739");
          }
        }

        [NotNull]
        public static string RES_TOK_7390
        {
          get
          {
            return RC.GetStr("RES_TOK_7390");
          }
        }

        [NotNull]
        public static string RES_TOK_7391
        {
          get
          {
            return RC.GetStr("RES_TOK_7391");
          }
        }

        [NotNull]
        public static string RES_TOK_7392
        {
          get
          {
            return RC.GetStr("RES_TOK_7392");
          }
        }

        [NotNull]
        public static string RES_TOK_7393
        {
          get
          {
            return RC.GetStr("RES_TOK_7393");
          }
        }

        [NotNull]
        public static string RES_TOK_7394
        {
          get
          {
            return RC.GetStr("RES_TOK_7394");
          }
        }

        [NotNull]
        public static string RES_TOK_7395
        {
          get
          {
            return RC.GetStr("RES_TOK_7395");
          }
        }

        [NotNull]
        public static string RES_TOK_7396
        {
          get
          {
            return RC.GetStr("RES_TOK_7396");
          }
        }

        [NotNull]
        public static string RES_TOK_7397
        {
          get
          {
            return RC.GetStr("RES_TOK_7397");
          }
        }

        [NotNull]
        public static string RES_TOK_7398
        {
          get
          {
            return RC.GetStr("RES_TOK_7398");
          }
        }

        /// <summary>
        /// RES_TOK_7399 is the last key beginning with "73", so only a key starting "74" or later
        /// can follow it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_7399
        {
          get
          {
            return RC.GetStr("RES_TOK_7399");
          }
        }

        /// <summary>
        /// RES_TOK_74 closes the run. Comparing "7399" with "74", the second characters differ, '3'
        /// against '4', so every "73…" key sorts before it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_74
        {
          get
          {
            // The getter returns whatever RC.GetStr yields for "74" without trimming, formatting
            // or substituting it. The text callers receive is decided entirely by that lookup.
            return RC.GetStr("RES_TOK_74");
          }
        }
    }
}
