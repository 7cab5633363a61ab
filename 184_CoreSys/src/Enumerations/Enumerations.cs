/*
 * Two enums of filter kinds; Unknown and None are their zero defaults.
 */
namespace Core.Sys.Enumerations
{
	public enum EstFilterType
	{
		Unknown,
		QualityReview
	}

	public enum EstFilterSubType
	{
		None,
		Category,
		Room,
		User,
	}
}
