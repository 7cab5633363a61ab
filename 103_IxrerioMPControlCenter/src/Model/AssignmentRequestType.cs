namespace Ixrerio.MP.ControlCenter.Model
{
    /// <summary>
    /// Describes a type of assignment request that can be made
    /// </summary>
    public class AssignmentRequestType
    {
        /// <summary>
        /// The description to display for the request type
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Flag that denotes whether the request type is for collaboration
        /// </summary>
        public bool IsCollaboration { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignmentRequestType"/> class with a given description and IsCollaboration
        /// </summary>
        /// <param name="description">Description of the request type</param>
        /// <param name="isCollab">IsCollaboration of the request type</param>
        public AssignmentRequestType(string description, bool isCollab)
        {
            // This is a plain data holder with no checks; a null description is stored as given.
            this.Description = description;
            this.IsCollaboration = isCollab;
        }
    }
}
