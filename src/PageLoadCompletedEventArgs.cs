using System;
using System.Windows;

namespace NavFx
{
    ///<summary>
    ///Contains additional data relating to when a page has loaded for navigation.
    ///</summary>
    public class PageLoadCompletedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Stays an empty string, not null, when the parameterless constructor is used.
        /// </summary>
        private String path = String.Empty;
        /// <summary>
        /// Null on success. Navigator sets it only when the library download fails or is cancelled.
        /// </summary>
        private Exception error = null;

        ///<summary>
        ///The path which identifies the page to navigate to.
        ///</summary>
        public String Path
        {
            get
            {
                return path;
            }
            // Only code in this assembly can fill Path and Error, and handlers outside it can only
            // read them.
            internal set
            {
                path = value;
            }
        }

        ///<summary>
        ///The error that stopped the library from loading, or null if it loaded.
        ///</summary>
        public Exception Error
        {
            get
            {
                return error;
            }
            internal set
            {
                error = value;
            }
        }

        ///<summary>
        ///Constructs a new instance of PageLoadCompletedEventArgs without setting any data.
        ///</summary>
        public PageLoadCompletedEventArgs()
            : base()
        {

        }

        ///<summary>
        ///Constructs a new instance of PageLoadCompletedEventArgs with the correct data.
        ///</summary>
        ///<param name="path">The path of the loaded page, can be used to navigate to the new page.</param>
        public PageLoadCompletedEventArgs(String path)
        {
            // Error is not set here. Failure paths set it with an object initializer after
            // construction.
            Path = path;
        }
    }
}
