/*
 * Declares six HVAC parts, each with a Do flag and a string choice; all of them except Duct also
 * have an int room value.
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IHVACOpts
	{
		bool DoHeat { get; set; }
		bool DoCool { get; set;}
		bool DoDuct { get; set;}
		bool DoDryerVent { get; set;}
		bool DoTstat { get; set;}
		bool DoAddlItem { get; set;}

		string Heat { get; set;}
		string Cool { get; set;}
		string Duct { get; set;}
		string DryerVent { get; set;}
		string Tstat { get; set;}
		string AddlItem { get; set;}

		int HeatRoom { get; set;}
		int CoolRoom { get; set;}
		int TstatRoom { get; set;}
		int DryerVentRoom { get; set;}
		int AddlItemRoom { get; set;}
	}
}
