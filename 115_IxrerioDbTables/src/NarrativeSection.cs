namespace Ixrerio.Db.Tables {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Core.Interface.ITables;
	using Core.Interface.IDatabase;
	using Core.Db.Database;
	using Ixrerio.Data;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.Contact;
	using Ixrerio.Data.Res;
	using Core.Db.Tables;
	using Ixrerio.Interface.ITables;
	using System.Collections.ObjectModel;
	using Core.Sys;

	[Serializable]
	public class NarrativeSection : Xm8InstanceTable, INarrativeSection {

	// table columns
	private const int colInstance = 0; // INSTANCE (SHORT)
	private const int colOrder = 1;
	private const int colName = 2;
	private const int colInstruct = 3;
	
	// column max lengths
	internal const int dbLengthName = 32;
	internal const int dbLengthInstruct = 660;
	
	//------------------------------------------------------------------------
	// Initialization/Construction
	//------------------------------------------------------------------------

	// cached layout
	private static TableLayout _layout = null;

	// sections that may not be deleted
	private static string[] _nonDeletable;

	[NotNull]
	internal static TableLayout GetLayout() {
		// The layout is built once and cached in a static, so every table object shares the same
		// Column and Index objects.
		if (_layout == null) {
			// columns
			Column[] cols = new Column[] {
				new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0), // colInstance
				new Column("order_", Column.DataTypeEnum.Integer, false, 0, 0), // colOrder
				new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0), // colName
				new Column("instructions", Column.DataTypeEnum.String, true, dbLengthInstruct, 0) //colInstruct
			};
			
			// indexes
			Column[] idx0 = new Column[]{ cols[colInstance], cols[colName] };		// fast search on instance/name
			// Both indexes are unique, so within one instance no two sections may share a name or
			// an order. Any step that changes orders has to avoid a moment where two rows hold the
			// same order.
			Column[] idx1 = new Column[]{ cols[colInstance], cols[colOrder] };		// fast delete/search on instance/order			
			Index[] idxs = new Index[] {
				new Index("i0", idx0, true, true),
				new Index("i1", idx1, true, false)
			};
			
			// Column positions in this array must match the col* constants, because every query
			// addresses columns by those indexes.
			_layout = new TableLayout("narrative_sections", cols, idxs);
		}
		return _layout;
	}

	public NarrativeSection(Database database, string tableOwner, Xm8Tables xm8Tables)
		: base(GetLayout(), database, tableOwner, xm8Tables) {

		// init non deleteable items
		InitNonDeletable();
	}

	public NarrativeSection(NarrativeSection table)
		: base(table) {
	}

	public override ITable ConstructCopy() {
		return (new NarrativeSection(this));
	}

	//------------------------------------------------------------------------
	// ITable Overrides
	//------------------------------------------------------------------------

	public override int InstanceColumn {
		get { return colInstance; }
	}

	//------------------------------------------------------------------------
	// Internal Methods
	//------------------------------------------------------------------------

	private static void InitNonDeletable() {
		// Built once per process and shared by all tables, since the values come from resource
		// strings rather than table data.
		if (_nonDeletable == null) {
			_nonDeletable = new string[] {
				RS.XC_NARR_SEC_COV_QUES,
				RS.XC_NARR_SEC_COV,
				RS.XC_NARR_SEC_INSURED,
				RS.XC_NARR_SEC_RISK,
				RS.XC_NARR_SEC_INSUR_INTEREST,
				RS.XC_NARR_SEC_ORIGIN,
				RS.XC_NARR_SEC_ADJ_GENERAL,
				RS.XC_NARR_SEC_SUBROGATION,
				RS.XC_NARR_SEC_SALVAGE,
				RS.XC_NARR_SEC_RECOMMENDATIONS,
				RS.XC_NARR_SEC_FUTURE_ACT
			};
		}
	}

	/// <summary>
	/// Returns an empty string when the section is missing or the read fails, so a caller cannot
	/// tell that apart from empty instructions.
	/// </summary>
	private string GetInstructions(string name) {
		int[] cols = new int[] { colInstruct };

		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colName, name));
		
		string instructions = "";
		DataRowCollection rows;
		if (GetDataRows(cols, csKey, null, out rows)) {
			if (rows.Count > 0) {
				instructions = GetColumnAsString(colInstruct, rows[0]);
			}
		}

		return instructions;
	}

	/// <summary>
	/// Returns 1 when there are no rows or the read fails, not 0 or -1.
	/// </summary>
	private int GetLastOrder() {
		int[] cols = new int[] { colOrder };
		
		OrderBy[] orderBy = new OrderBy[] {
			new OrderBy(colOrder, false)
		};

		DataRowCollection rows;
		if (GetDataRows(cols, GetFilterConditions(), orderBy, out rows)) {
			if (rows.Count > 0) {
				// Rows are sorted ascending, so the last row holds the highest order.
				return GetColumnAsInteger(colOrder, rows[rows.Count-1]);
			}
		}
		
		return 1;
	}

	/// <summary>
	/// A result of -1 means the name was not found or the read failed.
	/// </summary>
	private int GetOrder(string name) {
		int[] cols = new int[] { colOrder };
		
		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colName, name));

		int order = -1;
		DataRowCollection rows;
		if (GetDataRows(cols, csKey, null, out rows)) {
			if (rows.Count > 0) {
				order = GetColumnAsInteger(colOrder, rows[0]);
			}
		}
	
		return order;
	}

	/// <summary>
	/// Returns an empty string when no section holds that order.
	/// </summary>
	private string GetSectionName(int order) {
		int[] cols = new int[] { colName };

		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colOrder, order));
				
		string name = "";
		DataRowCollection rows;
		if (GetDataRows(cols, csKey, null, out rows)) {
			if (rows.Count > 0) {
				name = GetColumnAsString(colName, rows[0]);
			}
		}

		return name;
	}

	// Used to move down all of the sections, beginning with a designated order,
	// If there are any gaps, then exit out. Otherwise move one section at a time,
	// Continuing until there are no more sections with the same order. The order 
	// of the section to be moved in will then have a free space. If there are
	// no gaps, there must already be space at the beginning order for the
	// section to be moved in.
	private bool MoveDownToMakeRoom(int beginningWith) {
		int[] cols = new int[] { colOrder, colName };

		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		// Only sections at or after beginningWith are considered. If the first row returned is
		// already past beginningWith, that slot is free and nothing moves.
		csKey.And(new WhereCondition(colOrder, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, beginningWith));

		OrderBy[] orderBy = new OrderBy[] {
			new OrderBy(colOrder, false)
		};

		DataRowCollection rows;
		if (GetDataRows(cols, csKey, orderBy, out rows)) {
			int max = rows.Count;
			if (max > 0) {
				// if the order doesn't already begin with this order
				// then we are done.
				int order = GetColumnAsInteger(colOrder, rows[0]);
				if (order > beginningWith) {
					return true;
				}

				// from 1 to max, traverse the sections, moving them down one order until we have
				// a gap... if no gaps, we'll just keep moving them all down until the end of
				// a table was reached;
				for (int i = max - 1; i >= 0; i--) {
					// get the next order
					int nextOrder = GetColumnAsInteger(colOrder, rows[i]);

					// if there is a gap between the two orders, then we will stop, so that the we can move
					// them all down... otherwise we will move... default to true in case the next
					// section is not considered a gap, and a move is needed
					bool stopAndMove = true;

					// if this isn't the last item.
					if (i > 0) {
						// check if the next order is next in list
						int prevOrder = GetColumnAsInteger(colOrder, rows[i - 1]);
						// A gap between neighbouring rows means the rows below it can move without
						// colliding, so this row is not moved itself.
						if (prevOrder + 1 < nextOrder) {
							// there is a gap, so stop and move
							stopAndMove = false;
						}
					}

					// time to move that section down 
					if (stopAndMove) {
						ColumnValue[] cols1 = new ColumnValue[] { 
							new ColumnValue(colOrder, nextOrder + 1)
						};
						
						WhereConditions csKey1 = new WhereConditions(
							new WhereCondition(colInstance, Instance));
						csKey1.And(new WhereCondition(colOrder, nextOrder));

						// Exactly one row must change. Any other count aborts the whole operation,
						// and rows moved before that point stay moved.
						if (Update(cols1, csKey1) != 1) {
							return false;
						}
					}
				}
			}
		}

		return true;
	}

	// This is used in moving a single section Up/Down. The order of each section
	// is set to the other section's order causing the sections to swap places.
	// NOTE: The name and/or instruction of the section will always follow
	// the order.. never stick with a specific place.
	private bool SwapSections(string name1, string name2) {
		if (name1 == name2) return true;
		// Both rows are read here, before either delete, because the lookups by name would find
		// nothing once the rows are gone. Updating the orders in place would briefly give two rows
		// the same order, which the unique instance/order index forbids. Deleting both rows and
		// inserting them again avoids that.
		ColumnValue[] cols1 = new ColumnValue[] {
			new ColumnValue(colInstance, Instance),
			new ColumnValue(colOrder, GetOrder(name2)),
			new ColumnValue(colName, name1),
			new ColumnValue(colInstruct, GetInstructions(name1))
		};

		WhereConditions csKey1 = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey1.And(new WhereCondition(colName, name1));

		ColumnValue[] cols2 = new ColumnValue[] {
			new ColumnValue(colInstance, Instance),
			new ColumnValue(colOrder, GetOrder(name1)),
			new ColumnValue(colName, name2),
			new ColumnValue(colInstruct, GetInstructions(name2))
		};

		WhereConditions csKey2 = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey2.And(new WhereCondition(colName, name2));

		// If the second delete or either insert fails, earlier steps are not undone, and a section
		// can be left missing.
		if (Delete(csKey1) == 1 && Delete(csKey2) == 1) {
			if (Insert(cols1) && Insert(cols2)) {
				return true;
			}
		}

		return false;
	}

	public bool IsNonDeletable(string name) {
		foreach (string section in _nonDeletable) {
			if (section == name) {
				return true;
			}
		}
		return false;		
	}

	public string[] GetNonDeletable() {
		return _nonDeletable;
	}

	public bool SectionExists(string name) {
		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colName, name));

		// A failed count is reported as "does not exist".
		try {
			// Count all instances that match the where condition. 
			// ... including a document that doesn't exist is fine, as
			// we don't need it for counting.
			return (Count(csKey, 1) > 0);
		}
		catch {
			return false;
		}
	}

	// add section to end of the list for this instance
	public bool AddSection(string name, string instructions) {
		int order = 0;

		// get the last order number or 0 if none
		int[] cols = new int[] { colOrder };

		OrderBy[] orderBy = new OrderBy[] {
			new OrderBy(colOrder, false)
		};

		DataRowCollection rows;
		// The next order is the highest order plus one, or 0 when the instance has no rows. If the
		// read fails, order stays 0, and the insert can then collide with an existing section at
		// order 0.
		if (GetDataRows(cols, GetFilterConditions(), orderBy, out rows)) {
			int lastOrder = -1;
			if (rows.Count > 0) {
				lastOrder = GetColumnAsInteger(colOrder, rows[rows.Count - 1]);
			}

			// add the next
			order = lastOrder + 1;
		}

		// add it to the end of the list		
		ColumnValue[] colsInsOrd = new ColumnValue[] {
			new ColumnValue(colInstance, Instance), 
			new ColumnValue(colOrder, order), 
			new ColumnValue(colName, name),
			new ColumnValue(colInstruct, instructions)
		};
		// A duplicate name is rejected by the unique instance/name index, so Insert returns false.
		return Insert(colsInsOrd);
	}
	
	// remove section from list of sections that are ordered. Keep in mind
	// that once a section is deleted, there exists a hole in the order of
	// the list. An example is that if there were three sections in a list
	// with ordering 0,1,2 and the middle section was deleted, we would have
	// a gap with items 0,2. 
	public bool DeleteSection(string name) {
		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colName, name));

		// Succeeds only when exactly one row was removed, so an unknown name returns false.
		return (Delete(csKey) == 1);
	}

	// used for deleting a section and moving all the sections up
	// beginning with the deleted one.
	public bool DeleteSection(string name, bool moveSectionsUp) {
		if (moveSectionsUp) {
			// The order must be read before the delete, because afterwards the name no longer
			// resolves. Sections from that order on are then closed up.
			int order = GetOrder(name);
			if (DeleteSection(name)) {
				return (RemoveGaps(order));
			}
		}
		else {
			return DeleteSection(name);
		}
			
		return false;
	}

	// returns the order, -1 on failure.
	public int MoveSectionUp(string name) {
		int order = GetOrder(name);
		// The first section (order 0) is swapped with itself, so it stays in place.
		int prevOrder = (order != 0) ? order - 1 : 0;
		if (!SwapSections(name, GetSectionName(prevOrder))) {
			return -1;
		}

		return prevOrder;
	}

	// returns the order, -1 on failure.
	public int MoveSectionDown(string name) {
		int order = GetOrder(name);
		// The last section is swapped with itself. If GetLastOrder finds no rows it returns 1, and
		// that value is used as the comparison.
		int nextOrder = (order != GetLastOrder()) ? order + 1 : GetLastOrder();
		if (!SwapSections(name, GetSectionName(nextOrder))) {
			return -1;
		}

		return nextOrder;
	}

	// moves a section to directly after the passed in section,
	// -1 after which will move it to the beginning.
	// returns the order, -1 on failure.
	public int MoveSection(string name, string afterName) {
		int order = 0;
		if (afterName != null) {
			// Example: if afterName has order 3, the moved section takes order 3, and the section
			// that held 3 is pushed to 4 or beyond.
			order = GetOrder(afterName);
			// this could be the case if the plan option header had yet
			// to be saved, making the order -1
			if (order == -1) order = 0;
		}
		
		// The target slot has to be freed first, or the update below would break the unique order
		// index.
		if (!MoveDownToMakeRoom(order)) {
			return -1;
		}

		ColumnValue[] cols = new ColumnValue[] { 
			new ColumnValue(colOrder, order)
		};

		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colName, name));

		// This leaves a hole at the section's old order. Callers close it with RemoveGaps.
		if (Update(cols, csKey) != 1) {
			return -1;
		}

		return order;

	}

	// removes all of the gaps by moving any sections of a higher order that
	// are not next in line in the order.
	public bool RemoveGaps(int beginningWith) {
		int[] cols = new int[] { colOrder, colName };
		
		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		csKey.And(new WhereCondition(colOrder, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, beginningWith));

		// Rows are processed in ascending order, so each target slot has already been vacated by
		// an earlier row. Example: starting at 0 with orders 0, 2, 5, the order 2 becomes 1 and
		// the order 5 becomes 2.
		OrderBy[] orderBy = new OrderBy[] {
			new OrderBy(colOrder, false)
		};

		DataRowCollection rows;
		if (GetDataRows(cols, csKey, orderBy, out rows)) {
			int max = rows.Count;
			if (max > 0) {
				// from 0 to max... (beginning with the order passed in),
				// ... traverse the sections, moving them to the next order until 
				//     there are no gaps
				int order = beginningWith;
				for (int i = 0; i < max; i++, order++) {
					int colOrd = GetColumnAsInteger(colOrder, rows[i]);
					if (colOrd != order) {
						// Update this section to the correct order
						ColumnValue[] cols1 = new ColumnValue[] { 
							new ColumnValue(colOrder, order)
						};
						csKey = new WhereConditions(
							new WhereCondition(colInstance, Instance));
						// Rows are matched by their current order. This works because the unique
						// index allows only one row per order.
						csKey.And(new WhereCondition(colOrder, colOrd));
						if (Update(cols1, csKey) != 1) {
							return false;
						}
					}
				}
			}
		}

		return true;
	}

	public bool UpdateSection(int order, string section, string instructions) {
		WhereConditions csKey = new WhereConditions(
			new WhereCondition(colInstance, Instance));
		// Rows are addressed by order, so renaming a section keeps its position. The new name must
		// not clash with another section's name.
		csKey.And(new WhereCondition(colOrder, order));
		
		ColumnValue[] cols = new ColumnValue[] {
			new ColumnValue(colName, section),
			new ColumnValue(colInstruct, instructions)
		};

		bool ret = (Update(cols, csKey) == 1);

		return ret;
	}

	public List<NarrativeSectionSelectionItem> GetSelectionItems() {
		int[] cols = new int[] { colOrder, colName, colInstruct };
		OrderBy[] orderBy = new OrderBy[] {
			new OrderBy(colOrder, false)
		};

		DataRowCollection rows;
		if (!GetDataRows(cols, GetFilterConditions(), orderBy, out rows)) {
			return null;
		}
		int max = rows.Count;
		if (max > 0) {
			// Order values are unique. If they start at 0 and the highest equals count minus 1,
			// they are contiguous. Example: orders 0, 1, 3 give a highest value of 3 where 2 is
			// expected, so the gaps are removed and the rows are read again.
			if ((GetColumnAsInteger(colOrder, rows[0]) != 0) || ((GetColumnAsInteger(colOrder, rows[max - 1]) != (max - 1)))) {
				// there is a gap
				RemoveGaps(0);
				
				// get new items
				if (!GetDataRows(cols, GetFilterConditions(), orderBy, out rows)) {
					return null;
				}
			}
		}

		List<NarrativeSectionSelectionItem> items = new List<NarrativeSectionSelectionItem>();
		foreach (DataRow row in rows) {
			items.Add(RowToItem(row));
		}
		return items;
	}

	private NarrativeSectionSelectionItem RowToItem(DataRow row) {
		return new NarrativeSectionSelectionItem() {
			Order = GetColumnAsInteger(colOrder, row),
			Name = GetColumnAsString(colName, row),
			Instructions = GetColumnAsString(colInstruct, row)
		};
	}

	public void GetSelectionItemsAsync(Action<ObservableCollection<NarrativeSectionSelectionItem>> onComplete) {
		// These Async methods run synchronously and call the callback before they return. A null
		// result from a failed query gives an empty collection.
		List<NarrativeSectionSelectionItem> items = GetSelectionItems();
		onComplete.Invoke(items == null ? new ObservableCollection<NarrativeSectionSelectionItem>() : new ObservableCollection<NarrativeSectionSelectionItem>(items));
	}

	public void AddIfNotExistAsync(string name, string instructions, Action<bool, bool> onComplete) {
		if (!SectionExists(name)) {
			// The first argument tells whether the section already existed, and the second whether
			// the add succeeded.
			onComplete.Invoke(false, AddSection(name, instructions));
		} else {
			onComplete.Invoke(true, false);
		}
	}

	public void UpdateSectionAsync(int order, string section, string instructions, Action<bool> onComplete) {
		onComplete.Invoke(this.UpdateSection(order, section, instructions));
	}

	public void IsNonDeletableAsync(string name, Action<bool> onComplete) {
		onComplete.Invoke(this.IsNonDeletable(name));
	}

	public void DeleteSectionsAsync(ObservableCollection<string> names, bool moveSectionsUp, Action<bool> onComplete) {
		bool ret = true;
		// The callback runs once per name with the running result. Once one delete fails, every
		// later report is false.
		foreach (string name in names) {
			if (!DeleteSection(name, moveSectionsUp)) {
				ret = false;
			}
			onComplete.Invoke(ret);
		}
	}

	public void MoveSectionDownAsync(string name, Action<int> onComplete) {
		onComplete.Invoke(MoveSectionDown(name));
	}

	public void MoveSectionUpAsync(string name, Action<int> onComplete) {
		onComplete.Invoke(MoveSectionUp(name));
	}

	public void MoveSectionsInBulkAsync(List<object[]> moveList, Action onComplete) {
		// The list is used up from the front, and each move starts the next one from its callback.
		// An empty list or a malformed first entry ends the chain with onComplete. A positive
		// direction moves the section down (higher order), and a negative one moves it up.
		if (moveList.Count <= 0 || moveList[0].Length != 2 || !(moveList[0][0] is int) || !(moveList[0][1] is string)) {
			onComplete.Invoke();
			return;
		}
		int direction = (int)moveList[0][0];
		string name = (string)moveList[0][1];
		moveList.RemoveAt(0);
		if (direction > 0) {
			MoveSectionDownAsync(name, (obj) => {
				MoveSectionsInBulkAsync(moveList, onComplete);
			});
		} else if (direction < 0) {
			MoveSectionUpAsync(name, (obj) => {
				MoveSectionsInBulkAsync(moveList, onComplete);
			});
		}
	}

}
}
