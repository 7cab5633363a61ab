/*
 * Plain holder for several path strings and a delegate that supplies a default common path.
 */
using Core.Sys;

namespace Core.UI;

public class NetworkTypicalFormValues
{
    public string LocalDataPath;
    public string DataPath;
    public string CommonPath;
    public NetworkTypicalForm.CommonPathDefaultDelegate CommonPathDefaultFunction;
    public string OptionalNetworkPath;
}
