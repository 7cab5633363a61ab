/*
 * Two event-argument types. The first holds no data, and its typed constructor keeps nothing from
 * its argument. The second carries the GUISection to edit and owns it: disposing the arguments
 * disposes that section.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.UI.Reporting
{
	internal class DefinitionChangedEventArgs : System.EventArgs
	{
		#region Constructor
		public DefinitionChangedEventArgs()
		{
		}

		public DefinitionChangedEventArgs( DefinitionTypeEnum defType )
		{
		}
		#endregion
	}

	internal class EditSectionHeaderEventArgs : System.EventArgs, IDisposable
	{
		#region Instance Variables

		GUISection _sectionToEdit;

		#endregion

		#region Constructor

		public EditSectionHeaderEventArgs()
		{
		}

		public EditSectionHeaderEventArgs(
			GUISection sectionToEdit ) : base()
		{
			_sectionToEdit = sectionToEdit;
		}

		#endregion

		#region Public Properties

		public GUISection SectionToEdit
		{
			get
			{
				return _sectionToEdit;
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The section is disposed only once, because the field is cleared right after it is
			// disposed.
			if ( disposing && _sectionToEdit != null )
			{
				_sectionToEdit.Dispose();
				_sectionToEdit = null;
			}
		}
		#endregion
	}
}
