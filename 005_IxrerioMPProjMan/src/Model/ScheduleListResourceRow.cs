using System.ComponentModel;
using System.Windows.Input;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// One row in the per-resource qualification grid. Only IsQualified raises PropertyChanged, so
    /// the UI refreshes automatically for that column alone.
    /// </summary>
    public class ScheduleListResourceRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for IsQualified; its setter raises the change notification that a bound
        /// check box relies on.
        /// </summary>
        private bool _isQualified;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the qualified command.
        /// </summary>
        /// <value>
        /// The qualified command.
        /// </value>
        [NotNull]
        public ICommand QualifiedCommand { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is qualified.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is qualified; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool IsQualified { get { return _isQualified; } [NotNull] set { _isQualified = value; OnChange("IsQualified"); } }

        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        /// <value>
        /// The name of the resource.
        /// </value>
        [NotNull]
        public string ResourceName { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets the non working.
        /// </summary>
        /// <value>
        /// The non working.
        /// </value>
        [NotNull]
        public string NonWorking { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets a value indicating whether [on vacation].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [on vacation]; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool OnVacation { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is scheduled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is scheduled; otherwise, <c>false</c>.
        /// </value>
        [NotNull]
        public bool IsScheduled { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets the type of the tag.
        /// </summary>
        /// <value>
        /// The type of the tag.
        /// </value>
        [NotNull]
        public string TagType { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets the name of the tag.
        /// </summary>
        /// <value>
        /// The name of the tag.
        /// </value>
        [NotNull]
        public string TagName { get; [NotNull] set; }

        /// <summary>
        /// Gets or sets a value indicating whether [check box qualified is enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [check box qualified is enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool CheckBoxQualifiedIsEnabled { get; set; }

        /// <summary>
        /// Every other property is a plain auto-property, so changing them after the row is bound
        /// needs the row to be rebuilt or the grid refreshed.
        /// </summary>
        private void OnChange([NotNull] string propertyName)
        {
            // Raising without subscribers would throw, hence the null check; the handler is read
            // twice, so this is not guarded against a concurrent unsubscribe.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
