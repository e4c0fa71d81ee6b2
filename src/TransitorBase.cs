using System.Windows.Controls;
using System.Windows;

namespace NavFx
{
    ///<summary>
    ///The base class for ITransitor implementations
    ///</summary>
    public abstract class TransitorBase : ITransitor
    {
        private object target = null;

        ///<summary>
        ///The Target of the TransitorBase, must be of a supported control type, currently only Application, Panels and UserControls are supported.
        ///</summary>
        public object Target
        {
            get
            {
               return target;
            }
            set
            {
                // Application here means NavFx.Application. Any UserControl, Page included, is
                // accepted, but an IHostPage is accepted only if it is also a UserControl.
                if (value is Application || value is Panel || value is UserControl)
                    target = value;
                else
                    throw new TargetNotSupportedException("The object is not supported as a navigation target by the NavFx framework"); 
            }
        }

        ///<summary>
        ///This method should be overridden by inheriting classes to provide a page transition behaviour
        ///</summary>
        public abstract void TransitionPage(IPage previousPage, IPage nextPage);
    }
}
