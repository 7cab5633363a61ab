using Core.Sys;
using System.Windows;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Inspections;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Presently used to share traits between EstItem, MissItem and Pricebook _Builders_ 
    /// that apply Smart Data. (EstItemProto and MissItemProto are smart data targets.)
    /// 
    /// For the moment this duplicates the code in MissItem and it's future as well as the 
    /// purpose of MissItem are not currently well understood. Smart Data was designed 
    /// for estimate items and this interface can be used as a convenience in the interim.
    /// </summary>
	public interface IEstItem : Inspections.Identifiable, Inspections.ICategory, Inspections.IInspectFactoring, Inspections.ICanBeFactored
    {
        /// <summary>
        /// Members read by Smart Data builders; implementers must supply them for estimate items
        /// and miss items alike.
        /// </summary>
        string Act { get; }
        double Age { get; }
        string Calc { get; }
        double Qty { get; }
        string Unit { get; }
        string Sel { get; }
        int SketchItem { get; }
        int RefGrpId { get; }
        int SketchClass { get; }
        /// <summary>
        /// Null when the sketch supplies no roof waste value.
        /// </summary>
        double? SketchRoofWaste { get; }
        bool RoofWasteAuto { get; }
        bool UnitPriceNotZero { get; }
        double UnitPrice { get; }
        bool IsContents { get; }
        bool HasSublimit { get; }
        int SublimitId { get; }
        bool UnitPriceModified { get; }
        bool OpAble { get; }
        bool IsSketchFlooringItem { get; }
        bool HasDmoFeeComponent { get; }
        double LifeExpectancy { get; }
        bool IsDepreciated { get; }
        bool HasDepreciationAmount { get; }
        TagCollection Tags { get; }
        ItemDef2 ItemDef { get; }
        /// <summary>
        /// Inherits Id, CoverageId, Cat, FactorState and CanBeFactored through the inspection
        /// interfaces, so those need not be redeclared here.
        /// </summary>
        InspectionExclusionSetting InspExclusionSetting { get; }
    }
}
