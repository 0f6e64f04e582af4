/*
 * Holds the team chat state shared by the plugins. It exposes the data service as TCService, which
 * is null for any other service type. It derives the current item level from the data object and
 * creates the context extension on first use, tagged with that level.
 */
using Data.Wrapper;
using Data.Wrapper.TeamChat;
using System.Collections.Generic;
using System.Linq;

namespace Data.Processor.TeamChat
{
    public class TCPluginContext : DataPluginContext
    {
        private ContextExtension tcPluginContextExtension;
        public TCService TCService => DataService as TCService;

        public override ContextExtension ContextExtension
        {
            get
            {
                if (tcPluginContextExtension == null)
                {
                    // The extension captures TCDataType on first read; a later change to
                    // OriginalDataObject does not update it unless the extension is set again.
                    tcPluginContextExtension = new TCPluginContextExtension { CurrentItemsType = TCDataType };
                }
                return tcPluginContextExtension;
            }
            set
            {
                tcPluginContextExtension = value;
            }
        }

        /// <summary>
        /// The level comes from a single DataObject or from the first element of a DataObject
        /// sequence. A null object or any other type gives Tenant. For example, a list whose first
        /// item has DataType equal to Msg reads as Msg.
        /// </summary>
        public TCObjectLevel TCDataType
        {
            get
            {
                TCObjectLevel tcDataType = TCObjectLevel.Tenant;
                if (OriginalDataObject != null)
                {
                    if (OriginalDataObject is DataObject)
                    {
                        tcDataType = (TCObjectLevel)(OriginalDataObject as DataObject)?.DataType;
                    }
                    else if (OriginalDataObject is IEnumerable<DataObject>)
                    {
                        // An empty sequence yields null here, and Tenant is then kept.
                        int? type = (OriginalDataObject as IEnumerable<DataObject>)?.FirstOrDefault()?.DataType;
                        tcDataType = type.HasValue ? (TCObjectLevel)type.Value : TCObjectLevel.Tenant;
                    }
                }
                return tcDataType;
            }
        }

        /// <summary>
        /// Set by the plugin builder; plugins treat it as the chat that owns the current items.
        /// </summary>
        public DataContainer Parent { get; set; }
    }
}
