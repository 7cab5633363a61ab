/*
 * Model behind the add/edit sketch view. Three public constructors feed one private constructor
 * with a row index of -1 for adds, or the sketch's row for an edit, plus an optional folder group
 * and the starting name. The Name setter writes straight into SketchDoc, which CreateNewSketchDoc
 * and RenambrimeRelDoc then apply to the workspace. CreateNewSketchDoc uses SketchDoc.Code when it
 * is set, so a code produced first by GenerateGroupingCodeIfNeeded is the one applied.
 * RenambrimeRelDoc renames the folder group when adding into a group, and otherwise renames the
 * sketch at the stored row.
 */
using Shared.Data;
using Shared.Logging.AnalyticsLogging.FeatureLogging;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.UI.Logic;
using System.Linq;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project.ItemEntry
{
	public class AddEditSketchModel
	{
		SketchDocPropData _sketchDoc;
		int _sketchDocRowIndex;
		string _groupingCode;
		WorkspaceController _controller;
        WorkspaceModel _model;
		ItemsGroup _folderGroup;

		string _originalName;

		public SketchDocPropData SketchDoc
		{
			get { return _sketchDoc; }
		}

		#region AddEditSketchView Data Binding Properties
		string _name;
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				_sketchDoc.Name = _name;
			}
		}

		public bool HasSketchNameChanged
		{
			get 
			{
				// Case-sensitive comparison with the starting name; a null name always counts as
				// changed.
				return SketchDoc.Name == null || !SketchDoc.Name.Equals(_originalName);
			}
		}
		#endregion

		AddEditSketchModel(WorkspaceModel model, WorkspaceController controller, SketchDocPropData sketchDoc, int sketchDocRowIndex, ItemsGroup group, string originalName)
		{
			_model = model;
			_controller = controller;
			_sketchDoc = sketchDoc;
			_sketchDocRowIndex = sketchDocRowIndex;
			_folderGroup = group;
			// An existing code is kept here; null or empty lets GenerateGroupingCodeIfNeeded
			// create one.
			_groupingCode = _sketchDoc.Code;
			_originalName = originalName;
			// Going through the setter copies the starting name into SketchDoc, so an ungrouped
			// add starts with a null name.
			Name = _originalName;
		}

		/// <summary>
		/// AddEditSketchModel for adding a sketch to a specific group.
		/// </summary>
		public AddEditSketchModel(WorkspaceModel model, WorkspaceController controller,
			ItemsGroup group) : this(model, controller, new SketchDocPropData(), -1, group, group.GroupName)
		{
		}

		/// <summary>
		/// AddEditSketchModel for adding a new sketch to the ungrouped group.
		/// </summary>
		public AddEditSketchModel(WorkspaceModel model, WorkspaceController controller)
			: this(model, controller, new SketchDocPropData(), -1, null, null)
		{}

		/// <summary>
		/// AddEditSketchModel for Editing a sketch model.
		/// </summary>
		public AddEditSketchModel(WorkspaceModel model, WorkspaceController controller,
			SketchDocPropData sketchDoc, int sketchDocRowIndex)
			: this(model, controller, sketchDoc, sketchDocRowIndex, null, sketchDoc.Name)
		{}

		public void CreateNewSketchDoc()
		{
		    SketchLogger.NewSketchAdded();
			CreateNewSketchDoc(this.SketchDoc);
			_controller.SendUINotification(UINotification.NEW_SKETCH_ADDED, this.SketchDoc);
		}

		public void RenambrimeRelDoc()
		{
			// An add into a group renames that group instead of any sketch.
			if (_sketchDocRowIndex < 0 && _folderGroup != null)
			{
                bool accepted;
                _model.Estimate.ModifyGrp(_folderGroup.GroupId, _folderGroup.Code, this.SketchDoc.Name, _folderGroup.GroupingDoc.Type, out accepted);
			}
			else
			{
				if (_sketchDocRowIndex >= 0)
				{
					// The open elevation shell for that row is closed before the rename.
					_controller.SendUINotification(UINotification.ELEV_SHELL_CLOSE, _sketchDocRowIndex);
				}

				RenambrimeRelDoc(this.SketchDoc);
				_controller.SendUINotification(UINotification.SKETCH_RENAME, this.SketchDoc);
			}
		}

		public void GenerateGroupingCodeIfNeeded()
		{
			// Once a code exists it is kept, so renaming never regenerates it.
			if (!string.IsNullOrEmpty(_groupingCode))
				return;
			
			_groupingCode = CreateGroupingCode(Name);
			_sketchDoc.Code = _groupingCode;
		}

		public bool IsSketchNameUnique(string name)
		{
			// The comparison ignores case through ToUpper, and this model's own doc is excluded by
			// reference.
			return !_model.SketchDocs.Any(doc => doc != this.SketchDoc && name.ToUpper().Equals(doc.Name.ToUpper()));
		}

		void CreateNewSketchDoc(SketchDocPropData data)
		{
			// The undo history is cleared before the new document is created.
			_model.AppDoc.Host.ClearUndos();

			// create a new sketch document
			_model.AppDoc.CreateNewDoc(data.Name);
			_model.AppDoc.Host.SetChanged();

			// The new document is last, so DocCount - 1 selects it in both the controller and
			// AppDoc.
			_controller.CurrentSketchDocIndex = _model.AppDoc.DocCount - 1;
			_model.AppDoc.CurrDocIndex = _model.AppDoc.DocCount - 1;

			var wrapDoc = _model.GetWrapDoc(_model.AppDoc.CurrDocIndex);

			// set the added sketch groupingcode
			var code = data.Code ?? wrapDoc.SktDoc.Code;
			wrapDoc.SktDoc.SetGroupCode(code, _model.AppDoc.Host);

			// set new sketch document level grouping code
			for (int docIndex = 0, count = _model.AppDoc.DocCount; docIndex < count; ++docIndex)
			{
				_model.AppDoc.GetWrapDoc(docIndex).SktDoc.InsertDocIntoGrouping(true, true);
			}

			Level level = wrapDoc.SktDoc.GetAllLevels().FirstOrDefault();
			// Only the first level is considered, and it is inserted only when its group ID is 0.
			if (level != null && level.GetGroup().GrpID == 0)
			{
				level.InsertLevelIntoGrouping();
			}

			_controller.WrapDoc = wrapDoc;

			_model.AppDoc.Host.SaveEstimate();

			_controller.SetCurrentLevel((long)level.ID);
		}

		string CreateGroupingCode(string name)
		{
			name = name ?? string.Empty;

			// Grouping Code can not have a space
			var code = name.ToUpper().Trim();
			// Example: "my room " becomes "MY ROOM" after ToUpper and Trim, then "MY_ROOM".
			code = code.Replace(" ", "_");

			// check if that code already exits, if it does then make the groupingCode unique
			// SketchDocs builds a new list on every read, so it is read once.
			var sketchDocs = _model.SketchDocs;
			while (sketchDocs.Exists(doc => doc.Code == code))
			{
				// Each clash appends a "1", so "ROOM" becomes "ROOM1", until no document clashes.
				code += 1;
			}

			return code;
		}

		void RenambrimeRelDoc(SketchDocPropData data)
		{
			var sketchDoc = _model.AppDoc.GetWrapDoc(_sketchDocRowIndex).SktDoc;

			// A sketch in a group gets its code through SetGroupCode with the host; an ungrouped
			// sketch has Code assigned directly.
			if (sketchDoc.GrpID != 0)
			{
				sketchDoc.SetGroupCode(data.Code, _model.AppDoc.Host);
			}
			else
			{
				sketchDoc.Code = data.Code;
			}
			sketchDoc.Name = data.Name;

			var element = new GroupingElement();
			// The element starts from the sketch doc's own values, then takes the new code and
			// name.
			sketchDoc.InitializeGrpElem(element);
			element.Code = data.Code;
			element.Description = data.Name;
			_model.AppDoc.GetWrapDoc(_sketchDocRowIndex).RenameGroupingElement(element);

			_model.AppDoc.Host.SaveEstimate();

			GroupingDoc groupingDoc;
			// When the estimate holds a grouping doc for the sketch's group ID, its description is
			// set to the new name.
			if (_model.Estimate.EstimateDoc.Get(sketchDoc.GrpID, out groupingDoc))
			{
				groupingDoc.Desc = data.Name;
			}
		}
	}
}
