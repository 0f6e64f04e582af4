using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using Newtonsoft.Json.Linq;
using System;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    public class TCHtmlChatPlugin : DataPlugin
    {
        /// <summary>
        /// The lookarounds keep the match to the text between "/personal/" and the first
        /// "/Documents" after it.
        /// </summary>
        private static readonly string oneDriverUserPartPattern = @"(?<=/personal/).+?(?=/Documents)";

        private void ProcessDestChat(TCHtmlChat destChat)
        {
            // A chat the service account has left can be rejoined only with certificate
            // credentials. Any other credential type fails with TCMissingSAUser.
            if (destChat.Chat != null && destChat.Chat.IsSALeaved)
            {
                if (destChat.TCService.Credential.CredentialType == Wrapper.Teams.CredentialType.Certificate)
                {
                    destChat.Chat.EnsureChat().Wait();
                }
                else
                {
                    throw new OperationResponseException(new OperationResponse<DataItem>(destChat,  TCErrorCode.TCMissingSAUser));
                }
            }

            if (destChat.Chat == null)
            {
                throw new OperationResponseException(new OperationResponse<DataItem>(destChat, TCErrorCode.TCMissingSAUser));
            }

            if (destChat.HtmlChatTab != null)
            {
                logger.Debug($"Got destination chat tab:{destChat.HtmlChatTab.Id}");
                destChat.ActionType = ActionType.Update;
            }
            else
            {
                logger.Debug($"Didn't get destination chat tab");
                destChat.ActionType = ActionType.Add;
            }
        }

        /// <summary>
        /// This keeps the scheme, host and port and drops the path. A relative or malformed URL
        /// throws.
        /// </summary>
        private string GetHost(string fullUrl)
        {
            Uri resultUrl = new Uri(fullUrl);
            return resultUrl.GetLeftPart(UriPartial.Authority);
        }
    }
}
