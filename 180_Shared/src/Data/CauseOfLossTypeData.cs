/*
 * Plain data pair: a description and the text shown for it.
 */
namespace Shared.Data {
    public class CauseOfLossTypeData {
        public string Desc { get; set; }
        public string DisplayDesc { get; set; }
    }
}
