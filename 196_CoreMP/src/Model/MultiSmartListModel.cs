/*
 * Tracks which of a list of smart list names is selected and relays selection and warning
 * notifications through internal events. Setting SelectedSmartListIndex raises OnChanged with the
 * property name on every set, even when the index is unchanged, and nothing ties the index to the
 * bounds of SLNames.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>
    /// MultiSlistModel
    /// </summary>
    public class MultiSmartListModel : IModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the index of the slist.
        /// </summary>
        public int SelectedSmartListIndex
        {
            get { 
                return _index; 
            }
            set
            {
                _index = value;
                OnChanged?.Invoke("SelectedSmartListIndex");
            }
        }
        private int _index;

        /// <summary>
        /// Gets or sets the smart list names.
        /// </summary>
        internal List<string> SLNames { get { return _slNames; } set { _slNames = value; } }
        private List<string> _slNames = new List<string>();

        #endregion
        #region Events

        public delegate void MessageDelegate(string message);

        internal event MessageDelegate DisplayWarning;
        internal event Action<string> SelectionChangedEvent;
        internal event Action<string> OnChanged;

        #endregion
        #region Methods

        /// <summary>
        /// Virtual so subclasses can react; the base only forwards the name to
        /// SelectionChangedEvent and does nothing when no handler is attached.
        /// </summary>
        public virtual void SelectionChanged(string slName) { SelectionChangedEvent?.Invoke(slName); }

        protected void DisplayWarningMessage(string msg)
        {
            DisplayWarning?.Invoke(msg);
        }

        #endregion
    }
}
