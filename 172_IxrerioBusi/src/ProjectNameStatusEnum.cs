using System.Xml.Serialization;

namespace Ixrerio.Busi {
    /// <summary>
    /// Ok is last, at 6, not 0. A default value of this enum therefore reads as ContainsSpaces, not
    /// Ok.
    /// </summary>
    public enum ProjectNameStatusEnum {
        ContainsSpaces,
        Duplicate,
        Empty,
        Incomplete,
        Invalid,
        CouldNotChangeProfile,
        Ok,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        NO_CONNECTION,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        MaxLength,
        Validating,
    }
}
