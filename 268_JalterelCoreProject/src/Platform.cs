/*
 * Platform kinds: desktop, online, Android and iOS; Unknown is zero.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum Platform
    {
        Unknown,
        Desktop,
        Online,
        MobileAndroid,
        MobileIOS,
    }
}
