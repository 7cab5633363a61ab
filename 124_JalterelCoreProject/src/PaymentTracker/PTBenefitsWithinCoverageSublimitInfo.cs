/*
 * Holds an identifier with a single limit and an aggregate limit, each a plain field read and
 * written through a property with no checks.
 */
namespace Jalterel.Core.Project.PaymentTracker
{
	public class PTBenefitsWithinCoverageSublimitInfo
	{
		private int _id;
		private double _singleLimit;
		private double _aggregateLimit;

		public int ID { get { return _id; } set { _id = value; } }
		public double SingleLimit { get { return _singleLimit; } set { _singleLimit = value; } }
		public double AggregateLimit { get { return _aggregateLimit; } set { _aggregateLimit = value; } }
	}
}
