/*
 * Maps conversation items into outgoing messages in two shapes, RootMessage and GraphMessage, each
 * with a topic variant and a reply variant. Topic variants render the body from a format ending in
 * a fixed marker string, then replace the marker with a title div, or with nothing when there is
 * no subject, so the title sits below the sender line. Deleted items use the shared deleted-topic
 * text instead. Mentions, attachments and importance are copied from the item, and the topic
 * RootMessage also gathers the replies' hosted contents.
 */
using Data.Wrapper.SlackChat;
using Data.Wrapper.TeamChat;
using Data.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Graph;
using Formatting = Newtonsoft.Json.Formatting;

namespace Data.Processor.TeamChat.Slack
{
    public class SCMapper : SCBaseMapper
    {
        public SCMapper(TCService service, SCChat scChat) : base(service, scChat)
        {

        }

        public override RootMessage GenerateRootMessage(ConversationItem conversation)
        {
            // Only a ConversationTopic carries a subject; any other item gets an empty title and
            // so no title div.
            string title = conversation is ConversationTopic ? (conversation as ConversationTopic)?.Subject : string.Empty;
            string htmlTopic = conversation.IsDeleted ? SCConstant.DeletedTopicMessageFormat : conversation.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>9863DC00-1585-4BBC-AE47-B61CC6DB18BE", true, false);
            // A deleted item's text holds no marker, so this replace leaves it unchanged.
            htmlTopic = htmlTopic.Replace("9863DC00-1585-4BBC-AE47-B61CC6DB18BE", string.IsNullOrEmpty(title) ? "" : $"<div style=\"font-weight: 600;font-size: 1.8rem;\" dir=\"auto\">{title}</div>");
            // Starts from the topic's own hosted contents and then adds each reply content whose
            // TemporaryId is not yet present. With topic ids A and B and replies holding B and C,
            // the result is A, B, C; replies with null hosted contents are skipped.
            List<GraphHostedContent> graphHostedContents = new List<GraphHostedContent>(conversation.HostedContents);


            foreach (ConversationItem reply in conversation.Replies)
            {
                if (reply.HostedContents!= null)
                {
                    foreach (GraphHostedContent hContent in reply.HostedContents)
                    {
                        if(graphHostedContents.Any(h => h.TemporaryId == hContent.TemporaryId) == false)
                        {
                            graphHostedContents.Add(hContent);
                        }
                    }
                }
            }


            // Subject stays null because the title is carried in the body, and importance falls
            // back to 'normal' when the item's value is null or empty.
            return new RootMessage()
            {
                Body = new MessageBody() { ContentType = "html", Content = htmlTopic },
                Subject = null,
                Mentions = new List<GraphMention>(conversation.Mentions),
                Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                HostedContents = graphHostedContents,
                Importance = !string.IsNullOrEmpty(conversation.Important) ? conversation.Important : "normal"
            };
        }

        /// <summary>
        /// Replies use the same sender-line format without the title marker and carry only their
        /// own hosted contents.
        /// </summary>
        public override RootMessage GenerateReplyRootMessage(ConversationItem replyMessage)
        {
            string htmlReply = replyMessage.IsDeleted ? SCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>", true, true);

            return new RootMessage()
            {
                Body = new MessageBody() { ContentType = "html", Content = htmlReply },
                Mentions = new List<GraphMention>(replyMessage.Mentions),
                Attachments = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                HostedContents = new List<GraphHostedContent>(replyMessage.HostedContents),
                Importance = !string.IsNullOrEmpty(replyMessage.Important) ? replyMessage.Important : "normal"
            };
        }


        /// <summary>
        /// Builds the same topic body as GenerateRootMessage but returns a GraphMessage that also
        /// keeps the item's id, times and sender; no hosted contents are attached.
        /// </summary>
        public override Util.Graph.GraphMessage GenerateGraphMessage(Data.Wrapper.TeamChat.ConversationItem conversation)
        {
            string title = conversation is Data.Wrapper.TeamChat.ConversationTopic ? (conversation as Data.Wrapper.TeamChat.ConversationTopic)?.Subject : string.Empty;
            string htmlTopic = conversation.IsDeleted ? Data.Wrapper.SlackChat.SCConstant.DeletedTopicMessageFormat : conversation.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>9863DC00-1585-4BBC-AE47-B61CC6DB18BE", true, false);
            htmlTopic = htmlTopic.Replace("9863DC00-1585-4BBC-AE47-B61CC6DB18BE", string.IsNullOrEmpty(title) ? "" : $"<div style=\"font-weight: 600;font-size: 1.8rem;\" dir=\"auto\">{title}</div>");


            // Importance becomes high for any non-empty value and normal otherwise, unlike the
            // pass-through of the string used for RootMessage.
            Util.Graph.GraphMessage graphMessage = new GraphMessage()
            {
                Id = conversation.Id,
                Body = new Util.Graph.GraphMessageBody() { ContentType = "html", Content = htmlTopic },
                Subject = null,
                Mentions = new List<GraphMention>(conversation.Mentions),
                Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                Importance = !string.IsNullOrEmpty(conversation.Important) ? Util.Graph.MessageImportance.high : MessageImportance.normal,
                CreatedDateTime = conversation.PostedTime,
                LastEditedDateTime = conversation.ModifiedTime,
                From = new GraphIdentitySet()
                {
                    User = new GraphMessageIdentityForUser()
                    {
                        Id = conversation.PostedById,
                        DisplayName = conversation.PostedBy
                    }
                }
            };


            return graphMessage;
        }

        /// <summary>
        /// The reply GraphMessage sets the body, mentions, attachments, importance and times, but
        /// not Id or From.
        /// </summary>
        public override GraphMessage GenerateReplyGraphMessage(Data.Wrapper.TeamChat.ConversationItem replyMessage)
        {
            string htmlReply = replyMessage.IsDeleted ? Data.Wrapper.SlackChat.SCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>", true, true);

            return new GraphMessage()
            {
                Body = new Util.Graph.GraphMessageBody() { ContentType = "html", Content = htmlReply },
                Mentions = new List<GraphMention>(replyMessage.Mentions),
                Attachments = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                Importance = !string.IsNullOrEmpty(replyMessage.Important) ? Util.Graph.MessageImportance.high : Util.Graph.MessageImportance.normal,
                CreatedDateTime = replyMessage.PostedTime,
                LastEditedDateTime = replyMessage.ModifiedTime
            };
        }


    }
}
