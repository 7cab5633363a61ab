/*
 * A static MaxLockTimeSeconds value, zero until something sets it.
 */
namespace Core.Data
{
    public class ParamsFromServer
    {
        public static int MaxLockTimeSeconds { get; set; }
    }
}
