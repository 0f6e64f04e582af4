/*
 * Contract for asynchronously mapping one batch of data items to another; GCMessagePlugin waits on
 * its result.
 */
using Data.Wrapper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Data.Processor.TeamChat
{
    public interface IMapper
    {
        Task<IEnumerable<DataItem>> Map(IEnumerable<DataItem> dataItems);
    }
}
