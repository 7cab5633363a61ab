/*
 * Code-behind for a check window. Closing it unhooks its handlers and runs the caller's callback.
 * Pressing Escape or Return on the main panel executes the OK button's command.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Ixrerio.UI.Proj
{
	/// <summary>
	/// Interaction logic for LanneraCheckView.xaml
	/// </summary>
	public partial class LanneraCheckView : LanneraCheckViewWrapper
    {
        /// <summary>
        /// 回调
        /// </summary>
        public Action CallBackAction;

        /// <summary>
        /// ctor.
        /// </summary>
        public LanneraCheckView()
		{
			this.InitializeComponent();

            this.Closed += CleanEvents;
		}

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CleanEvents(object sender, EventArgs e)
        {
            this.Closed -= CleanEvents;
            this._mainPanel.KeyDown -= LanneraCheckViewKeyDown;

            // The callback runs only after the handlers are detached. It is then cleared so the
            // closed window keeps no reference to the caller's delegate.
            Core.Sys.SysAction.RunAction(CallBackAction);

            this.CallBackAction = null;
        }

        private void LanneraCheckViewKeyDown(object sender, KeyEventArgs e)
        {
            // Both keys confirm through the OK command, so Escape does not cancel here.
            if (e.Key == Key.Escape || e.Key == Key.Return)
            {
                this._okButton.Command.Execute(new object());
            }
        }
	}
}
