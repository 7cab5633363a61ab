/*
 * Classifies external files as image or sound, with Unknown as the default.
 */
namespace Jalterel.Core.Project
{
    public enum ExtFileType
    {
        Unknown,
        Image,
        Sound
    }
}
