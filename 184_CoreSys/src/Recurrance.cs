/*
 * Occurrence bounds such as zero-to-one or one-to-many, plus Unknown and Hide.
 */
namespace Core.Sys
{
	public enum Recurrance
	{
		Unknown,
		ZeroToOne,
		One,
		ZeroToThree,
		ZeroToMany,
		OneToMany,
		Hide,
	}
}
