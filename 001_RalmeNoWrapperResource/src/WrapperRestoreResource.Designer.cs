namespace RalmeNo.Wrapper.Resource {
    /// <summary>
    ///   فئة مفتاح موارد مجموعة مفاتيح موارد مدارة من نوع سلسلة مخصصة إلخ.
    /// </summary>
    // تمت فئة هذه الفئة تلقائيًا بواسطة الفئة StronglyTypedResourceBuilder
    // بواسطة أداة مثل ResGen أو Visual Studio.
    // لإضافة أو إزالة عضو، قم بتحرير ملف .ResX ثم قم بإعادة تشغيل ResGen
    // باستخدام خيار /str أو أعد بناء مشروع VS الخاص بك.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WrapperRestoreResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WrapperRestoreResource() {
        }
        
        /// <summary>
        ///   إرجاع مثيل ‫ResourceManager‬ ‫الذي تمت مخزنته مؤقتًا بواسطة هذه الفئة.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalmeNo.Wrapper.Resource.Restore.WrapperRestoreResource", typeof(WrapperRestoreResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   تجاوز خاصية CurrentUICulture لموضوع مفتاح الموارد الحالية هذا، وذلك باستخدام
        ///   هذه الفئة ResourceManager.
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
        
        public static string ActiateFeatureFail {
            get {
                return ResourceManager.GetString("ActiateFeatureFail", resourceCulture);
            }
        }
        
        public static string AddDicDestPolicyFailed {
            get {
                return ResourceManager.GetString("AddDicDestPolicyFailed", resourceCulture);
            }
        }
        
        public static string AddPolicyIdError {
            get {
                return ResourceManager.GetString("AddPolicyIdError", resourceCulture);
            }
        }
        
        public static string AddResourceFileToCTFailed {
            get {
                return ResourceManager.GetString("AddResourceFileToCTFailed", resourceCulture);
            }
        }
        
        public static string AddRssViewFieldError {
            get {
                return ResourceManager.GetString("AddRssViewFieldError", resourceCulture);
            }
        }
        
        public static string AddTagFailed {
            get {
                return ResourceManager.GetString("AddTagFailed", resourceCulture);
            }
        }
        
        public static string AddToRemoveFieldLinkFailed {
            get {
                return ResourceManager.GetString("AddToRemoveFieldLinkFailed", resourceCulture);
            }
        }
        
        public static string AveObjectSecuritySettingInfoIsNull {
            get {
                return ResourceManager.GetString("AveObjectSecuritySettingInfoIsNull", resourceCulture);
            }
        }
        
        public static string BackupListSettingFailed {
            get {
                return ResourceManager.GetString("BackupListSettingFailed", resourceCulture);
            }
        }
        
        public static string CannotDeleteMetadataGroup {
            get {
                return ResourceManager.GetString("CannotDeleteMetadataGroup", resourceCulture);
            }
        }
        
        public static string CannotFindGroup {
            get {
                return ResourceManager.GetString("CannotFindGroup", resourceCulture);
            }
        }
        
        public static string CannotFindRole {
            get {
                return ResourceManager.GetString("CannotFindRole", resourceCulture);
            }
        }
        
        public static string CannotFindUser {
            get {
                return ResourceManager.GetString("CannotFindUser", resourceCulture);
            }
        }
        
        public static string CannotFindUserProfile {
            get {
                return ResourceManager.GetString("CannotFindUserProfile", resourceCulture);
            }
        }
        
        public static string CannotGetRoleDefinition {
            get {
                return ResourceManager.GetString("CannotGetRoleDefinition", resourceCulture);
            }
        }
        
        public static string CannotGetTermStore {
            get {
                return ResourceManager.GetString("CannotGetTermStore", resourceCulture);
            }
        }
        
        public static string CannotUpdateMemberShip {
            get {
                return ResourceManager.GetString("CannotUpdateMemberShip", resourceCulture);
            }
        }
        
        public static string CheckListEqualError {
            get {
                return ResourceManager.GetString("CheckListEqualError", resourceCulture);
            }
        }
        
        public static string CheckNeedAddFieldLinkError {
            get {
                return ResourceManager.GetString("CheckNeedAddFieldLinkError", resourceCulture);
            }
        }
        
        public static string ClearAllRoleAssignments {
            get {
                return ResourceManager.GetString("ClearAllRoleAssignments", resourceCulture);
            }
        }
        
        public static string ClearTermError {
            get {
                return ResourceManager.GetString("ClearTermError", resourceCulture);
            }
        }
        
        public static string CommitTermStoreError {
            get {
                return ResourceManager.GetString("CommitTermStoreError", resourceCulture);
            }
        }
        
        public static string CompatibilityLevelConflictError {
            get {
                return ResourceManager.GetString("CompatibilityLevelConflictError", resourceCulture);
            }
        }
        
        public static string ConverToFieldAttributeError {
            get {
                return ResourceManager.GetString("ConverToFieldAttributeError", resourceCulture);
            }
        }
        
        public static string ConvertXmlToContentTypeError {
            get {
                return ResourceManager.GetString("ConvertXmlToContentTypeError", resourceCulture);
            }
        }
        
        public static string ConvertXmlToFieldIDMappingError {
            get {
                return ResourceManager.GetString("ConvertXmlToFieldIDMappingError", resourceCulture);
            }
        }
        
        public static string CreateListError {
            get {
                return ResourceManager.GetString("CreateListError", resourceCulture);
            }
        }
        
        public static string CreateNewWebError {
            get {
                return ResourceManager.GetString("CreateNewWebError", resourceCulture);
            }
        }
        
        public static string CreateSiteCollectionError {
            get {
                return ResourceManager.GetString("CreateSiteCollectionError", resourceCulture);
            }
        }
        
        public static string CreateUserSelectionScopeError {
            get {
                return ResourceManager.GetString("CreateUserSelectionScopeError", resourceCulture);
            }
        }
        
        public static string CreateWebAppByUrlError {
            get {
                return ResourceManager.GetString("CreateWebAppByUrlError", resourceCulture);
            }
        }
        
        public static string DeleteFileError {
            get {
                return ResourceManager.GetString("DeleteFileError", resourceCulture);
            }
        }
        
        public static string EnableModifiedFieldError {
            get {
                return ResourceManager.GetString("EnableModifiedFieldError", resourceCulture);
            }
        }
        
        public static string FakeUserRestoreSkipError {
            get {
                return ResourceManager.GetString("FakeUserRestoreSkipError", resourceCulture);
            }
        }
        
        public static string FindFieldByObjectError {
            get {
                return ResourceManager.GetString("FindFieldByObjectError", resourceCulture);
            }
        }
        
        public static string FindFieldFailed {
            get {
                return ResourceManager.GetString("FindFieldFailed", resourceCulture);
            }
        }
        
        public static string FindFieldInCollectionError {
            get {
                return ResourceManager.GetString("FindFieldInCollectionError", resourceCulture);
            }
        }
        
        public static string FindOrCreateUserProfileError {
            get {
                return ResourceManager.GetString("FindOrCreateUserProfileError", resourceCulture);
            }
        }
        
        public static string FindParentAssociationFailed {
            get {
                return ResourceManager.GetString("FindParentAssociationFailed", resourceCulture);
            }
        }
        
        public static string FindUserIdFailed {
            get {
                return ResourceManager.GetString("FindUserIdFailed", resourceCulture);
            }
        }
        
        public static string GetAlertError {
            get {
                return ResourceManager.GetString("GetAlertError", resourceCulture);
            }
        }
        
        public static string GetCheckOutUserFailed {
            get {
                return ResourceManager.GetString("GetCheckOutUserFailed", resourceCulture);
            }
        }
        
        public static string GetChoiceFieldFailed {
            get {
                return ResourceManager.GetString("GetChoiceFieldFailed", resourceCulture);
            }
        }
        
        public static string GetContentTypeDocumentTemplateFailed {
            get {
                return ResourceManager.GetString("GetContentTypeDocumentTemplateFailed", resourceCulture);
            }
        }
        
        public static string GetCurrentSPListItemFailed {
            get {
                return ResourceManager.GetString("GetCurrentSPListItemFailed", resourceCulture);
            }
        }
        
        public static string GetDestSelfHiddenFailed {
            get {
                return ResourceManager.GetString("GetDestSelfHiddenFailed", resourceCulture);
            }
        }
        
        public static string GetFieldByInternalNameError {
            get {
                return ResourceManager.GetString("GetFieldByInternalNameError", resourceCulture);
            }
        }
        
        public static string GetFieldDoubleValueFailed {
            get {
                return ResourceManager.GetString("GetFieldDoubleValueFailed", resourceCulture);
            }
        }
        
        public static string GetFieldError {
            get {
                return ResourceManager.GetString("GetFieldError", resourceCulture);
            }
        }
        
        public static string GetFieldIntValueFailed {
            get {
                return ResourceManager.GetString("GetFieldIntValueFailed", resourceCulture);
            }
        }
        
        public static string GetFieldSchemaXmlError {
            get {
                return ResourceManager.GetString("GetFieldSchemaXmlError", resourceCulture);
            }
        }
        
        public static string GetFileByNameError {
            get {
                return ResourceManager.GetString("GetFileByNameError", resourceCulture);
            }
        }
        
        public static string GetFileFromIdError {
            get {
                return ResourceManager.GetString("GetFileFromIdError", resourceCulture);
            }
        }
        
        public static string GetFileFromURLError {
            get {
                return ResourceManager.GetString("GetFileFromURLError", resourceCulture);
            }
        }
        
        public static string GetFolderByNameError {
            get {
                return ResourceManager.GetString("GetFolderByNameError", resourceCulture);
            }
        }
        
        public static string GetGroupIdFromMemberNameFaild {
            get {
                return ResourceManager.GetString("GetGroupIdFromMemberNameFaild", resourceCulture);
            }
        }
        
        public static string GetIdFailed {
            get {
                return ResourceManager.GetString("GetIdFailed", resourceCulture);
            }
        }
        
        public static string GetListByNameError {
            get {
                return ResourceManager.GetString("GetListByNameError", resourceCulture);
            }
        }
        
        public static string GetListItemFailed {
            get {
                return ResourceManager.GetString("GetListItemFailed", resourceCulture);
            }
        }
        
        public static string GetListTaxonomyFieldsFailed {
            get {
                return ResourceManager.GetString("GetListTaxonomyFieldsFailed", resourceCulture);
            }
        }
        
        public static string GetListViewByNameError {
            get {
                return ResourceManager.GetString("GetListViewByNameError", resourceCulture);
            }
        }
        
        public static string GetLoginUserError {
            get {
                return ResourceManager.GetString("GetLoginUserError", resourceCulture);
            }
        }
        
        public static string GetLookupFieldFailed {
            get {
                return ResourceManager.GetString("GetLookupFieldFailed", resourceCulture);
            }
        }
        
        public static string GetMemberShipFailed {
            get {
                return ResourceManager.GetString("GetMemberShipFailed", resourceCulture);
            }
        }
        
        public static string GetMetadataValueFailed {
            get {
                return ResourceManager.GetString("GetMetadataValueFailed", resourceCulture);
            }
        }
        
        public static string GetMetaInfoFailed {
            get {
                return ResourceManager.GetString("GetMetaInfoFailed", resourceCulture);
            }
        }
        
        public static string GetRolePermissionError {
            get {
                return ResourceManager.GetString("GetRolePermissionError", resourceCulture);
            }
        }
        
        public static string GetRssViewFailed {
            get {
                return ResourceManager.GetString("GetRssViewFailed", resourceCulture);
            }
        }
        
        public static string GetScopeFailed {
            get {
                return ResourceManager.GetString("GetScopeFailed", resourceCulture);
            }
        }
        
        public static string GetSourceTextTaxonomyDic {
            get {
                return ResourceManager.GetString("GetSourceTextTaxonomyDic", resourceCulture);
            }
        }
        
        public static string GetSPUserByIdError {
            get {
                return ResourceManager.GetString("GetSPUserByIdError", resourceCulture);
            }
        }
        
        public static string GetTaxonomyListFailed {
            get {
                return ResourceManager.GetString("GetTaxonomyListFailed", resourceCulture);
            }
        }
        
        public static string GetTermByNameError {
            get {
                return ResourceManager.GetString("GetTermByNameError", resourceCulture);
            }
        }
        
        public static string GetTermDestinationError {
            get {
                return ResourceManager.GetString("GetTermDestinationError", resourceCulture);
            }
        }
        
        public static string GetTermFailed {
            get {
                return ResourceManager.GetString("GetTermFailed", resourceCulture);
            }
        }
        
        public static string GetTermSetByNameError {
            get {
                return ResourceManager.GetString("GetTermSetByNameError", resourceCulture);
            }
        }
        
        public static string GetUserByIdError {
            get {
                return ResourceManager.GetString("GetUserByIdError", resourceCulture);
            }
        }
        
        public static string GetUserByNameError {
            get {
                return ResourceManager.GetString("GetUserByNameError", resourceCulture);
            }
        }
        
        public static string GetUserByUrlError {
            get {
                return ResourceManager.GetString("GetUserByUrlError", resourceCulture);
            }
        }
        
        public static string GetUserContentFailed {
            get {
                return ResourceManager.GetString("GetUserContentFailed", resourceCulture);
            }
        }
        
        public static string GetUserDataFromDiscussionError {
            get {
                return ResourceManager.GetString("GetUserDataFromDiscussionError", resourceCulture);
            }
        }
        
        public static string GetUserIdByNameFailed {
            get {
                return ResourceManager.GetString("GetUserIdByNameFailed", resourceCulture);
            }
        }
        
        public static string GetUserIdFromWebError {
            get {
                return ResourceManager.GetString("GetUserIdFromWebError", resourceCulture);
            }
        }
        
        public static string GetUserProfileByUsrNameFail {
            get {
                return ResourceManager.GetString("GetUserProfileByUsrNameFail", resourceCulture);
            }
        }
        
        public static string GetUserProfileByUsrNameFaild {
            get {
                return ResourceManager.GetString("GetUserProfileByUsrNameFaild", resourceCulture);
            }
        }
        
        public static string GetWebsAndPagesFailed {
            get {
                return ResourceManager.GetString("GetWebsAndPagesFailed", resourceCulture);
            }
        }
        
        public static string GetWFRunningInstance {
            get {
                return ResourceManager.GetString("GetWFRunningInstance", resourceCulture);
            }
        }
        
        public static string GetXmlDocumentsElementsFailed {
            get {
                return ResourceManager.GetString("GetXmlDocumentsElementsFailed", resourceCulture);
            }
        }
        
        public static string GroupRestoreFailError {
            get {
                return ResourceManager.GetString("GroupRestoreFailError", resourceCulture);
            }
        }
        
        public static string GroupRestoreSkipError {
            get {
                return ResourceManager.GetString("GroupRestoreSkipError", resourceCulture);
            }
        }
        
        public static string InheritWebPropertyFailed {
            get {
                return ResourceManager.GetString("InheritWebPropertyFailed", resourceCulture);
            }
        }
        
        public static string InitialAlertFailed {
            get {
                return ResourceManager.GetString("InitialAlertFailed", resourceCulture);
            }
        }
        
        public static string MergeFileError {
            get {
                return ResourceManager.GetString("MergeFileError", resourceCulture);
            }
        }
        
        public static string MergeFileFailed {
            get {
                return ResourceManager.GetString("MergeFileFailed", resourceCulture);
            }
        }
        
        public static string MergeFileValuesFailed {
            get {
                return ResourceManager.GetString("MergeFileValuesFailed", resourceCulture);
            }
        }
        
        public static string NeedRestoreRolesHere {
            get {
                return ResourceManager.GetString("NeedRestoreRolesHere", resourceCulture);
            }
        }
        
        public static string OverWriteRetionStreamFailed {
            get {
                return ResourceManager.GetString("OverWriteRetionStreamFailed", resourceCulture);
            }
        }
        
        public static string PreProcessConditionError {
            get {
                return ResourceManager.GetString("PreProcessConditionError", resourceCulture);
            }
        }
        
        public static string RealRestoreWebPartFailed {
            get {
                return ResourceManager.GetString("RealRestoreWebPartFailed", resourceCulture);
            }
        }
        
        public static string ReloadAllError {
            get {
                return ResourceManager.GetString("ReloadAllError", resourceCulture);
            }
        }
        
        public static string ReloadFolderError {
            get {
                return ResourceManager.GetString("ReloadFolderError", resourceCulture);
            }
        }
        
        public static string ReloadHiddenWebOrPagesFailed {
            get {
                return ResourceManager.GetString("ReloadHiddenWebOrPagesFailed", resourceCulture);
            }
        }
        
        public static string ReloadListError {
            get {
                return ResourceManager.GetString("ReloadListError", resourceCulture);
            }
        }
        
        public static string ReplaceCustomValueError {
            get {
                return ResourceManager.GetString("ReplaceCustomValueError", resourceCulture);
            }
        }
        
        public static string ReplaceDataSourceLocationError {
            get {
                return ResourceManager.GetString("ReplaceDataSourceLocationError", resourceCulture);
            }
        }
        
        public static string ReplaceFieldRefIDFailed {
            get {
                return ResourceManager.GetString("ReplaceFieldRefIDFailed", resourceCulture);
            }
        }
        
        public static string ReplaceIdInUrlFailed {
            get {
                return ResourceManager.GetString("ReplaceIdInUrlFailed", resourceCulture);
            }
        }
        
        public static string ReplaceMetaInfoFailed {
            get {
                return ResourceManager.GetString("ReplaceMetaInfoFailed", resourceCulture);
            }
        }
        
        public static string ReplaceXmlLinksError {
            get {
                return ResourceManager.GetString("ReplaceXmlLinksError", resourceCulture);
            }
        }
        
        public static string RestoreAssociationDataInternalError {
            get {
                return ResourceManager.GetString("RestoreAssociationDataInternalError", resourceCulture);
            }
        }
        
        public static string RestoreContentTypeXmlDocumentFailed {
            get {
                return ResourceManager.GetString("RestoreContentTypeXmlDocumentFailed", resourceCulture);
            }
        }
        
        public static string RestoreDisplayGroupError {
            get {
                return ResourceManager.GetString("RestoreDisplayGroupError", resourceCulture);
            }
        }
        
        public static string RestoreFieldLinkFailed {
            get {
                return ResourceManager.GetString("RestoreFieldLinkFailed", resourceCulture);
            }
        }
        
        public static string RestoreInstanceError {
            get {
                return ResourceManager.GetString("RestoreInstanceError", resourceCulture);
            }
        }
        
        public static string RestoreListSettingFailed {
            get {
                return ResourceManager.GetString("RestoreListSettingFailed", resourceCulture);
            }
        }
        
        public static string RestoreNintexFormFailed {
            get {
                return ResourceManager.GetString("RestoreNintexFormFailed", resourceCulture);
            }
        }
        
        public static string RestoreNintexFormInPostActionFailed {
            get {
                return ResourceManager.GetString("RestoreNintexFormInPostActionFailed", resourceCulture);
            }
        }
        
        public static string RestoreRolesWhenRestoreRoleAssignmentFailed {
            get {
                return ResourceManager.GetString("RestoreRolesWhenRestoreRoleAssignmentFailed", resourceCulture);
            }
        }
        
        public static string RestoreSearchScopeError {
            get {
                return ResourceManager.GetString("RestoreSearchScopeError", resourceCulture);
            }
        }
        
        public static string RestoreWebWelcomePageFailed {
            get {
                return ResourceManager.GetString("RestoreWebWelcomePageFailed", resourceCulture);
            }
        }
        
        public static string SetAttributeFailed {
            get {
                return ResourceManager.GetString("SetAttributeFailed", resourceCulture);
            }
        }
        
        public static string SetColleaguePolicyError {
            get {
                return ResourceManager.GetString("SetColleaguePolicyError", resourceCulture);
            }
        }
        
        public static string SetCustomizationFailed {
            get {
                return ResourceManager.GetString("SetCustomizationFailed", resourceCulture);
            }
        }
        
        public static string SetDisplayTimeError {
            get {
                return ResourceManager.GetString("SetDisplayTimeError", resourceCulture);
            }
        }
        
        public static string SetFileMetaInfoFailed {
            get {
                return ResourceManager.GetString("SetFileMetaInfoFailed", resourceCulture);
            }
        }
        
        public static string SetItemFieldError {
            get {
                return ResourceManager.GetString("SetItemFieldError", resourceCulture);
            }
        }
        
        public static string SetMinAndMaxValueFailed {
            get {
                return ResourceManager.GetString("SetMinAndMaxValueFailed", resourceCulture);
            }
        }
        
        public static string SetScopeIdFailed {
            get {
                return ResourceManager.GetString("SetScopeIdFailed", resourceCulture);
            }
        }
        
        public static string SetViewFieldFailed {
            get {
                return ResourceManager.GetString("SetViewFieldFailed", resourceCulture);
            }
        }
        
        public static string SetWebSafeUpdateError {
            get {
                return ResourceManager.GetString("SetWebSafeUpdateError", resourceCulture);
            }
        }
        
        public static string SetWelcomePageFailed {
            get {
                return ResourceManager.GetString("SetWelcomePageFailed", resourceCulture);
            }
        }
        
        public static string SignRoleAssignmentFailed {
            get {
                return ResourceManager.GetString("SignRoleAssignmentFailed", resourceCulture);
            }
        }
        
        public static string SortFieldValueFailed {
            get {
                return ResourceManager.GetString("SortFieldValueFailed", resourceCulture);
            }
        }
        
        public static string SortSourceFieldFailed {
            get {
                return ResourceManager.GetString("SortSourceFieldFailed", resourceCulture);
            }
        }
        
        public static string UpdateAlertFailed {
            get {
                return ResourceManager.GetString("UpdateAlertFailed", resourceCulture);
            }
        }
        
        public static string UpdateAttachmentFailed {
            get {
                return ResourceManager.GetString("UpdateAttachmentFailed", resourceCulture);
            }
        }
        
        public static string UpdateCheckUserIdError {
            get {
                return ResourceManager.GetString("UpdateCheckUserIdError", resourceCulture);
            }
        }
        
        public static string UpdateCollegueFailed {
            get {
                return ResourceManager.GetString("UpdateCollegueFailed", resourceCulture);
            }
        }
        
        public static string UpdateContentTypeError {
            get {
                return ResourceManager.GetString("UpdateContentTypeError", resourceCulture);
            }
        }
        
        public static string UpdateDocumentTemplateUrlFailed {
            get {
                return ResourceManager.GetString("UpdateDocumentTemplateUrlFailed", resourceCulture);
            }
        }
        
        public static string UpdateItemError {
            get {
                return ResourceManager.GetString("UpdateItemError", resourceCulture);
            }
        }
        
        public static string UpdateItemFailed {
            get {
                return ResourceManager.GetString("UpdateItemFailed", resourceCulture);
            }
        }
        
        public static string UpdateListContentTypeError {
            get {
                return ResourceManager.GetString("UpdateListContentTypeError", resourceCulture);
            }
        }
        
        public static string UpdateListFailed {
            get {
                return ResourceManager.GetString("UpdateListFailed", resourceCulture);
            }
        }
        
        public static string UpdateListFieldError {
            get {
                return ResourceManager.GetString("UpdateListFieldError", resourceCulture);
            }
        }
        
        public static string UpdateListLookUpFailed {
            get {
                return ResourceManager.GetString("UpdateListLookUpFailed", resourceCulture);
            }
        }
        
        public static string UserHasRestored {
            get {
                return ResourceManager.GetString("UserHasRestored", resourceCulture);
            }
        }
        
        public static string UserRestoreFailError {
            get {
                return ResourceManager.GetString("UserRestoreFailError", resourceCulture);
            }
        }
        
        public static string UserRestoreSkipError {
            get {
                return ResourceManager.GetString("UserRestoreSkipError", resourceCulture);
            }
        }
        
        public static string WorkflowPostAction {
            get {
                return ResourceManager.GetString("WorkflowPostAction", resourceCulture);
            }
        }
    }
}
