// Stand-in for Amib.Threading.WorkItemPriority (SmartThreadPool): the priority a work item is queued with.
namespace Amib.Threading
{
    public enum WorkItemPriority
    {
        Normal
    }
}
