/*
 * Exposes read-only string properties on the static class RS. Each one returns the result of
 * RC.GetStr, called with a key literal that spells the property's own name. Nothing is cached,
 * stored or transformed here, so every read makes a fresh call and hands back exactly what that
 * call returns. The properties share no state and need no calling order. They are arranged in
 * ordinal string order of their names rather than numeric order. That is why short names such as
 * RES_TOK_726, RES_TOK_73 and RES_TOK_75 sit among the four-digit ones.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
	public static partial class RS
	{
		/// <summary>
		/// First property in this run, read as RS.RES_TOK_7253 because the class is static. It has
		/// only a getter and no backing field, so it cannot be assigned, and its value is produced
		/// anew on every access. The key passed below must match the property name character for
		/// character. The compiler does not connect the two, so a rename or a typo on either side
		/// still compiles while sending a different key.
		/// </summary>
		public static string RES_TOK_7253
		{
			// The return value of RC.GetStr goes straight back to the caller. There is no
			// trimming, formatting or fallback in between, so whatever RC.GetStr returns for this
			// key is what callers see.
			get { return RC.GetStr("RES_TOK_7253"); }
		}

		/// <summary>
		/// Names sharing the prefix RES_TOK_725 follow one another in rising order from 7253
		/// through 7259. That is the only stretch where string order and numeric order agree
		/// without interruption.
		/// </summary>
		public static string RES_TOK_7254
		{
			get { return RC.GetStr("RES_TOK_7254"); }
		}

		public static string RES_TOK_7255
		{
			get { return RC.GetStr("RES_TOK_7255"); }
		}

		public static string RES_TOK_7256
		{
			get { return RC.GetStr("RES_TOK_7256"); }
		}

		public static string RES_TOK_7257
		{
			get { return RC.GetStr("RES_TOK_7257"); }
		}

		public static string RES_TOK_7258
		{
			get { return RC.GetStr("RES_TOK_7258"); }
		}

		public static string RES_TOK_7259
		{
			get { return RC.GetStr("RES_TOK_7259"); }
		}

		/// <summary>
		/// RES_TOK_726 comes after RES_TOK_7259 because names are compared character by character.
		/// After the common text RES_TOK_72, '6' is greater than '5', so "726" sorts after "7259"
		/// even though 726 is the smaller number. It then precedes RES_TOK_7260 because a name that
		/// is a prefix of another sorts first.
		/// </summary>
		public static string RES_TOK_726
		{
			get { return RC.GetStr("RES_TOK_726"); }
		}

		/// <summary>
		/// From here the four-digit names 7260 to 7269 follow in order. Each ten-name group ending
		/// in 9 is followed by the three-digit name that shares its first three digits.
		/// </summary>
		public static string RES_TOK_7260
		{
			get { return RC.GetStr("RES_TOK_7260"); }
		}

		public static string RES_TOK_7261
		{
			get { return RC.GetStr("RES_TOK_7261"); }
		}

		public static string RES_TOK_7262
		{
			get { return RC.GetStr("RES_TOK_7262"); }
		}

		public static string RES_TOK_7263
		{
			get { return RC.GetStr("RES_TOK_7263"); }
		}

		public static string RES_TOK_7264
		{
			get { return RC.GetStr("RES_TOK_7264"); }
		}

		public static string RES_TOK_7265
		{
			get { return RC.GetStr("RES_TOK_7265"); }
		}

		public static string RES_TOK_7266
		{
			get { return RC.GetStr("RES_TOK_7266"); }
		}

		public static string RES_TOK_7267
		{
			get { return RC.GetStr("RES_TOK_7267"); }
		}

		public static string RES_TOK_7268
		{
			get { return RC.GetStr("RES_TOK_7268"); }
		}

		public static string RES_TOK_7269
		{
			get { return RC.GetStr("RES_TOK_7269"); }
		}

		/// <summary>
		/// Same placement rule as RES_TOK_726. "727" sorts after "7269" because '7' exceeds '6' at
		/// the fourth digit, and before "7270" because it is a prefix of that name.
		/// </summary>
		public static string RES_TOK_727
		{
			get { return RC.GetStr("RES_TOK_727"); }
		}

		public static string RES_TOK_7270
		{
			get { return RC.GetStr("RES_TOK_7270"); }
		}

		public static string RES_TOK_7271
		{
			get { return RC.GetStr("RES_TOK_7271"); }
		}

		public static string RES_TOK_7272
		{
			get { return RC.GetStr("RES_TOK_7272"); }
		}

		public static string RES_TOK_7273
		{
			get { return RC.GetStr("RES_TOK_7273"); }
		}

		public static string RES_TOK_7274
		{
			get { return RC.GetStr("RES_TOK_7274"); }
		}

		public static string RES_TOK_7275
		{
			get { return RC.GetStr("RES_TOK_7275"); }
		}

		public static string RES_TOK_7276
		{
			get { return RC.GetStr("RES_TOK_7276"); }
		}

		public static string RES_TOK_7277
		{
			get { return RC.GetStr("RES_TOK_7277"); }
		}

		public static string RES_TOK_7278
		{
			get { return RC.GetStr("RES_TOK_7278"); }
		}

		public static string RES_TOK_7279
		{
			get { return RC.GetStr("RES_TOK_7279"); }
		}

		/// <summary>
		/// Traced with the same rule: comparing "728" with "7279", the third digit '8' beats '7',
		/// so RES_TOK_728 follows RES_TOK_7279. It is then a prefix of "7280", so it comes before
		/// RES_TOK_7280.
		/// </summary>
		public static string RES_TOK_728
		{
			get { return RC.GetStr("RES_TOK_728"); }
		}

		public static string RES_TOK_7280
		{
			get { return RC.GetStr("RES_TOK_7280"); }
		}

		public static string RES_TOK_7281
		{
			get { return RC.GetStr("RES_TOK_7281"); }
		}

		public static string RES_TOK_7282
		{
			get { return RC.GetStr("RES_TOK_7282"); }
		}

		public static string RES_TOK_7283
		{
			get { return RC.GetStr("RES_TOK_7283"); }
		}

		public static string RES_TOK_7284
		{
			get { return RC.GetStr("RES_TOK_7284"); }
		}

		public static string RES_TOK_7285
		{
			get { return RC.GetStr("RES_TOK_7285"); }
		}

		public static string RES_TOK_7286
		{
			get { return RC.GetStr("RES_TOK_7286"); }
		}

		public static string RES_TOK_7287
		{
			get { return RC.GetStr("RES_TOK_7287"); }
		}

		public static string RES_TOK_7288
		{
			get { return RC.GetStr("RES_TOK_7288"); }
		}

		public static string RES_TOK_7289
		{
			get { return RC.GetStr("RES_TOK_7289"); }
		}

		/// <summary>
		/// RES_TOK_729 sits between RES_TOK_7289 and RES_TOK_7290 for the same reason. A new
		/// property with a three-digit suffix belongs directly before its ten four-digit relatives,
		/// not in numeric position.
		/// </summary>
		public static string RES_TOK_729
		{
			get { return RC.GetStr("RES_TOK_729"); }
		}

		public static string RES_TOK_7290
		{
			get { return RC.GetStr("RES_TOK_7290"); }
		}

		public static string RES_TOK_7291
		{
			get { return RC.GetStr("RES_TOK_7291"); }
		}

		public static string RES_TOK_7292
		{
			get { return RC.GetStr("RES_TOK_7292"); }
		}

		public static string RES_TOK_7293
		{
			get { return RC.GetStr("RES_TOK_7293"); }
		}

		public static string RES_TOK_7294
		{
			get { return RC.GetStr("RES_TOK_7294"); }
		}

		public static string RES_TOK_7295
		{
			get { return RC.GetStr("RES_TOK_7295"); }
		}

		public static string RES_TOK_7296
		{
			get { return RC.GetStr("RES_TOK_7296"); }
		}

		public static string RES_TOK_7297
		{
			get { return RC.GetStr("RES_TOK_7297"); }
		}

		public static string RES_TOK_7298
		{
			get { return RC.GetStr("RES_TOK_7298"); }
		}

		public static string RES_TOK_7299
		{
			get { return RC.GetStr("RES_TOK_7299"); }
		}

		/// <summary>
		/// RES_TOK_73 follows RES_TOK_7299: at the second digit '3' is greater than '2', so "73"
		/// outranks "7299" in string order despite being far smaller as a number. It is also a
		/// prefix of every following 73x and 73xx name, so it comes before all of them.
		/// </summary>
		public static string RES_TOK_73
		{
			get { return RC.GetStr("RES_TOK_73"); }
		}

		/// <summary>
		/// RES_TOK_730 follows RES_TOK_73 because "73" is a prefix of "730". It precedes
		/// RES_TOK_7300 because "730" is a prefix of "7300", giving the chain 73, 730, 7300, 7301
		/// and so on.
		/// </summary>
		public static string RES_TOK_730
		{
			get { return RC.GetStr("RES_TOK_730"); }
		}

		/// <summary>
		/// Start of the four-digit 730x group. It keeps the same getter shape as every other
		/// property, calling RC.GetStr with the literal "RES_TOK_7300" and returning the result
		/// unchanged.
		/// </summary>
		public static string RES_TOK_7300
		{
			get { return RC.GetStr("RES_TOK_7300"); }
		}

		public static string RES_TOK_7301
		{
			get { return RC.GetStr("RES_TOK_7301"); }
		}

		public static string RES_TOK_7302
		{
			get { return RC.GetStr("RES_TOK_7302"); }
		}

		public static string RES_TOK_7303
		{
			get { return RC.GetStr("RES_TOK_7303"); }
		}

		public static string RES_TOK_7304
		{
			get { return RC.GetStr("RES_TOK_7304"); }
		}

		public static string RES_TOK_7305
		{
			get { return RC.GetStr("RES_TOK_7305"); }
		}

		public static string RES_TOK_7306
		{
			get { return RC.GetStr("RES_TOK_7306"); }
		}

		public static string RES_TOK_7307
		{
			get { return RC.GetStr("RES_TOK_7307"); }
		}

		public static string RES_TOK_7308
		{
			get { return RC.GetStr("RES_TOK_7308"); }
		}

		public static string RES_TOK_7309
		{
			get { return RC.GetStr("RES_TOK_7309"); }
		}

		/// <summary>
		/// RES_TOK_731 again lands between its 730x predecessors and its 731x successors. The
		/// pattern of one three-digit name followed by ten four-digit names repeats through
		/// RES_TOK_739.
		/// </summary>
		public static string RES_TOK_731
		{
			get { return RC.GetStr("RES_TOK_731"); }
		}

		public static string RES_TOK_7310
		{
			get { return RC.GetStr("RES_TOK_7310"); }
		}

		public static string RES_TOK_7311
		{
			get { return RC.GetStr("RES_TOK_7311"); }
		}

		public static string RES_TOK_7312
		{
			get { return RC.GetStr("RES_TOK_7312"); }
		}

		public static string RES_TOK_7313
		{
			get { return RC.GetStr("RES_TOK_7313"); }
		}

		public static string RES_TOK_7314
		{
			get { return RC.GetStr("RES_TOK_7314"); }
		}

		public static string RES_TOK_7315
		{
			get { return RC.GetStr("RES_TOK_7315"); }
		}

		public static string RES_TOK_7316
		{
			get { return RC.GetStr("RES_TOK_7316"); }
		}

		public static string RES_TOK_7317
		{
			get { return RC.GetStr("RES_TOK_7317"); }
		}

		public static string RES_TOK_7318
		{
			get { return RC.GetStr("RES_TOK_7318"); }
		}

		public static string RES_TOK_7319
		{
			get { return RC.GetStr("RES_TOK_7319"); }
		}

		public static string RES_TOK_732
		{
			get { return RC.GetStr("RES_TOK_732"); }
		}

		public static string RES_TOK_7320
		{
			get { return RC.GetStr("RES_TOK_7320"); }
		}

		public static string RES_TOK_7321
		{
			get { return RC.GetStr("RES_TOK_7321"); }
		}

		public static string RES_TOK_7322
		{
			get { return RC.GetStr("RES_TOK_7322"); }
		}

		public static string RES_TOK_7323
		{
			get { return RC.GetStr("RES_TOK_7323"); }
		}

		public static string RES_TOK_7324
		{
			get { return RC.GetStr("RES_TOK_7324"); }
		}

		public static string RES_TOK_7325
		{
			get { return RC.GetStr("RES_TOK_7325"); }
		}

		public static string RES_TOK_7326
		{
			get { return RC.GetStr("RES_TOK_7326"); }
		}

		public static string RES_TOK_7327
		{
			get { return RC.GetStr("RES_TOK_7327"); }
		}

		public static string RES_TOK_7328
		{
			get { return RC.GetStr("RES_TOK_7328"); }
		}

		public static string RES_TOK_7329
		{
			get { return RC.GetStr("RES_TOK_7329"); }
		}

		public static string RES_TOK_733
		{
			get { return RC.GetStr("RES_TOK_733"); }
		}

		public static string RES_TOK_7330
		{
			get { return RC.GetStr("RES_TOK_7330"); }
		}

		public static string RES_TOK_7331
		{
			get { return RC.GetStr("RES_TOK_7331"); }
		}

		public static string RES_TOK_7332
		{
			get { return RC.GetStr("RES_TOK_7332"); }
		}

		public static string RES_TOK_7333
		{
			get { return RC.GetStr("RES_TOK_7333"); }
		}

		public static string RES_TOK_7334
		{
			get { return RC.GetStr("RES_TOK_7334"); }
		}

		public static string RES_TOK_7335
		{
			get { return RC.GetStr("RES_TOK_7335"); }
		}

		public static string RES_TOK_7336
		{
			get { return RC.GetStr("RES_TOK_7336"); }
		}

		public static string RES_TOK_7337
		{
			get { return RC.GetStr("RES_TOK_7337"); }
		}

		public static string RES_TOK_7338
		{
			get { return RC.GetStr("RES_TOK_7338"); }
		}

		public static string RES_TOK_7339
		{
			get { return RC.GetStr("RES_TOK_7339"); }
		}

		/// <summary>
		/// Placement check for RES_TOK_734: "734" is greater than "7339" because '4' beats '3' at
		/// the third digit, and less than "7340" as its prefix.
		/// </summary>
		public static string RES_TOK_734
		{
			get { return RC.GetStr("RES_TOK_734"); }
		}

		public static string RES_TOK_7340
		{
			get { return RC.GetStr("RES_TOK_7340"); }
		}

		public static string RES_TOK_7341
		{
			get { return RC.GetStr("RES_TOK_7341"); }
		}

		public static string RES_TOK_7342
		{
			get { return RC.GetStr("RES_TOK_7342"); }
		}

		public static string RES_TOK_7343
		{
			get { return RC.GetStr("RES_TOK_7343"); }
		}

		public static string RES_TOK_7344
		{
			get { return RC.GetStr("RES_TOK_7344"); }
		}

		public static string RES_TOK_7345
		{
			get { return RC.GetStr("RES_TOK_7345"); }
		}

		public static string RES_TOK_7346
		{
			get { return RC.GetStr("RES_TOK_7346"); }
		}

		public static string RES_TOK_7347
		{
			get { return RC.GetStr("RES_TOK_7347"); }
		}

		public static string RES_TOK_7348
		{
			get { return RC.GetStr("RES_TOK_7348"); }
		}

		public static string RES_TOK_7349
		{
			get { return RC.GetStr("RES_TOK_7349"); }
		}

		public static string RES_TOK_735
		{
			get { return RC.GetStr("RES_TOK_735"); }
		}

		public static string RES_TOK_7350
		{
			get { return RC.GetStr("RES_TOK_7350"); }
		}

		public static string RES_TOK_7351
		{
			get { return RC.GetStr("RES_TOK_7351"); }
		}

		public static string RES_TOK_7352
		{
			get { return RC.GetStr("RES_TOK_7352"); }
		}

		public static string RES_TOK_7353
		{
			get { return RC.GetStr("RES_TOK_7353"); }
		}

		public static string RES_TOK_7354
		{
			get { return RC.GetStr("RES_TOK_7354"); }
		}

		public static string RES_TOK_7355
		{
			get { return RC.GetStr("RES_TOK_7355"); }
		}

		public static string RES_TOK_7356
		{
			get { return RC.GetStr("RES_TOK_7356"); }
		}

		public static string RES_TOK_7357
		{
			get { return RC.GetStr("RES_TOK_7357"); }
		}

		public static string RES_TOK_7358
		{
			get { return RC.GetStr("RES_TOK_7358"); }
		}

		public static string RES_TOK_7359
		{
			get { return RC.GetStr("RES_TOK_7359"); }
		}

		public static string RES_TOK_736
		{
			get { return RC.GetStr("RES_TOK_736"); }
		}

		public static string RES_TOK_7360
		{
			get { return RC.GetStr("RES_TOK_7360"); }
		}

		public static string RES_TOK_7361
		{
			get { return RC.GetStr("RES_TOK_7361"); }
		}

		public static string RES_TOK_7362
		{
			get { return RC.GetStr("RES_TOK_7362"); }
		}

		public static string RES_TOK_7363
		{
			get { return RC.GetStr("RES_TOK_7363"); }
		}

		public static string RES_TOK_7364
		{
			get { return RC.GetStr("RES_TOK_7364"); }
		}

		public static string RES_TOK_7365
		{
			get { return RC.GetStr("RES_TOK_7365"); }
		}

		public static string RES_TOK_7366
		{
			get { return RC.GetStr("RES_TOK_7366"); }
		}

		public static string RES_TOK_7367
		{
			get { return RC.GetStr("RES_TOK_7367"); }
		}

		public static string RES_TOK_7368
		{
			get { return RC.GetStr("RES_TOK_7368"); }
		}

		public static string RES_TOK_7369
		{
			get { return RC.GetStr("RES_TOK_7369"); }
		}

		public static string RES_TOK_737
		{
			get { return RC.GetStr("RES_TOK_737"); }
		}

		public static string RES_TOK_7370
		{
			get { return RC.GetStr("RES_TOK_7370"); }
		}

		public static string RES_TOK_7371
		{
			get { return RC.GetStr("RES_TOK_7371"); }
		}

		public static string RES_TOK_7372
		{
			get { return RC.GetStr("RES_TOK_7372"); }
		}

		public static string RES_TOK_7373
		{
			get { return RC.GetStr("RES_TOK_7373"); }
		}

		public static string RES_TOK_7374
		{
			get { return RC.GetStr("RES_TOK_7374"); }
		}

		public static string RES_TOK_7375
		{
			get { return RC.GetStr("RES_TOK_7375"); }
		}

		public static string RES_TOK_7376
		{
			get { return RC.GetStr("RES_TOK_7376"); }
		}

		public static string RES_TOK_7377
		{
			get { return RC.GetStr("RES_TOK_7377"); }
		}

		public static string RES_TOK_7378
		{
			get { return RC.GetStr("RES_TOK_7378"); }
		}

		public static string RES_TOK_7379
		{
			get { return RC.GetStr("RES_TOK_7379"); }
		}

		public static string RES_TOK_738
		{
			get { return RC.GetStr("RES_TOK_738"); }
		}

		public static string RES_TOK_7380
		{
			get { return RC.GetStr("RES_TOK_7380"); }
		}

		public static string RES_TOK_7381
		{
			get { return RC.GetStr("RES_TOK_7381"); }
		}

		public static string RES_TOK_7382
		{
			get { return RC.GetStr("RES_TOK_7382"); }
		}

		public static string RES_TOK_7383
		{
			get { return RC.GetStr("RES_TOK_7383"); }
		}

		public static string RES_TOK_7384
		{
			get { return RC.GetStr("RES_TOK_7384"); }
		}

		public static string RES_TOK_7385
		{
			get { return RC.GetStr("RES_TOK_7385"); }
		}

		public static string RES_TOK_7386
		{
			get { return RC.GetStr("RES_TOK_7386"); }
		}

		public static string RES_TOK_7387
		{
			get { return RC.GetStr("RES_TOK_7387"); }
		}

		public static string RES_TOK_7388
		{
			get { return RC.GetStr("RES_TOK_7388"); }
		}

		public static string RES_TOK_7389
		{
			get { return RC.GetStr("RES_TOK_7389"); }
		}

		public static string RES_TOK_739
		{
			get { return RC.GetStr("RES_TOK_739"); }
		}

		public static string RES_TOK_7390
		{
			get { return RC.GetStr("RES_TOK_7390"); }
		}

		public static string RES_TOK_7391
		{
			get { return RC.GetStr("RES_TOK_7391"); }
		}

		public static string RES_TOK_7392
		{
			get { return RC.GetStr("RES_TOK_7392"); }
		}

		public static string RES_TOK_7393
		{
			get { return RC.GetStr("RES_TOK_7393"); }
		}

		public static string RES_TOK_7394
		{
			get { return RC.GetStr("RES_TOK_7394"); }
		}

		public static string RES_TOK_7395
		{
			get { return RC.GetStr("RES_TOK_7395"); }
		}

		public static string RES_TOK_7396
		{
			get { return RC.GetStr("RES_TOK_7396"); }
		}

		public static string RES_TOK_7397
		{
			get { return RC.GetStr("RES_TOK_7397"); }
		}

		public static string RES_TOK_7398
		{
			get { return RC.GetStr("RES_TOK_7398"); }
		}

		public static string RES_TOK_7399
		{
			get { return RC.GetStr("RES_TOK_7399"); }
		}

		/// <summary>
		/// RES_TOK_74 follows RES_TOK_7399 by the same second-digit comparison used for RES_TOK_73:
		/// '4' is greater than '3'. It then heads the chain 74, 740, 7400.
		/// </summary>
		public static string RES_TOK_74
		{
			get { return RC.GetStr("RES_TOK_74"); }
		}

		/// <summary>
		/// RES_TOK_740 sits after the two-digit RES_TOK_74 and before RES_TOK_7400, mirroring
		/// RES_TOK_730 in the 73 block.
		/// </summary>
		public static string RES_TOK_740
		{
			get { return RC.GetStr("RES_TOK_740"); }
		}

		public static string RES_TOK_7400
		{
			get { return RC.GetStr("RES_TOK_7400"); }
		}

		public static string RES_TOK_7401
		{
			get { return RC.GetStr("RES_TOK_7401"); }
		}

		public static string RES_TOK_7402
		{
			get { return RC.GetStr("RES_TOK_7402"); }
		}

		public static string RES_TOK_7403
		{
			get { return RC.GetStr("RES_TOK_7403"); }
		}

		public static string RES_TOK_7404
		{
			get { return RC.GetStr("RES_TOK_7404"); }
		}

		public static string RES_TOK_7405
		{
			get { return RC.GetStr("RES_TOK_7405"); }
		}

		public static string RES_TOK_7406
		{
			get { return RC.GetStr("RES_TOK_7406"); }
		}

		public static string RES_TOK_7407
		{
			get { return RC.GetStr("RES_TOK_7407"); }
		}

		public static string RES_TOK_7408
		{
			get { return RC.GetStr("RES_TOK_7408"); }
		}

		public static string RES_TOK_7409
		{
			get { return RC.GetStr("RES_TOK_7409"); }
		}

		public static string RES_TOK_741
		{
			get { return RC.GetStr("RES_TOK_741"); }
		}

		public static string RES_TOK_7410
		{
			get { return RC.GetStr("RES_TOK_7410"); }
		}

		public static string RES_TOK_7411
		{
			get { return RC.GetStr("RES_TOK_7411"); }
		}

		public static string RES_TOK_7412
		{
			get { return RC.GetStr("RES_TOK_7412"); }
		}

		public static string RES_TOK_7413
		{
			get { return RC.GetStr("RES_TOK_7413"); }
		}

		public static string RES_TOK_7414
		{
			get { return RC.GetStr("RES_TOK_7414"); }
		}

		public static string RES_TOK_7415
		{
			get { return RC.GetStr("RES_TOK_7415"); }
		}

		public static string RES_TOK_7416
		{
			get { return RC.GetStr("RES_TOK_7416"); }
		}

		public static string RES_TOK_7417
		{
			get { return RC.GetStr("RES_TOK_7417"); }
		}

		public static string RES_TOK_7418
		{
			get { return RC.GetStr("RES_TOK_7418"); }
		}

		public static string RES_TOK_7419
		{
			get { return RC.GetStr("RES_TOK_7419"); }
		}

		public static string RES_TOK_742
		{
			get { return RC.GetStr("RES_TOK_742"); }
		}

		public static string RES_TOK_7420
		{
			get { return RC.GetStr("RES_TOK_7420"); }
		}

		public static string RES_TOK_7421
		{
			get { return RC.GetStr("RES_TOK_7421"); }
		}

		public static string RES_TOK_7422
		{
			get { return RC.GetStr("RES_TOK_7422"); }
		}

		public static string RES_TOK_7423
		{
			get { return RC.GetStr("RES_TOK_7423"); }
		}

		public static string RES_TOK_7424
		{
			get { return RC.GetStr("RES_TOK_7424"); }
		}

		public static string RES_TOK_7425
		{
			get { return RC.GetStr("RES_TOK_7425"); }
		}

		public static string RES_TOK_7426
		{
			get { return RC.GetStr("RES_TOK_7426"); }
		}

		public static string RES_TOK_7427
		{
			get { return RC.GetStr("RES_TOK_7427"); }
		}

		public static string RES_TOK_7428
		{
			get { return RC.GetStr("RES_TOK_7428"); }
		}

		public static string RES_TOK_7429
		{
			get { return RC.GetStr("RES_TOK_7429"); }
		}

		/// <summary>
		/// Three-digit name inside the 74 block: "743" sorts after "7429" and before "7430",
		/// consistent with the rule used throughout.
		/// </summary>
		public static string RES_TOK_743
		{
			get { return RC.GetStr("RES_TOK_743"); }
		}

		public static string RES_TOK_7430
		{
			get { return RC.GetStr("RES_TOK_7430"); }
		}

		public static string RES_TOK_7431
		{
			get { return RC.GetStr("RES_TOK_7431"); }
		}

		public static string RES_TOK_7432
		{
			get { return RC.GetStr("RES_TOK_7432"); }
		}

		public static string RES_TOK_7433
		{
			get { return RC.GetStr("RES_TOK_7433"); }
		}

		public static string RES_TOK_7434
		{
			get { return RC.GetStr("RES_TOK_7434"); }
		}

		public static string RES_TOK_7435
		{
			get { return RC.GetStr("RES_TOK_7435"); }
		}

		public static string RES_TOK_7436
		{
			get { return RC.GetStr("RES_TOK_7436"); }
		}

		public static string RES_TOK_7437
		{
			get { return RC.GetStr("RES_TOK_7437"); }
		}

		public static string RES_TOK_7438
		{
			get { return RC.GetStr("RES_TOK_7438"); }
		}

		public static string RES_TOK_7439
		{
			get { return RC.GetStr("RES_TOK_7439"); }
		}

		public static string RES_TOK_744
		{
			get { return RC.GetStr("RES_TOK_744"); }
		}

		public static string RES_TOK_7440
		{
			get { return RC.GetStr("RES_TOK_7440"); }
		}

		public static string RES_TOK_7441
		{
			get { return RC.GetStr("RES_TOK_7441"); }
		}

		public static string RES_TOK_7442
		{
			get { return RC.GetStr("RES_TOK_7442"); }
		}

		public static string RES_TOK_7443
		{
			get { return RC.GetStr("RES_TOK_7443"); }
		}

		public static string RES_TOK_7444
		{
			get { return RC.GetStr("RES_TOK_7444"); }
		}

		public static string RES_TOK_7445
		{
			get { return RC.GetStr("RES_TOK_7445"); }
		}

		public static string RES_TOK_7446
		{
			get { return RC.GetStr("RES_TOK_7446"); }
		}

		public static string RES_TOK_7447
		{
			get { return RC.GetStr("RES_TOK_7447"); }
		}

		public static string RES_TOK_7448
		{
			get { return RC.GetStr("RES_TOK_7448"); }
		}

		/// <summary>
		/// Last name of the 744x group. The next line jumps to RES_TOK_745 rather than
		/// RES_TOK_7450, because the shorter prefix name sorts first.
		/// </summary>
		public static string RES_TOK_7449
		{
			get { return RC.GetStr("RES_TOK_7449"); }
		}

		public static string RES_TOK_745
		{
			get { return RC.GetStr("RES_TOK_745"); }
		}

		public static string RES_TOK_7450
		{
			get { return RC.GetStr("RES_TOK_7450"); }
		}

		public static string RES_TOK_7451
		{
			get { return RC.GetStr("RES_TOK_7451"); }
		}

		public static string RES_TOK_7452
		{
			get { return RC.GetStr("RES_TOK_7452"); }
		}

		public static string RES_TOK_7453
		{
			get { return RC.GetStr("RES_TOK_7453"); }
		}

		public static string RES_TOK_7454
		{
			get { return RC.GetStr("RES_TOK_7454"); }
		}

		public static string RES_TOK_7455
		{
			get { return RC.GetStr("RES_TOK_7455"); }
		}

		public static string RES_TOK_7456
		{
			get { return RC.GetStr("RES_TOK_7456"); }
		}

		public static string RES_TOK_7457
		{
			get { return RC.GetStr("RES_TOK_7457"); }
		}

		public static string RES_TOK_7458
		{
			get { return RC.GetStr("RES_TOK_7458"); }
		}

		public static string RES_TOK_7459
		{
			get { return RC.GetStr("RES_TOK_7459"); }
		}

		public static string RES_TOK_746
		{
			get { return RC.GetStr("RES_TOK_746"); }
		}

		public static string RES_TOK_7460
		{
			get { return RC.GetStr("RES_TOK_7460"); }
		}

		public static string RES_TOK_7461
		{
			get { return RC.GetStr("RES_TOK_7461"); }
		}

		public static string RES_TOK_7462
		{
			get { return RC.GetStr("RES_TOK_7462"); }
		}

		public static string RES_TOK_7463
		{
			get { return RC.GetStr("RES_TOK_7463"); }
		}

		public static string RES_TOK_7464
		{
			get { return RC.GetStr("RES_TOK_7464"); }
		}

		public static string RES_TOK_7465
		{
			get { return RC.GetStr("RES_TOK_7465"); }
		}

		public static string RES_TOK_7466
		{
			get { return RC.GetStr("RES_TOK_7466"); }
		}

		public static string RES_TOK_7467
		{
			get { return RC.GetStr("RES_TOK_7467"); }
		}

		public static string RES_TOK_7468
		{
			get { return RC.GetStr("RES_TOK_7468"); }
		}

		public static string RES_TOK_7469
		{
			get { return RC.GetStr("RES_TOK_7469"); }
		}

		public static string RES_TOK_747
		{
			get { return RC.GetStr("RES_TOK_747"); }
		}

		public static string RES_TOK_7470
		{
			get { return RC.GetStr("RES_TOK_7470"); }
		}

		public static string RES_TOK_7471
		{
			get { return RC.GetStr("RES_TOK_7471"); }
		}

		public static string RES_TOK_7472
		{
			get { return RC.GetStr("RES_TOK_7472"); }
		}

		public static string RES_TOK_7473
		{
			get { return RC.GetStr("RES_TOK_7473"); }
		}

		public static string RES_TOK_7474
		{
			get { return RC.GetStr("RES_TOK_7474"); }
		}

		public static string RES_TOK_7475
		{
			get { return RC.GetStr("RES_TOK_7475"); }
		}

		public static string RES_TOK_7476
		{
			get { return RC.GetStr("RES_TOK_7476"); }
		}

		public static string RES_TOK_7477
		{
			get { return RC.GetStr("RES_TOK_7477"); }
		}

		public static string RES_TOK_7478
		{
			get { return RC.GetStr("RES_TOK_7478"); }
		}

		public static string RES_TOK_7479
		{
			get { return RC.GetStr("RES_TOK_7479"); }
		}

		public static string RES_TOK_748
		{
			get { return RC.GetStr("RES_TOK_748"); }
		}

		public static string RES_TOK_7480
		{
			get { return RC.GetStr("RES_TOK_7480"); }
		}

		public static string RES_TOK_7481
		{
			get { return RC.GetStr("RES_TOK_7481"); }
		}

		public static string RES_TOK_7482
		{
			get { return RC.GetStr("RES_TOK_7482"); }
		}

		public static string RES_TOK_7483
		{
			get { return RC.GetStr("RES_TOK_7483"); }
		}

		public static string RES_TOK_7484
		{
			get { return RC.GetStr("RES_TOK_7484"); }
		}

		public static string RES_TOK_7485
		{
			get { return RC.GetStr("RES_TOK_7485"); }
		}

		public static string RES_TOK_7486
		{
			get { return RC.GetStr("RES_TOK_7486"); }
		}

		public static string RES_TOK_7487
		{
			get { return RC.GetStr("RES_TOK_7487"); }
		}

		public static string RES_TOK_7488
		{
			get { return RC.GetStr("RES_TOK_7488"); }
		}

		public static string RES_TOK_7489
		{
			get { return RC.GetStr("RES_TOK_7489"); }
		}

		/// <summary>
		/// RES_TOK_749 is the last three-digit name in the 74 block. After it come RES_TOK_7490
		/// through RES_TOK_7499, and then the two-digit RES_TOK_75.
		/// </summary>
		public static string RES_TOK_749
		{
			get { return RC.GetStr("RES_TOK_749"); }
		}

		public static string RES_TOK_7490
		{
			get { return RC.GetStr("RES_TOK_7490"); }
		}

		public static string RES_TOK_7491
		{
			get { return RC.GetStr("RES_TOK_7491"); }
		}

		public static string RES_TOK_7492
		{
			get { return RC.GetStr("RES_TOK_7492"); }
		}

		public static string RES_TOK_7493
		{
			get { return RC.GetStr("RES_TOK_7493"); }
		}

		public static string RES_TOK_7494
		{
			get { return RC.GetStr("RES_TOK_7494"); }
		}

		public static string RES_TOK_7495
		{
			get { return RC.GetStr("RES_TOK_7495"); }
		}

		public static string RES_TOK_7496
		{
			get { return RC.GetStr("RES_TOK_7496"); }
		}

		public static string RES_TOK_7497
		{
			get { return RC.GetStr("RES_TOK_7497"); }
		}

		public static string RES_TOK_7498
		{
			get { return RC.GetStr("RES_TOK_7498"); }
		}

		public static string RES_TOK_7499
		{
			get { return RC.GetStr("RES_TOK_7499"); }
		}

		/// <summary>
		/// RES_TOK_75 follows RES_TOK_7499 because '5' is greater than '4' at the second digit. It
		/// opens the 75 block with the same prefix chain as 73 and 74: 75, then 750, then 7500.
		/// </summary>
		public static string RES_TOK_75
		{
			get { return RC.GetStr("RES_TOK_75"); }
		}

		/// <summary>
		/// RES_TOK_750 comes between RES_TOK_75 and RES_TOK_7500, since "75" is a prefix of "750"
		/// and "750" is a prefix of "7500".
		/// </summary>
		public static string RES_TOK_750
		{
			get { return RC.GetStr("RES_TOK_750"); }
		}

		/// <summary>
		/// Start of the 750x names. Only 7500 through 7507 are declared here, so this group is
		/// shorter than the full groups of ten above.
		/// </summary>
		public static string RES_TOK_7500
		{
			get { return RC.GetStr("RES_TOK_7500"); }
		}

		public static string RES_TOK_7501
		{
			get { return RC.GetStr("RES_TOK_7501"); }
		}

		public static string RES_TOK_7502
		{
			get { return RC.GetStr("RES_TOK_7502"); }
		}

		public static string RES_TOK_7503
		{
			get { return RC.GetStr("RES_TOK_7503"); }
		}

		public static string RES_TOK_7504
		{
			get { return RC.GetStr("RES_TOK_7504"); }
		}

		public static string RES_TOK_7505
		{
			get { return RC.GetStr("RES_TOK_7505"); }
		}

		public static string RES_TOK_7506
		{
			get { return RC.GetStr("RES_TOK_7506"); }
		}

		/// <summary>
		/// Final property. "RES_TOK_7507" is the greatest name in this class body by ordinal
		/// comparison, matching the upper bound in the file name, just as "RES_TOK_7253" is the
		/// least. A property added here whose name falls between those two strings keeps the
		/// ordering only if it is inserted at its string-order position.
		/// </summary>
		public static string RES_TOK_7507
		{
			get { return RC.GetStr("RES_TOK_7507"); }
		}
	}
}
