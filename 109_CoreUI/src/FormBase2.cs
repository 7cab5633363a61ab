using System.Windows.Forms;

namespace Core.UI
{
	/// <summary>
	/// Reports a child form's result to whoever opened it when it closes; MessageBox and
	/// MessageBoxOld hook it.
	/// </summary>
	public delegate void ChildFormClosed(DialogResult result, FormBase2 form);

	/// <summary>
	/// A FormBase that tells its opener when it closes: the closed form's result goes to
	/// ChildFormClosed. A form that is never shown (MessageDialog in silent mode) raises it itself.
	/// </summary>
	public class FormBase2 : FormBase
	{
		public ChildFormClosed ChildFormClosed;

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (ChildFormClosed != null)
			{
				ChildFormClosed(DialogResult, this);
			}
		}
	}
}
