namespace Jalterel.Core.Project.Extensions.SystemDoc
{
    using System.Linq;

    using Project.SystemDoc;

    public static class RoofMeasurementsDocExtensions
    {
        /// <summary>
        /// Finds the IRoofMeasurementDoc document from the list
        /// matching the ID. Returns false if the doc could not be found
        /// </summary>
        /// <param name="self"></param>
        /// <param name="id"></param>
        /// <param name="doc"></param>
        public static bool GetFromID(
            this IRoofMeasurementsDoc self,
            int id,
            out IRoofMeasurementDoc doc)
        {
            // If IDs are duplicated, the first item with the ID is returned.
            doc = self.Items.FirstOrDefault(x => x.ID == id);
            return doc != null;
        }

        /// <summary>
        /// Gets the ID to be used for the next item to be added to the doc
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static int NextAvailID(this IRoofMeasurementsDoc self)
        {
            // The next ID is the highest existing ID plus one, and 1 when the list is empty. For
            // example, IDs {3} give 4. Gaps are never filled.
            if (self.Items.Count > 0)
            {
                var maxId = self.Items.Max(x => x.ID);
                return maxId + 1;
            }
            return 1;
        }
    }

}
