/*
 * Declares delegate signatures for opening, closing, titling, setting two text lines on and
 * focusing a progress display, plus an error box and a settings-change prompt.
 */
using Core.Data.Estimation;

namespace XV
{
	public delegate void DelCalcProgressOpen();
	public delegate void DelCalcProgressClose();
	public delegate void DelCalcProgressSetTitleText(string msg);
	public delegate void DelCalcProgressSetLine1Text(string msg);	
	public delegate void DelCalcProgressSetLine2Text(string msg);	
	public delegate void DelCalcProgressFocus();
	public delegate void DelShowErrorBox(string message);
	public delegate bool DelSettingsChangeForm(string projCode, string msg, out bool updateSettings);
}
