/*
 * A sort column with a direction. Compare ranks null first, then orders by the column's enum
 * value, then puts ascending before descending, since false sorts below true.
 */
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    [DataContract]
    public class UserOrderBy
    {
        public UserOrderBy(UserColumnEnum column, bool descending = false)
        {
            Column = column;
            Descending = descending;
        }

        /// <summary>
        /// A null peer leaves Column at its default enum value and Descending false; because Column
        /// is readonly, only a constructor can set it.
        /// </summary>
        public UserOrderBy(UserOrderBy peer)
        {
            if (peer == null)
            {
                return;
            }

            Column = peer.Column;
            Descending = peer.Descending;
        }

        [DataMember]
        public readonly UserColumnEnum Column;

        // leave this as a field for performance
        [DataMember]
        public bool Descending;

        public static int Compare(UserOrderBy a, UserOrderBy b)
        {
            if (a == null)
            {
                if (b != null)
                {
                    return -1;
                }

                return 0;
            }

            if (b == null)
            {
                return 1;
            }

            int compare = a.Column.CompareTo(b.Column);
            if (compare != 0)
            {
                return compare;
            }

            return a.Descending.CompareTo(b.Descending);
        }
    }
}
