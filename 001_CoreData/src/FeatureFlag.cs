/*
 * Pairs a Feature value with its fixed name and its short and long descriptions. Only the Feature
 * is exposed, and all four are set once in the constructor.
 */
using Core.Data.Enums;

namespace Core.Data {
    
    public class FeatureFlag {
        private readonly Feature _feature;
        private readonly string _fixedName;
        private readonly string _shortDesc;
        private readonly string _longDesc;

        public FeatureFlag(Feature feature, string fixedName, string shortDesc, string longDesc) {
            _feature = feature;
            _fixedName = fixedName;
            _shortDesc = shortDesc;
            _longDesc = longDesc;
        }

        public Feature Feature => _feature;
    }
}
