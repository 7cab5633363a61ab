using System.Collections;

namespace Core.Sys
{
    public class ListMethods
    {
        public delegate object ObjectDelegate();

        ///<summary>
        /// Initialize an ArrayList.  Start with def items with output of delegate passed in.
        /// Typical usage would pass a new object from a particular class in the delegate
        ///</summary>
        ///<param name="list"></param>
        ///<param name="def">The number of initial filled slots</param>
        ///<param name="del">Function to call to fill list items</param>
        public static void ListInit(IList list, int def, ObjectDelegate del)
        {
            // Calls the delegate once per slot, so each slot gets whatever that call returns. A
            // def of zero or less adds nothing.
            for (int x = 0; x < def; x++)
            {
                list.Add(del());
            }
        }
    }
}
