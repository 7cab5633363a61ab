/*
 * Both callbacks carry a caller id and an id, and save also passes the data and the original phone
 * type.
 */
namespace EldeRex.Contacts
{
    public interface IPhoneEditDialogListener
	{
		void OnPrimarySelected(int callerId, int id, string phoneType);
		void OnSave(int callerId, int id, PhoneEditDialogData data, string originalPhoneType);
	}
}
