/*
 * Renders a user mention as an at tag. Its text is the display name from the base converter's
 * GetDestDisplayName, and its id is the user ID, or "0" when that ID is null.
 */
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class UserElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<UserElement>
    {
        public IResolver<User> UserResolver { get; set; }

        public HtmlTag Convert(UserElement obj)
        {
            return HtmlTag.At(this.GetDestDisplayName(obj.UserId), obj.UserId ?? "0");
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is UserElement, "Input should be UserElement");

            return this.Convert(obj as UserElement);
        }
    }
}
