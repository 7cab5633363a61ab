/*
 * Keeps a cloud project list's sort field in two linked forms, an EstimateOrderByEnum value and
 * the base class's property-name string. Setting either property rewrites the other through a pair
 * of switch-based mappings, so callers may set the sort by enum or by name and both stay in step.
 */
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class CloudProjectSortCriteria : ProjectSortCriteria
    {
        /// <summary>
        /// Enum half of the pair; it is written only by the two setters below, so it matches the
        /// base string.
        /// </summary>
        private EstimateOrderByEnum _projectFieldToSortOn;
        public EstimateOrderByEnum ProjectFieldToSortOn
        {
            get
            {
                return _projectFieldToSortOn;
            }
            set
            {
                _projectFieldToSortOn = value;
                // Writes base.PropertyNameToSortOn directly rather than this class's override, so
                // the string is not mapped back to the enum again; an enum value with no case here
                // leaves the base string empty.
                base.PropertyNameToSortOn = IdentifierStringFromOrderByEnum(value);
            }
        }

        public override string PropertyNameToSortOn
        {
            get
            {
                return base.PropertyNameToSortOn;
            }

            set
            {
                base.PropertyNameToSortOn = value;
                // A string that matches none of the cases below sets the enum to Unknown.
                _projectFieldToSortOn = OrderByEnumFromIdentifier(value);
            }
        }

        /// <summary>
        /// Maps each listed enum value to the matching base-class name constant; Address maps to
        /// the ProjectCode name.
        /// </summary>
        private string IdentifierStringFromOrderByEnum(EstimateOrderByEnum theSortField)
        {
            switch (theSortField)
            {
                case EstimateOrderByEnum.Address:
                    return ProjectCode;

                case EstimateOrderByEnum.ProjectName:
                    return ProjectName;

                case EstimateOrderByEnum.ClaimNumber:
                    return ClaimNumber;

                case EstimateOrderByEnum.CreationDate:
                    return CreationDate;

                case EstimateOrderByEnum.ProjectLastModified:
                    return ProjectLastModified;

                case EstimateOrderByEnum.InsuredName:
                    return InsuredName;

                case EstimateOrderByEnum.AppointmentDate:
                    return AppointmentDate;
            }
            return string.Empty;
        }

        private EstimateOrderByEnum OrderByEnumFromIdentifier(string sortCriteria)
        {
            switch (sortCriteria)
            {
                case ProjectName:
                    return EstimateOrderByEnum.ProjectName;
                case InsuredName:
                    return EstimateOrderByEnum.InsuredName;
                case ClaimNumber:
                    return EstimateOrderByEnum.ClaimNumber;
                case CreationDate:
                    return EstimateOrderByEnum.CreationDate;
                case ProjectLastModified:
                    return EstimateOrderByEnum.ProjectLastModified;
                case AppointmentDate:
                    return EstimateOrderByEnum.AppointmentDate;

            }

            return EstimateOrderByEnum.Unknown;
        }
    }
}
