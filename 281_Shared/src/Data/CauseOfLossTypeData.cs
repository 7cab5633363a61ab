/*
 * Plain data holder pairing a description with its display form; both start out null.
 */
namespace Shared.Data
{
    public class CauseOfLossTypeData
    {
        public CauseOfLossTypeData() { }

        public string Desc { get; set; }
        public string DisplayDesc { get; set; }
    }
}
