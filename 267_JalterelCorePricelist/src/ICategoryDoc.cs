using System.Collections.Generic;
namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a category (trade).
    /// Ex: ATR Attic Insulation
    /// </summary>
    public interface ICategoryDoc
    {
        /// <summary>
        /// Globally unique value.  This value is persisted and is used as a key between sketches and price lists.
        /// Use <see cref="GetErrorProneID"/> to retrieve the 'id' of a white listed categories. 
        /// This will show a warning/error if a committed code is not used/is used incorrectly. 
        /// </summary>
        /// <remarks>
        /// Never expose this to the UI?  This ends up exposed in existing Fendanex applications.
        /// </remarks>
        /// <returns>The category 'id'.</returns>
        string Id { get; }

        /// <summary>
        /// Svc/report facing identifier.  This is the '2-character' category code.  Can only set in Price List Editor.
        /// ex: 'ATR'
        /// ex: 'AA'
        /// </summary>
        string Code { get; }
        
        /// <summary>
        /// Svc/report facing description.  This is the full name of the category.
        /// ex: 'Attic Insulation'
        /// ex: 'Acoustical Wall or Ceiling Treatment'
        /// </summary>
        string Desc { get; }
        
        /// <summary>
        /// The labor distribution percentage.
        /// </summary>
        int LabDistPercent { get; }
        
        /// <summary>
        /// The materials distribution percentage.
        /// </summary>
        int MatDistPercent { get; }
        
        /// <summary>
        /// The equipment distribution percentage.
        /// </summary>
        int EquDistPercent { get; }
        
        /// <summary>
        /// Indicates if the category is taxable.
        /// </summary>
        bool Taxable { get; }
        
        /// <summary>
        /// Indicates if the category is subject by O&amp;P.
        /// </summary>
        bool OPable { get; }
        
        /// <summary>
        /// Indicates if the prefix should show.
        /// </summary>
        bool ShowPrefix { get; }
        
        /// <summary>
        /// Retrieves the structural/contents group.
        /// </summary>
        /// <value>Null if not structural/contents; otherwise the enumeration type</value>
        CovBaseType? MiscCovType { get; }
        
        /// <summary>
        /// Does not take into account sub-requirements
        /// </summary>
        /// <value>Raw Tags string</value>
        string RawTags { get; }
    }

}
