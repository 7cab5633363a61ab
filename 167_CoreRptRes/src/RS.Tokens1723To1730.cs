/*
 * Exposes a run of static, get-only String properties on the partial class RS, named RES_TOK_1723
 * through RES_TOK_1730 in ordinal string order. Each getter passes RC.GetStr a string literal
 * spelled exactly like its own property name and returns that call's result unchanged. Nothing is
 * kept here: no field stores a value, so every read of a property makes a fresh RC.GetStr call.
 * Because RS is partial, these members merge at compile time with every other declaration of RS in
 * this namespace, so a name repeated in another declaration would not compile.
 */
using System;
using Core.Sys;


namespace Core.Rpt.Res
{
   public static partial class RS 
   {
	  /// <summary>
	  /// The [NotNull] annotation only tells callers they may treat the value as non-null. The
	  /// getter adds no check of its own, so that promise rests on what RC.GetStr returns for this
	  /// key.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1723
	  {
		 // The key is a literal, not nameof(RES_TOK_1723), so renaming the property leaves the key
		 // unchanged. A new property must repeat its own name in this string by hand, or it will
		 // pass a different key.
		 get { return RC.GetStr("RES_TOK_1723"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17230
	  {
		 get { return RC.GetStr("RES_TOK_17230"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17231
	  {
		 get { return RC.GetStr("RES_TOK_17231"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17232
	  {
		 get { return RC.GetStr("RES_TOK_17232"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17233
	  {
		 get { return RC.GetStr("RES_TOK_17233"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17234
	  {
		 get { return RC.GetStr("RES_TOK_17234"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17235
	  {
		 get { return RC.GetStr("RES_TOK_17235"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17236
	  {
		 get { return RC.GetStr("RES_TOK_17236"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17237
	  {
		 get { return RC.GetStr("RES_TOK_17237"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17238
	  {
		 get { return RC.GetStr("RES_TOK_17238"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17239
	  {
		 get { return RC.GetStr("RES_TOK_17239"); }
	  }
	  /// <summary>
	  /// Order follows an ordinal character comparison of the suffix, not its numeric value.
	  /// "17239" sorts before "1724" because their fourth characters are '3' and '4', so
	  /// RES_TOK_1724 comes after the ten RES_TOK_1723x properties rather than before them.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1724
	  {
		 get { return RC.GetStr("RES_TOK_1724"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17240
	  {
		 get { return RC.GetStr("RES_TOK_17240"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17241
	  {
		 get { return RC.GetStr("RES_TOK_17241"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17242
	  {
		 get { return RC.GetStr("RES_TOK_17242"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17243
	  {
		 get { return RC.GetStr("RES_TOK_17243"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17244
	  {
		 get { return RC.GetStr("RES_TOK_17244"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17245
	  {
		 get { return RC.GetStr("RES_TOK_17245"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17246
	  {
		 get { return RC.GetStr("RES_TOK_17246"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17247
	  {
		 get { return RC.GetStr("RES_TOK_17247"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17248
	  {
		 get { return RC.GetStr("RES_TOK_17248"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17249
	  {
		 get { return RC.GetStr("RES_TOK_17249"); }
	  }
	  /// <summary>
	  /// The pattern repeats for each four-digit prefix: one RES_TOK_172n property, then its ten
	  /// five-digit extensions RES_TOK_172n0 through RES_TOK_172n9. A newly added token belongs
	  /// right after the entry whose text it extends.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1725
	  {
		 get { return RC.GetStr("RES_TOK_1725"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17250
	  {
		 get { return RC.GetStr("RES_TOK_17250"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17251
	  {
		 get { return RC.GetStr("RES_TOK_17251"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17252
	  {
		 get { return RC.GetStr("RES_TOK_17252"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17253
	  {
		 get { return RC.GetStr("RES_TOK_17253"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17254
	  {
		 get { return RC.GetStr("RES_TOK_17254"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17255
	  {
		 get { return RC.GetStr("RES_TOK_17255"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17256
	  {
		 get { return RC.GetStr("RES_TOK_17256"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17257
	  {
		 get { return RC.GetStr("RES_TOK_17257"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17258
	  {
		 get { return RC.GetStr("RES_TOK_17258"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17259
	  {
		 get { return RC.GetStr("RES_TOK_17259"); }
	  }
	  [NotNull]
	  public static String RES_TOK_1726
	  {
		 get { return RC.GetStr("RES_TOK_1726"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17260
	  {
		 get { return RC.GetStr("RES_TOK_17260"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17261
	  {
		 get { return RC.GetStr("RES_TOK_17261"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17262
	  {
		 get { return RC.GetStr("RES_TOK_17262"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17263
	  {
		 get { return RC.GetStr("RES_TOK_17263"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17264
	  {
		 get { return RC.GetStr("RES_TOK_17264"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17265
	  {
		 get { return RC.GetStr("RES_TOK_17265"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17266
	  {
		 get { return RC.GetStr("RES_TOK_17266"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17267
	  {
		 get { return RC.GetStr("RES_TOK_17267"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17268
	  {
		 get { return RC.GetStr("RES_TOK_17268"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17269
	  {
		 get { return RC.GetStr("RES_TOK_17269"); }
	  }
	  /// <summary>
	  /// Reads are independent. No getter here calls another property or depends on one having been
	  /// read first, so the properties can be used in any order.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1727
	  {
		 get { return RC.GetStr("RES_TOK_1727"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17270
	  {
		 get { return RC.GetStr("RES_TOK_17270"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17271
	  {
		 get { return RC.GetStr("RES_TOK_17271"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17272
	  {
		 get { return RC.GetStr("RES_TOK_17272"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17273
	  {
		 get { return RC.GetStr("RES_TOK_17273"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17274
	  {
		 get { return RC.GetStr("RES_TOK_17274"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17275
	  {
		 get { return RC.GetStr("RES_TOK_17275"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17276
	  {
		 get { return RC.GetStr("RES_TOK_17276"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17277
	  {
		 get { return RC.GetStr("RES_TOK_17277"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17278
	  {
		 get { return RC.GetStr("RES_TOK_17278"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17279
	  {
		 get { return RC.GetStr("RES_TOK_17279"); }
	  }
	  [NotNull]
	  public static String RES_TOK_1728
	  {
		 get { return RC.GetStr("RES_TOK_1728"); }
	  }
	  /// <summary>
	  /// Each read goes straight through to RC.GetStr. If that call's answer for a key can change
	  /// between calls, code that reads RES_TOK_1728 twice may get two different strings. A caller
	  /// that needs one stable value should read the property once and keep the result.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_17280
	  {
		 get { return RC.GetStr("RES_TOK_17280"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17281
	  {
		 get { return RC.GetStr("RES_TOK_17281"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17282
	  {
		 get { return RC.GetStr("RES_TOK_17282"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17283
	  {
		 get { return RC.GetStr("RES_TOK_17283"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17284
	  {
		 get { return RC.GetStr("RES_TOK_17284"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17285
	  {
		 get { return RC.GetStr("RES_TOK_17285"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17286
	  {
		 get { return RC.GetStr("RES_TOK_17286"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17287
	  {
		 get { return RC.GetStr("RES_TOK_17287"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17288
	  {
		 get { return RC.GetStr("RES_TOK_17288"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17289
	  {
		 get { return RC.GetStr("RES_TOK_17289"); }
	  }
	  [NotNull]
	  public static String RES_TOK_1729
	  {
		 get { return RC.GetStr("RES_TOK_1729"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17290
	  {
		 get { return RC.GetStr("RES_TOK_17290"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17291
	  {
		 get { return RC.GetStr("RES_TOK_17291"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17292
	  {
		 get { return RC.GetStr("RES_TOK_17292"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17293
	  {
		 get { return RC.GetStr("RES_TOK_17293"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17294
	  {
		 get { return RC.GetStr("RES_TOK_17294"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17295
	  {
		 get { return RC.GetStr("RES_TOK_17295"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17296
	  {
		 get { return RC.GetStr("RES_TOK_17296"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17297
	  {
		 get { return RC.GetStr("RES_TOK_17297"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17298
	  {
		 get { return RC.GetStr("RES_TOK_17298"); }
	  }
	  [NotNull]
	  public static String RES_TOK_17299
	  {
		 get { return RC.GetStr("RES_TOK_17299"); }
	  }
	  /// <summary>
	  /// RES_TOK_173 falls between RES_TOK_17299 and RES_TOK_1730 under the ordinal rule. "17299"
	  /// sorts before "173" at the third character ('2' against '3'), and "173" sorts before "1730"
	  /// because a string that is a prefix of another comes first.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_173
	  {
		 get { return RC.GetStr("RES_TOK_173"); }
	  }
	  /// <summary>
	  /// RES_TOK_1730 closes this run of RS members. The next one in the order, RES_TOK_17300,
	  /// extends "1730" by one character and opens the following run of RS declarations.
	  /// </summary>
	  [NotNull]
	  public static String RES_TOK_1730
	  {
		 get { return RC.GetStr("RES_TOK_1730"); }
	  }
   }
}
