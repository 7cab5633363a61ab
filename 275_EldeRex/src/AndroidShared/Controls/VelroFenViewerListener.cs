/*
 * Callbacks from an XactViewer: a click on the viewer itself, a click on an
 * XactTextViewWithOptions entry passed with the viewer, and an option click on an entry with its
 * integer id.
 */
using Android.Graphics;

namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenViewerListener
    {
        void OnClick(XactViewer view);
		void OnEntryClick(XactViewer view, XactTextViewWithOptions entry);
        void OnOptionClick(XactViewer view, XactTextViewWithOptions entry, int optionId);
    }
}
