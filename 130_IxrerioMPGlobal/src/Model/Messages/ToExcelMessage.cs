/*
 * Immutable payload naming a grid object to export and an unbound flag, both fixed at
 * construction.
 */
namespace Ixrerio.MP.Global.Model.Messages
{
	public class ToExcelMessage
	{
		public object Grid
		{
			get;
			private set;
		}
		
		public bool Unbound
		{
			get;
			private set;
		}
		
		public ToExcelMessage(object grid, bool unbound)
		{
			Grid = grid;
			Unbound = unbound;
		}
	}
}
