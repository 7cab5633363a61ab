using System.Threading;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
	/// <summary>
	/// Adds atomic functionality to boolean to make code threadsafe.
	/// using a method because a property makes the code hard to read
	/// </summary>
	public class AtomicBoolean
	{
		private int _isSet;

		/// <summary>
		/// default constructor to create the atomic boolean class.
		/// </summary>
		public AtomicBoolean()
		{
			_isSet = 0;
		}

		/// <summary>
		/// Constructor that allows you to set the starting value of the atomic boolean.
		/// </summary>
		/// <param name="value">The value of the boolean to use.</param>
		public AtomicBoolean(bool value)
		{
			_isSet = value ? 1 : 0;
		}

		/// <summary>
		/// Will test the current atomic boolean and return it, then change it atomically.
		/// </summary>
		/// <param name="value">This is what we want to set the value to.</param>
		/// <returns>This is the previous value of the atomic boolean.</returns>
		public bool TestAndSet(bool value)
		{
			// The swap happens only when the stored value is the opposite of value. Either way the
			// prior value comes back, so a false result from TestAndSet(true) means this caller
			// made the change.
			int expected = value ? 1 : 0;
			int destination = value ? 0 : 1;
			int original = Interlocked.CompareExchange(ref _isSet, expected, destination);
			return original != 0;
		}

		/// <summary>
		/// Gets and sets the value of this atomic boolean.
		/// </summary>
		public bool Value
		{
			get { return _isSet != 0; }
			// A plain read and write, outside the compare-and-swap, so it does not order with
			// TestAndSet.
			set { _isSet = value ? 1 : 0; }
		}
	}
}
