/*
 * Exception type whose only constructor passes a message to the base Exception.
 */
using System;

namespace yaanp.Exceptions
{
	public class ImportGetPairwiseDataException : Exception
	{
		public ImportGetPairwiseDataException(string msg) : base (msg)
		{
		}
	}
}
