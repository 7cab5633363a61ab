/*
 * One entry of a custom items file, as held in LanneraCustomItems.CustomItems. It keeps an item's
 * category, description, company, room, pricing and sample data.
 */
using Jalterel.Core.Pricelist;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Data.NetworkingModels.LANNERA
{
    public class LanneraCustomItem
    {
        public string Cat { get; set; }
        public string Color { get; set; }
        public string Company { get; set; }
        public string Desc { get; set; }
        public string MaterialWidth { get; set; }
        public string Note { get; set; }
        public string PatternOffset { get; set; }
        public string PatternWidth { get; set; }
        /// <summary>
        /// Price, LaborRate and AreaOfLoss are doubles, while every other descriptive value is
        /// text, including the widths and the offset.
        /// </summary>
        public double Price { get; set; }
        public string Room { get; set; }
        public string Sel { get; set; }
        public string Unit { get; set; }

        /// <summary>
        /// LanneraId is a number, but CompanyId is a string.
        /// </summary>
        public int LanneraId { get; set; }
        public LANNERAItemSampleType SampleType { get; set; }
        public double LaborRate { get; set; }
        public bool AsbestosTest { get; set; }
        public double AreaOfLoss { get; set; }
        public string CompanyId { get; set; }
    }
}
