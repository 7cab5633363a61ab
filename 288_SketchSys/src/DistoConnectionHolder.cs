namespace Sketch.Sys
{
    /// <summary>
    /// Since the Disto connection opens a COMM port to check for the existence of the disto, it should somewhat limited. The space is taken up even if
    /// the hardware connection doesn't actually exist. We should also do a more micrcroscopic investigation to be sure we don't keep the port open for
    /// very long when it isn't needed.
    /// </summary>
    public class DistoConnectionHolder
    {
        /// <summary>
        /// Single shared instance created by the static constructor. It opens no port and starts no
        /// thread until ConnectionEnabled is set.
        /// </summary>
        public static DistoConnection DistoConnection;

        static DistoConnectionHolder()
        {
            DistoConnection = new DistoConnection();
        }
    }
}
