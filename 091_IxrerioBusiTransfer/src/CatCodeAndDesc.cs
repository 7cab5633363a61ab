/*
 * Holds a code and its description as two public string fields in a struct.
 */
namespace Ixrerio.Busi.Transfer
	{
	public struct CatCodeAndDesc
		{
		public string Code;
		public string Desc;
		}
	}
