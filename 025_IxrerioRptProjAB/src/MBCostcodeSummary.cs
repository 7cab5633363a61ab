/*
 * Accumulates running totals for one summary identified by a string ID: one total per cost
 * division (hours, labor, material, equipment, other and their NCS counterparts), a total quantity
 * and a memo, alongside cost code, phase, description and unit text. Callers add to the totals
 * through AddToAmt and AddToQty and read them back through GetTotAmt and GetTotQty, using the same
 * division enum. Comparison, equality and hashing rest on the ID alone, which defaults to "0".
 */
using System;
using System.Collections;
using Core.Data.ThirdPartyApps;


namespace Ixrerio.Rpt.ProjAB
{
	class MBCostcodeSummary : IComparer, IEquatable<MBCostcodeSummary>
	{
		double _hoursAmt = 0, _labAmt = 0, _matAmt = 0, _equipAmt = 0, _otherAmt = 0
			, _totQty = 0, _labAmtNCS = 0, _matAmtNCS = 0, _equipAmtNCS = 0, _otherAmtNCS = 0;
		string _mbCostCodeID = "", _mbPhaseID="", _memo = "", _desc = "", _unit = "";
		string _id = "0";
		
		public MBCostcodeSummary()
		{
		}
		public MBCostcodeSummary(string id)
		{
			_id = id;
		}
		public void SetMBCostCode(string mbCostCodeID)
		{
			_mbCostCodeID = mbCostCodeID;
		}
		public void SetMBPhaseID(string mbPhaseID)
		{
			_mbPhaseID = mbPhaseID;
		}
		
		public void SetDesc(string descStr)
		{
			_desc = descStr;
		}
		public void SetUnit(string unit)
		{
			_unit = unit;
		}

		public string GetMBCostCode()
		{
			return _mbCostCodeID;
		}
		
		public string GetMBPhaseID()
		{
			return _mbPhaseID;
		}
		
		public string GetDesc()
		{
			return _desc;
		}
		
		public string GetUnit()
		{
			return _unit;
		}
		
		/// <summary>
		/// Division types with no case here fall to the default, so the value is dropped rather
		/// than stored.
		/// </summary>
		public void AddToAmt(double val, MBDef.CostDivTypeEnum typeToAdd)
		{
			switch (typeToAdd)
			{
				case MBDef.CostDivTypeEnum.HOURS:
					_hoursAmt +=  val;
					break;
				case MBDef.CostDivTypeEnum.MATERIAL:
					_matAmt +=  val;
					break;
				case MBDef.CostDivTypeEnum.LABOR:
					_labAmt +=  val;
					break;
				case MBDef.CostDivTypeEnum.EQUIP:
					_equipAmt +=  val;
					break;
				case MBDef.CostDivTypeEnum.OTHER:
					_otherAmt +=  val;
					break;
				case MBDef.CostDivTypeEnum.MATERIAL_NCS:
					_matAmtNCS +=  val;
					break;
				case MBDef.CostDivTypeEnum.LABOR_NCS:
					_labAmtNCS +=  val;
					break;
				case MBDef.CostDivTypeEnum.EQUIP_NCS:
					_equipAmtNCS +=  val;
					break;
				case MBDef.CostDivTypeEnum.OTHER_NCS:
					_otherAmtNCS +=  val;
					break;
				default:
					break;
			}
		}
		
		public double AddToQty(double addAmt)
		{
			// Returns the new running total; for example, 2.5 added to 4 yields 6.5.
			return _totQty += addAmt;
		}
		
		public void AddToMemo(string addMemo)
		{
			// Each addition is preceded by a CR-LF, so after one call the memo begins with a line
			// break.
			_memo += "\r\n" + addMemo;
		}
		public double GetTotQty()
		{
			return _totQty;
		}

		public double GetTotAmt(MBDef.CostDivTypeEnum typeToGet)
		{
			switch (typeToGet)
			{
				case MBDef.CostDivTypeEnum.HOURS:
					return _hoursAmt;
				case MBDef.CostDivTypeEnum.LABOR:
					return _labAmt;
				case MBDef.CostDivTypeEnum.MATERIAL:
					return _matAmt;
				case MBDef.CostDivTypeEnum.EQUIP:
					return _equipAmt;
				case MBDef.CostDivTypeEnum.OTHER:
					return _otherAmt;
				case MBDef.CostDivTypeEnum.LABOR_NCS:
					return _labAmtNCS;
				case MBDef.CostDivTypeEnum.MATERIAL_NCS:
					return _matAmtNCS;
				case MBDef.CostDivTypeEnum.EQUIP_NCS:
					return _equipAmtNCS;
				case MBDef.CostDivTypeEnum.OTHER_NCS:
					return _otherAmtNCS;
				default:
					return 0;
			}
		}
		
		public string GetMemo()
		{
			return _memo;
		}
		public bool IsEmpty()
		{
			// Sums every total, so amounts that cancel, such as 5 labor and -5 material, also
			// count as empty.
			double zeroCheck = _hoursAmt + _labAmt+ _matAmt + _equipAmt + _otherAmt  
				+ _labAmtNCS + _matAmtNCS + _equipAmtNCS + _otherAmtNCS + _totQty;
			if (zeroCheck == 0)
			{
				return true;
			}
			return false;
		}
		
		public int Compare(object x, object y)
		{
			MBCostcodeSummary xCCS = (MBCostcodeSummary) x;
			// When x is null the result is -1 whatever y is; otherwise the IDs are compared with
			// culture-sensitive string.Compare.
			if (xCCS != null)
			{
				return string.Compare(xCCS._id, ((MBCostcodeSummary)y)._id);
			}
			else
			{
				return -1;
			}
		}

		public override bool Equals(object x)
		{
			if (x == null)
			{
				return false;
			}

			if (this.Compare(this, x) == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Hashes with the current-culture comparer, matching the culture-sensitive
			// string.Compare used by Compare.
			return _id == null ? 0 : StringComparer.CurrentCulture.GetHashCode(_id);
		}

		public static bool op_Equality(object x, object y)
		{
			return Equals(x, y);
		}

		public new static bool Equals(object x, object y)
		{
			MBCostcodeSummary xCCS = (MBCostcodeSummary) x;
			MBCostcodeSummary yCCS =  (MBCostcodeSummary) y;
			return 0 == string.Compare(xCCS._id, yCCS._id);
			
		}
		
		public bool Equals(MBCostcodeSummary other)
		{
			// Uses ordinal string equality on the ID, unlike the culture-sensitive comparison used
			// in Compare.
			return this._id == other._id;
		}

	}
}
