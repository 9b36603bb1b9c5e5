/*
 * Exception type whose only constructor passes a message to the base Exception.
 */
using System;

namespace yaanp.Exceptions
{
	public class PwValueGetFailedException : Exception
	{
		public PwValueGetFailedException(string msg) : base (msg)
		{
		}
	}
}
