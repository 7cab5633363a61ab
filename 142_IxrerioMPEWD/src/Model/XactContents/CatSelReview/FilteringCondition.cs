/*
 * Sixteen filter tests, numbered zero to fifteen; many pair with a negation, such as Contains and
 * DoesNotContain.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview {
	public enum FilteringCondition {
		IsEqualTo,
		IsNotEqualTo,
		BeginsWith,
		EndsWith,
		Contains,
		DoesNotContain,
		IsContainedIn,
		IsNotContainedIn,
		IsEmpty,
		IsNotEmpty,
		IsLessThan,
		IsLessThanOrEqualTo,
		IsGreaterThan,
		IsGreaterThanOrEqualTo,
		IsNull,
		IsNotNull
	}
}
