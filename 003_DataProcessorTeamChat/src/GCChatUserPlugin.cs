/*
 * Resolves the scope user for a chat migration from Google Chat to Teams. AfterValidate sets up
 * the shared source user mapping for the pass's role. On the destination pass it then maps the
 * source top-level id. A mapped user other than the configured destination user becomes a conflict
 * error, and any success also records the top-level id pair. A failed mapping replaces the
 * validation result with an error code chosen from its message key. BeforeWrite then writes a
 * Google Chat user as the cached destination chat user.
 */
using System;
using Data.Processor.Plugin;
using Data.Wrapper;
using Data.Wrapper.GoogleChat;
using Data.Wrapper.Teams;
using Data.Wrapper.TeamChat;
using Util.Graph;

namespace Data.Processor.TeamChat
{
    internal class GCChatUserPlugin : TCChatUserPlugin
    {
        public override void AfterValidate(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate || !(pluginContext is TCPluginContext tcPluginCtx))
            {
                return;
            }

            // Only a successful validation result is inspected; a failed one is left as it is.
            if (!(pluginContext.OriginalDataObject is OperationResponse oResponse) || oResponse.Result != OperationResult.Success)
            {
                return;
            }
            var service = pluginContext.DataService;
            var tcService = service as TCService;
            var cache = tcService?.Cache;
            // The mapping instance is set up with this pass's cache; only the destination pass,
            // with both caches set up, checks the top-level mapping.
            UserMappingHandler.SrcUserMappingInstance.SetUp(tcPluginCtx.TCService.Cache, pluginContext.DataService.DataRole);
            if (pluginContext.DataService.DataRole != DataRole.Destination)
            {
                return;
            }

            var mappedUser =
                UserMappingHandler.SrcUserMappingInstance.GetTargetMappingUser<TCErrorCode>(ReportCenter
                                                                                                .SourceTopLevelId, false);
            // Any result other than Fail is treated as a mapped user, and its DataObject is read
            // directly.
            if (mappedUser.Result != OperationResult.Fail)
            {
                // if user mapping success and the user mapping destination is different with the destination that configed in migration center, report the error
                if (!string.Equals(TCGlobalCache.DestinationUserId, mappedUser.DataObject.Id, StringComparison.OrdinalIgnoreCase))
                {
                    pluginContext.OriginalDataObject = new OperationResponse(ErrorCodeCenter.ScopeUserMappingConflict);
                }

                // The top-level ids are recorded even after a conflict, and the destination side
                // is always the configured destination user. The pair is added to
                // SrcToDstIdMapping, or overwritten there, only when a source id exists.
                ReportCenter.DestinationTopLevelId = TCGlobalCache.DestinationUserId;
                if (!string.IsNullOrEmpty(ReportCenter.SourceTopLevelId))
                    ReportCenter.SrcToDstIdMapping.AddOrUpdate(ReportCenter.SourceTopLevelId, TCGlobalCache.DestinationUserId, (key, oldValue) => TCGlobalCache.DestinationUserId);
            }
            else
            {
                // The failed mapping response itself becomes the result unless its message key
                // matches one of the keys below. A match swaps in a specific error code on an
                // empty GCUser, and the first matching key wins. For example, a key containing
                // "TC_SourceMemberNotFound" gives ScopeUserNotFound.
                pluginContext.OriginalDataObject = mappedUser;
                if (mappedUser.MessageKey != null && mappedUser.MessageKey.Contains("TC_MatchMultipleUser"))
                {
                    pluginContext.OriginalDataObject = new OperationResponse<GCUser>(new GCUser(),
                        ErrorCodeCenter.MatchMultipleChatUser);
                }
                else if (mappedUser.MessageKey != null && mappedUser.MessageKey.Contains("TC_SourceMemberNotFound"))
                {
                    pluginContext.OriginalDataObject =
                        new OperationResponse<GCUser>(new GCUser(), ErrorCodeCenter.ScopeUserNotFound);
                }
                else if (mappedUser.MessageKey != null && mappedUser.MessageKey.Contains("UserNotExist"))
                {
                    pluginContext.OriginalDataObject =
                        new OperationResponse<GCUser>(new GCUser(), ErrorCodeCenter.ScopeUserMappingFailed);
                }

            }
        }

        public override void BeforeWrite(DataPluginContext pluginContext)
        {
            if (pluginContext.IsTerminate)
            {
                return;
            }

            if (!(pluginContext is TCPluginContext tcPluginCtx))
            {
                return;
            }

            // Only a user read from the Google Chat service is redirected.
            if (!(tcPluginCtx.OriginalDataObject is GCUser gmUser) || !(gmUser.DataService is GCService))
            {
                return;
            }
            // The cached destination chat user is written in place of the source user, with the
            // source user attached as its original object.
            tcPluginCtx.TCService.Cache.ChatUser.OriginalObject = gmUser;
            tcPluginCtx.AfterDataObject                         = tcPluginCtx.TCService.Cache.ChatUser;
        }
    }
}
