/*
 * Extends the business transfer-data class so its warning, info and yes/no prompts appear as
 * message boxes over an owner window. Every constructor wires the three message callbacks to
 * static handlers. The owner is held in a static field, so setting Owner on any instance changes
 * it for all of them. With no owner set, warnings and info messages are dropped and questions are
 * answered no.
 */
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.UI;
using Ixrerio.UI.Global;
using System;
using Core.Data.Res;
using Ixrerio.Data.ProjDoc;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using System.Windows.Forms;

namespace Ixrerio.UI.DataTransfer
{
	public class XfrData : Ixrerio.Busi.DataTransfer.XfrData
	{
		private static IWin32Window _owner;

		public XfrData(XfrDataType dataType, IXm8State localXm8State, IXm8State sourceXm8State, IXm8State targetXm8State, ConflictActions conflictActions, DynamicProgressDelegates dynamicProgressDelegates)
			: base(dataType, localXm8State, sourceXm8State, targetXm8State, conflictActions, dynamicProgressDelegates, null)
		{
			HookEvents();
		}

		public XfrData(XfrDataType dataType, IXm8State localXm8State, IXm8State sourceXm8State, IXm8State targetXm8State, ConflictActions conflictActions, DynamicProgressDelegates dynamicProgressDelegates, XfrAction action, XfrDestinationType destType, string fileName)
			: base(dataType, localXm8State, sourceXm8State, targetXm8State, conflictActions, dynamicProgressDelegates, action, destType, fileName, null)
		{
			HookEvents();
		}

		public XfrData(Ixrerio.Busi.DataTransfer.XfrData data)
			: base(data.DataType, data.LocalXm8State, data.SourceXm8State, data.TargetXm8State, data.ConflictActions, data.DynamicProgressDelegates, data.Action, data.DestType, data.OrigFilename, null)
		{
			var xfrData = data as XfrData;
			if (xfrData != null) {
				Owner = xfrData.Owner;
			}
			HookEvents();
		}

		/// <summary>
		/// Backed by the static _owner, which is shared by every instance and read by the static
		/// message handlers.
		/// </summary>
		public IWin32Window Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		/// <summary>
		/// Each callback is assigned rather than added to, replacing any earlier value, including
		/// one set during the base constructor.
		/// </summary>
		private void HookEvents()
		{
			CoreMessageWarning = XfrData_CoreMessageWarning;
			CoreMessageInfo = XfrData_CoreMessageInfo;
			CoreMessageYesNoQuestionEqualYes = XfrData_CoreMessageYesNoQuestionEqualYes;
		}

		private static void XfrData_CoreMessageWarning(string message)
		{
			if (_owner != null) {
				MessageBoxOld.Warning(_owner, message);
			}
		}

		private static void XfrData_CoreMessageInfo(string message)
		{
			if (_owner != null) {
				MessageBoxOld.Info(_owner, message);
			}
		}

		/// <summary>
		/// Returns true only when an owner exists and the user picks Yes; with no owner it returns
		/// false without asking.
		/// </summary>
		private static bool XfrData_CoreMessageYesNoQuestionEqualYes(string message)
		{
			return _owner != null && (MessageBoxOld.YesNoQuestion(_owner, message) == DialogResult.Yes);
		}
	}
}
