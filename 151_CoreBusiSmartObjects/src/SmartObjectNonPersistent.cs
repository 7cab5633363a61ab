/*
 * Plain public fields carrying a PLKey, project ID and name, and message name, subject and body,
 * with no logic.
 */
using Jalterel.Core.Pricelist;

namespace Core.Busi.SmartObjects
{
    public class SmartObjectNonPersistent
    {
        public PLKey PLKey;
        public string ProjectID;
        public string ProjectName;       
        public string MessageName;
        public string MessageSubject;
        public string MessageBody;
    }
}
