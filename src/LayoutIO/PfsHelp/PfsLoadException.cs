using System;

namespace LANNOLOR.LayoutIO.PfsHelp
{
    /// <summary>
    /// Exception raised when a PFS value cannot be read or converted
    /// </summary>
    public class PfsLoadException : Exception
    {
        #region Constructors
        /// <summary>
        /// Creates the exception with a message
        /// </summary>
        /// <param name="message">Error message</param>
        public PfsLoadException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception with a message and the causing exception
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="inner">Causing exception</param>
        public PfsLoadException(string message, Exception inner)
            : base(message, inner)
        {
        }
        #endregion
    }
}
