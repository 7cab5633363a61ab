using System;

namespace Ixrerio.UI.Writer
{
	#region Events and Event Handler Args
	/// <summary>
	/// Raised after a project is saved; the arguments tell whether the project was new at the time.
	/// </summary>
	public delegate void ProjSavedEventHandler(Object sender, ProjSavedArgs e);

	public class ProjSavedArgs 
	{
		public bool ProjWasNew;
		
		public ProjSavedArgs(bool projWasNew)
		{
			ProjWasNew = projWasNew;
		}
	}	
	
	#endregion

	#region Window and Control Processing Enums

	/// <summary>
	/// Center puts the first child control in the middle and adds scrolling if it is too large;
	/// Fill leaves the layout alone and turns scrolling off.
	/// </summary>
	public enum WriterChildSize { Center, Fill,
		// Named by 074 (XV.UI's errors page: its size is left as it is), which no version of the enum held; added at the end, no number moved.
		ApplyNothing };		// Different handling for sizing a writer child window relative window's resolution.

	#endregion

}
