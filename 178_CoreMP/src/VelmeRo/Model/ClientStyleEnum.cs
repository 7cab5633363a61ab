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
	public enum ClientStyleEnum{Normal, NormalAutoClose, StatusOnly}
}
