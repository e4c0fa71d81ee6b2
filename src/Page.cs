using System.Windows;
using System.Windows.Controls;

namespace NavFx
{
    ///<summary>
    ///The default implementation of the IPage interface.
    ///</summary>
    ///<remarks>
    ///<para>
    ///You may want to create you'r own implementation of the IPage interface if you want the types to support Xaml,
    ///in which case you either need to manually create a new instance of this type or create it programatically.
    ///Either way you'll need to call the Navigator.RegisterPage for it to be registered with the host.
    ///</para>
    ///</remarks>
    public class Page : UserControl, IPage
    {
        /// <summary>
        /// Kept in a plain field, so a derived class that overrides IsPinned may ignore it.
        /// </summary>
        private bool isPinned;

        #region IPage Members

        ///<summary>
        ///The path used by the Navigator to identify this Page. It defaults to the runtime class name.
        ///</summary>
        public string Path
        {
            get
            {
                // The path is the type name without its namespace. Two page classes with the same
                // name in different namespaces share a path, and RegisterPage ignores the second.
                return this.GetType().Name;
            }
        }

        ///<summary>
        ///This boolean indicates whether the Navigator should consider this Page pinned. 
        ///The default value is false.
        ///</summary>
        public virtual bool IsPinned
        {
            get
            {
                return isPinned;
            }
            set
            {
                isPinned = value;
            }
        }

        #endregion

        #region Overrides

        ///<summary>
        ///Overrides the default properties which is exposed by the base class, do not use or set this property.
        ///</summary>
        public new UIElement Content
        {
            // The new modifier hides the base Content and types it as UIElement. Code holding a
            // UserControl reference still reaches the base property.
            get
            {
                return base.Content;
            }
            set
            {
                base.Content = value;
            }
        }

        #endregion

        #region Constructors

        ///<summary>
        ///Constructs a new instance of the Page.
        ///</summary>
        public Page()
            : base()
        {
            // IsPinned is virtual, so an override runs here before the derived constructor body.
            IsPinned = false;
        }

        #endregion

    }
}
