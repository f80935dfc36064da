/*
 * Exception for a failed file operation, carrying a message and optionally the underlying
 * exception, both handed to the base Exception.
 */
using System;

namespace Teldetix.Errors
{
    public class FileOperationFailedException 
        : Exception
    {
        public FileOperationFailedException(string message) 
            : base(message)
        {
			
        }
        public FileOperationFailedException(string message, Exception innerException) 
            : base(message, innerException)
        {
			
        }
    }
}
