/*
 * Where a task pane sits: docked on one of four sides, or floating.
 */
namespace Teldetix.Controls
{
    public enum TaskPaneDockPosition
    {
        Left,
        Right,
        Bottom,
        Top,
        Float
    }
}
