/*
 * Messages about deleting profiles. DeleteCheckMessage lists the names that use a profile in a
 * module. DeleteMessageForGUI carries a Result reason for a deletion, with the using module, the
 * plan names and the deleted profile's name. VMHostProfileMessage extends the shared AveMessage
 * with a VM host profile, a CredentialErrorCode result, a host name and text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.Server.ControlPanel.HostManager.Object
{
	[DataContract(Name = "http://www.ralmeno.com")]
	public class DeleteCheckMessage
	{
		[DataMember]
		public string ProfileId { get; set; }
		[DataMember]
		public string ModuleName { get; set; }
		[DataMember]
		public List<string> UsedByName { get; set; }
	}

	[DataContract(Namespace = "http://www.ralmeno.com")]
	public class DeleteMessageForGUI
	{
		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public Result Reason { get; set; }
		[DataMember]
		public String UsedByModuleName { get; set; }
		[DataMember]
		public List<string> UsedByPlanName { get; set; }
		[DataMember]
		public string DeletedProfileName { get; set; }
	}

	[DataContract(Namespace = "http://www.ralmeno.com")]
	public class VMHostProfileMessage : Contract.Common.AveMessage
	{
		[DataMember]
		public VMCredentialProfileDto HostProfile { get; set; }
		/// <summary>
		/// Typed as CredentialErrorCode, unlike the Result-typed Reason in DeleteMessageForGUI.
		/// </summary>
		[DataMember]
		public CredentialErrorCode Result { get; set; }
		[DataMember]
		public string HostName { get; set; }
		[DataMember]
		public string Message { get; set; }
	}
}
