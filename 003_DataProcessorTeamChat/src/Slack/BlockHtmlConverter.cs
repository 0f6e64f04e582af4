using System;
using System.Collections.Generic;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class BlockHtmlConverter : IHtmlConverter<Block>
    {
        public static BlockHtmlConverter Instance(Data.Wrapper.SlackChat.SCService slackService)
        {
            _scService = slackService;
            return new BlockHtmlConverter(slackService);
        }

        private Dictionary<string, IHtmlConverter<Block>> _blockConverters = new Dictionary<string, IHtmlConverter<Block>>();

        public BlockHtmlConverter() : this(_scService)
        {
        }

        private BlockHtmlConverter(Data.Wrapper.SlackChat.SCService slackService)
        {
            _blockConverters = new Dictionary<string, IHtmlConverter<Block>>(StringComparer.OrdinalIgnoreCase)
            {
                { "actions", new ActionsBlockHtmlConverter(){ SlackService = slackService} },
                { "context", new ContextBlockHtmlConverter(){ SlackService = slackService} },
                { "divider", new DividerBlockHtmlConverter(){ SlackService = slackService} },
                { "file", new FileBlockHtmlConverter(){ SlackService = slackService} },
                { "header", new HeaderBlockHtmlConverter(){ SlackService = slackService} },
                { "image", new ImageBlockHtmlConverter(){SlackService = slackService} },
                { "input", new InputBlockHtmlConverter(){ SlackService = slackService} },
                { "rich_text", new RichTextBlockHtmlConverter(){ SlackService = slackService} },
                { "section", new SectionBlockHtmlConverter(){ SlackService = slackService} },
                { UnknownType, new UnkownBlockHtmlConverter(){ SlackService = slackService} }
            };
        }

        public HtmlTag Convert(Block block)
        {
            IHtmlConverter<Block> converter = null;
            if (block.Type == null || !_blockConverters.TryGetValue(block.Type, out converter))
            {
                converter = _blockConverters[UnknownType];
            }

            return converter?.Convert(block);
        }
        private static Data.Wrapper.SlackChat.SCService _scService;
        private const string UnknownType = "UNSUPPORTEDBLOCK";

    }

        public static class BlockHtmlExtension {
      public static string ToHtml(this Block block,Data.Wrapper.SlackChat.SCService slackService) {
            HtmlTag tag = BlockHtmlConverter.Instance(slackService).Convert(block);
            return tag.StartTag + tag.Value + tag.EndTag;
        }
    }
}
