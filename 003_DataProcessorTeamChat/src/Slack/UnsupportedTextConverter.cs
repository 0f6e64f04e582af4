/*
 * Renders TextBase and UnknownText objects as a div that contains the object serialized to JSON
 * with Json.NET.
 */
using System;
using Util.SlackOfflineAPI.Objects;
using Newtonsoft.Json;

namespace Data.Processor.TeamChat.Slack
{
    class UnsupportedTextConverter : IHtmlConverter<TextBase>, IHtmlConverter<UnknownText>
    {
        public HtmlTag Convert(TextBase obj)
        {
            return HtmlTag.Div(JsonConvert.SerializeObject(obj));
        }
        public HtmlTag Convert(UnknownText obj)
        {
            return HtmlTag.Div(JsonConvert.SerializeObject(obj));
        }
    }
}
