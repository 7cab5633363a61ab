/*
 * Declares one yes-or-no test applied to a non-generic collection.
 */
namespace Core.Busi {
	public interface ICollectionEvaluator {
		bool Evaluate(System.Collections.ICollection collection);
	}
}
