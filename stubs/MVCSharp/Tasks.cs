// Stand-in for MVC#'s tasks (MVCSharp.Core.Tasks), for the quality agent (044): a tasks manager starts a task,
// reads its [IPoint] view names and controller types, gives it a navigator and a views manager, and calls
// OnStart. The navigator creates each view's controller once, on first use, activates the view through the
// views manager and then makes it the task's current view.
using System;
using System.Collections.Generic;
using System.Reflection;
using MVCSharp.Core;
using MVCSharp.Core.Configuration;
using MVCSharp.Core.Configuration.Tasks;
using MVCSharp.Core.Views;

namespace MVCSharp.Core.Tasks
{
	/// <summary>A task: a set of views with their controllers, and the one currently shown.</summary>
	public interface ITask
	{
		Navigator Navigator { get; set; }
		string CurrViewName { get; set; }
		void OnStart(object param);
	}

	/// <summary>Base of the application's tasks.</summary>
	public abstract class TaskBase : ITask
	{
		private string _currViewName;

		public Navigator Navigator { get; set; }

		public virtual string CurrViewName
		{
			get { return _currViewName; }
			set { _currViewName = value; }
		}

		public abstract void OnStart(object param);
	}

	/// <summary>Moves a task from view to view.</summary>
	public class Navigator
	{
		private readonly Dictionary<string, IPointAttribute> _iPoints;
		private readonly Dictionary<string, IController> _controllers = new Dictionary<string, IController>();

		internal Navigator(ITask task, IViewsManager viewsManager, Dictionary<string, IPointAttribute> iPoints)
		{
			Task = task;
			ViewsManager = viewsManager;
			_iPoints = iPoints;
			viewsManager.Navigator = this;
		}

		public ITask Task { get; private set; }
		public IViewsManager ViewsManager { get; private set; }

		/// <summary>
		/// Navigates to a view of the task that may be reached from the current one (here: a common target,
		/// or the current view itself).
		/// </summary>
		public void Navigate(string viewName)
		{
			IPointAttribute iPoint;
			if (!_iPoints.TryGetValue(viewName, out iPoint))
			{
				throw new ArgumentException("The task has no view named \"" + viewName + "\".", "viewName");
			}
			if (!iPoint.IsCommonTarget && viewName != Task.CurrViewName)
			{
				throw new InvalidOperationException("\"" + viewName + "\" cannot be reached from \"" + Task.CurrViewName + "\".");
			}
			NavigateDirectly(viewName);
		}

		/// <summary>Activates the view (creating it if needed), then makes it the task's current view.</summary>
		public void NavigateDirectly(string viewName)
		{
			ViewsManager.ActivateView(viewName);
			Task.CurrViewName = viewName;
		}

		/// <summary>The controller of the view, created and given the task on first use.</summary>
		public IController GetController(string viewName)
		{
			IController controller;
			if (!_controllers.TryGetValue(viewName, out controller))
			{
				IPointAttribute iPoint;
				if (!_iPoints.TryGetValue(viewName, out iPoint))
				{
					throw new ArgumentException("The task has no view named \"" + viewName + "\".", "viewName");
				}
				controller = (IController)Activator.CreateInstance(iPoint.ControllerType);
				_controllers.Add(viewName, controller);
				controller.Task = Task;
			}
			return controller;
		}
	}

	/// <summary>Starts tasks with the configuration it is given.</summary>
	public class TasksManager
	{
		private readonly MVCConfiguration _config;

		public TasksManager(MVCConfiguration config)
		{
			_config = config;
		}

		public ITask StartTask(Type taskType)
		{
			return StartTask(taskType, null);
		}

		public ITask StartTask(Type taskType, object param)
		{
			ITask task = (ITask)Activator.CreateInstance(taskType);
			Dictionary<string, IPointAttribute> iPoints = new Dictionary<string, IPointAttribute>();
			foreach (FieldInfo field in taskType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				IPointAttribute iPoint = (IPointAttribute)Attribute.GetCustomAttribute(field, typeof(IPointAttribute));
				if (iPoint != null && field.IsLiteral)
				{
					iPoints[(string)field.GetRawConstantValue()] = iPoint;
				}
			}
			IViewsManager viewsManager = (IViewsManager)Activator.CreateInstance(_config.ViewsManagerType);
			task.Navigator = new Navigator(task, viewsManager, iPoints);
			task.OnStart(param);
			return task;
		}
	}
}
