/*
 * User control for a question whose text lives on the presenter, which is also its DataContext.
 * Language replacement writes translated text straight into the presenter.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for QuestionView.xaml
	/// </summary>
	public partial class QuestionView : ControlBase, IViewControl<QuestionPresenter, QuestionModel>
	{
		QuestionPresenter _presenter;

		public void ReplaceLanguage([NotNull] LangReplControlDoc doc)
		{
			_presenter.QuestionText = doc.Text;
		}

		public QuestionView()
		{
			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		public void Initialize(QuestionPresenter presenter)
		{
			_presenter = presenter;
			// XAML bindings read from the presenter, and a null presenter clears the DataContext.
			DataContext = _presenter;

			// A null presenter is accepted here, and Initialized is then skipped.
			if(_presenter != null)
				_presenter.Initialized();
		}

		public void CleanUp()
		{
			_presenter.CleanUp();
		}
	}
}
