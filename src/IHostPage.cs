/*
 * Describes a page that shows a replaceable user control and exposes a navigator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NavFx
{
    public interface IHostPage : IPage
    {
        void SetContent(System.Windows.Controls.UserControl newContent);
        Navigator Navigator { get; set; }
    }
}
