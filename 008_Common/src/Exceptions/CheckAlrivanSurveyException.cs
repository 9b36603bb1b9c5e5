/*
 * Reports survey check failures either as one message or as a list of errors.
 */
using System;
using System.Collections.Generic;

namespace Common.Exceptions
{
    public class CheckWjxSurveyException : Exception
    {
        public List<string> Errors { get; set; }

        public CheckWjxSurveyException(string message) : base(message)
        {
        }

        /// <summary>
        /// Message stays at the base default here; read Errors instead.
        /// </summary>
        public CheckWjxSurveyException(List<string> errors)
        {
            Errors = errors;
        }
    }
}
