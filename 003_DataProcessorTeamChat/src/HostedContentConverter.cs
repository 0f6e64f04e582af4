/*
 * Stores a Graph hosted content item as a PNG in a hosted-content folder under the destination
 * drive's path, reusing the file when it already exists. Convert names the file from the temporary
 * id and looks it up in the folder that GetHostedFolder returns. It uploads the base64-decoded
 * bytes only when that lookup throws or finds nothing, resolving the folder again for the upload.
 * Async service calls are waited on by blocking on Result.
 */
using System;
using System.Reflection;
using RalmeNo.GCommon;
using RalmeNo.Wrapper.Common;
using Data.Wrapper.Teams;
using Util.Graph;
using System.IO;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat
{
    public class HostedContentConverter : IMessageConvert<GraphHostedContent, IAveFile>
    {
        private static AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IAveWeb targetWeb { get; set; }
        private Drive dstChat { get; set; }
        public HostedContentConverter(IAveWeb targetWeb, Drive targetChat)
        {
            this.targetWeb = targetWeb;
            dstChat = targetChat;
        }

        public IAveFile Convert(GraphHostedContent hostedContent)
        {
            IAveFile hostedFile = null;
            // The same TemporaryId gives the same name, e.g. abc becomes abc.png, so a second
            // conversion reuses the uploaded file.
            string contentFile = hostedContent.TemporaryId + ".png";

            // check if temporary file exist
            try
            {
                hostedFile = SPService.GetFile(targetWeb, GetHostedFolder(targetWeb, dstChat).ServerRelativeUrl + "/" + contentFile);
            }
            catch (Exception e)
            {
                logger.Warn(e.Message);
            }

            // if not exist, upload it.
            if (hostedFile == null || !hostedFile.Exists)
            {
                using (MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(hostedContent.ContentBytes)))
                {
                    MemoryStream stream = ms;
                    hostedFile = SPService.UploadFileStream(targetWeb, stream, GetHostedFolder(targetWeb, dstChat).ServerRelativeUrl, contentFile).Result;
                }
            }
            return hostedFile;
        }

        private IAveFolder GetHostedFolder(IAveWeb targetWeb, Drive targetChat)
        {
            IAveFolder hostedFolder = null;
            string chatFolder = new Uri(targetChat.WebUrl).AbsolutePath;

            // check if hosted folder exist
            try
            {
                hostedFolder = SPService.EnsureFolder(targetWeb, chatFolder, TCConstant.HostedContentFolder, true).Result;
            }
            catch (Exception e)
            {
                logger.Warn(e.Message);
            }

            // if hosted folder not exist, create it.
            if (hostedFolder == null)
            {
                // Reached when EnsureFolder throws or returns null; errors from CreateFolder are
                // not caught here.
                hostedFolder = SPService.CreateFolder(targetWeb, chatFolder, TCConstant.HostedContentFolder).Result;
                logger.Debug("Re-Create folder:" + hostedFolder.ServerRelativeUrl + " for chat messages");
            }
            return hostedFolder;
        }
    }
}
