// Stand-in for MVC#'s controller and view contracts (MVCSharp.Core, MVCSharp.Core.Views), for the quality
// agent (044): a controller belongs to one task and one view; a view knows its name and its controller.
namespace MVCSharp.Core
{
	using MVCSharp.Core.Tasks;
	using MVCSharp.Core.Views;

	/// <summary>The controller of one view of a task.</summary>
	public interface IController
	{
		ITask Task { get; set; }
		IView View { get; set; }
	}

	/// <summary>Keeps the task and the view it is given; subclasses override the setters to react.</summary>
	public class ControllerBase : IController
	{
		private ITask _task;
		private IView _view;

		public virtual ITask Task
		{
			get { return _task; }
			set { _task = value; }
		}

		public virtual IView View
		{
			get { return _view; }
			set { _view = value; }
		}
	}
}

namespace MVCSharp.Core.Views
{
	using MVCSharp.Core;

	/// <summary>A view: its name within the task and the controller it sends user actions to.</summary>
	public interface IView
	{
		IController Controller { get; set; }
		string ViewName { get; set; }
	}

	/// <summary>Creates and activates the views of one task by name.</summary>
	public interface IViewsManager
	{
		MVCSharp.Core.Tasks.Navigator Navigator { get; set; }
		void ActivateView(string viewName);
	}
}
