/*
 * Exception type that carries only a message and nothing else.
 */
using System;

namespace InterestNet
{
    public class RNGException : Exception
    {

        public RNGException(string msg)
            : base(msg)
        {
        }
    }
}
