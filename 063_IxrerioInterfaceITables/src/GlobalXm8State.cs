using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// <para>
    /// Allows access by index to current states of IXRERIO.
    /// </para>
    /// </summary>
    public class GlobalXm8State
    {
        /// <summary>
        /// The counter only ever increases, so indexes are never reused after removal. Index 0 is
        /// never handed out.
        /// </summary>
        private static int                                    _instanceIndex = 0;
        private static SysSortedList<int, IXm8State>          _instances;

        #region Instance Management

        /// <summary>
        /// Adds a cloned copy of the state to the instance array,
        /// and returns the index.
        /// </summary>
        public static int                   NewInstance(IXm8State xm8State)
        {
            return AddInstance((IXm8State)xm8State.ConstructICopy());
        }

        /// <summary>
        /// Adds a state to the instance array, and returns the index.
        /// </summary>
        public static int                   AddInstance(IXm8State xm8State)
        {
            ++_instanceIndex;

            if (_instances == null)
            {
                _instances = new SysSortedList<int, IXm8State>();
            }

            _instances.Add(_instanceIndex, xm8State);

            return _instanceIndex;
        }

        /// <summary>
        /// Looks up instance by index.
        /// </summary>
        public static IXm8State             GetInstance(int index)
        {
            // This throws if no instance was ever added or the index is unknown.
            return _instances[index];
        }

        /// <summary>
        /// Removes an instance.
        /// </summary>
        public static void                  RemoveInstance(int index)
        {
            // This throws if nothing has been added yet, because the list is created lazily.
            _instances.Remove(index);
        }
        
        #endregion
    }
}
