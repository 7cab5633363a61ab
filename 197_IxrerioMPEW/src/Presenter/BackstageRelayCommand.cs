using System;
using Core.Sys;

namespace Ixrerio.MP.EW.Presenter
{
	/// <summary>
	/// A relay command that always runs with the parameter it was created with.
	/// </summary>
	public class BackstageRelayCommand<T> : RelayCommand<T>
	{
		/// <summary>
		/// Stored at construction and passed on every run in place of the argument given to
		/// Execute.
		/// </summary>
		private object _parameter;

		/// <summary>
		/// Fires before the command runs.
		/// </summary>
		public event VoidDelegate Executed;

		public BackstageRelayCommand([NotNull] Action<T> handler, [CanBeNull] object parameter)
			: base(handler)
		{
			_parameter = parameter;
		}

		/// <summary>
		/// The incoming parameter is ignored. Executed fires first, then the handler runs with the
		/// stored parameter.
		/// </summary>
		public override void Execute([CanBeNull] object parameter)
		{
			VoidDelegate executed = Executed;
			if (executed != null)
			{
				executed();
			}

			base.Execute(_parameter);
		}
	}
}
