/*
 * Extends IResult with the Operation that was carried out.
 */
namespace Data.Processor.TeamChat.Slack
{
    public interface IOperationResult:IResult
    {
        Operation Operation { get; }
    }
}
