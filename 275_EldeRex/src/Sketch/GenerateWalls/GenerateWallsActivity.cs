// Written for this project: the generate-walls screen that SketchFragment.ShowGenerateRooms starts,
// put together from the pieces it hosts: LevelsAdapter with LevelSwipeCallback, GenerateWallsLevelEditActivity
// (edit or add one level, result under BundleLevelData/BundleLevelPosition) and GenerateWallsViewModel.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Widget;
using Newtonsoft.Json;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using Ixdalor.Helpers;
using Res = Shared.Res.RS;
using Result = Android.App.Result;

namespace EldeRex.Sketch.GenerateWalls
{
    /// <summary>
    /// Lists the levels to generate exterior walls for, starting with one new level; a row opens the level editor,
    /// a swipe removes it, "add" edits a new level, "generate" builds the walls and closes the screen.
    /// </summary>
    [Activity(Label = "GenerateWallsActivity")]
    public class GenerateWallsActivity : AppCompatActivity, ILevelClickListener
    {
        const int EditLevelRequestCode = 1;

        GenerateWallsHelper _helper;
        LevelsAdapter _adapter;
        GenerateWallsViewModel _viewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_generate_walls);
            Title = Res.GENERATE_WALLS;

            WorkspaceController workspace = ModelManager.CurrentProjectModel.WorkspaceController;
            _helper = new GenerateWallsHelper(workspace, SysCore.GetUserPrefs(workspace.StateVars));
            _adapter = new LevelsAdapter(new[] { _helper.GetUniqueLevel(_helper.LevelNames) }, _helper, this);

            var levels = FindViewById<RecyclerView>(Resource.Id.generate_walls_levels);
            levels.SetLayoutManager(new LinearLayoutManager(this));
            levels.SetAdapter(_adapter);
            var swipe = new LevelSwipeCallback { OnSwipe = position => _adapter.Remove(position) };
            new ItemTouchHelper(swipe).AttachToRecyclerView(levels);

            var add = FindViewById<Button>(Resource.Id.generate_walls_add);
            add.Text = Res.NEW_LEVEL;
            add.Click += (sender, args) => EditLevel(_helper.GetUniqueLevel(LevelNamesInUse(-1)), -1, true);
            var generate = FindViewById<Button>(Resource.Id.generate_walls_generate);
            generate.Text = Res.GENERATE_WALLS;
            generate.Click += (sender, args) => _viewModel.GenerateWalls(_adapter.Levels, _helper);

            _viewModel = this.GetViewModel<GenerateWallsViewModel>();
            _viewModel.WallsGenerated.Observe(this, generated => Finish());
        }

        public void OnLevelClick(int position)
        {
            EditLevel(_adapter.GetLevel(position), position, false);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode != EditLevelRequestCode || resultCode != Result.Ok || data == null)
                return;

            var level = JsonConvert.DeserializeObject<LevelData>(data.GetStringExtra(GenerateWallsLevelEditActivity.BundleLevelData));
            int position = data.GetIntExtra(GenerateWallsLevelEditActivity.BundleLevelPosition, -1);
            if (position > 0)
                _adapter.UpdateItemAtPosition(level, position);
            else
                _adapter.AddItem(level);
        }

        /// <summary>The workspace's level names and the listed ones, less the one being edited.</summary>
        List<string> LevelNamesInUse(int editedPosition)
        {
            // Adapter positions start at 1 (0 is the header row).
            var listed = _adapter.Levels.Where((level, index) => index + 1 != editedPosition).Select(level => level.LevelName);
            return _helper.LevelNames.Concat(listed).ToList();
        }

        void EditLevel(LevelData level, int position, bool isNew)
        {
            var intent = GenerateWallsLevelEditActivity.GetGenerateWallsLevelEditIntent(this, LevelNamesInUse(position), level, position, isNew);
            StartActivityForResult(intent, EditLevelRequestCode);
        }
    }
}
