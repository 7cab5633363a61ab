using System.Windows.Forms;

namespace Core.UI
{
	/// <summary>
	/// Reports a child form's result to whoever opened it: the form calls ChildFormClosed when it
	/// closes (MessageDialog does), and MessageBox and MessageBoxOld hook it.
	/// </summary>
	public delegate void ChildFormClosed(DialogResult result, FormBase2 form);

	/// <summary>
	/// A FormBase that tells its opener when it closes. ChildFormClosed is a plain delegate field,
	/// as the deriving forms call it themselves.
	/// </summary>
	public class FormBase2 : FormBase
	{
		public ChildFormClosed ChildFormClosed;
	}
}
