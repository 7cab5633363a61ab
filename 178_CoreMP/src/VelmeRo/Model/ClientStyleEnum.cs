using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.MP.VelmeRo;
using Core.Sys;

namespace Core.MP.VelmeRo.Model
{
	/// <summary>
	/// Dialog client styles; StatusOnly shows progress without the item list.
	/// </summary>
	public enum ClientStyleEnum{Normal, NormalAutoClose, StatusOnly,
		// Named by 142 (Ixrerio.MP.EWD: the XactContents price-list request), which no version of the enum held; added at the end, no number moved.
		WindowsSmallMinimizedSuppressUI,
		// Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
		CommandCenter,
		// Named by 107 (Ixrerio.App.Helper: the latch and first-time licence connections), which no version of the enum held; added at the end, no number moved.
		WrongPassword, SimpleLicenseWorkflow,
		// Named by 149 (Ixrerio.UI.EWD: the contents collaboration's connection), which no version of the enum held; added at the end, no number moved.
		Wpf}
}
