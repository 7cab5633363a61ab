/*
 * Holds an item's ID, its Cat, Sel, Act and description text, and a numeric value kept as
 * RCVAsDouble. All properties are settable, and RCV formats that number as currency.
 */
namespace Jalterel.Core.Project.Busi
{
    public class ItemInfo
    {
        public int ID { get; set; }
        public string Cat { get; set; }
        public string Sel { get; set; }
        public string Act { get; set; }
        public string Description { get; set; }
        public double RCVAsDouble { get; set; }

        /// <summary>
        /// Constructor does not do any work it only sets up the defaults
        /// </summary>
        public ItemInfo(int id, string cat, string sel, string act, string description, double rcv)
        {
            ID = id;
            Cat = cat;
            Sel = sel;
            Act = act;
            Description = description;
            RCVAsDouble = rcv;
        }

        public string RCV
        {
            // Uses the C format specifier under the current culture, so 1234.5 shows as $1,234.50
            // under en-US.
            get { return string.Format("{0:C}", RCVAsDouble); }
        }
    }
}
