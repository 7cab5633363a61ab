/*
 * Base for settings classes. It holds the IXm8State and saves its device settings document after
 * each change, or once at the end of PerformBatchChange.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public abstract class DeviceSettingsBase
    {
        protected DeviceSettingsDoc _deviceSettingsDoc;

        protected DeviceSettingsDoc DeviceSettingsDoc
        {
            get { return _deviceSettingsDoc ?? (_deviceSettingsDoc = Xm8State.DeviceSettings); }
        }

        public IXm8State Xm8State { get; set; }

        protected bool SaveAfterEveryChange = true;

        protected DeviceSettingsBase(IXm8State xm8State)
        {
            Xm8State = xm8State;
        }

        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Cannot be nested: an inner call's finally turns saving back on and saves early. The
        /// finally also saves when the action throws.
        /// </summary>
        public void PerformBatchChange(Action action)
        {
            SaveAfterEveryChange = false;
            try
            {
                SysAction.RunAction(action);
            }
            finally
            {
                SaveAfterEveryChange = true;
                Save();
            }
        }

        /// <summary>
        /// Returns false without saving when there is no state or a batch is running; otherwise it
        /// returns the result of SaveDeviceSettingsDoc and discards its error text.
        /// </summary>
        protected bool Save()
        {
            if (Xm8State == null || !SaveAfterEveryChange)
            {
                return false;
            }
            string error;
            return Xm8State.SaveDeviceSettingsDoc(out error);
        }
    }
}
