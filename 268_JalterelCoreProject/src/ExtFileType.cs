/*
 * External file kinds with explicit values: Unknown 0, Image 1, Sound 2.
 */
namespace Jalterel.Core.Project
{
    public enum ExtFileType
    {
        Unknown = 0,
        Image = 1,
        Sound = 2,
    }
}
