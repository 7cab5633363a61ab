/*
 * Unknown is zero, so a default-initialized field reads as Unknown.
 */
namespace Core.Sys {
    public enum SchemaUsage {
        Unknown,
        prohibited,
        optional,
        required
    }
}
