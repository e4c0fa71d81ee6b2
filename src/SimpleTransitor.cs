using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NavFx
{
    ///<summary>
    ///A default ITransitor implementation that slips between pages, does not animate.
    ///</summary>
    public class SimpleTransitor : ITransitor
    {
        /// <summary>
        /// Holds an Application, Panel or IHostPage, because the setter rejects everything else,
        /// null included.
        /// </summary>
        private object target = null;

        ///<summary>
        ///The Target of the SimpleTransitor, must be of a supported control type, currently only Application, Panels and host pages are supported.
        ///</summary>
        public object Target
        {
            get
            {
               return target;
            }
            set
            {
                // Inside namespace NavFx, Application names NavFx.Application. A
                // System.Windows.Application that does not derive from it is rejected.
                if (value is Application || value is Panel || value is IHostPage)
                    target = value;
                else
                    throw new TargetNotSupportedException("The object is not supported as a navigation target by the NavFx framework"); 
            }
        }

        ///<summary>
        ///Transitions from the current page to the next page, slipping between the two.
        ///</summary>
        ///<remarks>
        ///Current implementation only supports UserControl as base type for pages.
        ///If the supported target host is Application, it must have RootVisual typed as IHostPage,
        ///otherwise no actual page switches will occur.
        ///</remarks>
        ///<param name="previousPage">The page that is currently shown</param>
        ///<param name="nextPage">The page that should be shown</param>
        public void TransitionPage(IPage previousPage, IPage nextPage)
        {
            if (Target == null)
                throw new TargetNotSetException();

            // previousPage is never used. A null or non-UserControl nextPage throws
            // PageTypeNotSupportedException.
            if (nextPage is UserControl)
            {
                UserControl page = (nextPage as UserControl);

                if (Target is Application)
                {
                    Application app = (Target as Application);
                    // If the RootVisual is not an IHostPage, no switch happens and nothing is
                    // thrown.
                    if (app.RootVisual is IHostPage)
                    {
                        (app.RootVisual as IHostPage).SetContent(page);
                        app.RootVisual.UpdateLayout();
                    }
                }
                else if (Target is IHostPage)
                {
                    (Target as IHostPage).SetContent(page);
                }
                else if (Target is Panel)
                {
                    Panel panel = (Target as Panel);
                    // Clear removes every child of the panel, not only the previous page.
                    panel.Children.Clear(); //Remove the old page
                    panel.Children.Add(page);

                    // UpdateLayout runs measure and arrange now rather than on the next layout
                    // pass.
                    panel.UpdateLayout();
                }
            }
            else
                throw new PageTypeNotSupportedException("Only UserControl is supported as the base type for pages handled by the SimpleTransitor"); 
        }

        ///<summary>
        ///Constructs a new default SimpleTransitor instance, where you must manually set the Target property
        ///</summary>
        public SimpleTransitor()
        {

        }

        ///<summary>
        ///Constructs a new SimpleTransitor instance.
        ///</summary>
        ///<param name="target">The target of the transtior, can be Application, HostPage or Panel instance</param>
        public SimpleTransitor(object target)
        {
            // This assignment goes through the setter, so an unsupported or null target throws
            // here.
            Target = target;
        }
    }
}
