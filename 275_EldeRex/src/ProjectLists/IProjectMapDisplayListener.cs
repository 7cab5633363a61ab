/*
 * Internal map callbacks keyed by EstimateKeyPlus, plus a switch to show or hide the map.
 */
using Ixrerio.Interface.ITables;

namespace EldeRex.ProjectLists
{
    interface IProjectMapDisplayListener
    {
        void OnMapProjectDisplayChanged(EstimateKeyPlus estKey);
        void OnProjectClicked(EstimateKeyPlus estKey);

        void ShowMap(bool show);
    }
}
