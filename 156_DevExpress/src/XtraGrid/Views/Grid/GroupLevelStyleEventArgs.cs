/*
 * Carries a group level and its ViewStyle; the level is read-only, and the LevelStyle setter
 * ignores null, so the style keeps its last non-null value.
 */
using DevExpress.Utils;
using System;

namespace DevExpress.XtraGrid.Views.Grid {
	public class GroupLevelStyleEventArgs : EventArgs {
		private ViewStyle levelStyle;
		private int level;
		public GroupLevelStyleEventArgs(int level, ViewStyle levelStyle) {
			this.levelStyle = levelStyle;
			this.level = level;
		}
		public ViewStyle LevelStyle { 
			get { return levelStyle; }
			set { 
				if(value == null) return;
				levelStyle = value; 
			}
		}
		public int Level { get { return level; } }
	}
}
