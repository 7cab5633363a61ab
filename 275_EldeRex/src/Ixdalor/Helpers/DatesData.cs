/*
 * Bundles the display state of every project date field, one DateDisplayData each, plus whether
 * the inspection section shows. It derives from Java.Lang.Object so instances can be handed to
 * Android APIs that expect Java objects.
 */
using Core.Sys;
using System;

namespace Ixdalor.Helpers
{
    public class DatesData : Java.Lang.Object
    {
        public DateDisplayData DateLoss;
        public DateDisplayData DateReceived;
        public DateDisplayData DateAssigned;
        public DateDisplayData DateEntered;
        public DateDisplayData DateContacted;
        public DateDisplayData DateAppointment;
        public DateDisplayData DateProjectCompleted;
        public DateDisplayData DateJobCompleted;
        public DateDisplayData DateContentsCompleted;
        public DateDisplayData DateProjectedStart;
        public DateDisplayData DateProjectedComplete;
        public DateDisplayData DateInspected;
        public bool DisplayInspectionSection;
    }
}
