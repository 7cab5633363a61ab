/*
 * A tree node with a tri-state check, where null means neither checked nor unchecked. Checking a
 * node pushes the value down its whole subtree.
 */
using System;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
	public class CheckBoxTreeNode : Core.Sys.TreeNodeController
	{
		/// <summary>
		/// Nodes start out checked.
		/// </summary>
		public readonly int ID;

		public event Action<bool> CheckedChanged;
		private bool? _isChecked = true;

		public CheckBoxTreeNode(int id, [NotNull] string name, [NotNull] string header)
			: base(name, header, null)
		{
			ID = id;
		}

		public CheckBoxTreeNode(int id, [NotNull] string name, [NotNull] string header, Action onCommand)
			: base(name, header, onCommand, null)
		{
			ID = id;
		}

		public CheckBoxTreeNode(int id, [NotNull] string name, [NotNull] string header, [CanBeNull] Action<object> onCommand, [CanBeNull] object commandParam)
			: base(name, header, onCommand, commandParam, null)
		{
			ID = id;
		}

		public bool? IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				_isChecked = value;
				// Each child must be a CheckBoxTreeNode or the cast throws. Every child fires its
				// own CheckedChanged before the parent does.
				for (int i = 0; i < NodeItems.Count; ++i)
				{
					((CheckBoxTreeNode)NodeItems[i]).IsChecked = value;
				}
				var onChanged = CheckedChanged;
				// Subscribers see a null state as false.
				if (onChanged != null) onChanged(value ?? false);
				OnChange("IsChecked");
			}
		}

		/// <summary>
		/// Sets only this node, with no cascade and no CheckedChanged. It still raises the
		/// "IsChecked" change notification.
		/// </summary>
		public bool? IsCheckedNoChildren
		{
			set
			{
				_isChecked = value;
				OnChange("IsChecked");
			}
		}
	}
}
