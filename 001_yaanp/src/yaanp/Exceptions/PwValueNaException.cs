/*
 * Exception type whose only constructor passes a message to the base Exception.
 */
using System;

namespace yaanp.Exceptions
{
	public class PwValueNaException : Exception
	{
		public PwValueNaException(string msg) : base (msg)
		{
		}
	}
}
