using System.ComponentModel;
using System.Windows;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {

	/// <summary>
	/// The presenter wraps a Model and allows us to bind the model members to the view
	/// </summary>
	/// <typeparam name="M"> A class that implements IModel </typeparam>
	public abstract class Presenter<M> : PresenterBase where M : IModel {
		/// <summary>
		/// Delegate for a closing action. The signature is delegate(M model)
		/// </summary>
		public delegate void ClosedAction(M model);

		[NotNull]
		protected M _model;

		/// <summary>
		/// The model is stored as given; the NotNull attribute is the only guard against a null
		/// model.
		/// </summary>
		protected Presenter([NotNull] M model) {
			_model = model;
		}

		public abstract void Initialized();

		public static bool IsInDesignModeStatic {
			// A fresh DependencyObject is created on each read, so the check needs no existing
			// visual and works from static code.
			get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
		}

		public bool IsInDesignMode {
			get { return IsInDesignModeStatic; }
		}
	}
}
