using System;
using System.Windows.Input;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {
	/// <summary>
	/// Useful for two-way binding in Mvvm.  Updates can be passed with command on value changed to two way bound object.
	/// To use:
	/// 1. Xml:
	///		&lt;TextBox Text="{Binding Path=PlanComplexity.Value, UpdateSourceTrigger=PropertyChanged}" MaxLength="20" /&gt;
	///		&lt;Slider Value="{Binding Path=Value}" Command="{Binding Path=CalcPlanCommand}" CommandParameter="{Binding Path=Value, RelativeSource={RelativeSource Self}, Mode=OneWay}" ToolTip="Minutes per area" Width="170" Maximum="60" Minimum="5" TickFrequency="5" VerticalAlignment="Center" Margin="0,0,10,0" Thumb.DragCompleted="SliderOnDragCompleted" /&gt;
	/// 2. Presenter:
	///		private RelayCommand _CalcPlanCommand;
	///		public ICommand CalcPlanCommand
	///		{
	///			get
	///			{
	///				if (_CalcPlanCommand == null)
	///					_CalcPlanCommand = new RelayCommand(OnCalcPlanComx);
	///				return _CalcPlanCommand;
	///			}
	///		}
	///		public void OnCalcPlanComx(object obj)
	///		{
	///			var size = Convert.ToInt32(obj);
	///			PlanComplexity.Value = size.ToString();
	///		}
	/// </summary>
	public class RemoveCommand : ICommand {
		/// <summary>
		/// Passes the raw command parameter through, with no casting, unlike RelayCommand&lt;T&gt;.
		/// </summary>
		private Action<object> _handler;
		private bool _isEnabled;

		/// <summary>
		/// With a null handler the command stays disabled, and Execute would throw if called
		/// anyway.
		/// </summary>
		public RemoveCommand([CanBeNull] Action<object> handler) {
			_handler = handler;
			if (_handler != null) {
				IsEnabled = true;
			}
		}

		#region ICommand Members

		public bool IsEnabled {
			get { return _isEnabled; }
			set {
				// The handler is captured before the check so a concurrent unsubscribe cannot null
				// it between test and call.
				EventHandler handler = CanExecuteChanged;
				// CanExecuteChanged is raised only when the value actually changes.
				if (value != _isEnabled) {
					_isEnabled = value;
					if (handler != null) {
						handler(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Runs even when IsEnabled is false; only bound controls honour CanExecute.
		/// </summary>
		public void Execute(object parameter) {
			_handler(parameter);
		}

		public bool CanExecute(object parameter) {
			return IsEnabled;
		}

		public event EventHandler CanExecuteChanged;
		#endregion
	}
}
