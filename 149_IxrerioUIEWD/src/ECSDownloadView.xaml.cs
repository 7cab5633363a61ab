/*
 * Binds the ECS download view to its presenter and, as an inspection view, lets callers move focus
 * to its download button.
 */
using System.Windows;

using Core.Sys;
using Core.UI;

using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for ECSDownloadView.xaml
	/// </summary>
	public partial class ECSDownloadView : ControlBase, IViewControl<ECSDownloadPresenter, ECSDownloadModel>, IInspectionView
	{
		#region Private Fields

		private ECSDownloadPresenter _presenter;

		#endregion

		#region Constructors

		public ECSDownloadView()
		{
			InitializeComponent();
		}

		/// <summary>Initialize.</summary>
		public void Initialize([NotNull] ECSDownloadPresenter presenter)
		{
			_presenter = presenter;
			DataContext = _presenter;
		}

		public bool SetFocus(object arg)
		{
			// Returns whether the button actually took focus.
			return _ecsDownloadButton.Focus();
		}

		#endregion
	}
}
