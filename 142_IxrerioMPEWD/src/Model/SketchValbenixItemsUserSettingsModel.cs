/*
 * Carries the filter collection for the sketch user-settings screen. It forwards sketch messages
 * to the workspace given at construction and does nothing when that workspace is null.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Sys.Windows;
using Sketch.Interface;

namespace Ixrerio.MP.EWD.Model
{
    public class SketchValbenixItemsUserSettingsModel : IModel
    {
        private ISketchWorkspace _sketchWorkspace;

        public SketchValbenixItemsUserSettingsModel(ISketchWorkspace wrksp)
        {
            // Filters begins as an empty collection.
            Filters = new ObservableCollection<ValbenixItemActionItemFilter>();
            _sketchWorkspace = wrksp;
        }

        public ObservableCollection<ValbenixItemActionItemFilter> Filters { get; set; }

        public void SendSketchMessage(MESSAGE_ID msg, List<object> data)
        {
            _sketchWorkspace?.SendSketchMessage(msg, data);
        }
    }
}
