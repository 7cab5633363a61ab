/*
 * Holds one collaboration line for data binding. Identity, room, description, cost, quantity and
 * age are plain properties. Note raises change notifications for itself and for the two flags
 * computed from it. Backup copies every property into a private snapshot. Revert restores from
 * that snapshot and then drops it, while Commit only drops it, so an edit can be undone only if
 * Backup was called before it. The extension class lets PropertyChanged be raised without a null
 * check at each call site.
 */
using System;
using System.ComponentModel;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration
{
    public class CollaborationItemViewModel : ICollaborationNoteViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshot taken by Backup. While it is null there is no pending edit, and Revert does
        /// nothing.
        /// </summary>
        private CollaborationItemViewModel _backup = null;
        private string _note;

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get; set; }

        public int Number { get; set; }

        public string Room { get; set; }

        public int RoomID { get; set; }

        public string Description { get; set; }

        public double ReportedCost { get; set; }

        public double Qty { get; set; }

        public double Age { get; set; }

        public bool HasNote
        {
            get
            {
                // Null and empty notes both count as having no note, but a note of only whitespace
                // counts as a note.
                return !String.IsNullOrEmpty(this.Note);
            }
        }

        public bool DoesNotHaveNote
        {
            get
            {
                return !this.HasNote;
            }
        }

        public string AddNoteLinkText
        {
            get
            {
                return RS.ADD_NOTE;
            }
        }

        public string Note
        {
            get
            {
                return this._note;
            }
            set
            {
                // HasNote and DoesNotHaveNote have no setters and are computed from Note, so the
                // three notifications keep bindings to all of them current.
                this._note = value;
                this.OnChange("Note");
                this.OnChange("HasNote");
                this.OnChange("DoesNotHaveNote");
            }
        }

        private void OnChange(string propertyName)
        {
            this.PropertyChanged.Notify(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Backup()
        {
            // Each call replaces any earlier snapshot, so calling Backup twice loses the values
            // from the first call.
            this._backup = new CollaborationItemViewModel();
            this._backup.ID = this.ID;
            this._backup.Number = this.Number;
            this._backup.Room = this.Room;
            this._backup.RoomID = this.RoomID;
            this._backup.Description = this.Description;
            this._backup.ReportedCost = this.ReportedCost;
            this._backup.Qty = this.Qty;
            this._backup.Age = this.Age;
            this._backup.Note = this.Note;
        }

        public void Commit()
        {
            this._backup = null;
        }

        public void Revert()
        {
            if(this._backup != null)
            {
                // Only the Note assignment raises PropertyChanged here. The other restored values
                // reach a bound view only when it reads them again.
                this.ID = this._backup.ID;
                this.Number = this._backup.Number;
                this.Room = this._backup.Room;
                this.RoomID = this._backup.RoomID;
                this.Description = this._backup.Description;
                this.ReportedCost = this._backup.ReportedCost;
                this.Qty = this._backup.Qty;
                this.Age = this._backup.Age;
                this.Note = this._backup.Note;

                // Dropping the snapshot turns a second Revert into a no-op until Backup runs
                // again.
                this._backup = null;
            }
        }
    }

    public static class PropertyChangedEventHandlerExtensions
    {
        public static void Notify(this PropertyChangedEventHandler propertyChangedEvent, object sender, PropertyChangedEventArgs e)
        {
            // The handler arrives as a parameter, so a subscriber removed after this check cannot
            // turn it null before the call.
            if (propertyChangedEvent != null)
            {
                propertyChangedEvent(sender, e);
            }
        }
    }
}
