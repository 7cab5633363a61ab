// Stand-in for MVC#'s configuration (MVCSharp.Core.Configuration and its Tasks and Views namespaces), for the
// quality agent (044): which views manager a task uses, the [IPoint] attribute that binds a task's view name
// to its controller type, and the exception thrown when a view name has no view class.
using System;

namespace MVCSharp.Core.Configuration
{
	/// <summary>Settings a tasks manager starts tasks with: the views manager type each task gets.</summary>
	public class MVCConfiguration
	{
		public Type ViewsManagerType { get; set; }
	}
}

namespace MVCSharp.Core.Configuration.Tasks
{
	/// <summary>
	/// Marks a task's string constant as an interaction point: the constant's value is a view name, the
	/// controller type serves that view; a common target can be navigated to from any view.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class IPointAttribute : Attribute
	{
		public IPointAttribute(Type controllerType)
		{
			ControllerType = controllerType;
		}

		public Type ControllerType { get; private set; }
		public bool IsCommonTarget { get; set; }
	}
}

namespace MVCSharp.Core.Configuration.Views
{
	/// <summary>Thrown when no view class is registered for a view name of the task.</summary>
	public class ViewInfoNotFoundException : Exception
	{
		public ViewInfoNotFoundException(string viewName)
			: base("No view is registered for \"" + viewName + "\".")
		{
		}
	}
}
