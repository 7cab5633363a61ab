/*
 * Plain data holder of five string fields and one CountryType field, with no behavior of its own.
 */
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter
{
    public class EbrcbItem
    {
        public string Fraud;
        public string SDCP;
        public string Ebrcb;
        public string State;
        public CountryType Country;
        public string PolicyString;
    }
}
