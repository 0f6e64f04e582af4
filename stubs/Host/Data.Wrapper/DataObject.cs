// Stand-in for the wrapper core's data objects (Data.Wrapper.DataObject, DataItem, DataContainer).
using System;
using Newtonsoft.Json;

namespace Data.Wrapper
{
    public class DataObject
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string FullPath { get; set; }

        public virtual string FullPathForReport
        {
            get { return string.IsNullOrEmpty(FullPath) ? Name : FullPath; }
        }

        public int DataType { get; set; }

        public ActionType ActionType { get; set; }

        public int Status { get; set; }

        [JsonIgnore]
        public DataObject OriginalObject { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name ?? DisplayName, Id);
        }
    }

    public class DataItem : DataObject
    {
        public string UniqueId { get; set; }

        [JsonIgnore]
        public DataService DataService { get; set; }
    }

    public class DataContainer : DataItem
    {
    }
}
