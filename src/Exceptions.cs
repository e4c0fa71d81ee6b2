using System;
using System.Linq;

namespace NavFx
{
    ///<summary>
    ///The TransitorNotSetException occurs when an ITransitor is required.
    ///</summary>
    public class TransitorNotSetException : Exception
    {
        ///<summary>
        ///Constructs a new TransitorNotSetException instance with the default exception message.
        ///</summary>
        public TransitorNotSetException()
            : base("No Transitor available, this property must be set before calling methods that depend on it.")
        {

        }
        ///<summary>
        ///Constructs a new TransitorNotSetException instance with the the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public TransitorNotSetException(String message)
            : base(message)
        {

        }
        ///<summary>
        ///Constructs a new TransitorNotSetException instance with the provided exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public TransitorNotSetException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    ///<summary>
    ///The PageTypeNotSupportedException is thrown when a type implementing IPage has a BaseType which is unsupported by a component.
    ///</summary>
    public class PageTypeNotSupportedException : Exception
    {
        ///<summary>
        ///Constructs a new PageTypeNotSupportedException with the default exception message.
        ///</summary>
        public PageTypeNotSupportedException()
            : base("The base type is not supported as Page.")
        {

        }
        ///<summary>
        ///Constructs a new PageTypeNotSupportedException with the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public PageTypeNotSupportedException(String message)
            : base(message)
        {

        }
        ///<summary>
        ///Constructs a new PageTypeNotSupportedException with the provide exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public PageTypeNotSupportedException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    ///<summary>
    ///The PageNotRegisteredException is thrown when a Navigator is asked to return, navigate or in any other way access a page it has not registered.
    ///</summary>
    public class PageNotRegisteredException : Exception
    {
        ///<summary>
        ///Constructs a new PageNotRegisteredException with the default exception message.
        ///</summary>
        public PageNotRegisteredException()
            : base("The requested page has not been registered with the Navigator, did you forget to register a page.")
        {

        }
        ///<summary>
        ///Constructs a new PageNotRegisteredException with the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public PageNotRegisteredException(String message)
            : base(message)
        { 

        }
        ///<summary>
        ///Constructs a new PageNotRegisteredException with the provide exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public PageNotRegisteredException(String message, Exception innerException) :
            base(message, innerException)
        { 

        }
    }

    ///<summary>
    ///The TargetNotSupportedException is thrown when a particular component detects an unsupported object type.
    ///</summary>
    public class TargetNotSupportedException : Exception
    {
        ///<summary>
        ///Constructs a new TargetNotSupportedException with the default exception message.
        ///</summary>
        public TargetNotSupportedException()
            : base("The object type is not supported as a Target for the component.")
        {

        }
        ///<summary>
        ///Constructs a new TargetNotSupportedException with the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public TargetNotSupportedException(String message)
            : base(message)
        {

        }
        ///<summary>
        ///Constructs a new TargetNotSupportedException with the provide exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public TargetNotSupportedException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    ///<summary>
    ///Thrown when a required parameter, property or attribute is missing from an NavFx object.
    ///</summary>
    public class TargetNotSetException : Exception
    {
        ///<summary>
        ///Constructs a new TargetNotSetException with the default exception message.
        ///</summary>
        public TargetNotSetException()
            : base("No Target available, this property must be set before calling methods that depend on it.")
        {

        }
        ///<summary>
        ///Constructs a new TargetNotSetException with the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public TargetNotSetException(String message)
            : base(message)
        {

        }
        ///<summary>
        ///Constructs a new TargetNotSetException with the provide exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public TargetNotSetException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    ///<summary>
    ///The InconsistentIndexException exception occurs when the CurrentIndex and CurrentPage are not synched.
    ///</summary>
    ///<remarks>
    ///This can happen if you call the GoToPage method without updateIndex set to true, and have not updated the CurrentIndex.
    ///</remarks>
    public class InconsistentIndexException : Exception
    {
        ///<summary>
        ///Constructs a new InconsistentIndexException with the default exception message.
        ///</summary>
        public InconsistentIndexException()
            : base(@"The CurrentIndex property is not consistent with the actual CurrentPage.  This can happen if you call the GoToPage method without updateIndex set to true and then use the NextPage or PreviousPage method.")
        {

        }
        ///<summary>
        ///Constructs a new InconsistentIndexException with the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public InconsistentIndexException(String message)
            : base(message)
        {

        }
        ///<summary>
        ///Constructs a new InconsistentIndexException with the provide exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public InconsistentIndexException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    ///<summary>
    ///Thrown when a pages assembly could not be loaded via the LoadPages method.
    ///</summary>
    public class AssemblyLoadException : Exception
    {
        ///<summary>
        ///Constructs a new AssemblyLoadException with the default exception message.
        ///</summary>
        public AssemblyLoadException()
            : base("Failed to load assembly from stream, no pages were registered.")
        {

        }
        ///<summary>
        ///Constructs a new AssemblyLoadException with the provided exception message.
        ///</summary>
        ///<param name="message">The exception message.</param>
        public AssemblyLoadException(String message)
            : base(message)
        {

        }
        ///<summary>
        ///Constructs a new AssemblyLoadException with the provide exception message and inner exception.
        ///</summary>
        ///<param name="message">The exception message.</param>
        ///<param name="innerException">A inner exception instance.</param>
        public AssemblyLoadException(String message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
