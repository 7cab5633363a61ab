/*
 * An edit primitive that measures a single level vertex. When a point is being moved and a vertex
 * with a parent has been set, it shows two non-editable length measurements on the first selected
 * wall.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class MultiPurposePrim : EditPrimitive
    {

	    /// <summary>
	    /// Set by SetVertex; it stays null when the ID does not resolve to a LevelVertex.
	    /// </summary>
	    private LevelVertex _vertex;

        public MultiPurposePrim(Document document) : base(SKT_EP_TYPE.SKT_EPT_MULTI_PURPOSE, document)
        {
        }

		/* ---------------------------------------------------------------------*/
		/// <summary> Gets measurements.
		/// </summary>
		/* ---------------------------------------------------------------------*/
	    public void GetMeasurements()
		{
			_measurements.Clear();
		    // Builds measurements only during a point move with a vertex that has a parent;
		    // otherwise the list is just left empty.
		    if (this._ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE &&
		        this._vertex != null &&
		        this._vertex.Parent != null)
		    {
				Wall wall = this.GetFirstSelectedWall();
				if (wall != null)
				{
					// Orientation is 1 when the vertex is the wall's V1, and -1 otherwise.
					int orientation = (wall.V1 == this._vertex.ID) ? 1 : -1;
					LinearMeasurement measurement = new LinearMeasurement(wall, MSR_TYPE.MSR_END0_L, wall.Document);
					measurement.SetOrientation(orientation);
					this._measurements.Add(measurement);
					measurement.SetEditable(false);
					// Highlighted when the base class's HighlightedMsrID matches this measurement.
					measurement.SetHighlighted(this.HighlightedMsrID == MSR_TYPE.MSR_END0_L);
					measurement = new LinearMeasurement(wall, MSR_TYPE.MSR_END1_L, wall.Document);
					measurement.SetOrientation(orientation);
					this._measurements.Add(measurement);
					measurement.SetEditable(false);
					measurement.SetHighlighted(this.HighlightedMsrID == MSR_TYPE.MSR_END1_L);
					this._measurements.Update();
				}
				
			}
		}

		/* ---------------------------------------------------------------------*/
		/// <summary>	Seton a Vertex for measuring. 
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public void SetVertex(SktID id)
	    {
		    this._vertex = _doc.GetByID<LevelVertex>(id);
	    }

		/* ---------------------------------------------------------------------*/
		/// <summary> UI can only makes LevelVertex's (Not Elevation Vertex's)
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public SktID LevelVextID
		{
			// Gives 0 when no vertex is set.
			get { return _vertex == null ? 0 : _vertex.ID; }
		}

		/// <summary>
		/// Always in measurement mode.
		/// </summary>
		public override bool IsMsrMode
	    {
		    get { return true; }
	    }
    }

}
