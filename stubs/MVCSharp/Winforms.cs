// Stand-in for MVC#'s Windows Forms views (MVCSharp.Winforms, MVCSharp.Winforms.Configuration), for the quality
// agent (044): a view is a Form marked [WinformsView(task type, view name)]; the views manager finds the form
// class for a view name in the task's assembly, creates it, joins it to its controller and shows it; a form
// already open for that name is brought to the front; a closed form is created anew next time.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MVCSharp.Core;
using MVCSharp.Core.Configuration;
using MVCSharp.Core.Configuration.Views;
using MVCSharp.Core.Tasks;
using MVCSharp.Core.Views;
using MVCSharp.Winforms.Configuration;

namespace MVCSharp.Winforms.Configuration
{
	/// <summary>Registers a form class as the view of the given name in the given task.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class WinformsViewAttribute : Attribute
	{
		public WinformsViewAttribute(Type taskType, string viewName)
		{
			TaskType = taskType;
			ViewName = viewName;
		}

		public Type TaskType { get; private set; }
		public string ViewName { get; private set; }
	}
}

namespace MVCSharp.Winforms
{
	/// <summary>A form that is a view.</summary>
	public class WinFormView : Form, IView
	{
		public IController Controller { get; set; }
		public string ViewName { get; set; }
	}

	/// <summary>Creates and shows the forms of one task.</summary>
	public class WinformsViewsManager : IViewsManager
	{
		private readonly Dictionary<string, Form> _openViews = new Dictionary<string, Form>();

		/// <summary>A configuration whose tasks get Windows Forms views.</summary>
		public static MVCConfiguration GetDefaultConfig()
		{
			return new MVCConfiguration { ViewsManagerType = typeof(WinformsViewsManager) };
		}

		public Navigator Navigator { get; set; }

		public void ActivateView(string viewName)
		{
			Form open;
			if (_openViews.TryGetValue(viewName, out open))
			{
				open.Activate();
				return;
			}
			Type viewType = FindViewType(viewName);
			if (viewType == null)
			{
				throw new ViewInfoNotFoundException(viewName);
			}
			Form form = (Form)Activator.CreateInstance(viewType);
			IView view = (IView)form;
			IController controller = Navigator.GetController(viewName);
			view.ViewName = viewName;
			view.Controller = controller;
			controller.View = view;
			_openViews[viewName] = form;
			form.FormClosed += delegate { _openViews.Remove(viewName); };
			form.Show();
		}

		private Type FindViewType(string viewName)
		{
			Type taskType = Navigator.Task.GetType();
			foreach (Type type in taskType.Assembly.GetTypes())
			{
				foreach (WinformsViewAttribute attr in type.GetCustomAttributes(typeof(WinformsViewAttribute), false))
				{
					if (attr.TaskType == taskType && attr.ViewName == viewName)
					{
						return type;
					}
				}
			}
			return null;
		}
	}
}
