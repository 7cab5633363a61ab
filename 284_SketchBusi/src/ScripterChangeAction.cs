using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// Describes a single change reported by the script engine. What ObjectID and ChangedObjectIDs
    /// mean depends on TypeOfChange, as the enum comments describe.
    /// </summary>
    public class ScripterChangeAction
    {
        public enum ChangeType
        {
            ObjectRemoved, // ObjectID is set to removed object...ChangedObjectIDs are the item's parents
            ObjectAdded, // ObjectID is set to added object...ChangedObjectIDs are the item's parents
            TypeChanged, // ObjectID is set to Type...ChangedObjectIDs are the parents of Type when changed. The items added when going to new type are not included.
            AnswerAddedOrChanged, // ObjectID is set to ouput item...ChangedObjectIDs is set to input items if any...Reason can be used to distinguish from SetByUser, Default, etc...QuestionName matches to output item, Answer=new value
            AnswerRemoved, // ObjectID is set to ouput item...ChangedObjectIDs is set to input items if any...Reason can be used to distinguish from SetByUser, Default, etc...QuestionName matches to output item, Answer=new value
            AnswerIsObsolete, // ObjectID is set to ouput item...ChangedObjectIDs is set to input items if any...Reason can be used to distinguish from SetByUser, Default, etc...QuestionName matches to output item, Answer=new value
            AnswerConfirmed, // ObjectID is set to ouput item...ChangedObjectIDs is set to input items if any...QuestionName matches to output item, Answer=new value
            ObjectSelected, // ObjectID is set to selected item...ChangedObjectIDs are parents
            ObjectUnselected, // ObjectID is set to unselected item...ChangedObjectIDs are parents
            RefreshDisplayFinished, // ChangedObjectIDs is set to all of the ids that had display updated
            RefreshOutputFinished, // ChangedObjectIDs is set to all of the ids that had output updated
            /// <summary>
            /// Marks the end of a counted batch of changes rather than a change to any object.
            /// </summary>
            OperationFinished, // operation for which we've been counting changes is done, stop counting
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            ResetEvent,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            BeforeAction,
            AfterAction,
            BeforeQuestion,
            AfterQuestion,
            Undo,
        };
        public enum ReasonType
        {
            PreviousValueNoLongerValid, // triggered when an current answer becomes obsolete 
            SettingDefault, // triggered when the answer is automatically set to the default
            SetByUser, // triggered when the answer is manually set by the user, SetAnswer
            SetFromScript, // triggered when the answer is manually set by the script engine
            FromObjectAdded, // triggered due to an object being added, which then adds additional output question items
            /// <summary>
            /// ChangedOnSelection and Reset share the same description here, so callers have to
            /// tell them apart by the enum value itself.
            /// </summary>
            ChangedOnSelection, // triggered by when an answer is removed or added or had its value changed
            Reset, // triggered by when an answer is removed or added or had its value changed
            UndoRedo, // triggered by an Undo or Redo operation
        }
        /// <summary>
        /// The setters are internal, so code outside this assembly can read these values but not
        /// change them.
        /// </summary>
        public ChangeType TypeOfChange { get; internal set; }
        public ReasonType Reason { get; internal set; }
        public long ObjectID { get; internal set; }
        public string QuestionName { get; internal set; }
        public string Answer { get; internal set; }
        public string PreviousAnswer { get; internal set; }
        public string ExternalSerializedData { get; internal set; }
        /// <summary>
        /// This may hold the parents, the inputs, or the refreshed IDs, depending on TypeOfChange.
        /// </summary>
        public ICollection<long> ChangedObjectIDs { get; internal set; }

    }
}
