using System.Windows;

namespace NavFx
{
    ///<summary>
    ///Contains extensions to various types.
    ///</summary>
    public static class Extensions
    {

        ///<summary>
        ///Extends the System.Windows.Application type with a GetNavigator method, if the instance does not implement IApplication it will return null.
        ///</summary>
        ///<returns>A Navigator instance or null is returned.</returns>
        public static Navigator GetNavigator(this System.Windows.Application app)
        {
            // An Application that does not implement IApplication yields null rather than
            // throwing, so callers must check the result.
            if (app is IApplication)
                return (Application.Current as IApplication).GetNavigator();

            return null;
        }

    }
}
