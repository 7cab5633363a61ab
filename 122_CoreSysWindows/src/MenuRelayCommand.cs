using System;

namespace Core.Sys.Windows
{
	/// <summary>
	/// A simple delegate style pattern to invoke an action instead
	/// of setting up a full class and overloading a bunch of things.
	/// </summary>
	/// <remarks>Modified from relay command to have a event associated with it so that
	/// we can listen for items if they are executed.</remarks>
	public class MenuRelayCommand : RelayCommand
	{
		/// <summary>	Event queue for all listeners interested in Executed events.	</summary>
		public event VoidDelegate Executed;

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Initializes a new instance of the Core.Sys.Windows.MenuRelayCommand class. </summary>
		///-------------------------------------------------------------------------------------------------
		public MenuRelayCommand(Action handler) : base(handler) {}

		///-------------------------------------------------------------------------------------------------
		/// <summary>	Executes the given parameter. </summary>
		/// <param name="parameter">	Options for controlling the operation. </param>
		///-------------------------------------------------------------------------------------------------
		public override void Execute(object parameter)
		{
			Executed?.Invoke();
			base.Execute(parameter);
		}
	}

    public class MenuRelayCommand<T> : RelayCommand<T>
    {
        /// <summary>	Event queue for all listeners interested in Executed events.	</summary>
        public event VoidDelegate Executed;

        ///-------------------------------------------------------------------------------------------------
        /// <summary>	Initializes a new instance of the Core.Sys.Windows.MenuRelayCommand class. </summary>
        ///-------------------------------------------------------------------------------------------------
        public MenuRelayCommand(Action<T> handler) : base(handler) { }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>	Executes the given parameter. </summary>
        /// <param name="parameter">	Options for controlling the operation. </param>
        ///-------------------------------------------------------------------------------------------------
        public override void Execute(object parameter)
        {
            Executed?.Invoke();
            base.Execute(parameter);
        }
    }
}
