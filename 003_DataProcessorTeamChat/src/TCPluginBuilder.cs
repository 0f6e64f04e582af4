/*
 * Chooses the plugin set for a copy job by its source provider and creates the context those
 * plugins receive. The provider string is compared with the names of the Teams, Slack and
 * GoogleChat enum values; any other provider yields an empty list. Only the Teams set includes the
 * OneDrive and pinned-message plugins. TCChatUserPlugin appears in both the Teams and Slack sets,
 * and TCCachePlugin and TCHtmlChatPlugin appear in all three. BuildPluginContext always returns a
 * TCPluginContext, which is the type the team chat plugins cast or parse their context to.
 */
using System.Collections.Generic;
using Data.Processor.Message;
using Data.Processor.Plugin;
using Data.Processor.TeamChat.GoogleChat;
using Data.Processor.TeamChat.Slack;
using Data.Wrapper;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat
{
    public class TCPluginBuilder : CommonPluginBuilder
    {
        /// <summary>
        /// Filled in by Build from the inherited message. If that message is not a
        /// CopyRequestMessage, it stays null and the provider check below throws.
        /// </summary>
        private CopyRequestMessage messageBase;
        public override IEnumerable<DataPlugin> Build()
        {
            messageBase = message as CopyRequestMessage;
            List<DataPlugin> plugins = new List<DataPlugin>();

            // The comparison is an exact, case-sensitive match against the enum name.
            if (messageBase.SourceProvider.Provider == DataProviderType.Teams.ToString())
            {
                plugins.Add(new TCReportPlugin());
                plugins.Add(new TCChatMemberPlugin());
                plugins.Add(new TCChatPlugin());
                plugins.Add(new TCChatTabsPlugin());
                plugins.Add(new TCMessagesPlugin());
                plugins.Add(new TCCachePlugin());
                plugins.Add(new TCChatUserPlugin());
                // The OneDrive plugin receives the copy request so it can inspect the job ID.
                plugins.Add(new TCOneDrivePlugin(messageBase));
                plugins.Add(new TCMessageHtmlPlugin());
                plugins.Add(new TCHtmlChatPlugin());
                plugins.Add(new TCPinnedMessagesPlugin());
            }
            else if (messageBase.SourceProvider.Provider == DataProviderType.Slack.ToString())
            {
                plugins.Add(new SCReportPlugin());
                plugins.Add(new TCChatUserPlugin());
                plugins.Add(new SCChatFilesPlugin());
                plugins.Add(new SCChatPlugin());
                plugins.Add(new SCMessagePlugin());
                plugins.Add(new SCMessageHTMLPlugin());
                plugins.Add(new SCChatMemberPlugin());
                plugins.Add(new TCCachePlugin());
                plugins.Add(new TCHtmlChatPlugin());
            }
            else if (messageBase.SourceProvider.Provider == DataProviderType.GoogleChat.ToString())
            {
                plugins.Add(new GCReportPlugin());
                plugins.Add(new GCChatUserPlugin());
                plugins.Add(new GCChatPlugin());
                plugins.Add(new GCChatFilesPlugin());
                plugins.Add(new GCMessagePlugin());
                plugins.Add(new GCMessageHtmlPlugin());
                plugins.Add(new GCChatMemberPlugin());
                plugins.Add(new TCCachePlugin());
                plugins.Add(new TCHtmlChatPlugin());
            }
            return plugins;
        }

        /// <summary>
        /// Creates a fresh context carrying the builder parameters, the data service and the parent
        /// container that plugins read as their chat.
        /// </summary>
        public override DataPluginContext BuildPluginContext(DataService dataService, DataContainer parent, Dictionary<string, object> builderParams)
        {
            return new TCPluginContext { OperateParams = builderParams, DataService = dataService, Parent = parent };
        }
    }
}
