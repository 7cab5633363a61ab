/*
 * Six display cases; Dim is zero, so an unset field reads as Dim.
 */
namespace Ixrerio.MP.EWD.Model
{
    public enum DimTypeShowing { Dim, NotYetDim, None, Multiple, Header, Sketch }
}
