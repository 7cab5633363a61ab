/*
 * Continues the partial class RS with static, get-only String properties from RES_TOK_17300 to
 * RES_TOK_1741, picking up where the run ending at RES_TOK_1730 stops. Each getter forwards a
 * string literal identical to its property name to RC.GetStr and returns the result as is; nothing
 * is cached and no field is shared between properties. Entries follow the ordinal string order of
 * the numeric suffix. So each of RES_TOK_1731 to RES_TOK_1740 is followed by its ten five-digit
 * extensions, and the short name RES_TOK_174 appears just before RES_TOK_1740. The class is
 * static, so all access goes through RS.Name with no instance to create.
 */
using System;
using Core.Sys;


namespace Core.Rpt.Res
{
   public static partial class RS 
   {
	  /// <summary>
	  /// RES_TOK_17300 through RES_TOK_17309 start this run without a four-digit head before them.
	  /// Their head, RES_TOK_1730, sorts just before them and is declared at the end of the
	  /// preceding run of RS members.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_17300
	  {
		 // Getters take no argument and use no other member, so the only input to the call is the
		 // constant key. The result depends entirely on what RC.GetStr gives at the moment of
		 // reading.
		 get { return RC.GetStr("RES_TOK_17300"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17301
	  {
		 get { return RC.GetStr("RES_TOK_17301"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17302
	  {
		 get { return RC.GetStr("RES_TOK_17302"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17303
	  {
		 get { return RC.GetStr("RES_TOK_17303"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17304
	  {
		 get { return RC.GetStr("RES_TOK_17304"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17305
	  {
		 get { return RC.GetStr("RES_TOK_17305"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17306
	  {
		 get { return RC.GetStr("RES_TOK_17306"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17307
	  {
		 get { return RC.GetStr("RES_TOK_17307"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17308
	  {
		 get { return RC.GetStr("RES_TOK_17308"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17309
	  {
		 get { return RC.GetStr("RES_TOK_17309"); }
	  }
	  /// <summary>
	  /// "17309" sorts before "1731" because their fourth characters are '0' and '1'. So
	  /// RES_TOK_1731 comes after the whole RES_TOK_1730x run, then heads its own ten extensions,
	  /// RES_TOK_17310 through RES_TOK_17319.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1731
	  {
		 get { return RC.GetStr("RES_TOK_1731"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17310
	  {
		 get { return RC.GetStr("RES_TOK_17310"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17311
	  {
		 get { return RC.GetStr("RES_TOK_17311"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17312
	  {
		 get { return RC.GetStr("RES_TOK_17312"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17313
	  {
		 get { return RC.GetStr("RES_TOK_17313"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17314
	  {
		 get { return RC.GetStr("RES_TOK_17314"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17315
	  {
		 get { return RC.GetStr("RES_TOK_17315"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17316
	  {
		 get { return RC.GetStr("RES_TOK_17316"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17317
	  {
		 get { return RC.GetStr("RES_TOK_17317"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17318
	  {
		 get { return RC.GetStr("RES_TOK_17318"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17319
	  {
		 get { return RC.GetStr("RES_TOK_17319"); }
	  }
	  /// <summary>
	  /// When adding a token, keep the literal and the property name identical, character for
	  /// character. A typo in the literal alone still compiles, since the compiler never compares
	  /// the two, and the property would then pass a key different from its name.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1732
	  {
		 get { return RC.GetStr("RES_TOK_1732"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17320
	  {
		 get { return RC.GetStr("RES_TOK_17320"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17321
	  {
		 get { return RC.GetStr("RES_TOK_17321"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17322
	  {
		 get { return RC.GetStr("RES_TOK_17322"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17323
	  {
		 get { return RC.GetStr("RES_TOK_17323"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17324
	  {
		 get { return RC.GetStr("RES_TOK_17324"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17325
	  {
		 get { return RC.GetStr("RES_TOK_17325"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17326
	  {
		 get { return RC.GetStr("RES_TOK_17326"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17327
	  {
		 get { return RC.GetStr("RES_TOK_17327"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17328
	  {
		 get { return RC.GetStr("RES_TOK_17328"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17329
	  {
		 get { return RC.GetStr("RES_TOK_17329"); }
	  }
	  [NotNull]
	  public static String RES_TOK_1733
	  {
		 get { return RC.GetStr("RES_TOK_1733"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17330
	  {
		 get { return RC.GetStr("RES_TOK_17330"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17331
	  {
		 get { return RC.GetStr("RES_TOK_17331"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17332
	  {
		 get { return RC.GetStr("RES_TOK_17332"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17333
	  {
		 get { return RC.GetStr("RES_TOK_17333"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17334
	  {
		 get { return RC.GetStr("RES_TOK_17334"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17335
	  {
		 get { return RC.GetStr("RES_TOK_17335"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17336
	  {
		 get { return RC.GetStr("RES_TOK_17336"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17337
	  {
		 get { return RC.GetStr("RES_TOK_17337"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17338
	  {
		 get { return RC.GetStr("RES_TOK_17338"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17339
	  {
		 get { return RC.GetStr("RES_TOK_17339"); }
	  }
	  /// <summary>
	  /// Deleting a property here removes a public member of RS, so any caller that names it stops
	  /// compiling. The compiler checks only the property name, never the key string.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1734
	  {
		 get { return RC.GetStr("RES_TOK_1734"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17340
	  {
		 get { return RC.GetStr("RES_TOK_17340"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17341
	  {
		 get { return RC.GetStr("RES_TOK_17341"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17342
	  {
		 get { return RC.GetStr("RES_TOK_17342"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17343
	  {
		 get { return RC.GetStr("RES_TOK_17343"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17344
	  {
		 get { return RC.GetStr("RES_TOK_17344"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17345
	  {
		 get { return RC.GetStr("RES_TOK_17345"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17346
	  {
		 get { return RC.GetStr("RES_TOK_17346"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17347
	  {
		 get { return RC.GetStr("RES_TOK_17347"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17348
	  {
		 get { return RC.GetStr("RES_TOK_17348"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17349
	  {
		 get { return RC.GetStr("RES_TOK_17349"); }
	  }
	  [NotNull]
	  public static String RES_TOK_1735
	  {
		 get { return RC.GetStr("RES_TOK_1735"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17350
	  {
		 get { return RC.GetStr("RES_TOK_17350"); }
	  }
	  /// <summary>
	  /// This code has no initialization step. The first read of RES_TOK_17351 is handled exactly
	  /// like every later read, by a direct RC.GetStr call.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_17351
	  {
		 get { return RC.GetStr("RES_TOK_17351"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17352
	  {
		 get { return RC.GetStr("RES_TOK_17352"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17353
	  {
		 get { return RC.GetStr("RES_TOK_17353"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17354
	  {
		 get { return RC.GetStr("RES_TOK_17354"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17355
	  {
		 get { return RC.GetStr("RES_TOK_17355"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17356
	  {
		 get { return RC.GetStr("RES_TOK_17356"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17357
	  {
		 get { return RC.GetStr("RES_TOK_17357"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17358
	  {
		 get { return RC.GetStr("RES_TOK_17358"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17359
	  {
		 get { return RC.GetStr("RES_TOK_17359"); }
	  }
	  /// <summary>
	  /// The properties are static and read-only with no setters, so a caller cannot replace a
	  /// value through RS. Any change to the returned text has to come from what RC.GetStr yields
	  /// for the key.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1736
	  {
		 get { return RC.GetStr("RES_TOK_1736"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17360
	  {
		 get { return RC.GetStr("RES_TOK_17360"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17361
	  {
		 get { return RC.GetStr("RES_TOK_17361"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17362
	  {
		 get { return RC.GetStr("RES_TOK_17362"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17363
	  {
		 get { return RC.GetStr("RES_TOK_17363"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17364
	  {
		 get { return RC.GetStr("RES_TOK_17364"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17365
	  {
		 get { return RC.GetStr("RES_TOK_17365"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17366
	  {
		 get { return RC.GetStr("RES_TOK_17366"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17367
	  {
		 get { return RC.GetStr("RES_TOK_17367"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17368
	  {
		 get { return RC.GetStr("RES_TOK_17368"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17369
	  {
		 get { return RC.GetStr("RES_TOK_17369"); }
	  }
	  /// <summary>
	  /// RC.GetStr receives the literal as is, so matching a key such as "RES_TOK_1737" is left to
	  /// RC. Whether that match is case-sensitive, or what happens when the key is absent, is
	  /// decided there; RS only supplies the text.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1737
	  {
		 get { return RC.GetStr("RES_TOK_1737"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17370
	  {
		 get { return RC.GetStr("RES_TOK_17370"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17371
	  {
		 get { return RC.GetStr("RES_TOK_17371"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17372
	  {
		 get { return RC.GetStr("RES_TOK_17372"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17373
	  {
		 get { return RC.GetStr("RES_TOK_17373"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17374
	  {
		 get { return RC.GetStr("RES_TOK_17374"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17375
	  {
		 get { return RC.GetStr("RES_TOK_17375"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17376
	  {
		 get { return RC.GetStr("RES_TOK_17376"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17377
	  {
		 get { return RC.GetStr("RES_TOK_17377"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17378
	  {
		 get { return RC.GetStr("RES_TOK_17378"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17379
	  {
		 get { return RC.GetStr("RES_TOK_17379"); }
	  }
	  /// <summary>
	  /// Since all these getters have the same shape, a name collision is the main compile-time
	  /// hazard. Two declarations of RES_TOK_1738 anywhere in the partial class RS would fail to
	  /// build, even if both pass the same key.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1738
	  {
		 get { return RC.GetStr("RES_TOK_1738"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17380
	  {
		 get { return RC.GetStr("RES_TOK_17380"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17381
	  {
		 get { return RC.GetStr("RES_TOK_17381"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17382
	  {
		 get { return RC.GetStr("RES_TOK_17382"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17383
	  {
		 get { return RC.GetStr("RES_TOK_17383"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17384
	  {
		 get { return RC.GetStr("RES_TOK_17384"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17385
	  {
		 get { return RC.GetStr("RES_TOK_17385"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17386
	  {
		 get { return RC.GetStr("RES_TOK_17386"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17387
	  {
		 get { return RC.GetStr("RES_TOK_17387"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17388
	  {
		 get { return RC.GetStr("RES_TOK_17388"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17389
	  {
		 get { return RC.GetStr("RES_TOK_17389"); }
	  }
	  /// <summary>
	  /// RES_TOK_1739 is followed by RES_TOK_17390 through RES_TOK_17399, the last five-digit run
	  /// with the "1739" prefix before the order moves on to "174".
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1739
	  {
		 get { return RC.GetStr("RES_TOK_1739"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17390
	  {
		 get { return RC.GetStr("RES_TOK_17390"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17391
	  {
		 get { return RC.GetStr("RES_TOK_17391"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17392
	  {
		 get { return RC.GetStr("RES_TOK_17392"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17393
	  {
		 get { return RC.GetStr("RES_TOK_17393"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17394
	  {
		 get { return RC.GetStr("RES_TOK_17394"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17395
	  {
		 get { return RC.GetStr("RES_TOK_17395"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17396
	  {
		 get { return RC.GetStr("RES_TOK_17396"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17397
	  {
		 get { return RC.GetStr("RES_TOK_17397"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17398
	  {
		 get { return RC.GetStr("RES_TOK_17398"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17399
	  {
		 get { return RC.GetStr("RES_TOK_17399"); }
	  }
	  /// <summary>
	  /// RES_TOK_174 comes after RES_TOK_17399 because their third characters differ, '3' against
	  /// '4'. It comes before RES_TOK_1740 because "174" is a prefix of "1740", and the same prefix
	  /// rule puts RES_TOK_1740 ahead of RES_TOK_17400.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_174
	  {
		 get { return RC.GetStr("RES_TOK_174"); }
	  }
	  [NotNull]
	  public static String RES_TOK_1740
	  {
		 get { return RC.GetStr("RES_TOK_1740"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17400
	  {
		 get { return RC.GetStr("RES_TOK_17400"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17401
	  {
		 get { return RC.GetStr("RES_TOK_17401"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17402
	  {
		 get { return RC.GetStr("RES_TOK_17402"); }
	  }
	  /// <summary>
	  /// Every key has one fixed shape, the text RES_TOK_ plus the digits of the suffix. A search
	  /// for the quoted text therefore finds the single getter that passes that key.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_17403
	  {
		 get { return RC.GetStr("RES_TOK_17403"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17404
	  {
		 get { return RC.GetStr("RES_TOK_17404"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17405
	  {
		 get { return RC.GetStr("RES_TOK_17405"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17406
	  {
		 get { return RC.GetStr("RES_TOK_17406"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17407
	  {
		 get { return RC.GetStr("RES_TOK_17407"); }
	  }
	  /// <summary>
	  /// Reading several of these properties in a loop costs one RC.GetStr call per read, since
	  /// nothing in RS batches or stores them. A hot path can hold the strings in local variables
	  /// instead.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_17408
	  {
		 get { return RC.GetStr("RES_TOK_17408"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17409
	  {
		 get { return RC.GetStr("RES_TOK_17409"); }
	  }
	  /// <summary>
	  /// RES_TOK_1741 ends this run. Unlike RES_TOK_1731 to RES_TOK_1740, it has no RES_TOK_1741x
	  /// extensions after it; by the ordinal rule, any such extension would belong directly below
	  /// it.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1741
	  {
		 get { return RC.GetStr("RES_TOK_1741"); }
	  }
   }
}
