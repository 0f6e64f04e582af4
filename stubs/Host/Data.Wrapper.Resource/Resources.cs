// Stand-in for the wrapper's localized report texts (Data.Wrapper.Resource.Resources), English only.
using System.Collections.Generic;
using System.Globalization;

namespace Data.Wrapper.Resource
{
    public static class Resources
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "GC_CannotMigrateSourceGroupMember", "A group member of the source space cannot be migrated." },
            { "GC_FileDownloadTimeout", "The file download timed out." },
            { "SC_LongPathFileFailed", "The file path is too long." },
            { "TC_AppChatFilteredOut", "The chat with an app is filtered out." },
            { "TC_ChatMemberFilteredOut", "The chat member is filtered out." },
            { "TC_ExternalUserChat", "The chat with external users is skipped." },
            { "TC_FileIsCheckedOut", "The destination file is checked out." },
            { "TC_LeaveChatFilteredOut", "The chat the user has left is filtered out." },
            { "TC_ObjectSkipped", "The object is skipped." },
            { "TC_SkipByItemProperty", "The object is skipped because of its properties." },
            { "TC_SourceMemberNotFound", "The source member is not found in the destination." },
            { "TC_UnknownFutureValueChatFilteredOut", "The chat of an unknown type is filtered out." },
            { "ActionType_None", "None" },
            { "ActionType_Add", "Add" },
            { "ActionType_Create", "Create" },
            { "ActionType_New", "New" },
            { "ActionType_POST", "Post" },
            { "ActionType_Update", "Update" },
            { "ActionType_Replace", "Replace" },
            { "ActionType_Overwrite", "Overwrite" },
            { "ActionType_Skip", "Skip" },
            { "ActionType_Recovery", "Recovery" },
            { "SyncStatus_NotStarted", "Not started" },
            { "SyncStatus_Successful", "Successful" },
            { "SyncStatus_Failed", "Failed" },
            { "SyncStatus_Skipped", "Skipped" },
            { "SyncStatus_Warning", "Warning" },
            { "SyncStatus_Filtered", "Filtered" }
        };

        public static string GC_CannotMigrateSourceGroupMember => texts["GC_CannotMigrateSourceGroupMember"];
        public static string GC_FileDownloadTimeout => texts["GC_FileDownloadTimeout"];
        public static string SC_LongPathFileFailed => texts["SC_LongPathFileFailed"];
        public static string TC_AppChatFilteredOut => texts["TC_AppChatFilteredOut"];
        public static string TC_ChatMemberFilteredOut => texts["TC_ChatMemberFilteredOut"];
        public static string TC_ExternalUserChat => texts["TC_ExternalUserChat"];
        public static string TC_FileIsCheckedOut => texts["TC_FileIsCheckedOut"];
        public static string TC_LeaveChatFilteredOut => texts["TC_LeaveChatFilteredOut"];
        public static string TC_ObjectSkipped => texts["TC_ObjectSkipped"];
        public static string TC_SkipByItemProperty => texts["TC_SkipByItemProperty"];
        public static string TC_SourceMemberNotFound => texts["TC_SourceMemberNotFound"];
        public static string TC_UnknownFutureValueChatFilteredOut => texts["TC_UnknownFutureValueChatFilteredOut"];

        public static string GetString(string key, CultureInfo cultureInfo)
        {
            string text;
            return key != null && texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
