/*
 * Two-member contract: returns a header title string and initializes data without arguments.
 */
namespace Ixrerio.MP.EWD.ViewModel
{
	public interface IPreviousLossXm8ViewModel
	{
		string GetHeaderTitle();

		void InitializeDataFromPreviousLoss();
	}
}
