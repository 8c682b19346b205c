/*
 * Four directions, with implicit values from Up 0 through Right 3.
 */
namespace Dormevel.Mobile.Droid.AL.Gestures
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
    }
}
