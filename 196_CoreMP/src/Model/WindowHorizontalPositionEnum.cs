/*
 * Five horizontal window positions, ordered left to right from zero.
 */
namespace Core.MP.Model
{
    public enum WindowHorizontalPositionEnum
    {
        Left = 0,
        LeftOfCenter,
        Center,
        RightOfCenter,
        Right
    }
}
