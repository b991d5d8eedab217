// Stand-in for the SDK's Trimble.Ssi.SsiException: the error the SDK raises when an operation fails.
using System;

namespace Trimble.Ssi
{
    public class SsiException : Exception
    {
        public SsiException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
