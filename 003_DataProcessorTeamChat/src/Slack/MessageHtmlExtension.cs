namespace Data.Processor.TeamChat.Slack
{
    using System;
    using Data.Wrapper.SlackChat;
    using Util.SlackOfflineAPI;
    using Util.SlackOfflineAPI.Objects;

    /// <summary>
    /// Defines the <see cref="MessageHtmlExtension" />.
    /// </summary>
    public static class MessageHtmlExtension
    {
        /// <summary>
        /// The ToHtml.
        /// </summary>
        /// <param name="msg">The msg<see cref="MessageBase"/>.</param>
        /// <param name="scService">The scService<see cref="SCService" />.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ToHtml(this MessageBase msg, SCService scService)
        {
            // Uses the shared converter for this service. Passing a different service rebuilds it.
            var tag = MessageHtmlConverter.Instance(scService).Convert(msg);
            if (tag != null)
            {
                return tag.StartTag + tag.Value + tag.EndTag;
            }

            // A null tag becomes an exception, so this method never returns null.
            throw new Exception("Slack message convert failed.");
        }
    }
}
