/*
 * Exposes resource strings as static read-only properties of the partial class RS, each getter
 * passing a key that spells its own name to RC.GetStr and returning that call's result unchanged.
 * Nothing is stored here: there is no field or cache, so each read performs a fresh lookup, and
 * the properties can be read in any order. The entries are listed in character-by-character string
 * order of their keys rather than numeric order, which is why RES_TOK_75 falls inside the run from
 * RES_TOK_740 to RES_TOK_7580. Because RS is partial, each member name here must be unique across
 * every part of the class.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

// *INDENT-OFF*

namespace Core.Rpt.Res
{
	#region Tokens
	public static partial class RS
	{
		//----------------------------WARNING: MODIFY THIS CODE AT YOUR OWN RISK-------

		[NotNull]
		public static string RES_TOK_740{get{return RC.GetStr("RES_TOK_740");}}	
		
		/// <summary>
		/// RES_TOK_7400 comes straight after RES_TOK_740 because, in string order, a key that is a
		/// prefix of a longer key sorts first. The [NotNull] attribute only informs the compiler's
		/// nullable flow analysis for callers; nothing in this getter checks the value it returns.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7400{get{return RC.GetStr("RES_TOK_7400");}}	
		
		/// <summary>
		/// The literal handed to GetStr is matched as text, so the property name and the key string
		/// must be changed together; the compiler does not check that they agree, and a mismatch
		/// would silently fetch a different resource.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7401{get{return RC.GetStr("RES_TOK_7401");}}	
		
		/// <summary>
		/// The getter has no backing field, so two reads in a row call GetStr twice; a caller that
		/// needs the same text many times can keep it in a local.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7402{get{return RC.GetStr("RES_TOK_7402");}}	
		
		/// <summary>
		/// Any exception thrown by GetStr passes straight out of this getter to the caller, since
		/// nothing here catches it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7403{get{return RC.GetStr("RES_TOK_7403");}}	
		
		/// <summary>
		/// The key is a compile-time constant string, so GetStr is never handed a null or computed
		/// key from this block.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7404{get{return RC.GetStr("RES_TOK_7404");}}	
		
		[NotNull]
		public static string RES_TOK_7405{get{return RC.GetStr("RES_TOK_7405");}}	
		
		[NotNull]
		public static string RES_TOK_7406{get{return RC.GetStr("RES_TOK_7406");}}	
		
		[NotNull]
		public static string RES_TOK_7407{get{return RC.GetStr("RES_TOK_7407");}}	
		
		[NotNull]
		public static string RES_TOK_7408{get{return RC.GetStr("RES_TOK_7408");}}	
		
		[NotNull]
		public static string RES_TOK_7409{get{return RC.GetStr("RES_TOK_7409");}}	
		
		/// <summary>
		/// RES_TOK_741 follows RES_TOK_7409 because the keys are compared character by character:
		/// "7409" and "741" agree on "74", then '0' sorts before '1', so every 740x key comes
		/// before 741.
		/// </summary>
		[NotNull]
		public static string RES_TOK_741{get{return RC.GetStr("RES_TOK_741");}}	
		
		/// <summary>
		/// RES_TOK_7410 follows RES_TOK_741 by the same prefix rule that puts RES_TOK_7400 after
		/// RES_TOK_740; each three-digit key heads the ten four-digit keys that extend it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7410{get{return RC.GetStr("RES_TOK_7410");}}	
		
		[NotNull]
		public static string RES_TOK_7411{get{return RC.GetStr("RES_TOK_7411");}}	
		
		[NotNull]
		public static string RES_TOK_7412{get{return RC.GetStr("RES_TOK_7412");}}	
		
		[NotNull]
		public static string RES_TOK_7413{get{return RC.GetStr("RES_TOK_7413");}}	
		
		[NotNull]
		public static string RES_TOK_7414{get{return RC.GetStr("RES_TOK_7414");}}	
		
		[NotNull]
		public static string RES_TOK_7415{get{return RC.GetStr("RES_TOK_7415");}}	
		
		[NotNull]
		public static string RES_TOK_7416{get{return RC.GetStr("RES_TOK_7416");}}	
		
		[NotNull]
		public static string RES_TOK_7417{get{return RC.GetStr("RES_TOK_7417");}}	
		
		[NotNull]
		public static string RES_TOK_7418{get{return RC.GetStr("RES_TOK_7418");}}	
		
		[NotNull]
		public static string RES_TOK_7419{get{return RC.GetStr("RES_TOK_7419");}}	
		
		/// <summary>
		/// A new key slots in by the same string comparison: RES_TOK_74200, for example, would fall
		/// between RES_TOK_7420 and RES_TOK_7421, because "7420" is its prefix and "74200" sorts
		/// before "7421" at the fourth character.
		/// </summary>
		[NotNull]
		public static string RES_TOK_742{get{return RC.GetStr("RES_TOK_742");}}	
		
		[NotNull]
		public static string RES_TOK_7420{get{return RC.GetStr("RES_TOK_7420");}}	
		
		[NotNull]
		public static string RES_TOK_7421{get{return RC.GetStr("RES_TOK_7421");}}	
		
		[NotNull]
		public static string RES_TOK_7422{get{return RC.GetStr("RES_TOK_7422");}}	
		
		[NotNull]
		public static string RES_TOK_7423{get{return RC.GetStr("RES_TOK_7423");}}	
		
		[NotNull]
		public static string RES_TOK_7424{get{return RC.GetStr("RES_TOK_7424");}}	
		
		[NotNull]
		public static string RES_TOK_7425{get{return RC.GetStr("RES_TOK_7425");}}	
		
		[NotNull]
		public static string RES_TOK_7426{get{return RC.GetStr("RES_TOK_7426");}}	
		
		[NotNull]
		public static string RES_TOK_7427{get{return RC.GetStr("RES_TOK_7427");}}	
		
		[NotNull]
		public static string RES_TOK_7428{get{return RC.GetStr("RES_TOK_7428");}}	
		
		[NotNull]
		public static string RES_TOK_7429{get{return RC.GetStr("RES_TOK_7429");}}	
		
		/// <summary>
		/// RES_TOK_743 opens the next group of eleven entries, one three-digit key followed by its
		/// ten extensions ending in 0 through 9.
		/// </summary>
		[NotNull]
		public static string RES_TOK_743{get{return RC.GetStr("RES_TOK_743");}}	
		
		[NotNull]
		public static string RES_TOK_7430{get{return RC.GetStr("RES_TOK_7430");}}	
		
		[NotNull]
		public static string RES_TOK_7431{get{return RC.GetStr("RES_TOK_7431");}}	
		
		[NotNull]
		public static string RES_TOK_7432{get{return RC.GetStr("RES_TOK_7432");}}	
		
		[NotNull]
		public static string RES_TOK_7433{get{return RC.GetStr("RES_TOK_7433");}}	
		
		[NotNull]
		public static string RES_TOK_7434{get{return RC.GetStr("RES_TOK_7434");}}	
		
		[NotNull]
		public static string RES_TOK_7435{get{return RC.GetStr("RES_TOK_7435");}}	
		
		[NotNull]
		public static string RES_TOK_7436{get{return RC.GetStr("RES_TOK_7436");}}	
		
		[NotNull]
		public static string RES_TOK_7437{get{return RC.GetStr("RES_TOK_7437");}}	
		
		[NotNull]
		public static string RES_TOK_7438{get{return RC.GetStr("RES_TOK_7438");}}	
		
		[NotNull]
		public static string RES_TOK_7439{get{return RC.GetStr("RES_TOK_7439");}}	
		
		/// <summary>
		/// RS is a static class, so these members must be static and are read as RS.RES_TOK_744
		/// without any instance; the language rejects instance members in a static class.
		/// </summary>
		[NotNull]
		public static string RES_TOK_744{get{return RC.GetStr("RES_TOK_744");}}	
		
		[NotNull]
		public static string RES_TOK_7440{get{return RC.GetStr("RES_TOK_7440");}}	
		
		[NotNull]
		public static string RES_TOK_7441{get{return RC.GetStr("RES_TOK_7441");}}	
		
		[NotNull]
		public static string RES_TOK_7442{get{return RC.GetStr("RES_TOK_7442");}}	
		
		[NotNull]
		public static string RES_TOK_7443{get{return RC.GetStr("RES_TOK_7443");}}	
		
		[NotNull]
		public static string RES_TOK_7444{get{return RC.GetStr("RES_TOK_7444");}}	
		
		[NotNull]
		public static string RES_TOK_7445{get{return RC.GetStr("RES_TOK_7445");}}	
		
		[NotNull]
		public static string RES_TOK_7446{get{return RC.GetStr("RES_TOK_7446");}}	
		
		[NotNull]
		public static string RES_TOK_7447{get{return RC.GetStr("RES_TOK_7447");}}	
		
		[NotNull]
		public static string RES_TOK_7448{get{return RC.GetStr("RES_TOK_7448");}}	
		
		[NotNull]
		public static string RES_TOK_7449{get{return RC.GetStr("RES_TOK_7449");}}	
		
		/// <summary>
		/// Callers bind to these properties by name, so renaming or removing one breaks every
		/// caller that reads it, even when the underlying resource key still exists.
		/// </summary>
		[NotNull]
		public static string RES_TOK_745{get{return RC.GetStr("RES_TOK_745");}}	
		
		[NotNull]
		public static string RES_TOK_7450{get{return RC.GetStr("RES_TOK_7450");}}	
		
		[NotNull]
		public static string RES_TOK_7451{get{return RC.GetStr("RES_TOK_7451");}}	
		
		[NotNull]
		public static string RES_TOK_7452{get{return RC.GetStr("RES_TOK_7452");}}	
		
		[NotNull]
		public static string RES_TOK_7453{get{return RC.GetStr("RES_TOK_7453");}}	
		
		[NotNull]
		public static string RES_TOK_7454{get{return RC.GetStr("RES_TOK_7454");}}	
		
		[NotNull]
		public static string RES_TOK_7455{get{return RC.GetStr("RES_TOK_7455");}}	
		
		[NotNull]
		public static string RES_TOK_7456{get{return RC.GetStr("RES_TOK_7456");}}	
		
		[NotNull]
		public static string RES_TOK_7457{get{return RC.GetStr("RES_TOK_7457");}}	
		
		[NotNull]
		public static string RES_TOK_7458{get{return RC.GetStr("RES_TOK_7458");}}	
		
		[NotNull]
		public static string RES_TOK_7459{get{return RC.GetStr("RES_TOK_7459");}}	
		
		/// <summary>
		/// Each getter takes no argument and depends only on its fixed key, so the result can
		/// differ between reads only if what GetStr returns for that key changes.
		/// </summary>
		[NotNull]
		public static string RES_TOK_746{get{return RC.GetStr("RES_TOK_746");}}	
		
		[NotNull]
		public static string RES_TOK_7460{get{return RC.GetStr("RES_TOK_7460");}}	
		
		[NotNull]
		public static string RES_TOK_7461{get{return RC.GetStr("RES_TOK_7461");}}	
		
		[NotNull]
		public static string RES_TOK_7462{get{return RC.GetStr("RES_TOK_7462");}}	
		
		[NotNull]
		public static string RES_TOK_7463{get{return RC.GetStr("RES_TOK_7463");}}	
		
		[NotNull]
		public static string RES_TOK_7464{get{return RC.GetStr("RES_TOK_7464");}}	
		
		[NotNull]
		public static string RES_TOK_7465{get{return RC.GetStr("RES_TOK_7465");}}	
		
		[NotNull]
		public static string RES_TOK_7466{get{return RC.GetStr("RES_TOK_7466");}}	
		
		[NotNull]
		public static string RES_TOK_7467{get{return RC.GetStr("RES_TOK_7467");}}	
		
		[NotNull]
		public static string RES_TOK_7468{get{return RC.GetStr("RES_TOK_7468");}}	
		
		[NotNull]
		public static string RES_TOK_7469{get{return RC.GetStr("RES_TOK_7469");}}	
		
		/// <summary>
		/// Adding a property whose name already appears in another part of the partial class RS is
		/// a compile-time error, so a new key has to be checked against every part, not just this
		/// one.
		/// </summary>
		[NotNull]
		public static string RES_TOK_747{get{return RC.GetStr("RES_TOK_747");}}	
		
		[NotNull]
		public static string RES_TOK_7470{get{return RC.GetStr("RES_TOK_7470");}}	
		
		[NotNull]
		public static string RES_TOK_7471{get{return RC.GetStr("RES_TOK_7471");}}	
		
		[NotNull]
		public static string RES_TOK_7472{get{return RC.GetStr("RES_TOK_7472");}}	
		
		[NotNull]
		public static string RES_TOK_7473{get{return RC.GetStr("RES_TOK_7473");}}	
		
		[NotNull]
		public static string RES_TOK_7474{get{return RC.GetStr("RES_TOK_7474");}}	
		
		[NotNull]
		public static string RES_TOK_7475{get{return RC.GetStr("RES_TOK_7475");}}	
		
		[NotNull]
		public static string RES_TOK_7476{get{return RC.GetStr("RES_TOK_7476");}}	
		
		[NotNull]
		public static string RES_TOK_7477{get{return RC.GetStr("RES_TOK_7477");}}	
		
		[NotNull]
		public static string RES_TOK_7478{get{return RC.GetStr("RES_TOK_7478");}}	
		
		[NotNull]
		public static string RES_TOK_7479{get{return RC.GetStr("RES_TOK_7479");}}	
		
		/// <summary>
		/// RES_TOK_748 follows RES_TOK_7479: the strings agree on "74", then '7' sorts before '8'
		/// at the third character.
		/// </summary>
		[NotNull]
		public static string RES_TOK_748{get{return RC.GetStr("RES_TOK_748");}}	
		
		[NotNull]
		public static string RES_TOK_7480{get{return RC.GetStr("RES_TOK_7480");}}	
		
		[NotNull]
		public static string RES_TOK_7481{get{return RC.GetStr("RES_TOK_7481");}}	
		
		[NotNull]
		public static string RES_TOK_7482{get{return RC.GetStr("RES_TOK_7482");}}	
		
		[NotNull]
		public static string RES_TOK_7483{get{return RC.GetStr("RES_TOK_7483");}}	
		
		[NotNull]
		public static string RES_TOK_7484{get{return RC.GetStr("RES_TOK_7484");}}	
		
		[NotNull]
		public static string RES_TOK_7485{get{return RC.GetStr("RES_TOK_7485");}}	
		
		[NotNull]
		public static string RES_TOK_7486{get{return RC.GetStr("RES_TOK_7486");}}	
		
		[NotNull]
		public static string RES_TOK_7487{get{return RC.GetStr("RES_TOK_7487");}}	
		
		[NotNull]
		public static string RES_TOK_7488{get{return RC.GetStr("RES_TOK_7488");}}	
		
		[NotNull]
		public static string RES_TOK_7489{get{return RC.GetStr("RES_TOK_7489");}}	
		
		/// <summary>
		/// RES_TOK_749 starts the last group whose keys begin with "74"; after RES_TOK_7499 the
		/// third character moves on to '5' and the "75" keys begin.
		/// </summary>
		[NotNull]
		public static string RES_TOK_749{get{return RC.GetStr("RES_TOK_749");}}	
		
		[NotNull]
		public static string RES_TOK_7490{get{return RC.GetStr("RES_TOK_7490");}}	
		
		[NotNull]
		public static string RES_TOK_7491{get{return RC.GetStr("RES_TOK_7491");}}	
		
		[NotNull]
		public static string RES_TOK_7492{get{return RC.GetStr("RES_TOK_7492");}}	
		
		[NotNull]
		public static string RES_TOK_7493{get{return RC.GetStr("RES_TOK_7493");}}	
		
		[NotNull]
		public static string RES_TOK_7494{get{return RC.GetStr("RES_TOK_7494");}}	
		
		[NotNull]
		public static string RES_TOK_7495{get{return RC.GetStr("RES_TOK_7495");}}	
		
		[NotNull]
		public static string RES_TOK_7496{get{return RC.GetStr("RES_TOK_7496");}}	
		
		[NotNull]
		public static string RES_TOK_7497{get{return RC.GetStr("RES_TOK_7497");}}	
		
		[NotNull]
		public static string RES_TOK_7498{get{return RC.GetStr("RES_TOK_7498");}}	
		
		[NotNull]
		public static string RES_TOK_7499{get{return RC.GetStr("RES_TOK_7499");}}	
		
		/// <summary>
		/// RES_TOK_75 sits between RES_TOK_7499 and RES_TOK_750 only because of string order:
		/// "7499" sorts before "75" at the second character, where '4' is less than '5', and "75"
		/// sorts before "750" because it is that key's prefix.
		/// </summary>
		[NotNull]
		public static string RES_TOK_75{get{return RC.GetStr("RES_TOK_75");}}	
		
		/// <summary>
		/// RES_TOK_750 heads the "750" group; in numeric order 750 would come far ahead of 7499,
		/// which is why this listing cannot be read as a numeric sequence.
		/// </summary>
		[NotNull]
		public static string RES_TOK_750{get{return RC.GetStr("RES_TOK_750");}}	
		
		[NotNull]
		public static string RES_TOK_7500{get{return RC.GetStr("RES_TOK_7500");}}	
		
		[NotNull]
		public static string RES_TOK_7501{get{return RC.GetStr("RES_TOK_7501");}}	
		
		[NotNull]
		public static string RES_TOK_7502{get{return RC.GetStr("RES_TOK_7502");}}	
		
		[NotNull]
		public static string RES_TOK_7503{get{return RC.GetStr("RES_TOK_7503");}}	
		
		[NotNull]
		public static string RES_TOK_7504{get{return RC.GetStr("RES_TOK_7504");}}	
		
		[NotNull]
		public static string RES_TOK_7505{get{return RC.GetStr("RES_TOK_7505");}}	
		
		[NotNull]
		public static string RES_TOK_7506{get{return RC.GetStr("RES_TOK_7506");}}	
		
		[NotNull]
		public static string RES_TOK_7507{get{return RC.GetStr("RES_TOK_7507");}}	
		
		[NotNull]
		public static string RES_TOK_7508{get{return RC.GetStr("RES_TOK_7508");}}	
		
		[NotNull]
		public static string RES_TOK_7509{get{return RC.GetStr("RES_TOK_7509");}}	
		
		/// <summary>
		/// RES_TOK_751 follows RES_TOK_7509 for the same reason RES_TOK_741 follows RES_TOK_7409:
		/// the third character '0' sorts before '1'.
		/// </summary>
		[NotNull]
		public static string RES_TOK_751{get{return RC.GetStr("RES_TOK_751");}}	
		
		[NotNull]
		public static string RES_TOK_7510{get{return RC.GetStr("RES_TOK_7510");}}	
		
		[NotNull]
		public static string RES_TOK_7511{get{return RC.GetStr("RES_TOK_7511");}}	
		
		[NotNull]
		public static string RES_TOK_7512{get{return RC.GetStr("RES_TOK_7512");}}	
		
		[NotNull]
		public static string RES_TOK_7513{get{return RC.GetStr("RES_TOK_7513");}}	
		
		[NotNull]
		public static string RES_TOK_7514{get{return RC.GetStr("RES_TOK_7514");}}	
		
		[NotNull]
		public static string RES_TOK_7515{get{return RC.GetStr("RES_TOK_7515");}}	
		
		[NotNull]
		public static string RES_TOK_7516{get{return RC.GetStr("RES_TOK_7516");}}	
		
		[NotNull]
		public static string RES_TOK_7517{get{return RC.GetStr("RES_TOK_7517");}}	
		
		[NotNull]
		public static string RES_TOK_7518{get{return RC.GetStr("RES_TOK_7518");}}	
		
		[NotNull]
		public static string RES_TOK_7519{get{return RC.GetStr("RES_TOK_7519");}}	
		
		[NotNull]
		public static string RES_TOK_752{get{return RC.GetStr("RES_TOK_752");}}	
		
		[NotNull]
		public static string RES_TOK_7520{get{return RC.GetStr("RES_TOK_7520");}}	
		
		[NotNull]
		public static string RES_TOK_7521{get{return RC.GetStr("RES_TOK_7521");}}	
		
		[NotNull]
		public static string RES_TOK_7522{get{return RC.GetStr("RES_TOK_7522");}}	
		
		[NotNull]
		public static string RES_TOK_7523{get{return RC.GetStr("RES_TOK_7523");}}	
		
		[NotNull]
		public static string RES_TOK_7524{get{return RC.GetStr("RES_TOK_7524");}}	
		
		[NotNull]
		public static string RES_TOK_7525{get{return RC.GetStr("RES_TOK_7525");}}	
		
		[NotNull]
		public static string RES_TOK_7526{get{return RC.GetStr("RES_TOK_7526");}}	
		
		[NotNull]
		public static string RES_TOK_7527{get{return RC.GetStr("RES_TOK_7527");}}	
		
		[NotNull]
		public static string RES_TOK_7528{get{return RC.GetStr("RES_TOK_7528");}}	
		
		[NotNull]
		public static string RES_TOK_7529{get{return RC.GetStr("RES_TOK_7529");}}	
		
		/// <summary>
		/// The getter body is written on one line like every other entry, so the key literal can be
		/// compared against the property name by eye when checking that they agree.
		/// </summary>
		[NotNull]
		public static string RES_TOK_753{get{return RC.GetStr("RES_TOK_753");}}	
		
		[NotNull]
		public static string RES_TOK_7530{get{return RC.GetStr("RES_TOK_7530");}}	
		
		[NotNull]
		public static string RES_TOK_7531{get{return RC.GetStr("RES_TOK_7531");}}	
		
		[NotNull]
		public static string RES_TOK_7532{get{return RC.GetStr("RES_TOK_7532");}}	
		
		[NotNull]
		public static string RES_TOK_7533{get{return RC.GetStr("RES_TOK_7533");}}	
		
		[NotNull]
		public static string RES_TOK_7534{get{return RC.GetStr("RES_TOK_7534");}}	
		
		[NotNull]
		public static string RES_TOK_7535{get{return RC.GetStr("RES_TOK_7535");}}	
		
		[NotNull]
		public static string RES_TOK_7536{get{return RC.GetStr("RES_TOK_7536");}}	
		
		[NotNull]
		public static string RES_TOK_7537{get{return RC.GetStr("RES_TOK_7537");}}	
		
		[NotNull]
		public static string RES_TOK_7538{get{return RC.GetStr("RES_TOK_7538");}}	
		
		[NotNull]
		public static string RES_TOK_7539{get{return RC.GetStr("RES_TOK_7539");}}	
		
		[NotNull]
		public static string RES_TOK_754{get{return RC.GetStr("RES_TOK_754");}}	
		
		[NotNull]
		public static string RES_TOK_7540{get{return RC.GetStr("RES_TOK_7540");}}	
		
		[NotNull]
		public static string RES_TOK_7541{get{return RC.GetStr("RES_TOK_7541");}}	
		
		[NotNull]
		public static string RES_TOK_7542{get{return RC.GetStr("RES_TOK_7542");}}	
		
		[NotNull]
		public static string RES_TOK_7543{get{return RC.GetStr("RES_TOK_7543");}}	
		
		[NotNull]
		public static string RES_TOK_7544{get{return RC.GetStr("RES_TOK_7544");}}	
		
		[NotNull]
		public static string RES_TOK_7545{get{return RC.GetStr("RES_TOK_7545");}}	
		
		[NotNull]
		public static string RES_TOK_7546{get{return RC.GetStr("RES_TOK_7546");}}	
		
		[NotNull]
		public static string RES_TOK_7547{get{return RC.GetStr("RES_TOK_7547");}}	
		
		[NotNull]
		public static string RES_TOK_7548{get{return RC.GetStr("RES_TOK_7548");}}	
		
		[NotNull]
		public static string RES_TOK_7549{get{return RC.GetStr("RES_TOK_7549");}}	
		
		/// <summary>
		/// RES_TOK_755 follows RES_TOK_7549 because "754" sorts before "755" and RES_TOK_7549 is
		/// the last extension of "754".
		/// </summary>
		[NotNull]
		public static string RES_TOK_755{get{return RC.GetStr("RES_TOK_755");}}	
		
		[NotNull]
		public static string RES_TOK_7550{get{return RC.GetStr("RES_TOK_7550");}}	
		
		[NotNull]
		public static string RES_TOK_7551{get{return RC.GetStr("RES_TOK_7551");}}	
		
		[NotNull]
		public static string RES_TOK_7552{get{return RC.GetStr("RES_TOK_7552");}}	
		
		[NotNull]
		public static string RES_TOK_7553{get{return RC.GetStr("RES_TOK_7553");}}	
		
		[NotNull]
		public static string RES_TOK_7554{get{return RC.GetStr("RES_TOK_7554");}}	
		
		[NotNull]
		public static string RES_TOK_7555{get{return RC.GetStr("RES_TOK_7555");}}	
		
		[NotNull]
		public static string RES_TOK_7556{get{return RC.GetStr("RES_TOK_7556");}}	
		
		[NotNull]
		public static string RES_TOK_7557{get{return RC.GetStr("RES_TOK_7557");}}	
		
		[NotNull]
		public static string RES_TOK_7558{get{return RC.GetStr("RES_TOK_7558");}}	
		
		[NotNull]
		public static string RES_TOK_7559{get{return RC.GetStr("RES_TOK_7559");}}	
		
		[NotNull]
		public static string RES_TOK_756{get{return RC.GetStr("RES_TOK_756");}}	
		
		[NotNull]
		public static string RES_TOK_7560{get{return RC.GetStr("RES_TOK_7560");}}	
		
		[NotNull]
		public static string RES_TOK_7561{get{return RC.GetStr("RES_TOK_7561");}}	
		
		[NotNull]
		public static string RES_TOK_7562{get{return RC.GetStr("RES_TOK_7562");}}	
		
		[NotNull]
		public static string RES_TOK_7563{get{return RC.GetStr("RES_TOK_7563");}}	
		
		[NotNull]
		public static string RES_TOK_7564{get{return RC.GetStr("RES_TOK_7564");}}	
		
		[NotNull]
		public static string RES_TOK_7565{get{return RC.GetStr("RES_TOK_7565");}}	
		
		[NotNull]
		public static string RES_TOK_7566{get{return RC.GetStr("RES_TOK_7566");}}	
		
		[NotNull]
		public static string RES_TOK_7567{get{return RC.GetStr("RES_TOK_7567");}}	
		
		[NotNull]
		public static string RES_TOK_7568{get{return RC.GetStr("RES_TOK_7568");}}	
		
		[NotNull]
		public static string RES_TOK_7569{get{return RC.GetStr("RES_TOK_7569");}}	
		
		/// <summary>
		/// RES_TOK_757 and its ten extensions make up the last full group of eleven entries in this
		/// block.
		/// </summary>
		[NotNull]
		public static string RES_TOK_757{get{return RC.GetStr("RES_TOK_757");}}	
		
		[NotNull]
		public static string RES_TOK_7570{get{return RC.GetStr("RES_TOK_7570");}}	
		
		[NotNull]
		public static string RES_TOK_7571{get{return RC.GetStr("RES_TOK_7571");}}	
		
		[NotNull]
		public static string RES_TOK_7572{get{return RC.GetStr("RES_TOK_7572");}}	
		
		[NotNull]
		public static string RES_TOK_7573{get{return RC.GetStr("RES_TOK_7573");}}	
		
		[NotNull]
		public static string RES_TOK_7574{get{return RC.GetStr("RES_TOK_7574");}}	
		
		[NotNull]
		public static string RES_TOK_7575{get{return RC.GetStr("RES_TOK_7575");}}	
		
		[NotNull]
		public static string RES_TOK_7576{get{return RC.GetStr("RES_TOK_7576");}}	
		
		[NotNull]
		public static string RES_TOK_7577{get{return RC.GetStr("RES_TOK_7577");}}	
		
		[NotNull]
		public static string RES_TOK_7578{get{return RC.GetStr("RES_TOK_7578");}}	
		
		[NotNull]
		public static string RES_TOK_7579{get{return RC.GetStr("RES_TOK_7579");}}	
		
		/// <summary>
		/// RES_TOK_758 falls between RES_TOK_7579 and RES_TOK_7580: "7579" sorts before "758" at
		/// the third character, where '7' is less than '8', and "758" is the prefix of "7580".
		/// </summary>
		[NotNull]
		public static string RES_TOK_758{get{return RC.GetStr("RES_TOK_758");}}	
		
		/// <summary>
		/// RES_TOK_7580 ends the block and is the only four-digit extension of RES_TOK_758 here, so
		/// keys from RES_TOK_7581 on are not defined in this part of RS.
		/// </summary>
		[NotNull]
		public static string RES_TOK_7580{get{return RC.GetStr("RES_TOK_7580");}}	
		
	}
	#endregion
}
