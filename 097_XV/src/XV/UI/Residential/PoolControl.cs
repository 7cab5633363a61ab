#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

#endregion

namespace XV.UI.Residential
{
	public class PoolControl : UserControl
	{
		/// <summary>
		/// Occurs when a pool item control's value changes.
		/// </summary>
		public event VoidDelegate PoolItemControlChanged;
		/// <summary>
		/// Occurs when the pool item requests a check to the pools
		/// and lanais.
		/// </summary>
		public event VoidDelegate PoolItemCheckPoolsAndLanais;
		/// <summary>
		/// Occurs when the pool item requests a show of the
		/// pool lanai mismatch dialog.
		/// </summary>
		public event VoidDelegate PoolItemShowPoolLanaiMismatchDialog;
		/// <summary>
		/// Occurs when the add remove control is clicked.
		/// </summary>
		public event VoidDelegate PoolItemControlAddRemovedClicked;

		#region Members

		private readonly List<PoolItem> _poolItems = new List<PoolItem>();
		private IContainer components;
		private QuestionSectionItemsInfo _poolTypeInfos;

		#endregion

		#region Constructors

		/// <summary>
		///     Constructor.
		/// </summary>
		public PoolControl()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		#endregion

		#region Public Methods

		/// <summary>
		///     Initializes the control.
		/// </summary>
		/// <param name="poolTypeInfos"> The pool types information. </param>
		/// <param name="poolItemDataList"> The pool details. </param>
		public void Initialize([NotNull] QuestionSectionItemsInfo poolTypeInfos,
				[NotNull] List<PoolItemData> poolItemDataList)
		{
			_poolTypeInfos = poolTypeInfos;
			InitializePoolItems(poolItemDataList);
		}

		/// <summary>
		///     Gets the data for added pool item details.
		/// </summary>
		/// <returns> List&lt;PoolItemData&gt; </returns>
		[NotNull]
		public List<PoolItemData> GetPoolItemDataToAdd()
		{
			List<PoolItemData> result = new List<PoolItemData>();

			foreach (PoolItem poolItem in _poolItems)
			{
				PoolItemData data = poolItem.Data;

				// Only rows created in this control (ID -1) that have both a positive size and a
				// chosen type are returned; blank or half-filled rows are skipped.
				if (data.ID == -1 && data.SquareFootage > 0 && !string.IsNullOrEmpty(data.TypeTag))
				{
					result.Add(data);
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the pool item data with the given ID.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="poolItemData"></param>
		/// <returns></returns>
		public bool GetPoolItemDataByID(int id, [CanBeNull] out PoolItemData poolItemData)
		{
			foreach (PoolItem poolItem in _poolItems)
			{
				if (poolItem == null)
				{
					continue;
				}

				PoolItemData data = poolItem.Data;

				if (data.ID == id)
				{
					poolItemData = data;
					return true;
				}
			}

			poolItemData = null;

			return false;
		}

		/// <summary>
		///     Clears this instance.
		/// </summary>
		public void Clear()
		{
			foreach (PoolItem poolItem in _poolItems)
			{
				if (poolItem != null)
				{
					// The list is not touched inside the loop because removing while enumerating
					// would throw; it is emptied afterwards in one step.
					RemovePoolItem(poolItem, false);
				}
			}

			_poolItems.Clear();
		}

		/// <summary>
		/// Gets a count of the non-zero square footage pool
		/// items in this instance.
		/// </summary>
		/// <returns></returns>
		public int GetPoolItemCount()
		{
			int result = 0;

			foreach (PoolItem poolItem in _poolItems)
			{
				if (poolItem.SquareFootage > 0)
				{
					result++;
				}
			}

			return result;
		}

		/// <summary>
		/// Sets the enabled state.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		public void SetEnabled(bool enabled)
		{
			foreach (PoolItem poolItem in _poolItems)
			{
				poolItem.SetEnabled(enabled);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		///     Uses the List of PoolItemData to replicate the pool controls.
		/// </summary>
		/// <param name="poolItemDataList"> List containing PoolItem data. </param>
		private void InitializePoolItems([NotNull] List<PoolItemData> poolItemDataList)
		{
			// Without pool types no rows are built at all, not even the blank one.
			if (_poolTypeInfos == null)
			{
				return;
			}

			// An empty list still shows one blank row, so there is always an Add link to click.
			if (poolItemDataList.Count == 0)
			{
				AddBlankPoolItem();
			}
			else
			{
				foreach (PoolItemData poolItemData in poolItemDataList)
				{
					if (poolItemData != null)
					{
						AddPoolItem(poolItemData);
					}
				}
			}
		}

		/// <summary>
		///     Registers the event handlers for a pool item.
		/// </summary>
		/// <param name="poolItem"> The pool item. </param>
		private void RegisterPoolItemEvents([NotNull] PoolItem poolItem)
		{
			poolItem.PoolItemChanged += PoolItemChangedResponse;
			poolItem.CheckPoolsAndLanais += PoolItemCheckPoolsAndLanaisResponse;
			poolItem.ShowPoolLanaiMismatchDialog += PoolItemShowPoolLanaiMismatchDialogResponse;
			poolItem.PoolItemAddRemovedClicked += PoolItemAddRemoveClickedResponse;
		}

		/// <summary>
		///     Unhooks the pool item event handlers.
		/// </summary>
		/// <param name="poolItem"> The pool item. </param>
		private void UnhookPoolItemEvents([NotNull] PoolItem poolItem)
		{
			poolItem.PoolItemChanged -= PoolItemChangedResponse;
			poolItem.CheckPoolsAndLanais -= PoolItemCheckPoolsAndLanaisResponse;
			poolItem.ShowPoolLanaiMismatchDialog -= PoolItemShowPoolLanaiMismatchDialogResponse;
			poolItem.PoolItemAddRemovedClicked -= PoolItemAddRemoveClickedResponse;
		}

		/// <summary>
		///     Adds a blank pool item.
		/// </summary>
		private void AddBlankPoolItem()
		{
			PoolItemData poolItemData = new PoolItemData(-1, 0, string.Empty);

			AddPoolItem(poolItemData);
		}

		/// <summary>
		///     Adds a pool item.
		/// </summary>
		/// <param name="poolItemData"> Containing details about the pool item. </param>
		private void AddPoolItem([NotNull] PoolItemData poolItemData)
		{
			if (_poolTypeInfos == null)
			{
				return;
			}

			PoolItem poolItem = new PoolItem
			{
				Left = 0,
				Top = GetControlBottom()
			};

			// Only the first row gets the Add link; every later row gets Remove, so the first row
			// can never be removed through its own link.
			bool isAddItem = _poolItems.Count == 0;

			poolItem.Initialize(isAddItem, _poolTypeInfos, poolItemData);

			RegisterPoolItemEvents(poolItem);

			Controls.Add(poolItem);
			_poolItems.Add(poolItem);

			AdjustHeight();

			SetFocus(_poolItems.Count - 1);
		}

		/// <summary>
		///     Removes a pool item.
		/// </summary>
		/// <param name="poolItem"> The pool item. </param>
		/// <param name="removeFromList"> True if the item should be removed from the list. </param>
		private void RemovePoolItem([NotNull] PoolItem poolItem, bool removeFromList)
		{
			// Events are unhooked before disposal so a disposed row cannot raise events back into
			// this control.
			UnhookPoolItemEvents(poolItem);
			// The index is read before removal so focus can move to the row above; removing the
			// first row gives -1, which SetFocus ignores.
			int index = _poolItems.IndexOf(poolItem);

			if (removeFromList)
			{
				_poolItems.Remove(poolItem);
			}

			Controls.Remove(poolItem);

			poolItem.Dispose();

			AdjustHeight();
			SetFocus(index - 1);

			// Raised on every removal, including each row during Clear.
			OnPoolItemShowPoolLanaiMismatchDialog();
		}

		/// <summary>
		///     Gets the bottom positon of the last pool item control.
		/// </summary>
		/// <returns> The bottom position of the last pool item. </returns>
		private int GetControlBottom()
		{
			int result = 0;

			foreach (PoolItem poolItem in _poolItems)
			{
				result = poolItem.Bottom;
			}

			// Height is the last row's bottom plus a 4 pixel gap, or 4 when there are no rows; a
			// new row is placed at this value.
			return result + 4;
		}

		/// <summary>
		///     Positions the pool items so that the top of each of the
		///     pool items follows its predecessor.
		/// </summary>
		private void RepositionPoolItems()
		{
			if (_poolItems == null)
			{
				return;
			}

			int count = _poolItems.Count;

			// The first row keeps its position; each later row sits 4 pixels below the one before,
			// closing gaps left by removed rows.
			for (int i = 1; i < count; i++)
			{
				PoolItem item = _poolItems[i];
				PoolItem previousItem = _poolItems[i - 1];
				int top = previousItem.Bottom + 4;

				item.Left = 0;
				item.Top = top;
			}
		}

		/// <summary>
		///     Sets the height.
		/// </summary>
		private void AdjustHeight()
		{
			// Parent must be set before rows are added, otherwise this throws; layout is suspended
			// so moving rows and resizing happen in one pass.
			Parent.SuspendLayout();
			RepositionPoolItems();
			Height = GetControlBottom();
			Parent.ResumeLayout();
		}

		/// <summary>
		///     Sets the focus.
		/// </summary>
		/// <param name="index"> The index. </param>
		private void SetFocus(int index)
		{
			if (!IsValidPoolItemIndex(index))
			{
				return;
			}

			_poolItems[index].Focus();
		}

		/// <summary>
		///     Determines whether the specified index is a valid pool item index.
		/// </summary>
		/// <param name="index"> The index. </param>
		/// <returns>
		///     <c>true</c> if the specified index is valid;
		///     otherwise, <c>false</c> .
		/// </returns>
		private bool IsValidPoolItemIndex(int index)
		{
			int count = _poolItems.Count;

			return index >= 0 && index < count;
		}

		/// <summary>
		///     Resets the colors.
		/// </summary>
		private void ResetColors()
		{
			int count = _poolItems.Count;

			for (int i = 0; i < count; i++)
			{
				PoolItem poolItem = _poolItems[i];
				// Even rows take this control's colour and odd rows the system Control colour,
				// striping the list.
				poolItem.BackColor = (i % 2 == 0)
						? BackColor
						: Color.FromKnownColor(KnownColor.Control);
			}
		}

		/// <summary>
		/// The parent's background is copied on each paint so even rows blend in with whatever
		/// hosts this control.
		/// </summary>
		protected override void OnPaint([CanBeNull] PaintEventArgs e)
		{
			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}

			ResetColors();
		}

		private void OnPoolItemControlChanged()
		{
			VoidDelegate handle = PoolItemControlChanged;

			if (handle != null)
			{
				handle();
			}
		}

		private void OnPoolItemCheckPoolsAndLanais()
		{
			VoidDelegate handle = PoolItemCheckPoolsAndLanais;

			if (handle != null)
			{
				handle();
			}
		}

		private void OnPoolItemShowPoolLanaiMismatchDialog()
		{
			VoidDelegate handle = PoolItemShowPoolLanaiMismatchDialog;

			if (handle != null)
			{
				handle();
			}
		}

		private void OnPoolItemControlAddRemovedClicked()
		{
			VoidDelegate handle = PoolItemControlAddRemovedClicked;

			if (handle != null)
			{
				handle();
			}
		}

		#endregion

		#region Pool Item Event Handlers

		/// <summary>
		///     Responds to the PoolItemChanged event of the pool item.
		/// </summary>
		private void PoolItemChangedResponse()
		{
			OnPoolItemControlChanged();
		}

		/// <summary>
		/// Handles the CheckPoolsAndLanais event of the poolItem control.
		/// </summary>
		private void PoolItemCheckPoolsAndLanaisResponse()
		{
			OnPoolItemCheckPoolsAndLanais();
		}

		/// <summary>
		/// Handles the ShowPoolLanaiMismatchDialog event of the poolItem control.
		/// </summary>
		private void PoolItemShowPoolLanaiMismatchDialogResponse()
		{
			OnPoolItemShowPoolLanaiMismatchDialog();
		}

		/// <summary>
		///     Responds to the add remove clicked event.
		/// </summary>
		/// <param name="sender"> The sender. </param>
		private void PoolItemAddRemoveClickedResponse([NotNull] object sender)
		{
			PoolItem poolItem = sender as PoolItem;

			if (poolItem == null)
			{
				return;
			}

			// The Add row appends a blank row; any other row removes itself and reports the
			// change, since the list of pools is now different.
			if (poolItem.IsAddItem)
			{
				AddBlankPoolItem();
			}
			else
			{
				RemovePoolItem(poolItem, true);
				OnPoolItemControlChanged();
			}

			// Raised after the add or remove is complete, so listeners see the updated rows.
			OnPoolItemControlAddRemovedClicked();
		}

		#endregion

		#region Dispose Code

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Rows are unhooked and disposed here, while the list is left as it is.
				if (_poolItems.Count > 0)
				{
					foreach (PoolItem poolItem in _poolItems)
					{
						if (poolItem != null)
						{
							UnhookPoolItemEvents(poolItem);
							Controls.Remove(poolItem);
							poolItem.Dispose();
						}
					}
				}

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PoolControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PoolControl";
			this.Size = new System.Drawing.Size(714, 40);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
