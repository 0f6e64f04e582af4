/*
 * Guard helpers that throw when a check fails. The string overloads raise a plain Exception
 * carrying the message, while the Exception overloads throw the instance the caller supplies.
 */
using System;

namespace Data.Processor.TeamChat.Slack
{
    public static class CodeContract
    {
        /// <summary>
        /// Throws when the condition is false; the block converters use it to reject a Block of the
        /// wrong subtype, null included.
        /// </summary>
        public static void Require(bool condition, string msg)
        {
            if (!condition)
            {
                throw new Exception(msg);
            }
        }

        public static void IsNotNull(object channel, string msg)
        {
            Require(channel != null, msg);
        }



        public static void Require(bool condition, Exception ex)
        {
            if (!condition)
            {
                throw ex;
            }
        }

        public static void IsNotNull(object obj, Exception ex)
        {
            Require(obj != null, ex);
        }

        /// <summary>
        /// The inverse of Require: throws when the condition is true.
        /// </summary>
        public static void TrueThrow(bool condition, Exception ex)
        {
            if (condition)
            {
                throw ex;
            }
        }

        public static void TrueThrow(bool condition, string msg)
        {
            if (condition)
            {
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Treats null and empty alike; for objectName 'Channel' the message reads 'Channel is null
        /// or empty.'
        /// </summary>
        public static void NullOrEmptyThrow(string text, string objectName)
        {
            if (string.IsNullOrEmpty(text))
            {
                throw new Exception($"{objectName} is null or empty.");
            }
        }


    }
}
