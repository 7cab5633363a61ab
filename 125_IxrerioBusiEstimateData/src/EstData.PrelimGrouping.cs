using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// The full id (filter id) of the personal grouping that holds a flood estimate's preliminary report photos, which
    /// Shared.Forms' photo album and response helpers name: personal group 2, as Shared.Project's PhotoAlbumModel
    /// builds the same filter id (PersonalGroupingDoc.IDPrefix + "2").
    /// </summary>
    public partial class EstData
    {
        public static string PrelimGroupingFullID => PersonalGroupingDoc.IDPrefix + "2";
    }
}
