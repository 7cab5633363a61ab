/*
 * Lets the user edit the labels of the estimate's custom statuses. CustomStatuses copies each
 * CustomStatusDoc into a binding object the first time it is read. The OK command writes the
 * labels back by position, saves the instance settings, sends a grid refresh and closes the
 * window. CustomStatuses must have been read before OK runs, because the handler uses the cached
 * list directly.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class CustomStatusBindingObject
    {
        public CustomStatusBindingObject(CustomStatusDoc doc)
        {
            // A null doc leaves both the label and the color bytes null.
            if (doc != null)
            {
                this.StatusLabel = doc.StatusLabel;
                this.StatusColorBytes = doc.StatusColorBytes;
            }
        }

        public string StatusLabel { get; set; }

        public byte[] StatusColorBytes { get; set; }
    }

    public class EditCustomStatusViewModel
    {
        private readonly EstData _estData;
        private readonly CustomStatusDocContainer _customStatusDocs;
        private BatchObservableCollection<CustomStatusBindingObject> _customStatuses;

        public BatchObservableCollection<CustomStatusBindingObject> CustomStatuses
        {
            get
            {
                if (_customStatuses == null)
                {
                    _customStatuses = new BatchObservableCollection<CustomStatusBindingObject>();
                    foreach (CustomStatusDoc doc in _customStatusDocs)
                    {
                        _customStatuses.Add(new CustomStatusBindingObject(doc));
                    }
                }
                return _customStatuses;
            }
        }
        public RelayCommand OkCommand { get; set; }
        /// <summary>
        /// Run after the refresh message is sent, as the last step of the OK handler.
        /// </summary>
        public Action Close;

        public EditCustomStatusViewModel(EstData estData)
        {
            _estData = estData;
            _customStatusDocs = _estData.Xm8State.InstanceSettings.CustomStatuses;

            OkCommand = new RelayCommand(OkCommandHandler);
        }

        private void OkCommandHandler()
        {
            // Labels are matched by index, so the cached list must line up one to one with the
            // containers. Only labels are written back; colors are not.
            for (int i = 0; i < _customStatusDocs.Count; i++)
            {
                _customStatusDocs[i].StatusLabel = _customStatuses[i].StatusLabel;
            }
            

            // The grid refresh is sent once the save completes, whether or not it succeeded. The state
            // saves its instance settings synchronously, so the window closes after the save.
            string reason;
            _estData.Xm8State.SaveInstanceSettings(out reason);
            EstimateMessenger.GetMessenger(_estData).Send(new RefreshGridMessage());
            SysAction.RunAction(Close);
        }
    }
}
