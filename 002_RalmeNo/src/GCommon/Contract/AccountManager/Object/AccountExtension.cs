/*
 * Holds a list of password-history strings for an account, exchanged as a data contract in the
 * shared namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class AccountExtension
    {
        [DataMember]
        public List<string> HistoryPassword { get; set; }
    }
}
