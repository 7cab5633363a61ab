/*
 * Text kind choice: ANY, NOTE or NONE; ANY is the zero default.
 */
namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public enum TextType
    {
        ANY,
	    NOTE,
	    NONE
    }
}
