using System.Windows;
using System.Windows.Markup;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
	/// <summary>
	/// Interaction logic for PropertyReportView.xaml
	/// </summary>
	public partial class PropertyReportView : PropertyReportViewWrapper, Core.Sys.IViewControl<PropertyReportPresenter, PropertyReportModel>, IComponentConnector
	{
		public PropertyReportView()
		{
            // The RTF editor field is only created by InitializeComponent, so MaxLength can be set
            // only after this call.
            this.InitializeComponent();

            // set maxlength since we cannot set this on the rtf
            this._additionalCommentsRtfbox.MaxLength = 32767; // 2^15 - 1

		}

        /// <summary>
        /// Performs the actual UI specific initialization
        /// </summary>
        protected override void InitializeImpl()
        {
            base.InitializeImpl();

            // Either may be unset at this point; the editor is then left without a presenter
            // rather than throwing.
            if( this._additionalCommentsRtfbox != null && Presenter != null )
            {
                this._additionalCommentsRtfbox.Initialize( this.Presenter.GetRtfEditorPresenter() );
            }
        }
	}
}
