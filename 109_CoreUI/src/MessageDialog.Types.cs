/*
 * Declares message-dialog support types: an internal enum of dialog kinds, and a callback that
 * receives the Windows Forms DialogResult together with the closing MessageDialog.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Core.Sys;
using static Core.Sys.Constants;

namespace Core.UI {
	internal delegate IntPtr IntPtrDelegate();

	internal enum InternalMessageType {
		Info,
		Warning,
		Error,
		YesNo,
		YesNoCancel,
		OKCancel,
		RetryCancel,
		AbortRetryIgnore,
	}

	public delegate void MessageBoxClosed(System.Windows.Forms.DialogResult result, MessageDialog msgDialog);
}
