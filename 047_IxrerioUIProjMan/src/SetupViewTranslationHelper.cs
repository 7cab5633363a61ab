/*
 * Exposes localized resource strings as instance properties that a binding can read.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjMan {
public class SetupViewTranslationHelper {
	public string Reset { get { return RS.RESET_BUTTON; } }
	public string Remove { get { return RS.REMOVE; } }
	public string Of { get { return RS.OF; } }
} 
}
