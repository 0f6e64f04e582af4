/*
 * Turns conversation items into Graph-style root messages with an HTML body, for both topic
 * starters and replies. Both methods render the author header through ToChatString and copy
 * mentions, attachment values and hosted contents into new lists. Only the topic method adds an
 * encoded subject heading to the body.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Data.Wrapper;
using Util.Graph;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat
{
    public class ClassicMapper : BaseMapper
    {
        public ClassicMapper(TCService service, TCChat tcChat) : base(service, tcChat)
        {
        }

        public override RootMessage GenerateRootMeesage(ConversationItem conversation)
        {
            // Only ConversationTopic items yield a subject; any other item gets an empty one, so
            // no heading is added.
            string subject = conversation is ConversationTopic ? (conversation as ConversationTopic)?.Subject : string.Empty;
            // Deleted items get TCConstant.DeletedTopicMessageFormat instead of the formatted
            // chat; for other items the format ends with a token that the next line replaces.
            string chat = conversation.IsDeleted ? TCConstant.DeletedTopicMessageFormat : conversation.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>9863DC00-1585-4BBC-AE47-B61CC6DB18BE", true, false);
            // The subject is HTML-encoded before it goes into the div, so markup in it shows as
            // text; an empty subject removes the token entirely.
            chat = chat.Replace("9863DC00-1585-4BBC-AE47-B61CC6DB18BE", string.IsNullOrEmpty(subject) ? "" : $"<div style=\"font-weight: 600;font-size: 1.8rem;\" dir=\"auto\">{WebUtility.HtmlEncode(subject)}</div>");
            // Subject is left null because the heading is carried inside the body, and a null or
            // empty Important falls back to "normal".
            return new RootMessage
            {
                Body = new MessageBody
                {
                    ContentType = "html",
                    Content = chat
                },
                Subject = null,
                Mentions = new List<GraphMention>(conversation.Mentions),
                Attachments = new List<GraphMessageAttachment>(conversation.Attachments.Values),
                HostedContents = new List<GraphHostedContent>(conversation.HostedContents),
                Importance = !string.IsNullOrEmpty(conversation.Important) ? conversation.Important : "normal"
            };
        }

        /// <summary>
        /// Built like the topic message but with no heading token and the final ToChatString flag
        /// set to true.
        /// </summary>
        public override RootMessage GenerateReplyRootMeesage(ConversationItem replyMessage)
        {
            return new RootMessage
            {
                Body = new MessageBody
                {
                    ContentType = "html",
                    Content = replyMessage.IsDeleted ? TCConstant.DeletedTopicMessageFormat : replyMessage.ToChatString("<span style=\"font-size: 1.2rem;\"><b>{0}</b><span style=\"margin-left: 1rem;\">{1}</span></span><br/>", true, true)
                },
                Mentions = new List<GraphMention>(replyMessage.Mentions),
                Attachments = new List<GraphMessageAttachment>(replyMessage.Attachments.Values),
                HostedContents = new List<GraphHostedContent>(replyMessage.HostedContents),
                Importance = !string.IsNullOrEmpty(replyMessage.Important) ? replyMessage.Important : "normal"
            };
        }
    }
}
