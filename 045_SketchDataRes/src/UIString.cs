/*
 * Resolves markup-extension keys through RC.GetStr.
 */
namespace Sketch.Data.Res
{
	public class UIString : SktUIStringBase
	{
		public UIString(string key) : base(key) { }
		public UIString() {}

		protected override string GetString(string key) => RC.GetStr(key);
	}
}
