/*
 * Declares settable electrical options: fan and light fixture choices as strings, flags that turn
 * on extra fans, a hall switch and the ELE220 additions, two outlet measurements as doubles, and
 * int counts of GFI and added outlets.
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IElectricalOpts
	{
		string BathroomFanType { get; set; }
		string KitchenFanType { get; set; }

		string GeneralLightFixture { get; set; }
		string BathroomLightFixture { get; set; }
		string KitchenLightFixture { get; set; }
		bool WantAddFanBathroom { get; set; }
		bool WantAddFanKitchen { get; set; }

		bool WantAddExtraSwitchHall { get; set; }

		bool WantAddELE220Kitchen { get; set; }
		bool WantAddELE220Utility { get; set; }
		double OutletWidthBetween { get; set; }
		double OutletBaseHeight { get; set; }
		int NumGFIBathroom { get; set; }
		int NumGFIKitchen { get; set; }
		int NumAddOutletsKitchen { get; set; }
		int NumGFIUtility { get; set; }
	}
}
