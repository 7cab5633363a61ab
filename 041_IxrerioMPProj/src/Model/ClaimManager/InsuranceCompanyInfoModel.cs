/*
 * Holds an insurance company's name, street, city-state-zip line and attention line for display;
 * the constructor sets all four once and they cannot be changed afterwards.
 */
namespace Ixrerio.MP.Proj.Model.ClaimManager {
public class InsuranceCompanyInfoModel : Core.Sys.IModel 
{
		public string Name { get; private set; }
		public string Street { get; private set; }
		public string CityStateZip { get; private set; }
		public string Attention { get; private set; }
		
		public InsuranceCompanyInfoModel([Core.Sys.NotNull] string name, [Core.Sys.NotNull] string street, [Core.Sys.NotNull] string cityStateZip, [Core.Sys.NotNull] string attention)
		{
			Name = name;
			Street = street;
			CityStateZip = cityStateZip;
			Attention = attention;
		}
	}
}
