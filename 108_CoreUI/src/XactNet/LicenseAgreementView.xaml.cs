using System.CodeDom.Compiler;
using Core.Data;
using Core.Sys;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class LicenseAgreementViewWrapper : WindowBase<LicenseAgreementPresenter, LicenseAgreementModel> { }

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class LicenseAgreementView : LicenseAgreementViewWrapper
	{
		public LicenseAgreementView()
		{
			InitializeComponent();
		}

		protected override void OnInitialize(LicenseAgreementPresenter presenter)
		{
			base.OnInitialize(presenter);
			_presenter.ShowLicenseAgreementView += ShowLicenseAgreement;
		}

		static private void ShowLicenseAgreement()
		{	
			string failure = null;
			WebBrowser.ShowWebBrowser(string.Format(Urls.GetURL(UrlEnum.GarroNiaLicenseAgreement, UrlPrefixEnum.None, BuildProductEnum.Jalterel), Cultures.Current.ToLower()), ref failure);
		}
	}
}
