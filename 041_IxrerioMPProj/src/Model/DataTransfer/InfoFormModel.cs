/*
 * Title and text pair for an information form; both are set once in the constructor because the
 * setters are private.
 */
using Core.Sys.NoRes;
using Core.Sys.Windows;

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public class InfoFormModel : IModel
	{ 
		[NotNull]
		public string Title
		{
			get { return mTitle; }
			[NotNull]
			private set { mTitle = value; }
		}
		private string mTitle;

		[NotNull]
		public string Text
		{
			get { return mText; }
			[NotNull]
			private set { mText = value; }
		}
		private string mText;

		public InfoFormModel([NotNull] string title, [NotNull] string text)
		{
			Title = title;
			Text = text;
		}
	}
}
