/*
 * Describes a transition from a previous page to a next page, applied to a settable target object.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NavFx
{
    public interface ITransitor
    {
        void TransitionPage(IPage previousPage, IPage nextPage);
        object Target { get; set; }
    }
}
