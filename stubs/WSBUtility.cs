// Plain stand-in for the host application's library WSBUtility, not the real one.
using System;

namespace WSBUtility
{
    public static class WSUtility
    {
        /// <summary>
        /// A new unique ID: the text of a new Guid.
        /// </summary>
        public static string GetWCID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
