/*
 * Adds a MappingId to the generic job-detail search and copies search state both ways. Load pulls
 * every inherited field from any JobDetailSearchDto. Clone builds a new instance from this one and
 * includes MappingId. In both, the EntityTypes and States arrays get new array instances, while
 * every other value is assigned as it is.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using RalmeNo.GCommon.Contract.Server.Job.Object;

namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    [DataContract(Namespace = "http://www.ralmeno.com")]
    public class ExchangeJobDetailSearchDto : JobDetailSearchDto
    {
        /// <summary>
        /// Just for Exchange Migration.
        /// </summary>
        [DataMember]
        public string MappingId { get; set; }

        /// <summary>
        /// Load leaves MappingId as it is, so a caller converting a plain search must set it
        /// separately.
        /// </summary>
        public void Load(JobDetailSearchDto searchDto)
        {
            this.CommonSearch = searchDto.CommonSearch;
            // Array.Clone gives a new array, so later edits to the source's EntityTypes or States
            // array do not reach this search. A null array stays null.
            this.EntityTypes = searchDto.EntityTypes == null ? null : searchDto.EntityTypes.Clone() as JobReportDetailEntityType[];
            this.Skip = searchDto.Skip;
            this.States = searchDto.States == null ? null : searchDto.States.Clone() as JobReportDetailStatus[];
            this.Take = searchDto.Take;
            this.Job = searchDto.Job;
            this.TimeZoneId = searchDto.TimeZoneId;
            this.SearchType = searchDto.SearchType;
            this.ZoneType = searchDto.ZoneType;
            this.CurrentLogonUserId = searchDto.CurrentLogonUserId;
            this.DataSource = searchDto.DataSource;
        }
        /// <summary>
        /// Clone copies the same field set as Load plus MappingId. Only the two filter arrays get
        /// new instances.
        /// </summary>
        public ExchangeJobDetailSearchDto Clone()
        {
            return new ExchangeJobDetailSearchDto
            {
                CommonSearch = this.CommonSearch,
                EntityTypes = this.EntityTypes == null ? null : this.EntityTypes.Clone() as JobReportDetailEntityType[],
                Skip = this.Skip,
                States = this.States == null ? null : this.States.Clone() as JobReportDetailStatus[],
                Take = this.Take,
                Job = this.Job,
                MappingId = MappingId,
                TimeZoneId = this.TimeZoneId,
                SearchType = this.SearchType,
                ZoneType = this.ZoneType,
                CurrentLogonUserId = this.CurrentLogonUserId,
                DataSource = this.DataSource,
            };
        }
    }
}
