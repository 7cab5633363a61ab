using System;
using Core.Busi;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.UI
{
    /// <summary>
    /// Shows the recycle-bin error log and lets the user empty it.
    /// </summary>
    public class RecycleBinErrorLogModel : IModel
    {
        #region Privates

        private string _title;

        #endregion //Privates

        #region Properties

        public string Title
        {
            get{ return _title; }
            set { _title = value; OnChange("Title"); }
        }

        public string ErrorText
        {
            // Reads the log again on every get, so after emptying it the UI must read this
            // property again to show the change.
            get { return Utils.GetRecycleBinErrorLog(); }
        }

        #endregion //Properties

        #region Constructor

        public RecycleBinErrorLogModel()
        {
            Title = RS.RECYCLE_BIN_ERROR_LOG_TITLE;
        }

        #endregion //Constructor

        #region Actions

        #region Buttons

        /// <summary>
        /// Empties the recyle bin error log file.
        /// </summary>
        internal void _btnEmpty_Click()
        {
            Utils.DeleteRecycleBinErrorLog();
        } 

        #endregion //Buttons

        #endregion //Actions

        #region Event Handlers

        /// <summary>
        /// Only Title raises this; ErrorText changes are never announced.
        /// </summary>
        internal event Action<string> PropertyChanged;

        /// <summary>
        /// Invokes the PropertyChanged event, passing in the given property name.
        /// </summary>
        /// <param name="propName">The name of the property that changed.</param>
        private void OnChange(string propName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(propName);
            }
        }

        #endregion //Event Handlers
    }//End of class RecycleBinErrorLogModel
}//End of namespace Ixrerio.MP.Proj.Model.UI
