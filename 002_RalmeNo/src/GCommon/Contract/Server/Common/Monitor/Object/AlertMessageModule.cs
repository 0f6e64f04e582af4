/*
 * Serializable alert message block: a subject, a display width and height, column definitions and
 * a grid of cell texts, with a flag for showing it in a table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class AlertMessageModule
    {
        [DataMember]
        public bool ShowInTable { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public List<ColumnModel> Column { get; set; }

        /// <summary>
        /// Jagged array in which each inner array is one row of cell strings, so rows may differ in
        /// length.
        /// </summary>
        [DataMember]
        public string[][] Values { get; set; }
    }
}
