/*
 * Acts as a measurable for a bare segment. SetLine stores its two end points and SetDisplayFlag
 * stores its flags. GetMeasurements contributes one MSR_BREAK linear measurement, and
 * GetLinearMeasurement later answers that measurement with the stored points.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
	[Serializable]
	public class MeasureLine : Measurable
	{
		#region ============================== Members
		
		private PointD _pt0;
		private PointD _pt1;   		
    	private readonly Document _doc; 
    	private uint _flags;
    	
		#endregion

		public MeasureLine(Document doc)
		{
			_doc = doc;
		}
		
		public void SetLine(PointD pt0, PointD pt1)
		{
			_pt0 = pt0;
			_pt1 = pt1;
		}
		
		public void SetDisplayFlag(uint flags)
		{
			_flags = flags;
		}
		
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK, _doc));		
			return true;
		}
		
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
            uint msr_id = mmt.GetID();
            // The stored flags are pushed onto whichever measurement asks, and true is returned
            // for any id; ids other than MSR_BREAK get origin points.
            mmt.SetDisplayFlags(_flags);
            if ((MSR_TYPE)msr_id == MSR_TYPE.MSR_BREAK)
            {
                pt0 = _pt0;
                pt1 = _pt1;
            }
            return true;
		}
	}
}
