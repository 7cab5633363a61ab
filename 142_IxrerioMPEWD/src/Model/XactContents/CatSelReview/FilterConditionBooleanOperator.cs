/*
 * Two ways to join filter conditions; And is zero, the default.
 */
namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview {
	public enum FilterConditionBooleanOperator {
		And,
		Or
	}
}
