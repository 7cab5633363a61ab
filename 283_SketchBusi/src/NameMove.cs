using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;

using Sketch.CoreInterface;

namespace Sketch.Busi
{
	[Serializable]
	public class NameMove : EditPrimitive
	{
		private Lbl _label;		// Actual label moving
		private Lbl _tempLabel;	// Temp label moving


		public NameMove(Document doc) : base(SKT_EP_TYPE.SKT_EPT_NAME_MOVE, doc)
		{
		}

		public bool SetMoveLabel(SktID objID)
		{
			_label = _doc.GetByID<Lbl>(objID);

			if (_label != null)
			{
				//breaking down the chain until the door level, put a copy in the temp doc and get the object from there.
				_tempLabel = (Lbl)_label.CloneUpParentChain<Document>(false).GetByID<Lbl>(_label.ID);
				// Left justification without auto position keeps the label where it is dropped
				// instead of letting it be laid out again.
				_tempLabel.SetJustify(SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
                _tempLabel.IsAutoPosition = false;
			}

			return true;
		}

		public void Rotate(Angle.Turn amount)
		{
		    _tempLabel.RotateXY(amount);
		}

		public override void BeginDrag(View view, ref PointD point)
		{
			// Nothing to do here
		}

		public override void DragTo(View view, ref PointD point)
	    {
		    PointD org = _tempLabel.Position;
		    // Only X and Y follow the cursor; the label keeps its height.
		    PointD pt = point.SetZ(org.Z);
		    _tempLabel.Position = pt;
	    }

	    /* ---------------------------------------------------------------------*/
		/// <summary> This is called to end the dragging and move the label.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public override bool EndDrag(View view, ref PointD point)
		{
			DragTo(view, ref point);

            //keep the IDs because the prim has already deleted the original.
		    _label.CopyFromKeepIDs(_tempLabel);
			_doc.SetModified(true);

			return true;
		}

		public override void DisplayDrag(DisplayParams dp)
		{
            _tempLabel.PlanDisplay(dp);
	    }

	
		public override BoundingCube GetBoundingCube(DisplayParams dp)
		{
            return _tempLabel.GetBoundingCube(dp);
        }
	}
}
