/*
 * Describes a page by its path and by a pinned flag that callers can set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace NavFx
{
    public interface IPage
    {
        string Path { get; }
        bool IsPinned { get; set; }
    }
}
