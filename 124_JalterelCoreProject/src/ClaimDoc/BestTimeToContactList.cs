/*
 * Exposes a static list pairing each best-time-to-contact value (morning, afternoon, evening) with
 * a lowercase key string and a resource display string, with Unknown passed as the list's first
 * argument. The list is built on the first read of BestTimeToContact, and later reads return the
 * same cached instance.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.ClaimDoc
{
    public class BestTimeToContactList
    {
        private static EnumDbUIList<BestTimeToContactEnum> _bestTimeToContactList;

        public static EnumDbUIList<BestTimeToContactEnum> BestTimeToContact
        {
            get
            {
                if (_bestTimeToContactList == null)
                {
                    _bestTimeToContactList
                        = new EnumDbUIList<BestTimeToContactEnum>(BestTimeToContactEnum.Unknown, new[]
                        {
                            new EnumDbUI<BestTimeToContactEnum>(BestTimeToContactEnum.Morning, "morning",
                                RS.MORNING),
                            new EnumDbUI<BestTimeToContactEnum>(BestTimeToContactEnum.Afternoon, "afternoon",
                                RS.AFTERNOON),
                            new EnumDbUI<BestTimeToContactEnum>(BestTimeToContactEnum.Evening, "evening",
                                RS.EVENING)
                        });
                }

                return _bestTimeToContactList;
            }
        }
    }
}
