namespace Core.Busi
{
	/// <summary>
	/// The help (RealTTrain) logic that RealTTrainBusi implements. The tree lacks this interface;
	/// it holds the one instance member RealTTrainBusi declares.
	/// </summary>
	public interface IRealTTranBusinessLogic
	{
		string CurrentCulture { get; }
	}
}
