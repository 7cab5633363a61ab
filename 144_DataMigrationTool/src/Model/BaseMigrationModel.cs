/*
 * Abstract base for migration models that holds the current single and multiple project selections
 * and exposes the two data stores held by MainModel.Instance.
 */
using System;
using System.Collections.ObjectModel;
using DataMigrationTool.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;


namespace DataMigrationTool.Model
{
    public abstract class BaseMigrationModel
    {
        #region Callbacks

        /// <summary>
        /// Static, so a single callback is shared by every subclass; it is null until assigned.
        /// </summary>
        public static Action RefreshUi;

        #endregion

        #region Fields

        internal MigrationRow SelectedProject { get; set; }
        internal ObservableCollection<MigrationRow> SelectedProjects { get; set; }

        public IXm8State Xm8State28 => MainModel.Instance.Xm8State28;
        public IXm8State Xm8State29 => MainModel.Instance.Xm8State29;

        #endregion

        #region Constructors

        protected BaseMigrationModel()
        {
            SelectedProjects = new ObservableCollection<MigrationRow>();
        }

        #endregion
    }
}
