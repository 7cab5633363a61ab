/*
 * Two callbacks for an XactTextViewWithOptions: a plain click, and an option click that carries an
 * integer id.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenTextViewWithOptionsListener
    {
        void OnClick(XactTextViewWithOptions entry);

        void OnOptionClick(XactTextViewWithOptions entry, int id);
    }
}
