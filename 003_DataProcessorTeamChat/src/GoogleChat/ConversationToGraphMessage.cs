/*
 * Builds one Graph message from a conversation item, copying the body as HTML along with
 * timestamps, sender, mentions and attachments; only topics carry a subject.
 */
using RalmeNo.GCommon;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Reflection;
using Util.Graph;

namespace Data.Processor.TeamChat.GoogleChat
{
    internal class ConversationToGraphMessage : GoogleChatBaseConverter, IMessageConvert<ConversationItem, bool, GraphMessage>
    {
     
        private static AveLogger logger = new AveLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ConversationToGraphMessage()
        {
        }
        /// <summary>
        /// Mentions and attachment values are copied into new lists, so the returned message does
        /// not share the item's collections. Mentions and Attachments must not be null, because the
        /// list constructor throws on null.
        /// </summary>
        public virtual GraphMessage Convert(ConversationItem conversation, bool isReply = false)
        {
            try
            {
                // Only a ConversationTopic supplies a subject; any other item gets an empty
                // string.
                string subject = conversation is ConversationTopic topic ? topic?.Subject : string.Empty;
                // Any non-empty Important value maps to High, whatever its text; null or empty
                // maps to Normal.
                return new GraphMessage
                {
                     
                    Body = new GraphMessageBody
                    {
                        ContentType = "html",
                        Content = conversation.Body,
                    },
                    Subject = subject,
                    Mentions = new System.Collections.Generic.List<GraphMention>(conversation.Mentions),
                    Attachments = new System.Collections.Generic.List<GraphMessageAttachment>(conversation.Attachments.Values),
                    Importance = string.IsNullOrEmpty(conversation.Important) ? MessageImportance.Normal : MessageImportance.High,
                    CreatedDateTime = conversation.PostedTime,
                    LastEditedDateTime = conversation.ModifiedTime,
                    From = new GraphIdentitySet
                    {
                        User = new GraphMessageIdentityForUser
                        {
                            Id = conversation.PostedById,
                            DisplayName = conversation.PostedBy,
                        }
                    }
                };
            }
            catch (Exception exp)
            {
                // The full exception text is logged, and the bare throw rethrows it with its
                // original stack, so callers still see the failure.
                logger.Error($"Convert to graph message failed,exception:{exp.ToString()}");
                throw;
            }
           
        }
    }
}
