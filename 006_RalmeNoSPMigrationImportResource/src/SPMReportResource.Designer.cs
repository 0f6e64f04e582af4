namespace RalmeNo.SPMigration.Import.Resource {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // 由 StronglyTypedResourceBuilder 类通过类似于 ResGen 或 Visual Studio 的工具
    // 自动生成。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SPMReportResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SPMReportResource() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalmeNo.SPMigration.Import.Resource.SPMReportResource", typeof(SPMReportResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   对于使用此强类型资源类的所有资源查找
        ///   操作，重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Common_Exception__Site_UnsupportAddBICenterSite {
            get {
                return ResourceManager.GetString("Common_Exception__Site_UnsupportAddBICenterSite", resourceCulture);
            }
        }

        public static string Common_Exception_Site_DisableSubsiteCreation {
            get {
                return ResourceManager.GetString("Common_Exception_Site_DisableSubsiteCreation", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_FailedToRestore {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_FailedToRestore", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_FaileToRestore {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_FaileToRestore", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImiportCreateMigrationJobFailed {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImiportCreateMigrationJobFailed", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImiportFileExist {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImiportFileExist", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImiportFolderExist {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImiportFolderExist", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImiportItemExist {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImiportItemExist", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImiportNotSupportImport {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImiportNotSupportImport", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportCancelMigrationJob {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportCancelMigrationJob", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportCreateMigrationJobFailed {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportCreateMigrationJobFailed", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportFileExist {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportFileExist", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportFileExistInDifferentPath {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportFileExistInDifferentPath", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportFolderExist {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportFolderExist", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportItemExist {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportItemExist", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_ImportNotSupportImport {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_ImportNotSupportImport", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_SkipByModified {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_SkipByModified", resourceCulture);
            }
        }
        
        public static string Migration_HSMigration_SharePoint_SkipHiddenFolder {
            get {
                return ResourceManager.GetString("Migration_HSMigration_SharePoint_SkipHiddenFolder", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_APP_AppNotFoundInCatalog {
            get {
                return ResourceManager.GetString("Migration_SharePoint_APP_AppNotFoundInCatalog", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_APP_SkippedAppSiteDueToAppNotInstalled {
            get {
                return ResourceManager.GetString("Migration_SharePoint_APP_SkippedAppSiteDueToAppNotInstalled", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_APP_SkippedAppSiteDueToAppSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_APP_SkippedAppSiteDueToAppSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_APP_SkippedCreationAppSite {
            get {
                return ResourceManager.GetString("Migration_SharePoint_APP_SkippedCreationAppSite", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_AuthenticationFailedWithUiRequiredException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_AuthenticationFailedWithUiRequiredException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ClassicPageHasTransformed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ClassicPageHasTransformed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ClassicPageTransformeFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ClassicPageTransformeFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_DifferentTemplates {
            get {
                return ResourceManager.GetString("Migration_SharePoint_DifferentTemplates", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Document_EmptyFileUnsupported {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Document_EmptyFileUnsupported", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_FarmSolutionInvalid {
            get {
                return ResourceManager.GetString("Migration_SharePoint_FarmSolutionInvalid", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_File_DeclaredRecordCheckOutVersionSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_File_DeclaredRecordCheckOutVersionSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_File_FileSizeExceedFileUploadLimit {
            get {
                return ResourceManager.GetString("Migration_SharePoint_File_FileSizeExceedFileUploadLimit", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_File_VersionFailedDueToCurrentVersionFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_File_VersionFailedDueToCurrentVersionFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_FoundMultipleUser {
            get {
                return ResourceManager.GetString("Migration_SharePoint_FoundMultipleUser", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportAllViewFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportAllViewFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportAppDefinitionFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportAppDefinitionFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCannotFindWebApplicationString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCannotFindWebApplicationString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCannotGetDataString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCannotGetDataString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCanNotOnlyRestoreAppWeb {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCanNotOnlyRestoreAppWeb", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportChangeListTemplate {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportChangeListTemplate", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportChangePageLayout {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportChangePageLayout", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportChangeSiteTemplate {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportChangeSiteTemplate", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportChangeWebTemplate {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportChangeWebTemplate", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCollapseFolderColumn {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCollapseFolderColumn", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCopyExcelException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCopyExcelException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCreateLocalSiteFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCreateLocalSiteFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCreateLocalSiteUnknowException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCreateLocalSiteUnknowException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCreateMySiteFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCreateMySiteFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCreateMySiteUnknowException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCreateMySiteUnknowException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCustomMetadataFalse {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCustomMetadataFalse", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportCustomMetadataTrue {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportCustomMetadataTrue", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportDeleteDocumentNotExistMessage {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportDeleteDocumentNotExistMessage", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportDeleteFromExcel {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportDeleteFromExcel", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportDeleteListItemNotExistMessage {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportDeleteListItemNotExistMessage", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportDestinationSiteCollectionLockedString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportDestinationSiteCollectionLockedString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportDoingRestoreError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportDoingRestoreError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportExploreViewSkippedString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportExploreViewSkippedString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportFieldValueExceedCharacterLimit {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportFieldValueExceedCharacterLimit", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportFileMigrateTo {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportFileMigrateTo", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportFilterPolicyName {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportFilterPolicyName", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportFolderNotSupported {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportFolderNotSupported", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportGetTargetRootSiteFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportGetTargetRootSiteFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportIllegalListNameString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportIllegalListNameString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportInitReportError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportInitReportError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportItemNoUserData {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportItemNoUserData", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportJobNoSecurityFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportJobNoSecurityFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportLongUrl {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportLongUrl", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportMasterPageGalleryFolderSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportMasterPageGalleryFolderSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportMasterPageGallerySkippedTo13 {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportMasterPageGallerySkippedTo13", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportMasterPageGallerySkippedTo16 {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportMasterPageGallerySkippedTo16", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportMigrateToRootSiteString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportMigrateToRootSiteString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportNoAssociatedUPSException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportNoAssociatedUPSException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportNoPermissionToRestoreMetadataService {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportNoPermissionToRestoreMetadataService", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportNotDeleteDocumentMessage {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportNotDeleteDocumentMessage", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportNotDeleteListItemMessage {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportNotDeleteListItemMessage", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportNotDeleteMessage {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportNotDeleteMessage", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportObjectFailedToMigrated {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportObjectFailedToMigrated", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportObjectFiltered {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportObjectFiltered", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportObjectSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportObjectSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportOffice365PersonalViewSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportOffice365PersonalViewSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportOutOfDiskSpace {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportOutOfDiskSpace", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportParentNodeNotFound {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportParentNodeNotFound", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportParentObjectFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportParentObjectFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportParentObjectFiltered {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportParentObjectFiltered", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportParentObjectSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportParentObjectSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportPersonalViewUnRestore {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportPersonalViewUnRestore", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSecurityDefaultAuthenticationException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSecurityDefaultAuthenticationException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSetupPathNotSupportItemSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSetupPathNotSupportItemSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkipAppCatalogSite {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkipAppCatalogSite", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkipAttendeesItem {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkipAttendeesItem", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkipAutoGenerate {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkipAutoGenerate", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkipListDueToClientAPILimitaion {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkipListDueToClientAPILimitaion", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkipListString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkipListString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkippedItemString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkippedItemString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkippedMasterPageContentString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkippedMasterPageContentString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkippedUnsupportWebpartFile {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkippedUnsupportWebpartFile", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSkipSitePageItem {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSkipSitePageItem", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSpecifiedFileBlocked {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSpecifiedFileBlocked", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportSpecifiedFileSizeHasExceeded {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportSpecifiedFileSizeHasExceeded", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportStorageNotEnough {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportStorageNotEnough", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTargetSiteIsCentralAdmin {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTargetSiteIsCentralAdmin", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTaxonomyHiddenItemSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTaxonomyHiddenItemSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTemplateIncompatibleSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTemplateIncompatibleSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunContentDatabasesError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunContentDatabasesError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomGhostedPageComment {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomGhostedPageComment", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomGhostedPageSuggestion {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomGhostedPageSuggestion", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomListTemplateComment {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomListTemplateComment", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomSiteTemplateComment {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomSiteTemplateComment", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomUnGhostedPageComment {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomUnGhostedPageComment", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomUnGhostedPageSuggestion {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomUnGhostedPageSuggestion", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTestRunCustomWebTemplateComment {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTestRunCustomWebTemplateComment", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportThemeGallerySkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportThemeGallerySkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportTruncateFileUnRestore {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportTruncateFileUnRestore", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnknownConstantsType {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnknownConstantsType", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnknownType {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnknownType", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnknownTypeByBackup {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnknownTypeByBackup", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnSupportCreateLocalSite {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnSupportCreateLocalSite", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnSupportCreateMySite {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnSupportCreateMySite", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnsupportedDeletedTypeMessage {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnsupportedDeletedTypeMessage", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnsupportOneDriveShortcut {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnsupportOneDriveShortcut", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUnSupportPageDegrade {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUnSupportPageDegrade", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUrlTooLongError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUrlTooLongError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportUserInformationItemSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportUserInformationItemSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportWebPartIncompatibleSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportWebPartIncompatibleSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportWebSiteHasExceeded {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportWebSiteHasExceeded", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportWorkflowRelatedSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportWorkflowRelatedSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportWorkflowRelatedTaskItemSkipped {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportWorkflowRelatedTaskItemSkipped", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_ImportZeroSizeAttachmentException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_ImportZeroSizeAttachmentException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_IncrementalJobExpired {
            get {
                return ResourceManager.GetString("Migration_SharePoint_IncrementalJobExpired", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_List_UrlTooLong {
            get {
                return ResourceManager.GetString("Migration_SharePoint_List_UrlTooLong", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_AdhocProtectionRequiredException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_AdhocProtectionRequiredException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_ApplyLabelFailedException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_ApplyLabelFailedException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_AutoDecryptContentForIRMException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_AutoDecryptContentForIRMException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_AutoDecryptContentForIRMSuccessful {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_AutoDecryptContentForIRMSuccessful", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_ConnectSourceMIPAccessDenied {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_ConnectSourceMIPAccessDenied", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_ConnectSourceMIPServiceException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_ConnectSourceMIPServiceException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_ConnectTargetMIPAccessDenied {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_ConnectTargetMIPAccessDenied", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_ConnectTargetMIPServiceException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_ConnectTargetMIPServiceException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_LabelNotFoundException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_LabelNotFoundException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_MappingColumnAllowMultipleSelections {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_MappingColumnAllowMultipleSelections", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_ProcessLabelingException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_ProcessLabelingException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_RemoveLabelFailedException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_RemoveLabelFailedException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_SensitivityLabelApplySuccessful {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_SensitivityLabelApplySuccessful", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_SensitivityLabelApplySuccessfulWithCustomPermission {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_SensitivityLabelApplySuccessfulWithCustomPermission", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_SensitivityLabelRemoveSuccessful {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_SensitivityLabelRemoveSuccessful", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_SiteSensitivityLabelApplyFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_SiteSensitivityLabelApplyFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_SiteSensitivityLabelApplySuccessful {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_SiteSensitivityLabelApplySuccessful", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_SiteSensitivityNotFoundException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_SiteSensitivityNotFoundException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MIP_TargetPlatformDoesNotSupportMIP {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MIP_TargetPlatformDoesNotSupportMIP", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_MultiGeoSiteNotFond {
            get {
                return ResourceManager.GetString("Migration_SharePoint_MultiGeoSiteNotFond", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_OneDriveFailedToMigrated {
            get {
                return ResourceManager.GetString("Migration_SharePoint_OneDriveFailedToMigrated", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_OneDriveNotSupportAppToCreate {
            get {
                return ResourceManager.GetString("Migration_SharePoint_OneDriveNotSupportAppToCreate", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_OneDriveSetUpException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_OneDriveSetUpException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_OnPremiseSiteNotFond {
            get {
                return ResourceManager.GetString("Migration_SharePoint_OnPremiseSiteNotFond", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_PasswordNotMatch {
            get {
                return ResourceManager.GetString("Migration_SharePoint_PasswordNotMatch", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_PermissionOnlySkippedItemString {
            get {
                return ResourceManager.GetString("Migration_SharePoint_PermissionOnlySkippedItemString", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddSecurityGroupMemberToGroupMembers {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddSecurityGroupMemberToGroupMembers", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddSecurityGroupMemberToGroupOwners {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddSecurityGroupMemberToGroupOwners", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddSeucirtyGroupMemberToGroupMembersFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddSeucirtyGroupMemberToGroupMembersFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddSeucirtyGroupMemberToGroupOwnersFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddSeucirtyGroupMemberToGroupOwnersFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddUserToGroupMembers {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddUserToGroupMembers", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddUserToGroupMembersFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddUserToGroupMembersFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddUserToGroupOwners {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddUserToGroupOwners", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_AddUserToGroupOwnersFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_AddUserToGroupOwnersFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_GroupRestoreFailedError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_GroupRestoreFailedError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_ImportUserToGroupSiteFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_ImportUserToGroupSiteFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_MatchMultipleUsersError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_MatchMultipleUsersError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_RoleAssignmetRestoreFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_RoleAssignmetRestoreFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_UserIsDeadAccount {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_UserIsDeadAccount", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Security_UserNotFoundError {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Security_UserNotFoundError", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Seucirty_UserIsPlaceholder {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Seucirty_UserIsPlaceholder", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_ConnectToTargetSiteFailed {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_ConnectToTargetSiteFailed", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_OnlineAdminUrlNeedToConfig {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_OnlineAdminUrlNeedToConfig", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_SAHasNoPermissionToCreateSiteCollection {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_SAHasNoPermissionToCreateSiteCollection", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_SiteExistsInRecyleBin {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_SiteExistsInRecyleBin", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_SourceSiteIsCatlogException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_SourceSiteIsCatlogException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_SourceSiteIsCentralAdminException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_SourceSiteIsCentralAdminException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Site_SourceSiteIsCompliancePolicyCenterException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Site_SourceSiteIsCompliancePolicyCenterException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_TeamsSiteCreationNotSupported {
            get {
                return ResourceManager.GetString("Migration_SharePoint_TeamsSiteCreationNotSupported", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Web_CreateSiteFailedException {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Web_CreateSiteFailedException", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Web_WebUrlIsInUse {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Web_WebUrlIsInUse", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Workflow_FailedToMigrateWorkflow {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Workflow_FailedToMigrateWorkflow", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Workflow_FeatureHasNotBeenActivated {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Workflow_FeatureHasNotBeenActivated", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Workflow_SharePoint2010WorkflowDeprecated {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Workflow_SharePoint2010WorkflowDeprecated", resourceCulture);
            }
        }
        
        public static string Migration_SharePoint_Workflow_TemplateConflict {
            get {
                return ResourceManager.GetString("Migration_SharePoint_Workflow_TemplateConflict", resourceCulture);
            }
        }
        
        public static string Migration_WhiteListsSkipItems {
            get {
                return ResourceManager.GetString("Migration_WhiteListsSkipItems", resourceCulture);
            }
        }
    }
}
