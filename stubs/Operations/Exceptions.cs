// Stand-in for the maker's shared library (Talrilia.CALLAREL_Operations.Exceptions): the exception
// types that the project throws and catches.
using System;

namespace Talrilia.CALLAREL_Operations.Exceptions
{
    /// <summary>
    /// Base error of the library. The second value is the stack trace of the place that raised it.
    /// </summary>
    public class SolnovanException : Exception
    {
        public SolnovanException(string message, string stackTrace)
            : base(message)
        {
            Data["StackTrace"] = stackTrace;
        }
    }

    /// <summary>
    /// A method was handed a parameter value it cannot work with.
    /// </summary>
    public class SolnovanInvalidParameterException : SolnovanException
    {
        public SolnovanInvalidParameterException(string parameterName, object value, string stackTrace)
            : base(String.Format("Invalid value '{0}' for parameter {1}", value ?? "null", parameterName), stackTrace)
        {
        }
    }

    /// <summary>
    /// A property holds a value that is not allowed. The message names the property and the
    /// reason, so it can be shown to the user as it is.
    /// </summary>
    public class SolnovanInvalidPropertyValueException : SolnovanException
    {
        public SolnovanInvalidPropertyValueException(string propertyName, object value, string reason)
            : base(String.Format("{0}: {1}", propertyName, reason), Environment.StackTrace)
        {
        }
    }
}
