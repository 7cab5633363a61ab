/*
 * Holds what a license agreement form needs: the agreement text, a button list, the core state and
 * the path of this instance's registration file, which the constructor works out.
 */
using Core.Interface.ITables;
using Core.Sys;
using Core.MP.ViewModel;
using System.IO;

namespace Core.MP.VelmeRo.Model{
	public class LicenseAgreementModel : IModel {

		/// <summary>
		/// The license file name by instance, registration file (*.LIC)
		/// </summary>
		public const string LICENSE_FILE_NAME = "REGIST.LIC";

		/// <summary>
		/// For example, path C:\Data with an instance that prints as 3 gives C:\Data\3REGIST.LIC.
		/// </summary>
		private string _fullPath;
		[NotNull] 
		internal string FullPath {
			[NotNull]
			get { return this._fullPath; }
			[NotNull]
			set { this._fullPath = value; }
		}

		/// <summary>
		/// The constructor leaves this unset, so a caller has to fill it in.
		/// </summary>
		private string _agreementText;
		[NotNull]
		public string AgreementText {
			[NotNull]
			get { return this._agreementText; }
			[NotNull]
			set { this._agreementText = value; }
		}

		private ButtonListModel _buttonList;
		[NotNull]
		public ButtonListModel ButtonList {
			[NotNull]
			get { return this._buttonList; }
			[NotNull]
			set { this._buttonList = value; }
		}

		[NotNull]
		public ICoreState State;
		
		public LicenseAgreementModel(
			[NotNull]
			string path,
			[NotNull]
			ICoreState coreState)
		{
			this.ButtonList = new ButtonListModel();
			this.State = coreState;
			// Get license text filename from the instance of the State object.
			this.FullPath = Path.Combine(path, coreState.Instance.ToString() + LICENSE_FILE_NAME);
		}
	}
}
