/*
 * Bit flags for stick movement axes; Both sets the horizontal and vertical bits.
 */
namespace CnControls
{
    [System.Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = Horizontal | Vertical
    }	
}
