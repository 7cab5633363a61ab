/*
 * Shows a received assignment as a row in the project list by reading through to the assignment
 * selection item. Code and date map to its stamp and time, and the claim, insured name, profile
 * and plan codes come from its property list.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using System;

namespace Shared.Models
{
    public class AssignmentProjectListDisplayItem : ProjectListDisplayItem
    {
        /// <summary>
        /// Built once in the constructor from the assignment's properties; the claim and profile
        /// setters write through it.
        /// </summary>
        private readonly PropertyList _properties;


        public override string InsuredName => _properties.GetValue(PropertyID.NAME_INSURED);

        public override string ProjectCode
        {
            // The project code is the assignment stamp, so it matches Stamp and the value passed
            // to the base constructor, and setting it changes the stamp.
            get => AssignmentItem.Stamp;
            set => AssignmentItem.Stamp = value;
        }

        public override string ProfileCode
        {
            get
            {
                // Read from the assignment's property list by property id.
                var profileCode = _properties.GetValue(PropertyID.PROFILE_CODE);
                return profileCode;
            }
            set => _properties.SetValue(PropertyID.PROFILE_CODE, value);
        }

        public override string ProjectGUID
        {
            get => string.Empty;
            set => throw new System.NotImplementedException();
        }


        public override string ClaimNumber
        {
            get => _properties.GetValue(PropertyID.CLAIM_NUMBER);
            set => _properties.SetValue(PropertyID.CLAIM_NUMBER, value);
        }

        public string Stamp => AssignmentItem.Stamp;

        public string To => AssignmentItem.To;
        public string From => AssignmentItem.From;
        public string User => AssignmentItem.User;
        public string CheckPointPLCode => _properties.GetValue(PropertyID.CHECKPOINT_PL_CODE);


        public override XWDateTime CreationDate
        {
            // The creation date is the assignment item's date and time, and setting it writes
            // there.
            get => AssignmentItem.DateTime;
            set => AssignmentItem.DateTime = value;
        }

        public AssignmentSmartObjectSelectionItem AssignmentItem { get; private set; }

        public override string JobType => throw new NotImplementedException("Job Type not supported on assignments list.");

        public override string Notes
        {
            // Notes set on this item take precedence; when none are set, the assignment's own
            // notes are shown.
            get => !string.IsNullOrEmpty(_fullNotes) ? _fullNotes : AssignmentItem.Notes;
            set => _fullNotes = value;
        }

        /// <summary>
        /// The stamp doubles as the base item's identifier, so the assignment item must be given
        /// here.
        /// </summary>
        public AssignmentProjectListDisplayItem(AssignmentSmartObjectSelectionItem assignmentItem) : base(assignmentItem.Stamp)
        {
            AssignmentItem = assignmentItem;
            _properties = new PropertyList(AssignmentItem.Properties);
        }
    }
}
