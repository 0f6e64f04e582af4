/*
 * Maps a conversation item to a Graph message with an HTML body. Its mentions, attachments,
 * timestamps and poster identity are copied across. Only topic items contribute a subject. Any
 * failure while building the message is logged with the full exception and rethrown.
 */
using RalmeNo.GCommon;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using System;
using System.Collections.Generic;
using System.Reflection;
using Util.Graph;

namespace Data.Processor.TeamChat.Slack
{
    internal class ConversationToGraphMessage : SlackBaseConverter, IMessageConvert<ConversationItem, bool, GraphMessage>
    {
        public ConversationToGraphMessage()
        {
        }

        public virtual GraphMessage Convert(ConversationItem conversation, bool isReply = false)
        {
            try
            {
                // Items that are not topics get an empty string subject rather than null.
                string subject = conversation is ConversationTopic
                    ? (conversation as ConversationTopic)?.Subject
                    : string.Empty;

                // The new lists copy the item's collections, so later additions to the
                // conversation's lists do not change this message. Null mentions or attachments
                // make the list constructor throw, which lands in the catch below. Only the
                // attachment dictionary's values are kept.
                return new GraphMessage()
                {
                    Body = new GraphMessageBody()
                    {
                        ContentType = ChatMessageBodyType.html,
                        Content = conversation.Body
                    },
                    Subject = subject,
                    Mentions = new List<GraphMention>(conversation.Mentions),
                    Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                    Importance = !string.IsNullOrEmpty(conversation.Important) ? MessageImportance.high : MessageImportance.normal,
                    CreatedDateTime = conversation.PostedTime,         //PostedTime should not be null.
                    LastEditedDateTime = conversation.ModifiedTime,    //ModifiedTime should not be null.
                    From = new GraphIdentitySet()
                    {
                        User = new GraphMessageIdentityForUser()
                        {
                            Id = conversation.PostedById,
                            DisplayName = conversation.PostedBy
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                logger.Error($"Convert to graph message failed,exception:{ex.ToString()}");
                // A bare throw rethrows the same exception with its original stack trace after
                // logging.
                throw;
            }
        }

        private static AveLogger logger = new AveLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
