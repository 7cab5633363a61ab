/*
 * Holds tax settings per cost division. MBTaxInfo records which of labor, material, equipment and
 * other are taxable, whether profit is taxable, and a single rate; MBTaxes pairs a taxable set and
 * an exempt set of these settings. Rates are looked up per division through GetTypeRate, which
 * returns zero unless that division was flagged.
 */
using System;
using Core.Data.ThirdPartyApps;

namespace Ixrerio.Rpt.ProjAB
{
	public class MBTaxInfo
	{
		bool _applyLab = false;
		bool _applyMat = false;
		bool _applyEquip = false;
		bool _applyOther = false;
		bool _applyProfit = false;
		double _rate = 0;
		
		public void SetTaxOP(string isTaxableYorN)
		{
			// Only the exact, case-sensitive string "Y" sets the flag; any other value clears it.
			if(isTaxableYorN.Equals("Y"))
			{
				SetTaxOP(true);
			}
			else
			{
				SetTaxOP(false);
			}
		}
		public void SetTaxOP(bool isTaxable)
		{
			_applyProfit = isTaxable;
		}
		
		public void SetTaxable(MBDef.CostDivTypeEnum type, string isTaxableYorN)
		{
			if(isTaxableYorN.Equals("Y"))
			{
				SetTaxable(type, true);
			}
			else
			{
				SetTaxable(type, false);
			}
		}
		
		public void SetTaxable(MBDef.CostDivTypeEnum type, bool isTaxable)
		{
			// NCS and hours types fall to the default and change nothing; in GetTypeRate, each NCS
			// variant reads the flag of its base division instead.
			switch (type)
			{
				case MBDef.CostDivTypeEnum.MATERIAL:
				{
					_applyMat = isTaxable;
					break;
				}
				case MBDef.CostDivTypeEnum.LABOR:
				{
					_applyLab = isTaxable;
					break;
				}
				case MBDef.CostDivTypeEnum.EQUIP:
				{
					_applyEquip = isTaxable;
					break;
				}
				case MBDef.CostDivTypeEnum.OTHER:
				{
					_applyOther = isTaxable;
					break;
				}
				default:
				{
					break;
				}
			}
		}
		
		public double GetTypeRate(MBDef.CostDivTypeEnum type)
		{
			// For example, with a rate of 0.07 and material flagged, MATERIAL and MATERIAL_NCS
			// both return 0.07, while an unflagged labor type returns 0.
			switch(type)
			{
				case MBDef.CostDivTypeEnum.MATERIAL:
				case MBDef.CostDivTypeEnum.MATERIAL_NCS:
				{
					if(_applyMat)
					{
						return _rate;
					}
					break;
				}
				case MBDef.CostDivTypeEnum.LABOR:
				case MBDef.CostDivTypeEnum.LABOR_NCS:
				{
					if(_applyLab)
					{
						return _rate;
					}
					break;
				}
				case MBDef.CostDivTypeEnum.EQUIP:
				case MBDef.CostDivTypeEnum.EQUIP_NCS:
				{
					if(_applyEquip)
					{
						return _rate;
					}
					break;
				}
				case MBDef.CostDivTypeEnum.OTHER:
				case MBDef.CostDivTypeEnum.OTHER_NCS:
				{
					if(_applyOther)
					{
						return _rate;
					}
					break;
				}
				default:
				{
					return 0;
				}
			}
			return 0;
		}
		
		public void SetRate(double rate)
		{
			_rate = rate;
		}
		public double GetRate()
		{
			return _rate;
		}
		public bool GetOPTaxable()
		{
			return _applyProfit;
		}
	}
	
	public class MBTaxes
	{
		/// <summary>
		/// Both sets start as fresh instances with every flag off and a zero rate.
		/// </summary>
		MBTaxInfo _taxable = new MBTaxInfo();
		MBTaxInfo _exempt = new MBTaxInfo();
		
		public MBTaxes()
		{
		}
		
		public MBTaxes(MBTaxInfo taxable, MBTaxInfo exempt)
		{
			_taxable = taxable;
			_exempt = exempt;
		}
		
		public MBTaxInfo Taxable
		{
			get { return _taxable; }
			set { _taxable = value; }
		}

		public MBTaxInfo Exempt
		{
			get { return _exempt; }
			set { _exempt = value; }
		}

	}
	

}
