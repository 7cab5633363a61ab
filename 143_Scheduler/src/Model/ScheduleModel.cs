/*
 * Holds the scheduler's shared data for the presenter: the state object, the tables and four
 * TimerSettingDoc instances, two of them named as originals. Each property reads or writes its own
 * backing field, except DataXferbackupPath, which has no field and passes straight through to the
 * state's instance settings.
 */
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;

namespace Scheduler.Model
{
    public class ScheduleModel : Core.Sys.IModel
    {
        #region Member variables
        private IXm8State _xm8State;
        private Xm8Tables _xm8Tables;
        private TimerSettingDoc _xNetsettingDoc;
        private TimerSettingDoc _bksettingDoc;
        private TimerSettingDoc _origXnetDoc;
        private TimerSettingDoc _origBkDoc;
        #endregion

        #region Public properties
        public IXm8State Xm8State
        {
            get { return _xm8State; }
            set { _xm8State = value; }
        }

        public Xm8Tables Xm8Tbls
        {
            get { return _xm8Tables; }
            set { _xm8Tables = value; }
        }

        public TimerSettingDoc XNetSettingDoc
        {
            get { return _xNetsettingDoc; }
            set { _xNetsettingDoc = value; }
        }

        public TimerSettingDoc BKSettingDoc
        {
            get { return _bksettingDoc; }
            set { _bksettingDoc = value; }
        }

        public TimerSettingDoc OrigXnetSettingDoc
        {
            get { return _origXnetDoc; }
            set { _origXnetDoc = value; }
        }

        public TimerSettingDoc OrigBKSettingDoc
        {
            get { return _origBkDoc; }
            set { _origBkDoc = value; }
        }

        public string DataXferbackupPath
        {
            // The state is cast to ICoreState on every get and set. A state that does not
            // implement that interface throws InvalidCastException, and a null state throws
            // NullReferenceException.
            get { return ((ICoreState)_xm8State).InstanceSettings.DataXferbackupPath; }
            set { ((ICoreState)_xm8State).InstanceSettings.DataXferbackupPath = value; }
        }
        #endregion
    }
}
