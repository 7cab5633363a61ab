using System.Collections;

namespace Core.Sys.Windows
{
	/// <summary> A list methods. </summary>
	public class ListMethods
	{
		/// <summary> An Object delegate. </summary>
		/// <returns>	An Object. </returns>
		public delegate object ObjectDelegate();

		/// <summary> List initialize. </summary>
		/// <param name="list"> The list. </param>
		/// <param name="def">  The number of items to add. </param>
		/// <param name="del">  The delegate. </param>
		public static void ListInit(IList list, int def, ObjectDelegate del)
		{
			for ( int i = 0; i < def; i++ )
				list.Add(del());
		}
	}
}
