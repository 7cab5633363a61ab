/*
 * Declares insulation flags for walls, ceiling and floor, separate interior and exterior wall
 * flags, and string choices for four of these places.
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IInsulationOpts
	{
		bool DoWallInsul { get; set; }
		bool DoCeilingInsul { get; set;}
		bool DoFloorInsul { get; set;} 
		
		bool DoIntWallInsul { get; set;}
		bool DoExtWallInsul { get; set;}

		string IntWallInsul { get; set; }
		string ExtWallInsul { get; set; }

		string CeilingInsul { get; set; }
		string FloorInsul { get; set;}
	}
}
