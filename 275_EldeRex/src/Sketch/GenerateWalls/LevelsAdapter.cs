/*
 * Shows a header with the total height, followed by one row per level, in a `RecyclerView`. Index
 * 0 of `_levels` is a placeholder for the header, so adapter positions and list indexes line up.
 * With levels A and B, the list is [default, A, B], `ItemCount` is 3, and position 1 is A. The
 * mutators refuse position 0 and refresh the header after each change, because the total depends
 * on every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Sketch.Interface;
using Shared.Res;
using Ixdalor.Helpers;
using AndroidWidget = Android.Widget;

namespace EldeRex.Sketch.GenerateWalls
{
    public class LevelsAdapter : RecyclerView.Adapter
    {
        private const int HeaderType = 0;
        private const int LevelType = 1;

        private List<LevelData> _levels;
        private IGenerateWallsHelper _generateWallsHelper;
        private ILevelClickListener _listener;

        /// <summary>
        /// Drops the header placeholder, so callers get only real levels.
        /// </summary>
        public IEnumerable<LevelData> Levels => _levels.Skip(1);

        public LevelsAdapter(IEnumerable<LevelData> levels, GenerateWallsHelper helper, ILevelClickListener listener)
        {
            _generateWallsHelper = helper;
            _levels = levels.ToList();
            _listener = listener;

            _levels.Insert(0, default);
        }

        public override int ItemCount => _levels.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is LevelsHeaderItemViewHolder headerViewHolder)
            {
                // The whole list, placeholder included, is passed to the helper for the total.
                var totalHeight = _generateWallsHelper.TotalHeight(_levels);
                headerViewHolder.TotalHeight.Text = $"{RS.TOTAL_HEIGHT}: {_generateWallsHelper.MakeString(totalHeight)}";
            }

            if (holder is LevelsItemViewHolder levelViewHolder)
            {
                LevelData data = _levels[position];

                levelViewHolder.Foreground.TranslationX = 0;
                levelViewHolder.LevelName.Text = data.LevelName;
                levelViewHolder.CeilingHeight.Text = $"{RS.SKPROPDEF_CEILING_HEIGHT} - {_generateWallsHelper.MakeString(data.CeilingHeight)}";
                levelViewHolder.JoistHeight.Text = $"{RS.SKPROPDEF_JOIST_HEIGHT} - {_generateWallsHelper.MakeString(data.JoistHeight)}";
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case HeaderType:
                    return new LevelsHeaderItemViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.GenerateWallsLevelsHeaderItem, parent, false));
                
                case LevelType:
                    return new LevelsItemViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.GenerateWallsLevelsItem, parent, false), _listener);
            }
            // Any view type other than the two defined ones yields no holder.
            return null;
        }

        public override int GetItemViewType(int position)
        {
            return position == 0 ? HeaderType : LevelType;
        }

        /// <summary>
        /// Positions outside 1 to `Count` − 1, the header included, return the default value
        /// instead of throwing.
        /// </summary>
        public LevelData GetLevel(int position)
        {
            if (position > 0 && position < _levels.Count)
            {
                return _levels[position];
            }
            return default(LevelData);
        }

        public void UpdateItemAtPosition(LevelData data, int position)
        {
            if (position > 0 && position < _levels.Count)
            {
                _levels[position] = data;
                NotifyItemChanged(position);
                NotifyItemChanged(0);
            }
        }

        public void Remove(int position)
        {
            if (position > 0 && position < _levels.Count)
            {
                _levels.RemoveAt(position);
                NotifyItemRemoved(position);
                NotifyItemChanged(0);
            }
        }

        public void Insert(int position, LevelData item)
        {
            // The upper bound is `Count` and not `Count` − 1, so an item can also be appended at
            // the end.
            if (position > 0 && position <= _levels.Count)
            {
                _levels.Insert(position, item);
                NotifyItemInserted(position);
                NotifyItemChanged(0);
            }
        }

        /// <summary>
        /// Returns the new item's list index, which is also its adapter position because of the
        /// header slot.
        /// </summary>
        public int AddItem(LevelData data)
        {
            _levels.Add(data);
            return _levels.Count - 1;
        }
    }

    public class LevelsItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public View Foreground { get; private set; }
        public AndroidWidget.TextView LevelName { get; private set; }
        public AndroidWidget.TextView CeilingHeight { get; private set; }
        public AndroidWidget.TextView JoistHeight { get; private set; }

        private readonly ILevelClickListener _listener;

        public LevelsItemViewHolder(View view, ILevelClickListener listener) : base(view)
        {
            view.SetOnClickListener(this);
            Foreground = view.FindViewById(Resource.Id.foreground);

            LevelName = Foreground.FindViewById<AndroidWidget.TextView>(Resource.Id.level_name);
            CeilingHeight = Foreground.FindViewById<AndroidWidget.TextView>(Resource.Id.ceiling_height);
            JoistHeight = Foreground.FindViewById<AndroidWidget.TextView>(Resource.Id.joist_height);

            _listener = listener;
        }

        /// <summary>
        /// `AdapterPosition` counts the header, so it can be passed straight to `GetLevel` or
        /// `UpdateItemAtPosition`.
        /// </summary>
        public void OnClick(View v)
        {
            _listener?.OnLevelClick(AdapterPosition);
        }
    } 

    public class LevelsHeaderItemViewHolder : RecyclerView.ViewHolder
    {
        public AndroidWidget.TextView TotalHeight { get; private set; }

        public LevelsHeaderItemViewHolder(View view) : base(view)
        {
            TotalHeight = view.FindViewById<AndroidWidget.TextView>(Resource.Id.total_height);
        }
    }
 }
