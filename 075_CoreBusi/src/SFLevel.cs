/*
 * Levels are numbered from 1, so the enum's default value 0 names no member.
 */
namespace Core.Busi
{
    public enum SFLevel
    {
        Ixrerio101 = 1,
        Ixrerio201 = 2,
        Ixrerio301 = 3,
        WhatsNew = 4,
    }
}
