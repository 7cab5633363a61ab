/*
 * Keeps a sort-field enum and the base class's sort property name in step, so setting either one
 * updates the other through the two mapping methods.
 */
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class ProjectSortCriteria : SortCriteria
    {
        /// <summary>
        /// Mirrors the base property name and is changed only through the two setters below.
        /// </summary>
        private EstimateOrderByEnum _projectFieldToSortOn;

        public EstimateOrderByEnum ProjectFieldToSortOn
        {
            get { return _projectFieldToSortOn; }

            set
            {
                _projectFieldToSortOn = value;
                // Writes the base property directly rather than through the override, so the enum
                // stays as given. Going through the override would map NameReverse to ProjectName
                // and then back to Name, losing the reverse order.
                base.PropertyNameToSortOn = CellIdentifierStringFromOrderByEnum(value);
            }
        }

        public override string PropertyNameToSortOn
        {
            get {return base.PropertyNameToSortOn;}

            set
            {
                base.PropertyNameToSortOn = value;
                _projectFieldToSortOn = OrderByEnumFromCellIdentifier(value);
            }
        }

        /// <summary>
        /// Enum values without a case here give an empty name.
        /// </summary>
        private string CellIdentifierStringFromOrderByEnum(EstimateOrderByEnum theSortField)
        {
            switch (theSortField)
            {
                case EstimateOrderByEnum.Name:
                case EstimateOrderByEnum.NameReverse:
                    return ProjectName;
                
                case EstimateOrderByEnum.ClaimNumber:
                    return ClaimNumber;

                case EstimateOrderByEnum.Created:
                    return CreationDate;

                case EstimateOrderByEnum.ModifyDate:
                    return ProjectLastModified;

                case EstimateOrderByEnum.Description:
                    return InsuredName;
            }
            return string.Empty;
        }

        /// <summary>
        /// The case labels are the same name constants returned above; an unrecognised name,
        /// including an empty one, maps to Default.
        /// </summary>
        private EstimateOrderByEnum OrderByEnumFromCellIdentifier(string sortCriteria)
        {
            switch (sortCriteria)
            {
                case ProjectName:
                    return EstimateOrderByEnum.Name;

                case InsuredName:
                    return EstimateOrderByEnum.Description;

                case ClaimNumber:
                    return EstimateOrderByEnum.ClaimNumber;

                case CreationDate:
                    return EstimateOrderByEnum.Created;

                case ProjectLastModified:
                    return EstimateOrderByEnum.ModifyDate;
            }

            return EstimateOrderByEnum.Default;
        }
    }
}
