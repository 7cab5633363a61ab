using System.Windows.Forms;

namespace Core.UI
{
	/// <summary>
	/// A label showing an image beside its text (the Label's own ImageAlign and TextAlign place
	/// them); LanguageReplacer reads and translates LabelText.
	/// </summary>
	public class AlignedImageLabel : Label
	{
		public string LabelText
		{
			get { return Text; }
			set { Text = value; }
		}
	}
}
