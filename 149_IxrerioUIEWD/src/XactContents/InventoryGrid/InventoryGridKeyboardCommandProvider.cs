/*
 * Maps inventory-grid key presses to view-model commands. Shift plus the shortcut modifier, the
 * shortcut modifier alone and the remaining presses each have their own key table. After that,
 * Space, arrow, Tab, Return and Escape have side effects whether or not a command was chosen. The
 * view model's ArrowKeyUsedToNavigate and HomeColumn carry state between presses, so Return can
 * move back to the column where a run of Tabs began. Collected commands are returned; if there are
 * none, the default Telerik handling decides.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public class InventoryGridKeyboardCommandProvider : DefaultKeyboardCommandProvider
	{
		[NotNull]
		private readonly InventoryGridViewModel _viewModel;

		[NotNull]
		private readonly GridViewDataControl _grid;

		public InventoryGridKeyboardCommandProvider([NotNull] GridViewDataControl grid, [NotNull] InventoryGridViewModel viewModel) : base(grid)
		{
			_viewModel = viewModel;
			_grid = grid;
		}

		public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
		{
			var commands = new List<ICommand>();

			// Only F8, S and M produce commands here. M saves a macro with Shift and retrieves one
			// without it.
			if (KeyboardModifiers.IsShiftDown && KeyboardModifiers.IsShortcutKeyDown)
			{
				if (key == Key.F8)
					commands.Add(_viewModel.AttachItemInformationNoteCommand);
				else if (key == Key.S)
					commands.Add(_viewModel.SearchCommand);
				else if (key == Key.M)
					commands.Add(_viewModel.SaveMacroCommand);
			}
			else
			{
				if (KeyboardModifiers.IsShortcutKeyDown)
				{
					switch (key)
					{
						case Key.C:
							commands.Add(_viewModel.CopyCommand);
							break;
						case Key.D:
							commands.Add(_viewModel.DeselectAllCommand);
							break;
						// E, I, J, K, L and W add nothing, so these combinations fall through to
						// the default handling at the end.
						case Key.E:
							break;
						case Key.F:
							commands.Add(_viewModel.FindCommand);
							break;
						case Key.I:
							break;
						case Key.J:
							break;
						case Key.K:
							break;
						case Key.L:
							break;
						case Key.X:
							commands.Add(_viewModel.CutCommand);
							break;
						case Key.V:
							commands.Add(_viewModel.PasteCommand);
							break;
						case Key.G:
							commands.Add(_viewModel.GoToLineNumberCommand);
							break;
						case Key.B:
							commands.Add(_viewModel.BoldCommand);
							break;
						case Key.W:
							break;
						case Key.U:
							commands.Add(_viewModel.UnderlineCommand);
							break;
						case Key.H:
							commands.Add(_viewModel.SkipPricingCommand);
							break;
						case Key.M:
							commands.Add(_viewModel.RetrieveMacroCommand);
							break;
					}
				}
				else if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.None))
				{
					switch (key)
					{
						case Key.Delete:
							// Don't do this if we are in edit mode. It causes the last selected row (which may or may
							// not be the current row) to be deleted as we begin editing a field.
							if (_grid.RowInEditMode == null)
							{
								commands.Add(_viewModel.DeleteCommand);
							}
							else
							{
								// Returning null ends the method here, so the Space, arrow, Tab
								// and Return handling and the default handling are all skipped.
								return null;
							}
							break;
						case Key.F8:
							commands.Add(_viewModel.ShowItemInformationCommand);
							break;
						case Key.F9:
							commands.Add(_viewModel.ShowLineItemAttachmentsCommand);
							break;
						case Key.Insert:
							commands.Add(_viewModel.InsertCommand);
							break;
						case Key.F2:
							// F2 starts editing directly but adds no command, so the default
							// handling still runs afterward.
							_grid.BeginEdit();
							break;
					}
				}
			}

			if (key == Key.Space)
				HandleSpaceKey();

			// Arrow keys set the flag and clear HomeColumn. Return leaves the flag unchanged, and
			// any other key clears it.
			if (key == Key.Left || key == Key.Right || key == Key.Up || key == Key.Down)
			{
				_viewModel.ArrowKeyUsedToNavigate = true;
				_viewModel.HomeColumn = null;
			}
			else if (key != Key.Return)
				_viewModel.ArrowKeyUsedToNavigate = false;

			bool isDepreciationEditorOpen = IsDepreciationEditorOpen();

			// On the first Tab of a run, the current column is remembered as HomeColumn. The edit
			// is then committed and any remaining edit state cancelled. This is skipped while the
			// depreciation editor is open, so Tab is left to that editor.
			if (key == Key.Tab && !isDepreciationEditorOpen)
			{
				if (_viewModel.HomeColumn == null)
					_viewModel.HomeColumn = _grid.CurrentColumn;

				_grid.CommitEdit();
				_grid.CancelEdit();
			}

			// Return that finishes editing the add row sets SkipNextRefreshCommands on the view
			// model.
			if (commands.Count == 0 && key == Key.Return && _grid.RowInEditMode != null)
			{
				var row = _grid.RowInEditMode.DataContext as InventoryGridRow;
				if (row != null && row.IsAddRow)
				{
					_viewModel.SkipNextRefreshCommands = true;
				}
			}

			// Escape on a selected add row outside edit mode resets the add row and selects it
			// again.
			if (key == Key.Escape)
			{
				var row = _grid.SelectedItem as InventoryGridRow;
				if (_grid.RowInEditMode == null && row != null && row.IsAddRow)
				{
					_viewModel.ResetAddRow();
					_viewModel.SelectAddRow();
				}
			}

			// Example: after tabbing from Description to Price, HomeColumn is Description, so
			// Return moves the current cell back to Description in the same item. An add row with
			// a blank description is left alone.
			if (key == Key.Return)
			{
				var row = _grid.SelectedItem as InventoryGridRow;
				if ((row == null) || !(row.IsAddRow) || !(string.IsNullOrWhiteSpace(row.Description)))
				{
					_viewModel.ArrowKeyUsedToNavigate = true;
					if (_viewModel.HomeColumn != null)
						_grid.CurrentCellInfo = new GridViewCellInfo(_grid.CurrentCellInfo.Item, (Telerik.Windows.Controls.GridViewColumn) _viewModel.HomeColumn);
				}
			}

			if (commands.Count > 0)
				return commands;

			return base.ProvideCommandsForKey(key);
		}

		/// <summary>
		/// True only when the current column is "_deprColumn", its cell is in edit mode, and the
		/// editing element is a DepreciationEditor that is open.
		/// </summary>
		private bool IsDepreciationEditorOpen()
		{
			var currentCell = _grid.CurrentCell;
			var currentColumn = _grid.CurrentColumn;

			bool isDeprColumn = currentColumn != null && currentColumn.UniqueName == "_deprColumn";
			bool isInEditMode = currentCell != null && currentCell.IsInEditMode;

			if (isDeprColumn && isInEditMode)
			{
				var depreciationEditor = currentCell.GetEditingElement() as DepreciationEditor;
				if (depreciationEditor != null)
					return depreciationEditor.IsOpen;
			}
			return false;
		}

		/// <summary>
		/// Toggles a boolean on the selected row, chosen by the current column. This requires an
		/// editable grid, exactly one selected row that is a modify row, and a current cell; other
		/// columns change nothing.
		/// </summary>
		private void HandleSpaceKey()
		{
			if (!_grid.IsReadOnly)
			{
				if (_viewModel.SelectedRows.Count == 1)
				{
					var column = _grid.CurrentColumn;
					var row = _grid.SelectedItem as InventoryGridRow;
					if (column != null && row != null && row.IsModifyRow)
					{
						if (_grid.CurrentCell != null)
						{
							switch (column.UniqueName)
							{
								case "_taxIncludedColumn":
									row.IsTaxable = !row.IsTaxable;
									break;
								case "_replColumn":
									row.IsMarkedForReplacement = !row.IsMarkedForReplacement;
									break;
								case "_checkColumn":
									row.IsChecked = !row.IsChecked;
									break;
							}
						}
					}
				}
			}
		}
	}
}
