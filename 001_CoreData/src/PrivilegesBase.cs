/*
 * Abstract base that converts privilege values of type T to names and back. Both directions are
 * delegated to the list a subclass supplies through PrivilegeList.
 */
using Jalterel.Core.Collections;

namespace Core.Data
{
    public abstract class PrivilegesBase<T> where T : System.IComparable
    {
        public abstract EnumDbUIList<T> PrivilegeList
        {
            get;
        }

        public string PrivilegeToName(T privilege)
        {
            return PrivilegeList.GetDbValue(privilege);
        }

        public T NameToPrivilege(string name)
        {
            return PrivilegeList.GetEnumValue(name);
        }
    }
}
