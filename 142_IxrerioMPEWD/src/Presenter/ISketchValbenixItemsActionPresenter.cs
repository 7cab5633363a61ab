using Sketch.Interface;
using System.Collections.Generic;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// Contract between the imagery items dialog and its presenter; the sizing values come from the
    /// WPF view, and the notify methods pass dialog state on to the sketch.
    /// </summary>
    public interface ISketchValbenixItemsActionPresenter
    {
        /// <summary>
        /// WPF UI needs to tell me how wide I should make the filter spacer columns.
        /// As I need them to take up all available space in the control
        /// </summary>
        double SpacerWidth { get; }

        /// <summary>
        /// WPF UI needs to tell me where filter spacer columns minimal width is.
        /// I ask it when measuring the necessary size
        /// </summary>
        double SpacerMinWidth { get; }

        /// <summary>
        /// Similar to SpacerWidth. This is what the controls are actually in.
        /// </summary>
        double DropdownWidth { get; }

        /// <summary>
        /// Similar to SpacerWidth. This is what the labels are actually in.
        /// </summary>
        double LabelWidth { get; }

        /// <summary>
        /// Used to prevent certain actions when in read-only mode. Planned only for the tooltip
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Used to prevent conflict resolution operation which can happen as a response of some operations
        /// </summary>
        bool NeverResolveConflict { get; set; }

        /// <summary>
        /// Allows a sketch reduction operation to be called from a place not related to the button
        /// in the WPF dialog
        /// </summary>
        void DoReduceSelection(List<int> ids);

        /// <summary>
        /// Allows for a generic call to the sketch to inform it of the current state of the dropdown
        /// and all the options being used in this dialog instance
        /// </summary>
        void NotifySketchOfOptionChange(string name, object value);

        /// <summary>
        /// Sends a request to the sketch to request the sketch to attempt to set the value of a particular
        /// numeric/age answer. The sketch does have the ability to reject the attempt and can execute this
        /// from any location
        /// </summary>
        void NotifySketchOfNumericOrAgeInputChange(string name, string text);

        /// <summary>
        /// A filter can invoke this to lock in the conflict resolution choice locally
        /// </summary>
        void NotifySketchOfConflictResChoice(bool yes);

        /// <summary>
        /// A filter can invoke this to tell the sketch whether it was collapsed or expanded
        /// </summary>
        void NotifySketchOfFilterCollapse(string filterName, bool collapsed);

        /// <summary>
        /// WPF Dialog wants present to set the focus specifically onto the sketch workspace 
        /// control. Event though we are a stand alone floating dialog window, apparently we
        /// do not get the focus in the workspace, thus we need this.
        /// </summary>
        void SetFocusToWorkspace();

        /// <summary>
        /// From the Add button click to the Cancel, the Workspace needs an update of the current state
        /// of the dialog. This is the primary means of communicating that
        /// </summary>
        void SendSketchMessage(MESSAGE_ID msg, List<object> data = null);
    }
}
