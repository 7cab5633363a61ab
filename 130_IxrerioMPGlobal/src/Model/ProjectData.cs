/*
 * Plain mutable holder of a project name and its profile's name and code.
 */
namespace Ixrerio.MP.Global.Model
{
	public class ProjectData
	{
		#region * Properties *
		
		public string ProjectName
		{
			get;
			set;
		}
	
		public string ProfileName
		{
			get;
			set;
		}
		
		public string ProfileCode
		{
			get;
			set;
		}
		
		#endregion
	}
}
