using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// The estimate table's members by key that the mobile parts (Shared 180/281) call and no version of IEstimate
    /// holds. This table finds a project by profile and name, or by project ID within a profile (a null profile
    /// matching every profile), so the key is resolved to its row first: by its project ID when it carries one, else
    /// by its profile and name; the row's profile and name then name the project to the table.
    /// </summary>
    public static class EstimateTableKeyExtensions
    {
        public static bool Get(this IEstimate table, EstimatePrimaryKey key, out EstimateRecord record)
        {
            record = null;
            if (!string.IsNullOrEmpty(key.ProjectID))
                return table.GetByProjectTask(key.Profile, key.ProjectID, out record) && record != null;
            // Without a name the table would match by its partial-name filter, not this project.
            return key.Name != null && table.Get(key.Profile, key.Name, out record) && record != null;
        }

        public static bool Exists(this IEstimate table, EstimatePrimaryKey key)
        {
            EstimateRecord record;
            return table.Get(key, out record);
        }

        public static bool GetRecordEx(this IEstimate table, IXm8State state, ProjectDoc doc, EstimatePrimaryKey key, out EstimateRecordEx record)
        {
            EstimateRecord row;
            record = null;
            return table.Get(key, out row) && table.GetRecordEx(state, doc, row.Profile, row.Name, out record);
        }

        public static bool SelectDoc(this IEstimate table, EstimatePrimaryKey key, ProjectDoc doc, bool failIfNull, out string reason)
        {
            EstimateRecord row;
            reason = null;
            return table.Get(key, out row) && table.SelectDoc(row.Profile, row.Name, doc, failIfNull, out reason);
        }

        public static bool SelectDocBytes(this IEstimate table, EstimatePrimaryKey key, out byte[] bytes, out string reason)
        {
            EstimateRecord row;
            bytes = null;
            reason = null;
            return table.Get(key, out row) && table.SelectDocBytes(row.Profile, row.Name, null, out bytes, out reason);
        }

        public static bool UpdateRec(this IEstimate table, EstimatePrimaryKey key, EstimateRecord rec)
        {
            EstimateRecord row;
            return table.Get(key, out row) && table.UpdateRec(row.Profile, row.Name, rec);
        }

        public static bool Delete(this IEstimate table, IXm8State state, EstimatePrimaryKey key)
        {
            EstimateRecord row;
            return table.Get(key, out row) && table.Delete(row.Profile, row.Name);
        }

        public static bool UpdateDocByProjectID(this IEstimate table, IXm8State state, EstimatePrimaryKey key, ProjectDoc doc)
        {
            EstimateRecord row;
            return table.Get(key, out row) && table.UpdateDoc(state, row.Profile, row.Name, doc);
        }
    }
}
