namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	/// <summary>
	/// The languages of an item's content (ContentInfo.Languages); nothing reads its values.
	/// </summary>
	public class Languages
	{
	}
}
