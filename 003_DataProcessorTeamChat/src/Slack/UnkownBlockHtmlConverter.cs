/*
 * Fallback for blocks with no dedicated converter: the block is serialized to JSON with Newtonsoft
 * and placed in a div as is, so its raw data still appears in the output.
 */
using System;
using Util.SlackOfflineAPI.Objects;
using Json = Newtonsoft.Json.JsonConvert;

namespace Data.Processor.TeamChat.Slack
{
    class UnkownBlockHtmlConverter : BaseAttributeConverter, IHtmlConverter<Block>, IHtmlConverter<UnkownBlock>
    {
        public HtmlTag Convert(UnkownBlock obj)
        {
            return HtmlTag.Div(Json.SerializeObject(obj));
        }

        public HtmlTag Convert(Block obj)
        {
            CodeContract.Require(obj is UnkownBlock, "Input should be UnKownBlock");

            return Convert(obj as UnkownBlock);
        }
    }
}
