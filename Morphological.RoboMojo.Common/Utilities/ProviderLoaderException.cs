/*
 * Declares an Exception subclass with no added state, offering the usual constructors so it can
 * carry a message, an inner cause, or serialized data.
 */
using System.Configuration.Provider;

namespace Morphological.RoboMojo.Common.Utilities
{
    using System;
    using System.Runtime.Serialization;

    public class ProviderLoaderException : Exception
    {
        public ProviderLoaderException()
        {
        }

        public ProviderLoaderException(string message) : base(message)
        {
        }

        public ProviderLoaderException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The base Exception rebuilds message and inner exception from the serialized data.
        /// </summary>
        public ProviderLoaderException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
