/*
 * A pricelist search fragment that reports its own class name as its fragment tag.
 */
using EldeRex.Items.Search;
using EldeRex.Startup;

namespace EldeRex.Items.Contents
{
    public class GeneralQuoteFragment : PricelistSearchFragment
    {
        public const string FragmentTag = nameof(GeneralQuoteFragment);

        public override string Tag => FragmentTag;

        public GeneralQuoteFragment() : base()
        {
        }
    }
}
