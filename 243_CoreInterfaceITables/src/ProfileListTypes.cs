/*
 * Maps each ProfileListType value to a fixed text name and back, through one shared instance built
 * when the class is first used. The constructor registers every pair; Unknown has no text and
 * appears only as Default.
 */
namespace Core.Interface.ITables
{
	public class ProfileListTypes : EnumStringMapBase<ProfileListType>
	{
		private static readonly ProfileListTypes INSTANCE = new ProfileListTypes();

		public override ProfileListType Default
		{
			get
			{
				return ProfileListType.Unknown;
			}
		}

		protected ProfileListTypes()
		{
			// PriceNotes is stored as the singular "PriceNote"; StringToEnum needs the text
			// exactly as registered, not the enum name.
			AddToDictionaries(ProfileListType.PriceNotes, "PriceNote");
			AddToDictionaries(ProfileListType.SubroomCode, "SubroomCode");
			AddToDictionaries(ProfileListType.ProfileCompany, "ProfileCompany");
			AddToDictionaries(ProfileListType.Coverage, "Coverage");
			AddToDictionaries(ProfileListType.SupplementReason, "SupplementReason");
			AddToDictionaries(ProfileListType.CorrectionReason, "CorrectionReason");
			AddToDictionaries(ProfileListType.SubCoverageComm, "SubCoverageComm");
			// SubCoverageHome maps to the plain "SubCoverage", while SubCoverageComm and the
			// structural variants carry suffixes, so the text alone does not name the Home
			// variant.
			AddToDictionaries(ProfileListType.SubCoverageHome, "SubCoverage");
			AddToDictionaries(ProfileListType.SubCoverageHomeStructural, "SubCoverageStruc");
			// From here on the texts are shortened forms of the enum names. Keep each text
			// distinct, since a text shared by two values would leave StringToEnum unable to
			// return both.
			AddToDictionaries(ProfileListType.SubCoverageHomeStructuralFema, "SubCovStrFema");
			AddToDictionaries(ProfileListType.AddlCoverageStructural, "AddCovStr");
			AddToDictionaries(ProfileListType.AddlCoverageOtherStructures, "AddCovOthStr");
			AddToDictionaries(ProfileListType.AddlCoverageContents, "AddCovCont");
			AddToDictionaries(ProfileListType.AddlCoverageStructuralComm, "AddCovStrComm");
			AddToDictionaries(ProfileListType.AddlCoverageOtherStructuresComm, "AddCovOthStrComm");
			AddToDictionaries(ProfileListType.AddlCoverageContentsComm, "AddCovContComm");
			AddToDictionaries(ProfileListType.ReservedEstimateName, "ReservedEstName");
		}

		public static string EnumToString(ProfileListType type)
		{
			return ProfileListTypes.INSTANCE.GetString(type);
		}

		public static ProfileListType StringToEnum(string text)
		{
			return ProfileListTypes.INSTANCE.GetEnum(text);
		}
	}
}
