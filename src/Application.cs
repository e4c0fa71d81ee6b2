using System.Linq;
using System.Windows.Controls;

namespace NavFx
{
    ///<summary>
    ///The base class for an NavFx hosting Application.
    ///</summary>
    ///<remarks>
    ///<para>
    ///You can either derive your Application class directly from this type or use the IApplication interface.
    ///</para>
    ///</remarks>
    public class Application : System.Windows.Application, IApplication
    {
        /// <summary>
        /// Created on the first GetNavigator call and then reused, so every caller shares one set
        /// of registered pages and one history.
        /// </summary>
        private Navigator navigator = null;

        #region IApplication Members

        ///<summary>
        ///This method is used for accessing the created Navigator instance, or createing one for first time usage.
        ///</summary>
        ///<returns>A Navigator instance for the Application host</returns>
        public Navigator GetNavigator()
        {
            // The check and the assignment are not synchronized, so first use belongs on one
            // thread.
            if (navigator == null)
                navigator = new Navigator();

            return navigator;
        }

        #endregion
    }
}
