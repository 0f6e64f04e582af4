/*
 * Defines the reporting variants of job detail and job detail search. ReportingJobDetailDto adds
 * daily mapping and object counts and a daily time to JobDetailDto. ReportingJobSearchDto adds a
 * start and end time and a destination id. Its Load copies the inherited search fields from a
 * plain JobDetailSearchDto, and its Clone copies all of those plus the three reporting fields.
 */
using System;
using System.Linq;
using RalmeNo.GCommon.Contract.Server.Job.Object;


namespace RalmeNo.GCommon.Contract.Server.Common.Monitor.Object.Detail
{
    public class ReportingJobDetailDto : JobDetailDto
    {
        /// <summary>
        /// Reporting Migration.
        /// </summary>
        public long DailyMigratedMappingsCount { get; set; }
        /// <summary>
        /// Reporting Migration.
        /// </summary>
        public long DailyMigratedObjectsCount { get; set; }
        /// <summary>
        /// Reporting Migration.
        /// </summary>
        public double DailyMigrationTime { get; set; }
    }
    /// <summary>
    /// StartTime and EndTime are longs; nothing in this class checks that StartTime comes before
    /// EndTime.
    /// </summary>
    public class ReportingJobSearchDto : JobDetailSearchDto
    {
        /// <summary>
        /// Just for Reporting Migration.
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// Just for Reporting Migration.
        /// </summary>
        public long EndTime { get; set; }

        /// <summary>
        /// Just for Reporting Migration.
        /// </summary>
        public string DestId { get; set; }        

        /// <summary>
        /// Load copies inherited fields only. StartTime, EndTime and DestId keep their current
        /// values, so after converting a base search they must be set separately.
        /// </summary>
        public void Load(JobDetailSearchDto searchDto)
        {
            this.CommonSearch = searchDto.CommonSearch;
            // The filter arrays are cloned rather than shared, so edits to the source's arrays do
            // not reach this search. A null array stays null.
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
        /// Unlike Load, Clone also carries StartTime, EndTime and DestId. EntityTypes and States
        /// get new array instances, and the other values are assigned as they are.
        /// </summary>
        public ReportingJobSearchDto Clone()
        {
            return new ReportingJobSearchDto
            {
                CommonSearch = this.CommonSearch,
                EntityTypes = this.EntityTypes == null ? null : this.EntityTypes.Clone() as JobReportDetailEntityType[],
                Skip = this.Skip,
                States = this.States == null ? null : this.States.Clone() as JobReportDetailStatus[],
                Take = this.Take,
                Job = this.Job,
                TimeZoneId = this.TimeZoneId,
                SearchType = this.SearchType,
                ZoneType = this.ZoneType,
                CurrentLogonUserId = this.CurrentLogonUserId,
                DataSource = this.DataSource,
                // Reporting
                StartTime = this.StartTime,
                EndTime = this.EndTime,
                DestId = this.DestId
            };
        }
    }
}
