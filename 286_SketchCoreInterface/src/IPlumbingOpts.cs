/*
 * Holds a set of plumbing choices. Each fixture is named by a string, each add-on is switched by a
 * bool, and every member is read-write.
 */
namespace Sketch.CoreInterface
{
	public interface IPlumbingOpts
	{
        string BathSink { get; set; }
        string BathSinkFaucet { get; set; }

        string Toilet { get; set; }
        string ToiletSeat { get; set; }

		string Bathtub { get; set; }
		string BathtubFaucet { get; set; }

        string Shower { get; set; }
        string ShowerFaucet { get; set; }

        /// <summary>
        /// The Xl pairs repeat the bathtub and shower fixture-and-faucet pattern as separate
        /// selections.
        /// </summary>
        string XlBathtub { get; set; }
        string XlBathtubFaucet { get; set; }

        string XlShower { get; set; }
        string XlShowerFaucet { get; set; }

        string KitchenSink { get; set; }
        string KitchenSinkFaucet { get; set; }

        string Disposal { get; set; }

        string WashingMachineHookup { get; set; }
        string LaundrySink { get; set; }
        string LaundrySinkFaucet { get; set; }

        /// <summary>
        /// Unlike the string fixtures, the five bool members from here on only turn an option on or
        /// off.
        /// </summary>
        bool AddLaundryFloorDrain { get; set; }

        bool AddFridgeWater { get; set; }
        bool DishwasherHookup { get; set; }

        bool IncludePlmRoughIn { get; set; }
        bool Include2ndSink { get; set; }
    }

}
