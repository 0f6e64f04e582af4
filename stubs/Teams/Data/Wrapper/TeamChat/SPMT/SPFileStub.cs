// Stands in for the Teams wrapper's SharePoint migration types (Data.Wrapper.TeamChat.SPMT: SPFileStub, SPFile.SPFileLevel, ChangedEx, PackageData): a destination OneDrive file as the file plugins see it.
using System;
using System.Collections.Generic;
using RalmeNo.Wrapper.Common;

namespace Data.Wrapper.TeamChat.SPMT
{
    public class SPFileStub
    {
        public string FileId { get; set; }

        public string ItemId { get; set; }

        public DateTime TimeCreated { get; set; }

        public DateTime TimeModified { get; set; }

        public string Name { get; set; }

        public string UniqueName { get; set; }

        public string FullUrl { get; set; }

        // An SPFile.SPFileLevel value: 255 is a checked-out file.
        public int Level { get; set; }

        public List<AveRoleAssignmentInfo> RoleAssignments { get; set; }

        public static SPFileStub FromFile(IAveFile file)
        {
            string id = file.UniqueId.ToString("D").ToLower();
            return new SPFileStub
            {
                FileId = id,
                ItemId = id,
                TimeCreated = file.TimeCreated,
                TimeModified = file.TimeLastModified,
                Name = file.Name,
                UniqueName = file.Name,
                FullUrl = file.Url,
                Level = file.Level
            };
        }
    }

    public static class SPFile
    {
        public enum SPFileLevel
        {
            Published = 1,
            Draft = 2,
            Checkout = 255
        }
    }

    [Flags]
    public enum ChangedEx
    {
        None = 0,
        ChangedName = 1
    }

    // The archived chat files folder of the chat user's OneDrive, where the file plugins put what they migrate.
    public class PackageData
    {
        private readonly TCGlobalCache cache;

        public PackageData(TCGlobalCache cache)
        {
            this.cache = cache;
        }

        public string ReturnRelativeUrl()
        {
            string driveUrl = cache.ChatUser?.UserDrive?.WebUrl;
            if (string.IsNullOrEmpty(driveUrl))
            {
                throw new InvalidOperationException("The chat user's OneDrive is not known before the destination is validated.");
            }
            return Uri.UnescapeDataString(new Uri(driveUrl).AbsolutePath).TrimEnd('/') + "/" + TCConstant.ArchivedChatFileFolder;
        }
    }
}
