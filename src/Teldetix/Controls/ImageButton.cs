/*
 * A WPF Button subclass that adds no members of its own.
 */
using System.Windows.Controls;

namespace Teldetix.Controls
{
    public class ImageButton : Button
    {
    }
}
