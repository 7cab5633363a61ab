/*
 * A LinkLabelView whose font size is set to 16 when constructed.
 */
namespace Core.UI
{
    public class MaterialsLinkLabel : LinkLabelView
    {
        public MaterialsLinkLabel():base()
        {
            FontSize = 16;
        }
    }
}
