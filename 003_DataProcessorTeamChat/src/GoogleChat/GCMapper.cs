/*
 * Maps conversation items into GraphMessage and RootMessage, each with a top-level and a reply
 * variant. Top-level variants render the item through ToChatString with a header template that
 * ends in a marker token. That token is then replaced with a styled subject block, or removed when
 * there is no subject. Reply variants use the same header without the token. Deleted items get the
 * fixed deleted-topic text instead of rendered content. The top-level root variant also merges
 * hosted content from the item and all of its replies.
 */
using Data.Processor.TeamChat.Slack;
using Data.Wrapper.TeamChat;
using Data.Wrapper.GoogleChat;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Graph;
using Data.Wrapper.Teams;

namespace Data.Processor.TeamChat.GoogleChat
{
    public class GCMapper : GCBaseMapper
    {
        public GCMapper(TCService service, GCSpace sourceSpace) : base(service, sourceSpace)
        {

        }

        public override GraphMessage GenerateGraphMessage(ConversationItem conversation)
        {
            string subject = (conversation is ConversationTopic topic) ? topic?.Subject : string.Empty;
            // The token after the <br/> marks the spot where the subject block goes, directly
            // below the header line.
            string content = conversation.IsDeleted ? TCConstant.DeletedTopicMessageFormat : conversation.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>9863DC00-1585-4BBC-AE47-B61CC6DB18BE", true, false);
            // An empty or null subject removes the token entirely, so no empty div is left in the
            // body. A topic with subject "Plans" gets a bold "Plans" div in its place.
            content = content.Replace("9863DC00-1585-4BBC-AE47-B61CC6DB18BE", string.IsNullOrEmpty(subject) ? "" : $"<div style=\"font-weight: 600;font-size: 1.8rem;\" dir=\"auto\">{subject}</div>");
            // The subject appears only inside the body, and the Subject property is left null. Id
            // and From are copied from the item. Importance becomes High for any non-empty
            // Important value.
            return new GraphMessage
            {
                Id = conversation.Id,
                Body = new GraphMessageBody
                {
                    ContentType = "html",
                    Content = content,
                },
                Subject = null,
                Mentions = new List<GraphMention>(conversation.Mentions),
                Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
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

        public override RootMessage GenerateRootMessage(ConversationItem conversation)
        {
            string subject = (conversation is ConversationTopic topic) ? topic?.Subject : string.Empty;
            // This uses the same rendering and token substitution as GenerateGraphMessage, so both
            // top-level shapes show identical HTML.
            string content = conversation.IsDeleted ? TCConstant.DeletedTopicMessageFormat : conversation.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>9863DC00-1585-4BBC-AE47-B61CC6DB18BE", true, false);
            content = content.Replace("9863DC00-1585-4BBC-AE47-B61CC6DB18BE", string.IsNullOrEmpty(subject) ? "" : $"<div style=\"font-weight: 600;font-size: 1.8rem;\" dir=\"auto\">{subject}</div>");
            // The merge starts from a copy of the item's own hosted contents, so the item's
            // collection is never changed. That collection must not be null, since the list
            // constructor throws on null. A reply whose list is null is skipped.
            List<GraphHostedContent> hostedContents = new List<GraphHostedContent>(conversation.HostedContents);
            foreach (var item in conversation.Replies)
            {
                if (item.HostedContents != null)
                {
                    foreach (var hContent in item.HostedContents)
                    {
                        // Entries are deduplicated by TemporaryId, and the first occurrence wins.
                        // If the item holds ids 1 and 2 and a reply holds 2 and 3, the result is
                        // 1, 2, 3.
                        if (!hostedContents.Any(h => h.TemporaryId == hContent.TemporaryId))
                        {
                            hostedContents.Add(hContent);
                        }
                    }
                }
            }
            // Unlike the GraphMessage variants, Importance passes the Important string through
            // unchanged and defaults to "normal".
            return new RootMessage
            {
                Body = new MessageBody
                {
                    ContentType = "html",
                    Content = content,
                },
                Subject = null,
                Mentions = new List<GraphMention>(conversation.Mentions),
                Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                HostedContents = hostedContents,
                Importance = !string.IsNullOrEmpty(conversation.Important) ? conversation.Important : "normal",
            };
        }

        public override RootMessage GenerateReplyRootMessage(ConversationItem replyMessage)
        {
            // The header template has no subject token, so replies never show a subject block.
            string content = replyMessage.IsDeleted ? TCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>", true, true);
            return new RootMessage
            {
                Body = new MessageBody
                {
                    ContentType = "html",
                    Content = content,
                },
                Mentions = new List<GraphMention>(replyMessage.Mentions),
                Attachments = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                HostedContents = new List<GraphHostedContent>(replyMessage.HostedContents),
                Importance = !string.IsNullOrEmpty(replyMessage.Important) ? replyMessage.Important : "normal",
            };
        }

        public override GraphMessage GenerateReplyGraphMessage(ConversationItem replyMessage)
        {
            string content = replyMessage.IsDeleted ? TCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>", true, true);
            // Unlike the top-level variant, no Id or From is set here.
            return new GraphMessage
            {
                Body = new GraphMessageBody
                {
                    ContentType = "html",
                    Content = content,
                },
                Mentions = new List<GraphMention>(replyMessage.Mentions),
                Attachments = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                Importance = string.IsNullOrEmpty(replyMessage.Important) ? MessageImportance.Normal : MessageImportance.High,
                CreatedDateTime = replyMessage.PostedTime,
                LastEditedDateTime = replyMessage.ModifiedTime
            };
        }
    }
}
