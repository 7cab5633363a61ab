/*
 * Lists the manual registration kinds; Unknown comes first and so is the default value.
 */
namespace Core.Data.XactNet
{
	public enum ManualRegistrationTypeEnum
	{
		Unknown,
		New,
		Existing,
		SecurityCode,
		Swapped
	}
}
