/*
 * Full project document: the base metadata plus key dates, the policy and the root group of line
 * items.
 */
using System;
using Ixrerio.Models.Projects;
using Ixrerio.Search.Models.Projects.Items;

namespace Ixrerio.Search.Models.Projects
{
    public class Project : ProjectMetadata
    {
        /// <summary>
        /// Each date is nullable, so an unknown date stays null instead of taking a default
        /// DateTime.
        /// </summary>
        public DateTime? DateOfLoss { get; set; }
        public DateTime? DateReceived { get; set; }
        public DateTime? DateEntered { get; set; }
        public DateTime? DateInspected { get; set; }
        public ProjectPolicy Policy { get; set; }
        public ProjectGroup LineItems { get; set; }
    }
}
