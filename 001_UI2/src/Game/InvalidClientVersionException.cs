/*
 * A plain Exception subclass that only passes its message to the base.
 */
using System;

namespace Game
{
    public class InvalidClientVersionException : Exception
    {
        public InvalidClientVersionException(string s) : base(s)
        {
        }
    }
}
