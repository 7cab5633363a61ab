using System;
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls;

namespace Core.UI
{
	#region PropertyValueChangedEventHandler

	public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);

	#endregion

	#region OnCollapseOrExpand Handler

	public delegate void OnCollapseOrExpandEventHandler(object sender, EventArgs e);

	#endregion

	#region SpinnerBaseValueChanged Handler

	public delegate void SpinnerBaseValueChangedHandler(object sender, EventArgs e);

	#endregion

	#region SpinnerBaseGotFocus Handler

	public delegate void SpinnerBaseGotFocusHandler(object sender, EventArgs e);

	#endregion

	#region UpDownValueChanged Handler

	public delegate void UpDownValueChangedEventHandler(object sender, EventArgs e);

	#endregion

	#region QXml events

	#region Spinner2 Handlers

	/// <summary>
	/// The Spinner2 delegates all share the plain EventArgs signature, so one handler method can
	/// serve several of these events.
	/// </summary>
	public delegate void Spinner2KeyUpEventHandler(object sender, EventArgs e);
	public delegate void Spinner2LostFocusEventHandler(object sender, EventArgs e);
	public delegate void Spinner2MouseLeaveEventHandler(object sender, EventArgs e);
	public delegate void Spinner2MouseDownEventHandler(object sender, EventArgs e);
	public delegate void Spinner2MouseUpEventHandler(object sender, EventArgs e);
	public delegate void Spinner2ValueChangedEventHandler(object sender, EventArgs e);

	#endregion

	#region InvalidValueHandler

	/// <summary>
	/// Unlike the spinner callbacks, this passes InvalidValueArgs, so handlers receive details
	/// about the rejected value.
	/// </summary>
	public delegate void InvalidValueEventHandler(object sender, InvalidValueArgs e);

	#endregion

#if false // A repeat of the delegate in NonOpeningComboBox.cs, which builds.
	#region MouseDownOnComboBox Handler
	/// <summary>
	/// Takes no sender or arguments, so a subscriber cannot tell from the call which combo box was
	/// clicked.
	/// </summary>
	public delegate void MouseDownOnComboBox();
	#endregion
#endif

	#region Picklist Management Delegates

	public delegate void PicklistChangedEventHandler(object sender, PicklistChangedEventArgs e);

	/// <summary>
	/// The first parameter is named for the visible object once resizing ends, while the start
	/// handler's is named for the object that began it.
	/// </summary>
	public delegate void PicklistFinishResizeEventHandler(object visibleObject, EventArgs e);

	public delegate void PicklistStartResizeEventHandler(object initiatingObject, EventArgs e);

	// Raised by PicklistItem for its add/remove button, check box and combo box; Picklist handles them.
	public delegate void AddRemoveClickedEventHandler(object sender, EventArgs e);
	public delegate void CheckBoxCheckedChangedEventHandler(object sender, EventArgs e);
	public delegate void ComboBoxSelectedIndexChangedEventHandler(object sender, EventArgs e);
	#endregion
	#endregion

	/// <summary>
	/// Progress callback reporting an amount for step stepNum out of totalSteps.
	/// </summary>
	public delegate void StepToCallBack(int amount, int stepNum, int totalSteps);

	/// <summary>
	/// Starts a new progress step of totalCount steps (ProgressForm.ChangeStep, invoked from 102's worker threads).
	/// </summary>
	public delegate void ChangeStepCallBack(string step, int totalCount);
}
