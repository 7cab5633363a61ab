/*
 * Wraps vacation documents for binding. VacationsContainerModel turns each VacationDoc of a
 * VacationsDoc into a ResourceVacation, keeps them in an observable collection and passes its
 * read-only flag to every item. ResourceVacation shows the start and stop of its document as
 * separate date and time properties. Each setter rebuilds the stored value from one part of the
 * new value and the other part of the old one, writes it back to the wrapped VacationDoc and
 * raises PropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    /// <summary>
    /// Data Model for Resource Vacations
    /// </summary>
    public class VacationsContainerModel : ResourcesBaseModel
    {
        /// <summary>
        /// Created on first read, and created again if null was assigned, so the getter never
        /// returns null.
        /// </summary>
        private ObservableCollection<ResourceVacation> _vacations;
        public ObservableCollection<ResourceVacation> VacationCollection 
        { 
            [NotNull]
            get
            {
                if (_vacations == null)
                {
                    _vacations = new ObservableCollection<ResourceVacation>();
                }

                return _vacations;
            }
            [NotNull]
            set { _vacations = value; }
        }

        public VacationsContainerModel(
            [NotNull] IXm8State xm8State,
            [NotNull] VacationsDoc vacations,
            bool readOnly)
        {
            Xm8State = xm8State;
            ReadOnly = readOnly;

            // Each wrapper gets the same read-only flag as the container; IsReadOnly is set in the
            // initializer right after the document is attached.
            foreach (VacationDoc vacationDoc in vacations)
            {
                VacationCollection.Add(
                    new ResourceVacation(vacationDoc){IsReadOnly = readOnly});
            }
        }
    }

    public class ResourceVacation : INotifyPropertyChanged
    {
        #region Members

        private string _timeOffCounter;
        private bool _isReadOnly;
        private VacationDoc _vacationDoc;

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void OnChange(
            [NotNull] string propertyName)
        {
            var handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Command Properties

        /// <summary>
        /// Left null by the constructor; it has to be assigned from outside before a binding can
        /// run it.
        /// </summary>
        private ICommand _cmdRemoveVacation;
        public ICommand RemoveVacationCommand
        {
            [NotNull]
            get { return _cmdRemoveVacation; }
            [NotNull]
            set { _cmdRemoveVacation = value; }
        }

        #endregion

        #region Constructors

        public ResourceVacation([NotNull]VacationDoc vacationDoc)
        {
            VacationDocument = vacationDoc;
        }

        #endregion

        #region Public Properties

        public string LabelCounter
        {
            [NotNull]
            get { return _timeOffCounter; }
            [NotNull]
            set
            {
                _timeOffCounter = value;
                OnChange("LabelCounter");
            }
        }

        /// <summary>
        /// Changing the day keeps the existing start time: with Start at 09:30:00, picking a new
        /// day stores that day at 09:30:00. Sub-second parts are dropped, because only hour, minute
        /// and second are carried over.
        /// </summary>
        public System.DateTime VacationStartDate
        {
            [NotNull]
            get { return VacationDocument.Start.DateTime; }
            [NotNull]
            set 
            {
                var newDateTime = new System.DateTime(
                    value.Year, 
                    value.Month, 
                    value.Day, 
                    VacationDocument.Start.Hour, 
                    VacationDocument.Start.Minute, 
                    VacationDocument.Start.Second);

                VacationDocument.Start = new XWDateTime(newDateTime, SaveFormat.Date);
                OnChange("VacationStartDate");
            }
        }


        /// <summary>
        /// The reverse of VacationStartDate: it keeps the stored day and takes only hour, minute
        /// and second from the value, so a value of 14:15:00 moves the start to 14:15:00 on the
        /// same day.
        /// </summary>
        public XWDateTime VacationStartTime
        {
            [NotNull]
            get { return VacationDocument.Start; }
            [NotNull]
            set 
            {
                var newDateTime = new System.DateTime(
                    VacationDocument.Start.Year,
                    VacationDocument.Start.Month,
                    VacationDocument.Start.Day,
                    value.Hour,
                    value.Minute,
                    value.Second);
                
                VacationDocument.Start = new XWDateTime(newDateTime, SaveFormat.Date);
                OnChange("VacationStartTime");
            }
        }

        /// <summary>
        /// Same rebuild as VacationStartDate, applied to Stop: the new day keeps the stop's time of
        /// day.
        /// </summary>
        public System.DateTime VacationEndDate
        {
            [NotNull]
            get { return VacationDocument.Stop.DateTime; }
            [NotNull]
            set
            {
                var newDateTime = new System.DateTime(
                    value.Year,
                    value.Month,
                    value.Day,
                    VacationDocument.Stop.Hour,
                    VacationDocument.Stop.Minute,
                    VacationDocument.Stop.Second);

                VacationDocument.Stop = new XWDateTime(newDateTime, SaveFormat.Date);
                OnChange("VacationEndDate");
            }
        }

        /// <summary>
        /// Keeps the stop's day and replaces only its time of day, as VacationStartTime does for
        /// Start.
        /// </summary>
        public XWDateTime VacationEndTime
        {
            [NotNull]
            get { return VacationDocument.Stop; }
            [NotNull]
            set
            {
                var newDateTime = new System.DateTime(
                    VacationDocument.Stop.Year,
                    VacationDocument.Stop.Month,
                    VacationDocument.Stop.Day,
                    value.Hour,
                    value.Minute,
                    value.Second);
                VacationDocument.Stop = new XWDateTime(newDateTime, SaveFormat.Date);
                OnChange("VacationEndTime");
            }
        }

        /// <summary>
        /// Reads and writes AllDay on the document directly; the start and stop values are not
        /// adjusted when it changes.
        /// </summary>
        public bool IsAllDay
        {
            [NotNull]
            get { return VacationDocument.AllDay; }
            [NotNull]
            set
            {
                VacationDocument.AllDay = value;
                OnChange("IsAllDay");
            }
        }

        /// <summary>
        /// Plain flag: setting it after construction raises no PropertyChanged.
        /// </summary>
        public bool IsReadOnly
        {
            [NotNull]
            get { return _isReadOnly; }
            [NotNull]
            set { _isReadOnly = value; }
        }

        /// <summary>
        /// Raises a change only for VacationDocument itself, not for the date, time and all-day
        /// properties that read from it.
        /// </summary>
        public VacationDoc VacationDocument 
        {
            [NotNull]
            get { return _vacationDoc; }
            [NotNull]
            set 
            {
                _vacationDoc = value;
                OnChange("VacationDocument");
            }
        }
        #endregion
    }
}
