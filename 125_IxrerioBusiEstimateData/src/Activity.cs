/*
 * Holds an activity's real and display codes and descriptions as four independent, settable
 * strings.
 */
namespace Ixrerio.Busi.EstimateData
{
    public class Activity
    {
        public string RealAct { get; set; }
        public string DisplayAct { get; set; }
        public string DisplayDesc { get; set; }
        public string RealDesc { get; set; }

        /// <summary>
        /// Arguments come in real-act, display-act, real-desc, display-desc order, which differs
        /// from the property declaration order.
        /// </summary>
        public Activity(string realAct, string displayAct, string realDesc, string displayDesc)
        {
            RealAct = realAct;
            DisplayAct = displayAct;
            RealDesc = realDesc;
            DisplayDesc = displayDesc;
        }
    }
}
