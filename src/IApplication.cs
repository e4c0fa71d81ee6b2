/*
 * Lets the running application hand out the Navigator that host pages read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NavFx
{
    public interface IApplication
    {
        Navigator GetNavigator();
    }
}
