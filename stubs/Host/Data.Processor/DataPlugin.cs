// Stand-in for the job engine's plug-in base and hook context (DataPlugin, DataPluginContext, ContextExtension).
using System.Collections.Generic;
using Data.Wrapper;
using RalmeNo.GCommon;

namespace Data.Processor
{
    public class ContextExtension
    {
    }

    public class DataPluginContext
    {
        public object OriginalDataObject { get; set; }

        public object AfterDataObject { get; set; }

        public bool IsTerminate { get; set; }

        public DataService DataService { get; set; }

        public Dictionary<string, object> OperateParams { get; set; }

        public virtual ContextExtension ContextExtension { get; set; }
    }

    public abstract class DataPlugin
    {
        protected static readonly AveLogger logger = AveLogger.GetInstance(typeof(DataPlugin));

        protected DataPlugin()
        {
        }

        public virtual void Initialize(DataPluginContext pluginContext)
        {
        }

        public virtual void BeforeValidate(DataPluginContext pluginContext)
        {
        }

        public virtual void AfterValidate(DataPluginContext pluginContext)
        {
        }

        public virtual void AfterRead(DataPluginContext pluginContext)
        {
        }

        public virtual void BeforeWrite(DataPluginContext pluginContext)
        {
        }

        public virtual void AfterWrite(DataPluginContext pluginContext)
        {
        }

        public virtual void AfterDelete(DataPluginContext pluginContext)
        {
        }

        public virtual void Completed(DataPluginContext pluginContext)
        {
        }
    }
}
