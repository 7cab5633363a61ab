/*
 * Empty class with only a parameterless constructor; it holds no data.
 */
namespace Ixrerio.Data.ProjDoc {
	using Core.Sys;

	public class ProjectInfo {
		public ProjectInfo ()
		{
		}
	}
}
