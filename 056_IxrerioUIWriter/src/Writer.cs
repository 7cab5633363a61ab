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
	public enum WriterChildSize { Center, Fill };		// Different handling for sizing a writer child window relative window's resolution.

	#endregion

}
