// Stand-in for the maker's shared library (Talrilia.CALLAREL_Operations): the result holder of a
// method run on another thread, the trace switches and the validity contract.
using System;

namespace Talrilia.CALLAREL_Operations.Support.Classes
{
    /// <summary>
    /// What a method run on another thread hands back: its result, or the error it met.
    /// </summary>
    public class GenericMethodResult
    {
        private readonly object _result;
        private readonly Exception _error;

        public GenericMethodResult(object result)
        {
            _result = result;
        }
        public GenericMethodResult(Exception error)
        {
            _error = error;
        }

        /// <summary>
        /// Returns the method's result, or throws the error that the method met.
        /// </summary>
        public object GetResult()
        {
            if(_error != null)
            {
                throw _error;
            }

            return _result;
        }
    }
}

namespace Talrilia.CALLAREL_Operations.Diagnostics
{
    /// <summary>
    /// Switches for the kinds of trace output a program writes.
    /// </summary>
    public static class DeveloperTrace
    {
        public static bool EnableTraceExceptions { get; set; }
        public static bool EnableTraceLogMessages { get; set; }
        public static bool EnableTraceNotifications { get; set; }
    }
}

namespace Talrilia.CALLAREL_Operations.Serialize
{
    /// <summary>
    /// An object that can check its own settings before it is used.
    /// </summary>
    public interface IPropertyValidity
    {
        /// <summary>
        /// Throws when a setting is missing or wrong.
        /// </summary>
        void AssertValidity();
    }
}
