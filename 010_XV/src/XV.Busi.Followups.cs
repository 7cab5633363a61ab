/*
 * Defines the records used for follow-up questions and price-list items, plus named list types for
 * them. Question and PLItem are property bags whose constructors set every string to empty so the
 * NotNull marks hold. PLItem also has a copy constructor that duplicates an item field by field.
 * The rest are small holders and List subclasses that add nothing beyond a default constructor.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Sys;

using System.Diagnostics;

namespace XV
{
	public class Question
	{
		/// <summary>
		/// Sets only the strings; every int and bool property, such as Limit, Profile or
		/// ShowQuality, keeps its default of 0 or false.
		/// </summary>
		public Question()
		{
			Tag = string.Empty;
			Section = string.Empty;
			Group = string.Empty;
			Desc = string.Empty;
			Include = string.Empty;
			Exclude = string.Empty;
			Dim = string.Empty;
			Header = string.Empty;
			Image = string.Empty;
			ReportDesc = string.Empty;
			Type = string.Empty;
			GroupID = string.Empty;
		}

		[NotNull]
		public string Tag { get; set; }

		[NotNull]
		public string Section { get; set; }

		[NotNull]
		public string Group { get; set; }

		[NotNull]
		public string Desc { get; set; }

		public int Limit { get; set; }

		[NotNull]
		public string Include { get; set; }

		[NotNull]
		public string Exclude { get; set; }

		[NotNull]
		public string Dim { get; set; }

		public int Profile { get; set; }

		public int AvgStoryHeight { get; set; }

		[NotNull]
		public string Header { get; set; }

		[NotNull]
		public string Image { get; set; }

		public bool ShowQuality { get; set; }

		[NotNull]
		public string ReportDesc { get; set; }

		[NotNull]
		public string Type { get; set; }

		public int Evh { get; set; }

		public bool SecondaryUseOnly { get; set; }

		public bool AF { get; set; }

		public bool Profit { get; set; }

		public bool ShowNumberOfWalls { get; set; }

		public bool ShowUnfinished { get; set; }

		public bool ShowNumberOfUnits { get; set; }

		public bool ShowBelowGradeLevels { get; set; }

		public int Loft { get; set; }

		public int Points { get; set; }

		public bool BuiltInUseOnly { get; set; }

		public bool HasBalconies { get; set; }

		[NotNull]
		public string GroupID { get; set; }

		public int GroupLimit { get; set; }

		public bool IPU { get; set; }

		public bool IBU { get; set; }

		public bool IAU { get; set; }

		public int Increment { get; set; }

		public bool NoMat { get; set; }

		public bool NoFeat { get; set; }

		public int Qwp { get; set; }
		
		public bool SQU { get; set; }
	}

	public class PLItem
	{
		/// <summary>
		/// Sets the eight strings to empty; room, quantity, labor factor and depreciation fields
		/// start at 0 or false.
		/// </summary>
		public PLItem()
		{
			Cat = string.Empty;
			Sel = string.Empty;
			Act = string.Empty;
			Calc = string.Empty;
			AltLaborCode = string.Empty;
			Subtotal = string.Empty;
			Grouping = string.Empty;
			Path = string.Empty;
		}

		/// <summary>
		/// Copies all sixteen properties of copyFrom. Each one is a string or a value type, so
		/// setting a property on the copy never changes the source. A null copyFrom throws a
		/// NullReferenceException at the first read.
		/// </summary>
		public PLItem([NotNull] PLItem copyFrom)
		{
			Cat = copyFrom.Cat;
			Sel = copyFrom.Sel;
			Act = copyFrom.Act;
			Grouping = copyFrom.Grouping;
			LaborFactor = copyFrom.LaborFactor;
			AltLaborCode = copyFrom.AltLaborCode;
			DepreciationType = copyFrom.DepreciationType;
			DepreciationAmount = copyFrom.DepreciationAmount;
			DepreciateMaterialsOnly = copyFrom.DepreciateMaterialsOnly;
			DepreciateOverheadAndProfit = copyFrom.DepreciateOverheadAndProfit;
			Calc = copyFrom.Calc;
			Path = copyFrom.Path;
			Qty = copyFrom.Qty;
			RoomID = copyFrom.RoomID;
			RoomSize = copyFrom.RoomSize;
			Subtotal = copyFrom.Subtotal;
		}

		[NotNull]
		public string Cat { get; set; }

		[NotNull]
		public string Sel { get; set; }

		[NotNull]
		public string Act { get; set; }

		[NotNull]
		public string Calc { get; set; }

		public double LaborFactor { get; set; }

		[NotNull]
		public string AltLaborCode { get; set; }

		[NotNull]
		public string Subtotal { get; set; }

		[NotNull]
		public string Grouping { get; set; }

		public int RoomID { get; set; }

		public int RoomSize { get; set; }

		public double Qty { get; set; }

		[NotNull]
		public string Path { get; set; }

		public int DepreciationType { get; set; }

		public double DepreciationAmount { get; set; }

		public bool DepreciateMaterialsOnly { get; set; }

		public bool DepreciateOverheadAndProfit { get; set; }
	}

	/// <summary>
	/// Three numbers with no constructor, so all start at 0.
	/// </summary>
	public class StraightLineDepreciationInfo
	{
		public double LifeExpectancy { get; set; }

		public double TotalCost { get; set; }

		public double WeightedLifeExpectancy { get; set; }
	}

	/// <summary>
	/// Pairs a grouping string with its own new transfer container document, so neither property is
	/// null after construction.
	/// </summary>
	public class PLRoomItemsInfo
	{
		public PLRoomItemsInfo()
		{
			Grouping = string.Empty;
			Container = new Ixrerio.Busi.Transfer.TransferContainerDoc();
		}

		[NotNull]
		public string Grouping { get; set; }

		[NotNull]
		public Ixrerio.Busi.Transfer.TransferContainerDoc Container { get; set; }

	}

	/// <summary>
	/// Has the same five properties as IHBlockGC, but the two types are unrelated, so values must
	/// be copied field by field to move between them.
	/// </summary>
	public class IHBlock
	{
		public IHBlock()
		{
			Data = string.Empty;
			Conditional = string.Empty;
			Path = string.Empty;
		}

		[NotNull]
		public string Data { get; set; }

		[NotNull]
		public string Conditional { get; set; }

		public double Percent { get; set; }

		[NotNull]
		public string Path { get; set; }

		public bool InLatestYear { get; set; }
	}


	/// <summary>
	/// Like the other list types below, this only names a List; it adds no checks, so duplicates
	/// and null entries are accepted as in any List.
	/// </summary>
	public class Questions : List<Question>
	{
		public Questions()
		{
		}
	}

	/// <summary>
	/// A list of Questions lists, so each element is itself a list of Question.
	/// </summary>
	public class QuestionsArray : List<Questions>
	{
		public QuestionsArray()
		{
		}
	}

	public class StraightLineDepreciationInfoArray : List<StraightLineDepreciationInfo>
	{
		public StraightLineDepreciationInfoArray()
		{
		}
	}

	public class MultiRoomInfoArray : List<MultiRoomInfo>
	{
		public MultiRoomInfoArray()
		{
		}
	}

	public class IHBlockArray : List<IHBlock>
	{
		public IHBlockArray()
		{
		}
	}

	public class PLItemArray : List<PLItem>
	{
		public PLItemArray()
		{
		}
	}

	public class PLRoomItemsInfoArray : List<PLRoomItemsInfo>
	{
		public PLRoomItemsInfoArray()
		{
		}
	}
}
