/*
 * Numbers the views, zero to five, that a ribbon tab's Tag holds.
 */
namespace Ixrerio.MP.EW.Model
{
	public enum View
	{
		ClaimInfo = 0,
		Sketch = 1,
		EstimateItems = 2,
		Contents = 3,
		Complete = 4,
		None = 5,
	}
}
