/*
 * Tracks nested progress as a stack of levels and reports it through DynamicProgressData. Each
 * level records the CurrentPath that was active when it was pushed. Pushing, popping or setting an
 * item writes the combined item text of the whole stack to that level's path and then calls an
 * optional refresh callback. Percentages combine the levels so that each inner level subdivides
 * one unit of the level around it.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Text;

namespace Core.Data
{
    public class DynamicProgressLevel
    {
        public readonly String Action;
        public String Item;
        public Int32 Value;
        public readonly Int32 Maximum;
        public readonly DynamicProgressPath Path;

        public DynamicProgressLevel(String action, Int32 maximum, DynamicProgressPath path)
        {
            Action = action;
            Maximum = maximum;
            Path = path;
        }

        public String GetText()
        {
            String text = String.Empty;
            if (!String.IsNullOrEmpty(Action))
                text += Action;

            // Trailing spaces and colons are trimmed so that an action such as "Saving: " joined
            // with item "plan" gives "Saving: plan" rather than a doubled separator.
            text = text.TrimEnd(' ', ':');
            if (!String.IsNullOrEmpty(Item))
            {
                if (text.Length > 0)
                    text += ": ";
                text += Item;
            }
            return text;
        }
    }

    public class DynamicProgressPath : List<DynamicProgressStep>
    {
        public String Key
        {
            get
            {
                // Each step name is followed by a separator, so steps A and B give "A|B|" and an
                // empty path gives an empty key.
                String path = String.Empty;
                foreach (DynamicProgressStep step in this)
                    path += step.Name + "|";
                return path;
            }
        }
    }

    /// <summary>
    /// Handles progress when doing a task in a different process
    /// </summary>
    public class DynamicProgressUI : IDynamicProgress
    {
        public readonly DynamicProgressData Data;
        public RefreshItemHandler RefreshItemFunction;

        private readonly Stack<DynamicProgressLevel> _levels = new Stack<DynamicProgressLevel>();

        public DynamicProgressUI(DynamicProgressData data)
        {
            Data = data;
        }

        public delegate void RefreshItemHandler(DynamicProgressLevel level);

        public Int32 CurrentIndex { get { return _levels.Count - 1; } }

        public DynamicProgressLevel Current
        {
            get
            {
                if (_levels.Count == 0)
                    return null;
                return _levels.Peek();
            }
        }

        public String Item
        {
            set
            {
                DynamicProgressLevel current = Current;
                if (current != null)
                {
                    current.Item = value;
                    OnRefreshItem(current);
                }
            }
        }

        public Int32 Value
        {
            set
            {
                // Setting Value updates only the top level and, unlike Item, sends nothing to the
                // data file.
                DynamicProgressLevel current = Current;
                if (current != null)
                {
                    current.Value = value;
                }
            }
        }

        public bool Cancelled
        {
            // Cancellation is never reported, whatever allowCancel value was passed to Push.
            get { return false; }            
        }

        private void OnRefreshItem(DynamicProgressLevel level)
        {
            // The text comes from the whole stack, not just this level. On Pop the level has
            // already been removed, so the written text reflects the remaining levels, and an
            // emptied stack writes an empty item.
            String item = String.Empty;
            if (_levels.Count > 0)
                item = GetText();
            
            Data.SetItem(level.Path, item);

            if (RefreshItemFunction != null)
                RefreshItemFunction(level);
        }

        public void Push(String action, Int32 maximum, AllowCancelEnum allowCancel)
        {
            // The path is captured at push time, so later changes to Data.CurrentPath don't move
            // this level.
            DynamicProgressLevel level = new DynamicProgressLevel(action, maximum, Data.CurrentPath);
            _levels.Push(level);
            OnRefreshItem(level);
        }

        public Boolean Pop()
        {
            if (_levels.Count == 0)
                return true;

            DynamicProgressLevel level = _levels.Pop();
            OnRefreshItem(level);
            return true;
        }

        public Int32 GetPercentage()
        {
            Double result = 0;
            Double f = 1;
            DynamicProgressLevel[] levels = _levels.ToArray();
            // Walks from the outermost level inward, because ToArray on a stack puts the top
            // first. For example, outer 1 of 4 and inner 5 of 10 give 25 plus 12.5, truncated to
            // 37. Each Maximum serves as a divisor and must be nonzero.
            for (Int32 i = levels.Length - 1; i >= 0; --i)
            {
                DynamicProgressLevel level = levels[i];
                Double step = (Double)level.Value / (Double)level.Maximum;
                result += step * f * 100;
                // The factor is multiplied by this level's unit, so it combines all outer factors.
                f *= 1d / level.Maximum;
            }
            return (Int32)result;
        }

        public String GetText()
        {
            StringBuilder builder = new StringBuilder();
            DynamicProgressLevel[] levels = _levels.ToArray();
            // Items are joined outermost first, so outer "Estimates" and inner "Room 1" give
            // "Estimates: Room 1". Levels with empty items are skipped.
            for (Int32 i = levels.Length - 1; i >= 0; --i)
            {
                String item = levels[i].Item;
                if (!String.IsNullOrEmpty(item))
                {
                    if (builder.Length > 0)
                        builder.Append(": ");
                    builder.Append(item);
                }
            }

            // With no items at all, the text falls back to the top level's action, since levels[0]
            // is the innermost level.
            if (builder.Length == 0 && levels.Length > 0)
                builder.Append(levels[0].Action);

            return builder.ToString();
        }
    }
}
