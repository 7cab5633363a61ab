/*
 * Holds a primary and a secondary sort property name and a direction. CopyFrom overwrites all
 * three from another instance and does nothing when given null.
 */
namespace Shared.Models
{
	public class SortCriteria
	{
		public virtual string PropertyNameToSortOn { get; set; }
		public string SecondaryPropertyNameToSortOn { get; set; }
		public SortDirection Direction { get; set; }

        public virtual void CopyFrom(SortCriteria other)
        {
            if(other != null)
            {
                this.PropertyNameToSortOn = other.PropertyNameToSortOn;
                this.SecondaryPropertyNameToSortOn = other.SecondaryPropertyNameToSortOn;
                this.Direction = other.Direction;
            }
        }
    }
}
