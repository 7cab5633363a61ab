/*
 * Spinner callbacks: a selection carries the value string and position, and a deselection carries
 * only the view.
 */
namespace EldeRex.AndroidShared.Controls
{
	public interface VelroFenSpinnerListener
	{
		void OnItemSelected(XactSpinner view, string value, int position);

		void OnDeselected(XactSpinner view);
	}
}
