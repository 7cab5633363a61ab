/*
 * Edits the current project's notes in a multi-line text box that holds at most 4000 characters.
 * LoadData copies the notes and the modifiable flag from the project model into the box. SaveData
 * writes the text back and also runs when the navigation drawer opens, so typed notes are stored
 * before the user moves elsewhere.
 */
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using System;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Project;
using Shared.Logging;
using Shared.Res;

namespace EldeRex.ClaimInfo.Notes
{
	public class NotesFragment : BaseEditProjectFragment, ABDrawerToggle.IOnDrawerStateChanged
	{
		public const string FragmentTag = "EldeRex.insuredinfo.NotesFragment";
			
		private XactEditText _notes;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.fragment_insuredinfo_notes, container, false);

			_notes = view.FindViewById<XactEditText>(Resource.Id.txtNotes);
			_notes.Title = RS.NOTES;
			_notes.IsSingleLine = false;
			// The length filter stops input beyond 4000 characters instead of trimming it on save.
			_notes.InputFilters = new IInputFilter[] { new InputFilterLengthFilter(4000) };

			return view;
		}

		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.Notes);
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.Notes);
		}

		protected override void LoadData()
		{
			var projectModel = ModelManager.CurrentProjectModel;
			_notes.Text = projectModel.Notes;
			// The box is disabled rather than hidden when the project's notes may not be changed.
			_notes.Enabled = projectModel.IsProjectNotesModifiable;
		}

		public override void SaveData()
		{
			// SaveData can be reached through OnDrawerOpened before OnCreateView has run, so it
			// does nothing while the box does not exist.
			if (_notes != null)
			{
				ModelManager.CurrentProjectModel.Notes = _notes.Text;
			}
		}

		public override string Tag
		{
			get { return FragmentTag; }
		}

		public override string Title
		{
			get { return RS.LBL_NOTES_TITLE; }
		}

		public override int ContentDescriptionResId
		{
			get
			{
				return Resource.String.accessibility_content_description_personnel;
			}
		}

		public void OnDrawerOpened()
		{
			SaveData();
		}

		public void OnDrawerClosed()
		{
			//nop
		}
	}
}
