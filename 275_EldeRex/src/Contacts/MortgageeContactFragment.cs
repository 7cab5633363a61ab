/*
 * Binds the shared contact editor to one model each, either the current project's mortgagees or
 * its loss payees. FemaContactActivity chooses between them by their FragmentTag values.
 */
namespace EldeRex.Contacts
{
	public class MortgageeContactFragment : FemaContactFragment
	{
		public static string FragmentTag = "EldeRex.InsuredInfo.MortgageeContactFragment";

		protected override Shared.Project.Personnel.IFemaContactsModel GetContactModel()
		{
			return AndroidShared.ModelManager.CurrentProjectModel.Personnel.Mortgagees;
		}
	}

	public class LossPayeeContactFragment : FemaContactFragment
	{
		public static string FragmentTag = "EldeRex.InsuredInfo.LossPayeeContactFragment";

		protected override Shared.Project.Personnel.IFemaContactsModel GetContactModel()
		{
			return AndroidShared.ModelManager.CurrentProjectModel.Personnel.LossPayees;
		}
	}
}
