/*
 * An empty data contract type whose KnownType attribute names GetKnownTypes, so the data contract
 * serializer asks that static method for extra types. The method passes this class's own type to
 * AveKnownTypeContext.GetKnonwTypes and returns the result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.Common.Profile.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.Schedule.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    [KnownType("GetKnownTypes")]
    public class ModuleScheduleExtension
    {
        public static IEnumerable<Type> GetKnownTypes()
        {
            return AveKnownTypeContext.GetKnonwTypes(MethodInfo.GetCurrentMethod().DeclaringType);
        }
    }
}
