/*
 * Base smart list model that adds a register/connect button whose click raises
 * RegisterConnectEvent with this model as sender. The constructor sets it and the inherited delete
 * and options buttons to a width of 100, and CleanUpXNBaseModel releases it before the base
 * cleanup.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Model
{
	public class XactNetBaseModel : Core.MP.Model.SmartListModel
	{
		#region Events

		public event EventHandler RegisterConnectEvent;

		#endregion

		#region Properties

		public ButtonController RegisterConnectButton { get; set; }

		#endregion

		public XactNetBaseModel(SmartListIDEnum id)
			: base(id)
		{
			this.RegisterConnectButton = new ButtonController(true, string.Empty, OnConnect) { Width = 100 };
			this.DeleteButton.Width = this.OptionsButton.Width = 100;
		}

		public void CleanUpXNBaseModel()
		{
			if (this.RegisterConnectButton != null)
			{
				this.RegisterConnectButton.CleanUp();
			}

			base.CleanUp();
		}

		internal string RegConnButtonText
		{
			set
			{
				// Both setters ignore the value once the button is null.
				if (this.RegisterConnectButton != null)
				{
					this.RegisterConnectButton.ButtonName = value;
				}
			}
		}

		internal bool IsRegisterConnectButtonVisible
		{
			set
			{
				if (this.RegisterConnectButton != null)
				{
					this.RegisterConnectButton.IsVisible = value;
				}
			}
		}

		void OnConnect()
		{
			// With no subscribers a click on the button has no effect.
			if (RegisterConnectEvent != null)
			{
				RegisterConnectEvent(this, EventArgs.Empty);
			}
		}

	}
}
