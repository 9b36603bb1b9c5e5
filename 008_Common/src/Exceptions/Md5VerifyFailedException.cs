using System;

namespace Common.Exceptions
{
    /// <summary>
    /// Thrown by XmlCrypter when a file's stored MD5 does not match its encrypted text, or when the
    /// parts the check needs are missing: the file was changed or is not one the program wrote.
    /// </summary>
    public class Md5VerifyFailedException : Exception
    {
        public Md5VerifyFailedException(string message) : base(message)
        {
        }
    }
}
