/*
 * Maps each ListsType value to its fixed text name and back, through one shared instance whose
 * constructor registers every pair. Unknown has no text here and appears only as Default.
 */
namespace Core.Interface.ITables
{
	public class ListsTypes : EnumStringMapBase<ListsType>
	{
		private static readonly ListsTypes INSTANCE = new ListsTypes();

		public override ListsType Default
		{
			get
			{
				return ListsType.Unknown;
			}
		}

		protected ListsTypes()
		{
			AddToDictionaries(ListsType.AddressType, "AddressType");
			AddToDictionaries(ListsType.ContactGroup, "ContactGroup");
			AddToDictionaries(ListsType.ContactSource, "ContactSource");
			AddToDictionaries(ListsType.ContactStatus, "ContactStatus");
			AddToDictionaries(ListsType.ExpenseCodes, "ExpenseCodes");
			// Several texts are shortened forms of the enum name, as here and for RelationshipType
			// and InitializedProfiles; StringToEnum needs the text as written.
			AddToDictionaries(ListsType.ImportantDateType, "ImpDateType");
			AddToDictionaries(ListsType.PhoneType, "PhoneType");
			AddToDictionaries(ListsType.RelationshipType, "RelType");
			AddToDictionaries(ListsType.Units, "Units");
			AddToDictionaries(ListsType.InitializedProfiles, "InitializedProfs");
			AddToDictionaries(ListsType.ResourceClass, "ResourceClass");
		}

		public static string EnumToString(ListsType type)
		{
			return ListsTypes.INSTANCE.GetString(type);
		}

		public static ListsType StringToEnum(string text)
		{
			return ListsTypes.INSTANCE.GetEnum(text);
		}
	}
}
