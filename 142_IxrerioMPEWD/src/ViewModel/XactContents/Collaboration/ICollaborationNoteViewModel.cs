/*
 * Contract with read-write Description and Note strings plus Backup, Commit and Revert methods.
 */
namespace Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration
{
	public interface ICollaborationNoteViewModel
	{
		string Description
		{
			get;
			set;
		}

		string Note
		{
			get;
			set;
		}

		void Backup();

		void Commit();

		void Revert();
	}
}
