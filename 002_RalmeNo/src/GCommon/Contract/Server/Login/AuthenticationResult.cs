/*
 * Serializable pair of an ID and a token, with lowercase property names.
 */
using System;

namespace RalmeNo.GCommon.Contract.Server.Login
{
    [Serializable]
    public class AuthenticationResult
    {
        public string id { get; set; }
        public string token { get; set; }
    }
}
