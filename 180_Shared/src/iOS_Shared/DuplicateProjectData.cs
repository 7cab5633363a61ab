/*
 * Pairs an error message with a project GUID, and neither property is set here.
 */
using Sketch.Interface;


namespace iOS_Shared
{
	public class DuplicateProjectData
	{
		public string ErrorMessage
		{
			get;
			set;
		}

		public string ProjectGUID
		{
			get;
			set;
		}
	}
}
