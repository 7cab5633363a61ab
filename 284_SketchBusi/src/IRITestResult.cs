using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    /// <summary>
    /// Receives wireframe line totals and the roofs they belong to.
    /// </summary>
    public interface IRITestResult
    {
        /// <summary>
        /// The last two totals apply to roof triangle wireframes only.
        /// </summary>
        void LoadWireFrameTotals(
            // total for all lines of the corresponding type			
            double faceTotal,
            // total for all lines of the corresponding type			
            double ridgeTotal,
            // total for all lines of the corresponding type			
            double hipTotal,
            // total for all lines of the corresponding type			
            double valleyTotal,
            // total for all lines of the corresponding type			
            double perimTotal,
            // total for all lines of the corresponding type
            double flashTotal,
            // Transitional ridge, for Roof Triangle Wireframe only			
            double transRidge,
            // Transitional valley, for Roof Triangle Wireframe only			
            double transValley);

        StdRoof2s Roofs { get; set; }
    }
}
