/*
 * Contract that resolves a string key to a value of type T.
 */
namespace Data.Processor.TeamChat.Slack
{
    public interface IResolver<T>
    {
        T Resolve(string key);
    }
}
