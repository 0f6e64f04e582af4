/*
 * Prepares and flushes the shared chat caches around a migration pass. After validation on the
 * destination role, it resets the report center's message state and loads each stored page
 * mapping's sync token into the chat migration histories. On the source role it loads the
 * source-to-destination id mapping. On either role it registers the policy's URL replacements. On
 * completion of the source role it flushes the report center.
 */
using System;
using System.Collections.Generic;
using RalmeNo.GCommon.Utility;
using Data.Processor.Plugin;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using Util.ChatUtil;

namespace Data.Processor.TeamChat
{
    public class TCCachePlugin : DataPlugin
    {
        public override void AfterValidate(DataPluginContext pluginContext)
        {
            if (pluginContext is TCPluginContext tmPluginCtx && tmPluginCtx.IsTerminate == false)
            {
                if (tmPluginCtx.TCService.DataRole == DataRole.Dest && tmPluginCtx.TCService.ReportCenter is TCReportCenter reportCenter)
                {
                    reportCenter.ResetMessageMigrateState();
                    var chatMessageHtmlMappings = ReportCenter.Instance.Database.LoadAll<ChatMessageHtmlMappingEntity>();

                    // Each stored row updates an existing history's last HTML migrate time, or
                    // adds a new history for its source id; both are set in UTC. A null load
                    // result is skipped.
                    chatMessageHtmlMappings?.ForEachChat(r =>
                    {
                        if (CommonCache.ChatMigrationHistories.TryGetValue(r.SrcId, out var history))
                        {
                            history.LastHtmlMigrateDateTime = r.ChatHtmlSyncToken.ToUniversalTime();
                        }
                        else
                        {
                            CommonCache.ChatMigrationHistories.TryAdd(r.SrcId, new ChatMigrationHistory(r.SrcId)
                            {
                                LastHtmlMigrateDateTime = r.ChatHtmlSyncToken.ToUniversalTime()
                            });
                        }
                    });
                }

                if (tmPluginCtx.TCService.DataRole == DataRole.Src)
                {
                    LoadIdMappingCache(tmPluginCtx);
                }
                LoadUrlMapping();
            }
        }

        private static void LoadIdMappingCache(TCPluginContext tmPluginCtx)
        {
            try
            {
                if (tmPluginCtx.TCService.ReportCenter is TCReportCenter reportCenter)
                {
                    // TryAdd keeps an id that is already present, so the first mapping loaded for
                    // a source id wins. Any failure is logged and the pass continues without the
                    // mapping.
                    reportCenter.HtmlChatMappingDBCache.ForEachChat(x => { TMSingleBase<TCMappingCache>.Instance.SrcToDstIdMapping.TryAdd(x.SrcId, x.DestId); });
                }
            }
            catch (Exception e)
            {
                logger.Error($"Load id mapping cache failed detail:{e}");
            }
        }

        private void LoadUrlMapping()
        {
            // The copy request is parsed from the resolved migration message, and replacements are
            // added only when the policy lists URL mapping items.
            var copyRequest =
                Resolver.Default.Resolve<RalmeNo.Adonis.Migration.Contract.Object.MigrationMessage>().sassMassage.ParseObject<Data.Processor.Message.CopyRequestMessage>();
            if (copyRequest.Policy.UrlMapping?.Items != null)
            {
                copyRequest.Policy.UrlMapping.Items.ForEach(x =>
                {
                    var source = new UrlReplaceItem(x.SourceValue);
                    var destination = new UrlReplaceItem(x.DestinationValue);

                    // Each source and destination value pair is registered with the shared
                    // ReplaceManager.
                    TMSingleBase<ReplaceManager>.Instance.AddReplaceMapping(source, destination);
                });
            }
        }

        public override void Completed(DataPluginContext pluginContext)
        {
            // Only the source role flushes, and only when its report center is a TCReportCenter.
            if (pluginContext is TCPluginContext tmPluginCtx && tmPluginCtx.TCService.DataRole == DataRole.Src)
            {
                (tmPluginCtx.TCService.ReportCenter as TCReportCenter)?.Flush();
            }
        }
    }
}
