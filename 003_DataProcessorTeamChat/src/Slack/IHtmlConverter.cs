/*
 * Contract for converting an object of type T into an HtmlTag.
 */
namespace Data.Processor.TeamChat.Slack
{
    public interface IHtmlConverter<T>
    {
        HtmlTag Convert(T obj);
    }
}
