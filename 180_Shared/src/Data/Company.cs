/*
 * Plain data holder with two public fields, Name and XactNetAddress, and no behaviour.
 */
namespace Shared.Data
{
    public class Company
    {
        public string Name;
        public string XactNetAddress;
    }
}
