namespace RalmeNo.I18N {
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class EventViewerResources {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EventViewerResources() {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("RalmeNo.I18N.EventViewerResources", typeof(EventViewerResources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ContextKey_Authentication_DomainServer {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_DomainServer", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_LoginAddress {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_LoginAddress", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_LoginTime {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_LoginTime", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_LoginType {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_LoginType", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_LogoffTime {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_LogoffTime", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_MaximumUserSessionCount {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_MaximumUserSessionCount", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_OperatingUserName {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_OperatingUserName", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_SessionStartTime {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_SessionStartTime", resourceCulture);
            }
        }
        public static string ContextKey_Authentication_UserName {
            get {
                return ResourceManager.GetString("ContextKey_Authentication_UserName", resourceCulture);
            }
        }
        public static string ContextKey_Common_Cause {
            get {
                return ResourceManager.GetString("ContextKey_Common_Cause", resourceCulture);
            }
        }
        public static string ContextKey_Common_MoreInformation {
            get {
                return ResourceManager.GetString("ContextKey_Common_MoreInformation", resourceCulture);
            }
        }
        public static string ContextKey_Common_OperationType {
            get {
                return ResourceManager.GetString("ContextKey_Common_OperationType", resourceCulture);
            }
        }
        public static string ContextKey_Communication_DestinationAddress {
            get {
                return ResourceManager.GetString("ContextKey_Communication_DestinationAddress", resourceCulture);
            }
        }
        public static string ContextKey_Communication_RequestMessage {
            get {
                return ResourceManager.GetString("ContextKey_Communication_RequestMessage", resourceCulture);
            }
        }
        public static string ContextKey_Communication_SourceAddress {
            get {
                return ResourceManager.GetString("ContextKey_Communication_SourceAddress", resourceCulture);
            }
        }
        public static string ContextKey_Communication_Timeout {
            get {
                return ResourceManager.GetString("ContextKey_Communication_Timeout", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_CurrentTime {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_CurrentTime", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_NodeName {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_NodeName", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_PlanID {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_PlanID", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_PlanName {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_PlanName", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_PlanType {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_PlanType", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_ProcessingPoolName {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_ProcessingPoolName", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_ProfileName {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_ProfileName", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_ProfileType {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_ProfileType", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_ScopeName {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_ScopeName", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_SettingType {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_SettingType", resourceCulture);
            }
        }
        public static string ContextKey_Configuration_StartTime {
            get {
                return ResourceManager.GetString("ContextKey_Configuration_StartTime", resourceCulture);
            }
        }
        public static string ContextKey_Database_Instance {
            get {
                return ResourceManager.GetString("ContextKey_Database_Instance", resourceCulture);
            }
        }
        public static string ContextKey_Database_Name {
            get {
                return ResourceManager.GetString("ContextKey_Database_Name", resourceCulture);
            }
        }
        public static string ContextKey_Database_Type {
            get {
                return ResourceManager.GetString("ContextKey_Database_Type", resourceCulture);
            }
        }
        public static string ContextKey_Driver_Name {
            get {
                return ResourceManager.GetString("ContextKey_Driver_Name", resourceCulture);
            }
        }
        public static string ContextKey_File_Name {
            get {
                return ResourceManager.GetString("ContextKey_File_Name", resourceCulture);
            }
        }
        public static string ContextKey_File_Path {
            get {
                return ResourceManager.GetString("ContextKey_File_Path", resourceCulture);
            }
        }
        public static string ContextKey_File_Size {
            get {
                return ResourceManager.GetString("ContextKey_File_Size", resourceCulture);
            }
        }
        public static string ContextKey_File_Type {
            get {
                return ResourceManager.GetString("ContextKey_File_Type", resourceCulture);
            }
        }
        public static string ContextKey_Job_AgentGroup {
            get {
                return ResourceManager.GetString("ContextKey_Job_AgentGroup", resourceCulture);
            }
        }
        public static string ContextKey_Job_FinalJobType {
            get {
                return ResourceManager.GetString("ContextKey_Job_FinalJobType", resourceCulture);
            }
        }
        public static string ContextKey_Job_JobID {
            get {
                return ResourceManager.GetString("ContextKey_Job_JobID", resourceCulture);
            }
        }
        public static string ContextKey_Job_JobLimit {
            get {
                return ResourceManager.GetString("ContextKey_Job_JobLimit", resourceCulture);
            }
        }
        public static string ContextKey_Job_JobReport {
            get {
                return ResourceManager.GetString("ContextKey_Job_JobReport", resourceCulture);
            }
        }
        public static string ContextKey_Job_LastUpdateTime {
            get {
                return ResourceManager.GetString("ContextKey_Job_LastUpdateTime", resourceCulture);
            }
        }
        public static string ContextKey_Job_LogicalDevice {
            get {
                return ResourceManager.GetString("ContextKey_Job_LogicalDevice", resourceCulture);
            }
        }
        public static string ContextKey_Job_MediaService {
            get {
                return ResourceManager.GetString("ContextKey_Job_MediaService", resourceCulture);
            }
        }
        public static string ContextKey_Job_OriginalJobType {
            get {
                return ResourceManager.GetString("ContextKey_Job_OriginalJobType", resourceCulture);
            }
        }
        public static string ContextKey_Job_PhysicalDevice {
            get {
                return ResourceManager.GetString("ContextKey_Job_PhysicalDevice", resourceCulture);
            }
        }
        public static string ContextKey_Job_ProtectionGUID {
            get {
                return ResourceManager.GetString("ContextKey_Job_ProtectionGUID", resourceCulture);
            }
        }
        public static string ContextKey_Job_RunningJobID {
            get {
                return ResourceManager.GetString("ContextKey_Job_RunningJobID", resourceCulture);
            }
        }
        public static string ContextKey_Job_ScanJobID {
            get {
                return ResourceManager.GetString("ContextKey_Job_ScanJobID", resourceCulture);
            }
        }
        public static string ContextKey_Job_SecurityProfileGUID {
            get {
                return ResourceManager.GetString("ContextKey_Job_SecurityProfileGUID", resourceCulture);
            }
        }
        public static string ContextKey_Job_StoragePolicy {
            get {
                return ResourceManager.GetString("ContextKey_Job_StoragePolicy", resourceCulture);
            }
        }
        public static string ContextKey_License_HostAddress {
            get {
                return ResourceManager.GetString("ContextKey_License_HostAddress", resourceCulture);
            }
        }
        public static string ContextKey_License_LicenseAddress {
            get {
                return ResourceManager.GetString("ContextKey_License_LicenseAddress", resourceCulture);
            }
        }
        public static string ContextKey_Packaging_PackageType {
            get {
                return ResourceManager.GetString("ContextKey_Packaging_PackageType", resourceCulture);
            }
        }
        public static string ContextKey_Process_CommandName {
            get {
                return ResourceManager.GetString("ContextKey_Process_CommandName", resourceCulture);
            }
        }
        public static string ContextKey_Process_ErrorMessage {
            get {
                return ResourceManager.GetString("ContextKey_Process_ErrorMessage", resourceCulture);
            }
        }
        public static string ContextKey_Process_Parameter {
            get {
                return ResourceManager.GetString("ContextKey_Process_Parameter", resourceCulture);
            }
        }
        public static string ContextKey_Process_ProcessName {
            get {
                return ResourceManager.GetString("ContextKey_Process_ProcessName", resourceCulture);
            }
        }
        public static string ContextKey_Service_ManagerAddress {
            get {
                return ResourceManager.GetString("ContextKey_Service_ManagerAddress", resourceCulture);
            }
        }
        public static string ContextKey_Service_ManagerPort {
            get {
                return ResourceManager.GetString("ContextKey_Service_ManagerPort", resourceCulture);
            }
        }
        public static string ContextKey_Service_ServiceAddress {
            get {
                return ResourceManager.GetString("ContextKey_Service_ServiceAddress", resourceCulture);
            }
        }
        public static string ContextKey_Service_ServicePort {
            get {
                return ResourceManager.GetString("ContextKey_Service_ServicePort", resourceCulture);
            }
        }
        public static string ContextKey_Service_ServiceType {
            get {
                return ResourceManager.GetString("ContextKey_Service_ServiceType", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_BlobName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_BlobName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ColumnTitle {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ColumnTitle", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ConflictedLoginName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ConflictedLoginName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ContentDatabaseName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ContentDatabaseName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ContentTypeName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ContentTypeName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_CreateTime {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_CreateTime", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DatabaseName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DatabaseName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DatabaseType {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DatabaseType", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DependencyTitle {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DependencyTitle", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DependencyType {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DependencyType", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DestinationColumnName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DestinationColumnName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DestinationPath {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DestinationPath", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_DocumentName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_DocumentName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ExpectedLoginName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ExpectedLoginName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_FarmName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_FarmName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_FeatureID {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_FeatureID", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_FeatureScope {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_FeatureScope", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_FolderURL {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_FolderURL", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_IndexName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_IndexName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ItemID {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ItemID", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ItemName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ItemName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ItemURL {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ItemURL", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ListID {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ListID", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ListTitle {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ListTitle", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ObjectName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ObjectName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ObjectType {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ObjectType", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_PropertyName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_PropertyName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_ScopeURL {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_ScopeURL", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_SiteCollectionURL {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_SiteCollectionURL", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_SiteURL {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_SiteURL", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_SolutionName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_SolutionName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_SourceColumnName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_SourceColumnName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_SourcePath {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_SourcePath", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_StsadmCommand {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_StsadmCommand", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_StsadmMessage {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_StsadmMessage", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_TermGroupName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_TermGroupName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_TermName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_TermName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_TermSetName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_TermSetName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_UserID {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_UserID", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_WebApplicationURL {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_WebApplicationURL", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_WebPartDisplayName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_WebPartDisplayName", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_WebPartType {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_WebPartType", resourceCulture);
            }
        }
        public static string ContextKey_SharePoint_WorkflowDefinationName {
            get {
                return ResourceManager.GetString("ContextKey_SharePoint_WorkflowDefinationName", resourceCulture);
            }
        }
        public static string ContextKey_Snapshot_AgentName {
            get {
                return ResourceManager.GetString("ContextKey_Snapshot_AgentName", resourceCulture);
            }
        }
        public static string ContextKey_Snapshot_CurrentSnapshotCount {
            get {
                return ResourceManager.GetString("ContextKey_Snapshot_CurrentSnapshotCount", resourceCulture);
            }
        }
        public static string ContextKey_Snapshot_MaxSnapshotCount {
            get {
                return ResourceManager.GetString("ContextKey_Snapshot_MaxSnapshotCount", resourceCulture);
            }
        }
        public static string ContextKey_Snapshot_VolumeName {
            get {
                return ResourceManager.GetString("ContextKey_Snapshot_VolumeName", resourceCulture);
            }
        }
        public static string ContextKey_Socket_Address {
            get {
                return ResourceManager.GetString("ContextKey_Socket_Address", resourceCulture);
            }
        }
        public static string ContextKey_Socket_IP {
            get {
                return ResourceManager.GetString("ContextKey_Socket_IP", resourceCulture);
            }
        }
        public static string ContextKey_Socket_Port {
            get {
                return ResourceManager.GetString("ContextKey_Socket_Port", resourceCulture);
            }
        }
        public static string ContextKey_Storage_CurrentFreeSpace {
            get {
                return ResourceManager.GetString("ContextKey_Storage_CurrentFreeSpace", resourceCulture);
            }
        }
        public static string ContextKey_Storage_Path {
            get {
                return ResourceManager.GetString("ContextKey_Storage_Path", resourceCulture);
            }
        }
        public static string ContextKey_Storage_RequiredFreeSpace {
            get {
                return ResourceManager.GetString("ContextKey_Storage_RequiredFreeSpace", resourceCulture);
            }
        }
        public static string ContextKey_Storage_StorageType {
            get {
                return ResourceManager.GetString("ContextKey_Storage_StorageType", resourceCulture);
            }
        }
        public static string ContextKey_Update_HostfixName {
            get {
                return ResourceManager.GetString("ContextKey_Update_HostfixName", resourceCulture);
            }
        }
        public static string ContextValue_Authentication_LoginType_ActiveDirectoryIntegration {
            get {
                return ResourceManager.GetString("ContextValue_Authentication_LoginType_ActiveDirectoryIntegration", resourceCulture);
            }
        }
        public static string ContextValue_Authentication_LoginType_ADFSIntegration {
            get {
                return ResourceManager.GetString("ContextValue_Authentication_LoginType_ADFSIntegration", resourceCulture);
            }
        }
        public static string ContextValue_Authentication_LoginType_LocalSystem {
            get {
                return ResourceManager.GetString("ContextValue_Authentication_LoginType_LocalSystem", resourceCulture);
            }
        }
        public static string ContextValue_Authentication_LoginType_WindowsIntegration {
            get {
                return ResourceManager.GetString("ContextValue_Authentication_LoginType_WindowsIntegration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_ADM_Administrator {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_ADM_Administrator", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_ADM_ContentManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_ADM_ContentManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_ADM_DeploymentManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_ADM_DeploymentManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_ADM_Replicator {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_ADM_Replicator", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_CPL_Vault {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_CPL_Vault", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_DP_GranularBackup {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_DP_GranularBackup", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_DP_PlatformBackup {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_DP_PlatformBackup", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_DocumentumMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_DocumentumMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_eRoomMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_eRoomMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_ExchangePublicFolderMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_ExchangePublicFolderMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_FileSystemMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_FileSystemMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_LiveLinkMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_LiveLinkMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_LotusNotesMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_LotusNotesMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_QuickPlaceMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_QuickPlaceMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Plan_PlanType_MIG_SPMigration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Plan_PlanType_MIG_SPMigration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_OperationType_Activate {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_OperationType_Activate", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_OperationType_Deactivate {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_OperationType_Deactivate", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_OperationType_Disabled {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_OperationType_Disabled", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_OperationType_Enabled {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_OperationType_Enabled", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_OperationType_Export {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_OperationType_Export", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_OperationType_Import {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_OperationType_Import", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ADM_Replicator_ProfileSettings {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ADM_Replicator_ProfileSettings", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_AccountManager_Group {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_AccountManager_Group", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_AccountManager_Permission {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_AccountManager_Permission", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_AccountManager_User {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_AccountManager_User", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_AgentGroups {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_AgentGroups", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_AuthenticationManager_ADIntegration {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_AuthenticationManager_ADIntegration", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_CentralDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_CentralDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_ColumnMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_ColumnMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_ContentTypeMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_ContentTypeMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_DomainMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_DomainMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_ExportLocation {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_ExportLocation", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_FilterPolicy {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_FilterPolicy", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_GroupMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_GroupMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_IndexManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_IndexManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_LanguageMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_LanguageMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_ListTitleMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_ListTitleMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_LogicalDevice {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_LogicalDevice", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_PhysicalDevice {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_PhysicalDevice", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_SecurityProfile {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_SecurityProfile", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_SharePointSites {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_SharePointSites", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_SharePointSites_SiteCollection {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_SharePointSites_SiteCollection", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_StoragePolicy {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_StoragePolicy", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_TemplateMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_TemplateMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_UserMapping {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_UserMapping", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_ControlPanel_UserNotificationSettings_IncomingEmailSettings {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_ControlPanel_UserNotificationSettings_IncomingEmailSettings", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_DP_GranularBackup_PredefinedScheme {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_DP_GranularBackup_PredefinedScheme", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_PlanGroup {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_PlanGroup", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_RC_ReportCenterProfile {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_RC_ReportCenterProfile", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_SO_Archiver_Profile {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_SO_Archiver_Profile", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_SO_Archiver_Rule {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_SO_Archiver_Rule", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_SO_RealtimeStorageManager_Rule {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_SO_RealtimeStorageManager_Rule", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_SO_ScheduledStorageManager_Profile {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_SO_ScheduledStorageManager_Profile", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Profile_ProfileType_SO_ScheduledStorageManager_Rule {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Profile_ProfileType_SO_ScheduledStorageManager_Rule", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_OperationType_Disabled {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_OperationType_Disabled", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_OperationType_Enabled {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_OperationType_Enabled", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_AdvancedSettings {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_AdvancedSettings", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_AgentMonitor_ConfigureAgentServiceSetting {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_AgentMonitor_ConfigureAgentServiceSetting", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_AuthenticationManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_AuthenticationManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_AutoSupportSetting {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_AutoSupportSetting", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_GeneralSettings {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_GeneralSettings", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_JobPruning {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_JobPruning", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_LicenseManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_LicenseManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_LogManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_LogManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_ManagerMonitor_ConfigureMediaServiceSetting {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_ManagerMonitor_ConfigureMediaServiceSetting", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_SecuritySettings {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_SecuritySettings", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_SecuritySettings_SecurityInformation_ManagePassphrase {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_SecuritySettings_SecurityInformation_ManagePassphrase", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_UpdateManager {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_UpdateManager", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_ControlPanel_UserNotificationSettings_OutgoingEmailSettings {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_ControlPanel_UserNotificationSettings_OutgoingEmailSettings", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_JobMonitor_ReportLocation {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_JobMonitor_ReportLocation", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_SO_Inherit {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_SO_Inherit", resourceCulture);
            }
        }
        public static string ContextValue_Configuration_Setting_SettingType_SO_StopInherit {
            get {
                return ResourceManager.GetString("ContextValue_Configuration_Setting_SettingType_SO_StopInherit", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_AuditorDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_AuditorDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_ComplianceDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_ComplianceDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_ControlDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_ControlDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_MigrationDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_MigrationDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_ReplicatorDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_ReplicatorDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_ReportDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_ReportDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_StubDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_StubDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_DatabaseType_TempDatabase {
            get {
                return ResourceManager.GetString("ContextValue_Database_DatabaseType_TempDatabase", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Backup {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Backup", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Clone {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Clone", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Commit {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Commit", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Configure {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Configure", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Connect {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Connect", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Create {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Create", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Initialize {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Initialize", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Mount {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Mount", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Restore {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Restore", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Unmount {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Unmount", resourceCulture);
            }
        }
        public static string ContextValue_Database_OperationType_Upgrade {
            get {
                return ResourceManager.GetString("ContextValue_Database_OperationType_Upgrade", resourceCulture);
            }
        }
        public static string ContextValue_Driver_OperationType_Mount {
            get {
                return ResourceManager.GetString("ContextValue_Driver_OperationType_Mount", resourceCulture);
            }
        }
        public static string ContextValue_Driver_OperationType_Unmount {
            get {
                return ResourceManager.GetString("ContextValue_Driver_OperationType_Unmount", resourceCulture);
            }
        }
        public static string ContextValue_Job_JobReport_OperationType_Download {
            get {
                return ResourceManager.GetString("ContextValue_Job_JobReport_OperationType_Download", resourceCulture);
            }
        }
        public static string ContextValue_Job_JobReport_OperationType_Initialize {
            get {
                return ResourceManager.GetString("ContextValue_Job_JobReport_OperationType_Initialize", resourceCulture);
            }
        }
        public static string ContextValue_Job_JobReport_OperationType_Merge {
            get {
                return ResourceManager.GetString("ContextValue_Job_JobReport_OperationType_Merge", resourceCulture);
            }
        }
        public static string ContextValue_Job_JobReport_OperationType_Receive {
            get {
                return ResourceManager.GetString("ContextValue_Job_JobReport_OperationType_Receive", resourceCulture);
            }
        }
        public static string ContextValue_Job_JobReport_OperationType_Send {
            get {
                return ResourceManager.GetString("ContextValue_Job_JobReport_OperationType_Send", resourceCulture);
            }
        }
        public static string ContextValue_Packaging_PackageType_AgentPackage {
            get {
                return ResourceManager.GetString("ContextValue_Packaging_PackageType_AgentPackage", resourceCulture);
            }
        }
        public static string ContextValue_Packaging_PackageType_ManagerPackage {
            get {
                return ResourceManager.GetString("ContextValue_Packaging_PackageType_ManagerPackage", resourceCulture);
            }
        }
        public static string ContextValue_Service_OperationType_Active {
            get {
                return ResourceManager.GetString("ContextValue_Service_OperationType_Active", resourceCulture);
            }
        }
        public static string ContextValue_Service_OperationType_CheckStatus {
            get {
                return ResourceManager.GetString("ContextValue_Service_OperationType_CheckStatus", resourceCulture);
            }
        }
        public static string ContextValue_Service_OperationType_Inactive {
            get {
                return ResourceManager.GetString("ContextValue_Service_OperationType_Inactive", resourceCulture);
            }
        }
        public static string ContextValue_Service_OperationType_Register {
            get {
                return ResourceManager.GetString("ContextValue_Service_OperationType_Register", resourceCulture);
            }
        }
        public static string ContextValue_Service_OperationType_Uninstall {
            get {
                return ResourceManager.GetString("ContextValue_Service_OperationType_Uninstall", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_DocAveAgentService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_DocAveAgentService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_DocAveControlService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_DocAveControlService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_DocAveMediaService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_DocAveMediaService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_DocAveReportService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_DocAveReportService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_DocAveTimerService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_DocAveTimerService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_FASTSearchBrowserEngine {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_FASTSearchBrowserEngine", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_FASTSearchMonitoring {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_FASTSearchMonitoring", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_FASTSearchSAMAdmin {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_FASTSearchSAMAdmin", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_FASTSearchSAMWorker {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_FASTSearchSAMWorker", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_FASTSearchService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_FASTSearchService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_ForefrontIdentityManagerService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_ForefrontIdentityManagerService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_ForefrontIdentityManagerSynchronizationService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_ForefrontIdentityManagerSynchronizationService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_GovernanceAutomationTimerService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_GovernanceAutomationTimerService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_IISAdminService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_IISAdminService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_NetTcpPortSharingService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_NetTcpPortSharingService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_QRProxyService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_QRProxyService", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePoint2010Administration {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePoint2010Administration", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePoint2010Timer {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePoint2010Timer", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePoint2010Tracing {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePoint2010Tracing", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePoint2010UserCodeHost {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePoint2010UserCodeHost", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePoint2010VSSWriter {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePoint2010VSSWriter", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePointFoundationSearchV4 {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePointFoundationSearchV4", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SharePointServerSearch14 {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SharePointServerSearch14", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_SQLServerVSSWriter {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_SQLServerVSSWriter", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_VolumeShadowCopy {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_VolumeShadowCopy", resourceCulture);
            }
        }
        public static string ContextValue_Service_ServiceType_WebAnalyticsService {
            get {
                return ResourceManager.GetString("ContextValue_Service_ServiceType_WebAnalyticsService", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Database_DatabaseType_ConfigDatabase {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Database_DatabaseType_ConfigDatabase", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Database_DatabaseType_CustomizeDatabase {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Database_DatabaseType_CustomizeDatabase", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Database_DatabaseType_SearchDatabase {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Database_DatabaseType_SearchDatabase", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Database_DatabaseType_ServiceDatabase {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Database_DatabaseType_ServiceDatabase", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_ObjectType_Column {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_ObjectType_Column", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_ObjectType_ContentType {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_ObjectType_ContentType", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_ObjectType_Item {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_ObjectType_Item", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_ObjectType_List {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_ObjectType_List", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_ObjectType_Site {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_ObjectType_Site", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_ObjectType_SiteCollection {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_ObjectType_SiteCollection", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Solution_OperationType_Add {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Solution_OperationType_Add", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Solution_OperationType_Deploy {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Solution_OperationType_Deploy", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Solution_OperationType_Remove {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Solution_OperationType_Remove", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Solution_OperationType_Retract {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Solution_OperationType_Retract", resourceCulture);
            }
        }
        public static string ContextValue_SharePoint_Solution_OperationType_Upgrade {
            get {
                return ResourceManager.GetString("ContextValue_SharePoint_Solution_OperationType_Upgrade", resourceCulture);
            }
        }
        public static string ContextValue_Snapshot_OperationType_Delete {
            get {
                return ResourceManager.GetString("ContextValue_Snapshot_OperationType_Delete", resourceCulture);
            }
        }
        public static string ContextValue_Snapshot_OperationType_Import {
            get {
                return ResourceManager.GetString("ContextValue_Snapshot_OperationType_Import", resourceCulture);
            }
        }
        public static string ContextValue_Snapshot_OperationType_Mask {
            get {
                return ResourceManager.GetString("ContextValue_Snapshot_OperationType_Mask", resourceCulture);
            }
        }
        public static string ContextValue_Snapshot_OperationType_Update {
            get {
                return ResourceManager.GetString("ContextValue_Snapshot_OperationType_Update", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_Amazon {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_Amazon", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_Atmos {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_Atmos", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_ATT {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_ATT", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_Azure {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_Azure", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_Cloud {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_Cloud", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_DELLDXStorage {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_DELLDXStorage", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_EMCCentera {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_EMCCentera", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_FileSystem {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_FileSystem", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_FTP {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_FTP", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_HCP {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_HCP", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_NetApp {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_NetApp", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_Rackspace {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_Rackspace", resourceCulture);
            }
        }
        public static string ContextValue_Storage_StorageType_TSM {
            get {
                return ResourceManager.GetString("ContextValue_Storage_StorageType_TSM", resourceCulture);
            }
        }
        public static string EventId_Authentication_AutoLogoffSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Authentication_AutoLogoffSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Authentication_ForceLogoffSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Authentication_ForceLogoffSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Authentication_LoginFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Authentication_LoginFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Authentication_LoginSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Authentication_LoginSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Authentication_ManualLogoffSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Authentication_ManualLogoffSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventID_Authentication_ValidateAccountFailedEventMessage {
            get {
                return ResourceManager.GetString("EventID_Authentication_ValidateAccountFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Communication_ConnectToServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Communication_ConnectToServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Communication_DataTransferFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Communication_DataTransferFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Communication_HandleRequestFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Communication_HandleRequestFailedEventMessage", resourceCulture);
            }
        }
        public static string EventID_Communication_ReceiveDataFailedEventMessage {
            get {
                return ResourceManager.GetString("EventID_Communication_ReceiveDataFailedEventMessage", resourceCulture);
            }
        }
        public static string EventID_Communication_SendDataFailedEventMessage {
            get {
                return ResourceManager.GetString("EventID_Communication_SendDataFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Plan_AddPlanFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Plan_AddPlanFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Plan_AddPlanSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Plan_AddPlanSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Plan_DeletePlanFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Plan_DeletePlanFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Plan_DeletePlanSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Plan_DeletePlanSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Plan_ModifyPlanFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Plan_ModifyPlanFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Plan_ModifyPlanSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Plan_ModifyPlanSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_AddProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_AddProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_AddProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_AddProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_DeleteProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_DeleteProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_DeleteProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_DeleteProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_ModifyProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_ModifyProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_ModifyProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_ModifyProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_OperateProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_OperateProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Profile_OperateProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Profile_OperateProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_AddSettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_AddSettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_AddSettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_AddSettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_DeleteSettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_DeleteSettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_DeleteSettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_DeleteSettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_ModifySettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_ModifySettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_ModifySettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_ModifySettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_OperateSettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_OperateSettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Configuration_Setting_OperateSettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Configuration_Setting_OperateSettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_AddDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_AddDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_AddDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_AddDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_DeleteDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_DeleteDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_DeleteDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_DeleteDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_ModifyDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_ModifyDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_ModifyDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_ModifyDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_OperateDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_OperateDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Database_OperateDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Database_OperateDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Driver_OperateDriverFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Driver_OperateDriverFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Driver_OperateDriverSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Driver_OperateDriverSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_File_ReadFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_File_ReadFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_File_WriteFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_File_WriteFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_IIS_StartIISServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_IIS_StartIISServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_IIS_StartIISServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_IIS_StartIISServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_IIS_StopIISServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_IIS_StopIISServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_IIS_StopIISServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_IIS_StopIISServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_CompletedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_CompletedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_CompletedWithExceptionEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_CompletedWithExceptionEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_ConvertJobTypeSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_ConvertJobTypeSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_DeletedJobFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_DeletedJobFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_DeletedJobSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_DeletedJobSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_FailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_FailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_JobReport_OperateJobReportFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_JobReport_OperateJobReportFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_JobReport_OperateJobReportSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_JobReport_OperateJobReportSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_PausedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_PausedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_SkippedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_SkippedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_StartedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_StartedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Job_StoppedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Job_StoppedEventMessage", resourceCulture);
            }
        }
        public static string EventId_License_ApplyLicenseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_License_ApplyLicenseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_License_ApplyLicenseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_License_ApplyLicenseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_License_LoadLicenseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_License_LoadLicenseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Packaging_InstallationStartEventMessage {
            get {
                return ResourceManager.GetString("EventId_Packaging_InstallationStartEventMessage", resourceCulture);
            }
        }
        public static string EventId_Packaging_InstallPackageFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Packaging_InstallPackageFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Packaging_InstallPackageSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Packaging_InstallPackageSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Packaging_UninstallationStartEventMessage {
            get {
                return ResourceManager.GetString("EventId_Packaging_UninstallationStartEventMessage", resourceCulture);
            }
        }
        public static string EventId_Packaging_UninstallPackageFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Packaging_UninstallPackageFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Packaging_UninstallPackageSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Packaging_UninstallPackageSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Process_CommandStartEventMessage {
            get {
                return ResourceManager.GetString("EventId_Process_CommandStartEventMessage", resourceCulture);
            }
        }
        public static string EventId_Process_InvokeCommandFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Process_InvokeCommandFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Process_InvokeCommandSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Process_InvokeCommandSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Process_InvokeProcessFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Process_InvokeProcessFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Process_InvokeProcessSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Process_InvokeProcessSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Process_ProcessStartEventMessage {
            get {
                return ResourceManager.GetString("EventId_Process_ProcessStartEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_AddServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_AddServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_AddServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_AddServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_DeleteServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_DeleteServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_DeleteServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_DeleteServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_ExitedAbnormallyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_ExitedAbnormallyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_ModifyServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_ModifyServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_ModifyServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_ModifyServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_OperateServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_OperateServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_OperateServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_OperateServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_RuntimeErrorEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_RuntimeErrorEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_ServiceSelfCheckWithExceptionEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_ServiceSelfCheckWithExceptionEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_StartedFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_StartedFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_StartedSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_StartedSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_StoppedFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_StoppedFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Service_StoppedSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Service_StoppedSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_ActivateFeatureFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_ActivateFeatureFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupAudienceMappingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupAudienceMappingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupDocumentTagFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupDocumentTagFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupItemFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupItemFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupListFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupListFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupMetadataServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupMetadataServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupSiteCollectionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupSiteCollectionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupUserProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupUserProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_BackupWebFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_BackupWebFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Blob_BackupBlobFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Blob_BackupBlobFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Blob_EnabledEBSFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Blob_EnabledEBSFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Blob_EnabledEBSSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Blob_EnabledEBSSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Blob_EnabledRBSFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Blob_EnabledRBSFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Blob_EnabledRBSSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Blob_EnabledRBSSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Blob_RestoreBlobFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Blob_RestoreBlobFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Common_BrowseSharePointFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Common_BrowseSharePointFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Common_DiscoverSharePointFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Common_DiscoverSharePointFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_ContentDatabase_BackupContentDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_ContentDatabase_BackupContentDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_ContentDatabase_RestoreContentDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_ContentDatabase_RestoreContentDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Database_BackupDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Database_BackupDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Database_RestoreDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Database_RestoreDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Index_BackupIndexFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Index_BackupIndexFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Index_RestoreIndexFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Index_RestoreIndexFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_List_SyncListFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_List_SyncListFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreAlertFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreAlertFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreAudienceMappingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreAudienceMappingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreColumnFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreColumnFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreContentTypeFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreContentTypeFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreDocumentTagFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreDocumentTagFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreItemFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreItemFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreItemPropertyFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreItemPropertyFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreListFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreListFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreMetadataServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreMetadataServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestorePermissionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestorePermissionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreSiteCollectionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreSiteCollectionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreUserFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreUserFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreUserProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreUserProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreWebFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreWebFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreWebPartFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreWebPartFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_RestoreWorkflowInstanceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_RestoreWorkflowInstanceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Solution_OperateSolutionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Solution_OperateSolutionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_Solution_OperateSolutionSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_Solution_OperateSolutionSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_SharePoint_UploadDocumentFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_SharePoint_UploadDocumentFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Snapshot_OperateSnapMirrorFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Snapshot_OperateSnapMirrorFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Snapshot_OperateSnapMirrorSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Snapshot_OperateSnapMirrorSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Snapshot_OperateSnapshotFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Snapshot_OperateSnapshotFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Snapshot_OperateSnapshotSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Snapshot_OperateSnapshotSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Snapshot_OperateSnapVaultFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Snapshot_OperateSnapVaultFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Snapshot_OperateSnapVaultSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Snapshot_OperateSnapVaultSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Storage_ReadFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Storage_ReadFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Storage_VerifyFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Storage_VerifyFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Storage_VerifySuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Storage_VerifySuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Storage_WriteFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Storage_WriteFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Update_InstallHotfixFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Update_InstallHotfixFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Update_InstallHotfixSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Update_InstallHotfixSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventId_Update_UninstallHotfixFailedEventMessage {
            get {
                return ResourceManager.GetString("EventId_Update_UninstallHotfixFailedEventMessage", resourceCulture);
            }
        }
        public static string EventId_Update_UninstallHotfixSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventId_Update_UninstallHotfixSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Authentication_AutoLogoffSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Authentication_AutoLogoffSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Authentication_ForceLogoffSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Authentication_ForceLogoffSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Authentication_LoginFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Authentication_LoginFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Authentication_LoginSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Authentication_LoginSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Authentication_ManualLogoffSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Authentication_ManualLogoffSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Authentication_ValidateAccountFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Authentication_ValidateAccountFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Communication_ConnectToServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Communication_ConnectToServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Communication_DataTransferFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Communication_DataTransferFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Communication_HandleRequestFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Communication_HandleRequestFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Communication_ReceiveDataFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Communication_ReceiveDataFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Communication_SendDataFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Communication_SendDataFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Plan_AddPlanFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Plan_AddPlanFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Plan_AddPlanSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Plan_AddPlanSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Plan_DeletePlanFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Plan_DeletePlanFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Plan_DeletePlanSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Plan_DeletePlanSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Plan_ModifyPlanFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Plan_ModifyPlanFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Plan_ModifyPlanSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Plan_ModifyPlanSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_AddProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_AddProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_AddProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_AddProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_DeleteProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_DeleteProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_DeleteProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_DeleteProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_ModifyProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_ModifyProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_ModifyProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_ModifyProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_OperateProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_OperateProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Profile_OperateProfileSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Profile_OperateProfileSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_AddSettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_AddSettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_AddSettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_AddSettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_DeleteSettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_DeleteSettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_DeleteSettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_DeleteSettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_ModifySettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_ModifySettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_ModifySettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_ModifySettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_OperateSettingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_OperateSettingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Configuration_Setting_OperateSettingSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Configuration_Setting_OperateSettingSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_AddDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_AddDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_AddDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_AddDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_DeleteDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_DeleteDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_DeleteDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_DeleteDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_ModifyDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_ModifyDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_ModifyDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_ModifyDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_OperateDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_OperateDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Database_OperateDatabaseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Database_OperateDatabaseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Driver_OperateDriverFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Driver_OperateDriverFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Driver_OperateDriverSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Driver_OperateDriverSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_File_ReadFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_File_ReadFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_File_WriteFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_File_WriteFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_IIS_StartIISServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_IIS_StartIISServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_IIS_StartIISServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_IIS_StartIISServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_IIS_StopIISServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_IIS_StopIISServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_IIS_StopIISServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_IIS_StopIISServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_CompletedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_CompletedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_CompletedWithExceptionEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_CompletedWithExceptionEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_ConvertJobTypeSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_ConvertJobTypeSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_DeletedJobFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_DeletedJobFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_DeletedJobSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_DeletedJobSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_FailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_FailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_JobReport_OperateJobReportFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_JobReport_OperateJobReportFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_JobReport_OperateJobReportSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_JobReport_OperateJobReportSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_PausedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_PausedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_SkippedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_SkippedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_StartedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_StartedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Job_StoppedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Job_StoppedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_License_ApplyLicenseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_License_ApplyLicenseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_License_ApplyLicenseSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_License_ApplyLicenseSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_License_LoadLicenseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_License_LoadLicenseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Packaging_InstallationStartEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Packaging_InstallationStartEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Packaging_InstallPackageFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Packaging_InstallPackageFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Packaging_InstallPackageSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Packaging_InstallPackageSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Packaging_UninstallationStartEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Packaging_UninstallationStartEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Packaging_UninstallPackageFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Packaging_UninstallPackageFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Packaging_UninstallPackageSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Packaging_UninstallPackageSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Process_CommandStartEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Process_CommandStartEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Process_InvokeCommandFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Process_InvokeCommandFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Process_InvokeCommandSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Process_InvokeCommandSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Process_InvokeProcessFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Process_InvokeProcessFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Process_InvokeProcessSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Process_InvokeProcessSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Process_ProcessStartEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Process_ProcessStartEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_AddServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_AddServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_AddServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_AddServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_DeleteServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_DeleteServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_DeleteServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_DeleteServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_ExitedAbnormallyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_ExitedAbnormallyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_ModifyServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_ModifyServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_ModifyServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_ModifyServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_OperateServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_OperateServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_OperateServiceSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_OperateServiceSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_RuntimeErrorEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_RuntimeErrorEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_ServiceSelfCheckWithExceptionEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_ServiceSelfCheckWithExceptionEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_StartedFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_StartedFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_StartedSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_StartedSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_StoppedFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_StoppedFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Service_StoppedSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Service_StoppedSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_ActivateFeatureFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_ActivateFeatureFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupAudienceMappingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupAudienceMappingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupDocumentTagFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupDocumentTagFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupItemFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupItemFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupListFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupListFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupMetadataServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupMetadataServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupSiteCollectionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupSiteCollectionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupUserProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupUserProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_BackupWebFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_BackupWebFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Blob_BackupBlobFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Blob_BackupBlobFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Blob_EnabledEBSFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Blob_EnabledEBSFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Blob_EnabledEBSSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Blob_EnabledEBSSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Blob_EnabledRBSFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Blob_EnabledRBSFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Blob_EnabledRBSSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Blob_EnabledRBSSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Blob_RestoreBlobFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Blob_RestoreBlobFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Common_BrowseSharePointFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Common_BrowseSharePointFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Common_DiscoverSharePointFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Common_DiscoverSharePointFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_ContentDatabase_BackupContentDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_ContentDatabase_BackupContentDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_ContentDatabase_RestoreContentDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_ContentDatabase_RestoreContentDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Database_BackupDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Database_BackupDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Database_RestoreDatabaseFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Database_RestoreDatabaseFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Index_BackupIndexFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Index_BackupIndexFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Index_RestoreIndexFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Index_RestoreIndexFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_List_SyncListFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_List_SyncListFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreAlertFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreAlertFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreAudienceMappingFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreAudienceMappingFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreColumnFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreColumnFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreContentTypeFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreContentTypeFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreDocumentTagFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreDocumentTagFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreItemFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreItemFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreItemPropertyFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreItemPropertyFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreListFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreListFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreMetadataServiceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreMetadataServiceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestorePermissionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestorePermissionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreSiteCollectionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreSiteCollectionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreUserFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreUserFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreUserProfileFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreUserProfileFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreWebFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreWebFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreWebPartFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreWebPartFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_RestoreWorkflowInstanceFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_RestoreWorkflowInstanceFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Solution_OperateSolutionFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Solution_OperateSolutionFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_Solution_OperateSolutionSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_Solution_OperateSolutionSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_SharePoint_UploadDocumentFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_SharePoint_UploadDocumentFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Snapshot_OperateSnapMirrorFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Snapshot_OperateSnapMirrorFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Snapshot_OperateSnapMirrorSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Snapshot_OperateSnapMirrorSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Snapshot_OperateSnapshotFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Snapshot_OperateSnapshotFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Snapshot_OperateSnapshotSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Snapshot_OperateSnapshotSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Snapshot_OperateSnapVaultFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Snapshot_OperateSnapVaultFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Snapshot_OperateSnapVaultSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Snapshot_OperateSnapVaultSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Storage_ReadFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Storage_ReadFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Storage_VerifyFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Storage_VerifyFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Storage_VerifySuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Storage_VerifySuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Storage_WriteFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Storage_WriteFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Update_InstallHotfixFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Update_InstallHotfixFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Update_InstallHotfixSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Update_InstallHotfixSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Update_UninstallHotfixFailedEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Update_UninstallHotfixFailedEventMessage", resourceCulture);
            }
        }
        public static string EventMsg_Update_UninstallHotfixSuccessfullyEventMessage {
            get {
                return ResourceManager.GetString("EventMsg_Update_UninstallHotfixSuccessfullyEventMessage", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_ConnectToDomainServerFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_ConnectToDomainServerFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_DeactivatedUserException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_DeactivatedUserException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_ExceededMaximumUserSessionException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_ExceededMaximumUserSessionException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_ForbiddenIPException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_ForbiddenIPException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_InactiveUserException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_InactiveUserException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_IncorrectUserNameOrPasswordException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_IncorrectUserNameOrPasswordException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_UserNotAddInAccountManagerException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_UserNotAddInAccountManagerException", resourceCulture);
            }
        }
        public static string ExceptionCause_Authentication_UserPasswordExpiredException {
            get {
                return ResourceManager.GetString("ExceptionCause_Authentication_UserPasswordExpiredException", resourceCulture);
            }
        }
        public static string ExceptionCause_Communication_EmptyRequestMessageException {
            get {
                return ResourceManager.GetString("ExceptionCause_Communication_EmptyRequestMessageException", resourceCulture);
            }
        }
        public static string ExceptionCause_Communication_ReadEmptyDataFromSocketException {
            get {
                return ResourceManager.GetString("ExceptionCause_Communication_ReadEmptyDataFromSocketException", resourceCulture);
            }
        }
        public static string ExceptionCause_Communication_SessionTimeoutException {
            get {
                return ResourceManager.GetString("ExceptionCause_Communication_SessionTimeoutException", resourceCulture);
            }
        }
        public static string ExceptionCause_Configuration_DuplicatedProfileNameException {
            get {
                return ResourceManager.GetString("ExceptionCause_Configuration_DuplicatedProfileNameException", resourceCulture);
            }
        }
        public static string ExceptionCause_Configuration_ExpiredStartTimeException {
            get {
                return ResourceManager.GetString("ExceptionCause_Configuration_ExpiredStartTimeException", resourceCulture);
            }
        }
        public static string ExceptionCause_Configuration_GetResponseFromServiceFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Configuration_GetResponseFromServiceFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Configuration_ProcessingPoolNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_Configuration_ProcessingPoolNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_Configuration_ProfileBeingUsedByNodeException {
            get {
                return ResourceManager.GetString("ExceptionCause_Configuration_ProfileBeingUsedByNodeException", resourceCulture);
            }
        }
        public static string ExceptionCause_Configuration_ProfileBeingUsedByRunningJobException {
            get {
                return ResourceManager.GetString("ExceptionCause_Configuration_ProfileBeingUsedByRunningJobException", resourceCulture);
            }
        }
        public static string ExceptionCause_Database_ConflictNameWithContentDatabaseException {
            get {
                return ResourceManager.GetString("ExceptionCause_Database_ConflictNameWithContentDatabaseException", resourceCulture);
            }
        }
        public static string ExceptionCause_Database_ConnectToServiceFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Database_ConnectToServiceFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Database_ExistedErrorInSMSQLException {
            get {
                return ResourceManager.GetString("ExceptionCause_Database_ExistedErrorInSMSQLException", resourceCulture);
            }
        }
        public static string ExceptionCause_Database_InvalidServerStateException {
            get {
                return ResourceManager.GetString("ExceptionCause_Database_InvalidServerStateException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_CompletedWithExceptionException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_CompletedWithExceptionException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ConnectToAgentServiceFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ConnectToAgentServiceFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ConnectToMediaServiceFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ConnectToMediaServiceFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ContentDatabaseOfflineException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ContentDatabaseOfflineException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ExistedPausedJobException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ExistedPausedJobException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ExistedRunningJobException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ExistedRunningJobException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ExistedRunningJobInScopeException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ExistedRunningJobInScopeException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_FailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_FailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_GetResponseTimeoutException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_GetResponseTimeoutException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_JobLimitationException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_JobLimitationException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_LoadSecurityProfileFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_LoadSecurityProfileFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoArchiverDatabaseException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoArchiverDatabaseException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableAgentException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableAgentException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableAgentInFarmException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableAgentInFarmException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableAgentInNoneSPEnvironmentException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableAgentInNoneSPEnvironmentException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableDeviceException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableDeviceException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableMappingException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableMappingException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableMediaException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableMediaException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailablePlanException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailablePlanException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableSiteCollectionException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableSiteCollectionException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoAvailableStoragePolicyException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoAvailableStoragePolicyException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoEnoughContentDatabasePermissionException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoEnoughContentDatabasePermissionException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoEnoughFreeSpaceException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoEnoughFreeSpaceException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoEnoughWebApplicationPermissionException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoEnoughWebApplicationPermissionException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoFarmAdministratorPermissionException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoFarmAdministratorPermissionException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_NoUpdateException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_NoUpdateException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_ScanJobFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_ScanJobFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_SendRequestFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_SendRequestFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_SomeRemoteSiteCollectionLicenseExpiredException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_SomeRemoteSiteCollectionLicenseExpiredException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_TimerServiceDownException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_TimerServiceDownException", resourceCulture);
            }
        }
        public static string ExceptionCause_Job_TSMLicenseExpiredException {
            get {
                return ResourceManager.GetString("ExceptionCause_Job_TSMLicenseExpiredException", resourceCulture);
            }
        }
        public static string ExceptionCause_License_DecryptionException {
            get {
                return ResourceManager.GetString("ExceptionCause_License_DecryptionException", resourceCulture);
            }
        }
        public static string ExceptionCause_License_IllegalLicenseException {
            get {
                return ResourceManager.GetString("ExceptionCause_License_IllegalLicenseException", resourceCulture);
            }
        }
        public static string ExceptionCause_License_IncorrectFormatException {
            get {
                return ResourceManager.GetString("ExceptionCause_License_IncorrectFormatException", resourceCulture);
            }
        }
        public static string ExceptionCause_License_IPMismatchException {
            get {
                return ResourceManager.GetString("ExceptionCause_License_IPMismatchException", resourceCulture);
            }
        }
        public static string ExceptionCause_License_LicenseNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_License_LicenseNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_Process_ExistedErrorMessageWhenExecuteCommandException {
            get {
                return ResourceManager.GetString("ExceptionCause_Process_ExistedErrorMessageWhenExecuteCommandException", resourceCulture);
            }
        }
        public static string ExceptionCause_Service_MasterKeyNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_Service_MasterKeyNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_Service_MicroKernelInternalInvocationException {
            get {
                return ResourceManager.GetString("ExceptionCause_Service_MicroKernelInternalInvocationException", resourceCulture);
            }
        }
        public static string ExceptionCause_Service_PassphraseMismatchException {
            get {
                return ResourceManager.GetString("ExceptionCause_Service_PassphraseMismatchException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_ConfigurationConflictException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_ConfigurationConflictException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_DuplicatedObjectInRecycleBinException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_DuplicatedObjectInRecycleBinException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_ExecuteStsadmFailedException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_ExecuteStsadmFailedException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_ExistedErrorInMediaServiceException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_ExistedErrorInMediaServiceException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_FeatureNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_FeatureNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_ItemTypeConflictException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_ItemTypeConflictException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_ManagedPathNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_ManagedPathNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_NoAvailableUserCodeServiceException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_NoAvailableUserCodeServiceException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_NoAvailableWebApplicationServiceException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_NoAvailableWebApplicationServiceException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_NotSupportedColumnMappingException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_NotSupportedColumnMappingException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_RuleFileNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_RuleFileNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_TermNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_TermNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_TermSetNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_TermSetNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_UserAlreadyMappedException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_UserAlreadyMappedException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_UserNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_UserNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_UserProfileInaccessibleException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_UserProfileInaccessibleException", resourceCulture);
            }
        }
        public static string ExceptionCause_SharePoint_WorkflowDefinitionNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_SharePoint_WorkflowDefinitionNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_Snapshot_SnapshotNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_Snapshot_SnapshotNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_Storage_IncorrectUserNameOrPasswordException {
            get {
                return ResourceManager.GetString("ExceptionCause_Storage_IncorrectUserNameOrPasswordException", resourceCulture);
            }
        }
        public static string ExceptionCause_Storage_NoEnoughFreeSpaceException {
            get {
                return ResourceManager.GetString("ExceptionCause_Storage_NoEnoughFreeSpaceException", resourceCulture);
            }
        }
        public static string ExceptionCause_Storage_PathNotFoundException {
            get {
                return ResourceManager.GetString("ExceptionCause_Storage_PathNotFoundException", resourceCulture);
            }
        }
        public static string ExceptionCause_Storage_UnauthorizedAccessException {
            get {
                return ResourceManager.GetString("ExceptionCause_Storage_UnauthorizedAccessException", resourceCulture);
            }
        }
    }
}
