/*
 * Runs a source-side analysis of a team chat data source and streams one summary per data type.
 * Analyze builds a settings dictionary from the data source properties plus selected policy
 * values. It hands that dictionary to a service created by TCFactory, validates it, and then
 * groups the analyzed items by DataType. Each group becomes an AnalyzeObjectTypeEntity that
 * carries the provider, the type and the item count.
 */
using Data.Processor.Message;
using Data.Processor.Utility;
using Data.Wrapper;
using Data.Wrapper.Teams;
using Data.Processor.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Data.Wrapper.TeamChat;

namespace Data.Processor.TeamChat
{
    public class TCAnalyzeService : AbstractAnalyzeService
    {
        protected AnalyzeRequestMessage Message;

        public TCAnalyzeService(IJobProgressTrigger jobProgressTrigger, CancellationTokenSource cancellationTokenSource) : base(jobProgressTrigger, cancellationTokenSource)
        {
        }

        public override async IAsyncEnumerable<object> Analyze(AnalyzeRequestMessage message)
        {
            // Kept on the instance so that the per-group loop below reads the provider from the
            // same request.
            this.Message = message;

            // This is a copy, so adding keys below leaves message.DataSource.Properties unchanged;
            // Add throws ArgumentException if the data source already holds DataRole or any of the
            // copied policy keys.
            Dictionary<string, object> globalCustomSetting = new Dictionary<string, object>(message.DataSource.Properties);
            globalCustomSetting.Add(CommonSchema.DataRole, DataRole.Source);
            // Each optional policy setting is forwarded only when present, so the service sees no
            // key at all rather than a null value.
            if (message.Policy.Properties.TryGetValue(SettingSchema.CustomizedUserAgent, out object val))
            {
                globalCustomSetting.Add(SettingSchema.CustomizedUserAgent, val);
            }
            if (message.Policy.Properties.TryGetValue(TCSettingSchema.SourceCustomDelegateAppId, out object appId))
            {
                globalCustomSetting.Add(TCSettingSchema.SourceCustomDelegateAppId, appId);
            }
            if (message.Policy.Properties.TryGetValue(TCSettingSchema.AdditionalAzureApplicationIdsForDestination, out object appIdsForDestination))
            {
                globalCustomSetting.Add(TCSettingSchema.AdditionalAzureApplicationIdsForDestination, appIdsForDestination);
            }
            if (message.Policy.Properties.TryGetValue(TCSettingSchema.AdditionalAzureApplicationIdsForSource, out object appIdsForSource))
            {
                globalCustomSetting.Add(TCSettingSchema.AdditionalAzureApplicationIdsForSource, appIdsForSource);
            }

            DataProviderFactory factory = new TCFactory();
            var serviceDescriptor = factory.CreateServiceDescriptor(globalCustomSetting);
            var service = factory.CreateService(serviceDescriptor);
            service.ConfigFor(cancellationToken);

            var result = service.Validate(globalCustomSetting);
            // A failed validation stops the analysis before any item is read and surfaces the
            // validation response through OperationResponseException.
            if (result.Result.Result != OperationResult.Success)
            {
                throw new OperationResponseException(result.Result);
            }
            // Items that are not DataItem are dropped before grouping.
            var results = service.Analyze(globalCustomSetting).OfType<DataItem>();

            await foreach (var typeGroup in results.GroupBy(sub => sub.DataType))
            {
                // TotalSize stays 0 and only the count is reported; for example, three items of
                // one DataType and two of another yield two entities, with counts 3 and 2.
                AnalyzeObjectTypeEntity analyzeObjectTypeEntity = new AnalyzeObjectTypeEntity
                {
                    Provider = this.Message.DataSource.Provider,
                    Type = typeGroup.Key,
                    TotalSize = 0,
                    TotalCount = typeGroup.Count()
                };

                yield return analyzeObjectTypeEntity;
            }
        }
    }
}
