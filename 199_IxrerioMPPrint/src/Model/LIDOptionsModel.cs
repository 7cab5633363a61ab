#region Usings
using Core.Data.Res;
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using ARes = Ixrerio.Data.Res.RS;
using LU = Jalterel.Core.ResourceStrings.Data.RS;
#endregion

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for handling print line item prefix options page UI
	/// </summary>
	public class LIDOptionsModel : IModel
	{
		#region Members
		private readonly EstData _estData;
		#endregion Members

		#region Properties

		/// <summary>
		/// Gets the label to display for the Replace line item
		/// </summary>
		public string ReplaceLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("+"));

		/// <summary>
		/// Gets the label to display for the Remove line item
		/// </summary>
		public string RemoveLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("-"));

		/// <summary>
		/// Gets the label to display for the R&R line item
		/// </summary>
		public string RandRLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("&"));

		/// <summary>
		/// Gets the label to display for the Detach and Reset line item
		/// </summary>
		public string DetachResetLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("R"));

		/// <summary>
		/// Gets the label to display for the repair line item
		/// </summary>
		public string RepairLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("F"));

		/// <summary>
		/// Gets the label to display for the Material Only line item
		/// </summary>
		public string MaterialLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("M"));

		/// <summary>
		/// Gets the label to display for the Install Only line item
		/// </summary>
		public string InstallLabelText => ARes.PRINT_UI_ACT_REPLACE(Trans.ActCodeToDisplay("I"));

		/// <summary>
		/// Gets the label to display for the reset all button
		/// </summary>
		public string ResetButtonText => ARes.RESET_TO_DEFAULTS;

		/// <summary>
		/// Gets or sets the replace prefix
		/// </summary>
		public string Replace
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixReplace);
			set => settings.PrefixReplace = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Gets or sets the remove prefix
		/// </summary>
		public string Remove
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixRemove);
			set => settings.PrefixRemove = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Gets or sets the R&R prefix
		/// </summary>
		public string RemoveAndReplace
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixRAndR);
			set => settings.PrefixRAndR = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Gets or sets the detach and reset prefix
		/// </summary>
		public string DetachAndReset
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixDAndR);
			set => settings.PrefixDAndR = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Gets or sets the repair prefix
		/// </summary>
		public string Repair
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixRepair);
			set => settings.PrefixRepair = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Gets or sets the Material Only R&R prefix
		/// </summary>
		public string MaterialOnly
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixMaterialOnly);
			set => settings.PrefixMaterialOnly = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Gets or sets the Install Only R&R prefix
		/// </summary>
		public string InstallOnly
		{
			get => Trans.ItemPrefixDescToDisplay(settings.PrefixInstallOnly);
			set => settings.PrefixInstallOnly = Trans.ItemPrefixDescFromDisplay(value);
		}

		/// <summary>
		/// Translator and settings are looked up on every access, not cached, so they always follow
		/// the current estimate document.
		/// </summary>
		private Translator Trans => _estData.Translator;

		private LINPrefixSetting settings => _estData.EstimateDoc.Setting.LinPrefixOpts;
		#endregion Properties

		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="LIDOptionsModel"/> class
		/// </summary>
		/// <param name="estData">An EstData</param>
		public LIDOptionsModel(EstData estData)
		{
			_estData = estData;
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Defaults go through the setters, so each resource string is converted to display form
		/// and then back; Replace defaults to an empty prefix.
		/// </summary>
		internal void ResetValues()
		{
			Replace = string.Empty;
			Remove = Trans.ItemPrefixDescToDisplay(LU.PRINT_UI_REMOVE);
			RemoveAndReplace = Trans.ItemPrefixDescToDisplay(LU.PRINT_UI_RR);
			DetachAndReset = Trans.ItemPrefixDescToDisplay(LU.PRINT_UI_DETACH_RESET);
			MaterialOnly = Trans.ItemPrefixDescToDisplay(LU.PRINT_UI_MAT_ONLY);
			InstallOnly = Trans.ItemPrefixDescToDisplay(LU.PRINT_UI_INSTALL_ONLY);
			Repair = Trans.ItemPrefixDescToDisplay(LU.PRINT_UI_REPAIR);
		}
		#endregion Methods
	}
}
