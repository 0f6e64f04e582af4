/*
 * Renders a huddle thread message as one HTML div. The block content goes in first, or the plain
 * message text as markdown when there are no blocks. The HTML of a single email file follows, then
 * any broadcast message, all appended in that order to one builder. The MessageBase overload
 * checks the runtime type and hands off to the typed overload. Section and context blocks have
 * their leading bare div replaced with a styled one, so the first block gets different spacing
 * from later ones.
 */
using Data.Processor.TeamChat.Slack;
using System;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.ConvertEngineSlack.Slack.HtmlConverter
{
    public class HuddleThreadMessageHtmlConverter : BaseAttributeConverter, IHtmlConverter<MessageBase>, IHtmlConverter<HuddleThreadMessage>
    {
        public IResolver<User> UserResolver { get; set; }

        public HtmlTag Convert(MessageBase obj)
        {
            // The as-cast below yields null for any other message type, so this check comes before
            // the forward.
            CodeContract.Require(obj is HuddleThreadMessage, "Input object should be Message.");
            return Convert(obj as HuddleThreadMessage);
        }

        public HtmlTag Convert(HuddleThreadMessage obj)
        {
            HtmlTag tag = HtmlTag.Div("");
            var message = new StringBuilder();
            string emailText = "";
            // The email HTML is taken only when there is exactly one file and its mode is email.
            // It is built here but appended after the block content.
            if (obj.Files?.Count == 1 && obj.Files[0].Mode.Eq("email"))
            {
                emailText = obj.Files[0].ToHtml();
            }
            if (obj.Blocks?.Count > 0)
            {
                // This stays true only for the first block of any type. If the first block is a
                // context block, a later section block gets the top margin.
                var isHeader = true;
                foreach (var blockBase in obj.Blocks)
                {
                    var outHtml = blockBase?.ToHtml(SlackService);
                    var divPrefix = string.Empty;
                    if (blockBase is SectionBlock)
                    {
                        if (isHeader)
                            divPrefix = $"<div style=\"margin-bottom: 4px;\">";
                        else
                            divPrefix = $"<div style=\"margin-top: 8px;margin-bottom: 4px;\">";
                    }
                    else if (blockBase is ContextBlock)
                    {
                        divPrefix = $"<div style=\"margin-top: 4px;margin-bottom: 4px;\">";
                    }

                    // Substring(5) drops the five characters of "<div>" and keeps the rest. For
                    // example, "<div>hi</div>" becomes the styled opening tag followed by
                    // "hi</div>". Output that does not start with exactly "<div>" is appended
                    // unchanged.
                    if (!string.IsNullOrEmpty(divPrefix) && !string.IsNullOrEmpty(outHtml) && outHtml.StartsWith("<div>"))
                    {
                        outHtml = $"{divPrefix}{outHtml.Substring(5)}";
                    }
                    message.Append(outHtml);
                    isHeader = false;
                }
            }
            else
            {
                // With no blocks, the raw text is wrapped as mrkdwn so it goes through the same
                // markdown rendering as section text.
                message.Append(new MarkdownText() { Text = obj.Text, Type = "mrkdwn" }?.ToHtml(SlackService));
            }
            message.Append(emailText);
            // A null broadcast message gives a null string, which StringBuilder.Append adds as
            // nothing.
            message.Append(obj.ThreadBroadcastMessage?.ToHtml(SlackService));

            tag.Value = message.ToString();
            return tag;
        }
    }
}
