/*
 * Names the export targets Desktop and Excel, with None as zero.
 */
namespace Ixrerio.MP.ControlCenter
{
    public enum ExportOptionsEnum
    {
        None = 0,
        Desktop = 1,
        Excel = 2,
    }
}
