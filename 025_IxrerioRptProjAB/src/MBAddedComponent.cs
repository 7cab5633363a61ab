/*
 * Represents a component code paired with a cost code ID, a quantity element and a quantity, and
 * orders or matches such entries either by component code alone or by component code and then cost
 * code ID. A static flag shared by every instance chooses between the two modes, so setting it
 * changes how all comparisons behave until it is set again.
 */
using System;
using System.Collections;
using Core.Sys.ScaledXML;

namespace Ixrerio.Rpt.ProjAB
{
	class MBAddedComponent : IComparer, IEquatable<MBAddedComponent>
	{
		private Element _qtyEle = null;
		private int _compCode = 0;
		private string _mbCostCodeID;
		private double _qty = 0;
		/// <summary>
		/// Shared across all instances; while true, Compare and the typed Equals look only at the
		/// component code.
		/// </summary>
		static private bool _cmprCmpCodeOnly = false;
		
		public MBAddedComponent()
		{
		}
		public MBAddedComponent(int compCode, string mbCostCodeID, Element qtyEle)
		{
			_qtyEle = qtyEle;
			_mbCostCodeID = mbCostCodeID;
			_compCode = compCode;
		}
		public int GetCompCode()
		{
			return _compCode;
		}
		
		public string GetMBCostCodeID()
		{
			return _mbCostCodeID;
		}
		public void SetMBCostCodeID(string mbCostCodeID)
		{
			_mbCostCodeID = mbCostCodeID;
		}
		public Element GetQtyElement()
		{
			return _qtyEle;
		}
		public void SetQtyElement(Element qtyEle)
		{
			_qtyEle = qtyEle;
		}
		public void SetQty(double qty)
		{
			_qty = qty;
		}
		public double GetQty()
		{
			return _qty;
		}
		
		static public bool GetCmprCmpCodeOnly()
		{
			return _cmprCmpCodeOnly;
		}
		static public void SetCmprCmpCodeOnly(bool compCodeOnly)
		{
			_cmprCmpCodeOnly = compCodeOnly;
		}

		public int Compare(object x, object y)
		{
			MBAddedComponent xAC = (MBAddedComponent) x;
			MBAddedComponent yAC = (MBAddedComponent) y;
			
			// Checked subtraction throws OverflowException when the difference leaves the int
			// range; for codes 5 and 3 it gives 2, so x sorts after y.
			int ret = checked(xAC.GetCompCode() - yAC.GetCompCode());
			
			if((0 != ret) ||  GetCmprCmpCodeOnly())
			{
				return ret;
			}
			
			return string.Compare(xAC.GetMBCostCodeID(), yAC.GetMBCostCodeID());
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
		
		public bool Equals(MBAddedComponent other)
		{
			if (_cmprCmpCodeOnly)
			{
				return _compCode == other._compCode;
			}
			
			return _compCode == other._compCode && _mbCostCodeID == other._mbCostCodeID;
		}

		public override int GetHashCode()
		{
			// Hashes only the component code, so entries that compare equal hash alike in both
			// comparison modes.
			return _compCode.GetHashCode();
		}

		public static bool op_Equality(object x, object y)
		{
			return Equals(x, y);
		}

		public new static bool Equals(object x, object y)
		{
			MBAddedComponent xAC = (MBAddedComponent) x;
			MBAddedComponent yAC =  (MBAddedComponent) y;
			return (xAC.GetCompCode() == yAC.GetCompCode());
			
		}

	}
}
