/*
 * Dispatches each Slack block to a per-type converter chosen by its type string and renders it to
 * HTML. A single cached instance is shared, and it is rebuilt whenever a different Slack service
 * is requested, because each per-type converter copies the service when the dispatcher is
 * constructed. The ToHtml extension renders a block through that cached instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    public class BlockHtmlConverter : IHtmlConverter<Block>
    {
        private static readonly object _instanceLock = new object();

        private static BlockHtmlConverter _current;

        public static BlockHtmlConverter Instance(Data.Wrapper.SlackChat.SCService slackService)
        {
            lock (_instanceLock)
            {
                // This is a reference comparison, so passing a different service object rebuilds
                // all per-type converters.
                if (_current == null || _scService != slackService)
                {
                    // The static service must be assigned before the constructor runs, because the
                    // constructor reads it into every per-type converter.
                    _scService = slackService;
                    _current = new BlockHtmlConverter();
                }
                return _current;
            }
        }

        private Dictionary<string, IHtmlConverter<Block>> _blockConverters = new Dictionary<string, IHtmlConverter<Block>>();

        public BlockHtmlConverter()
        {
            // Lookup ignores case, so 'Section' and 'section' reach the same converter; the last
            // entry is the fallback for unrecognised types.
            _blockConverters = new Dictionary<string, IHtmlConverter<Block>>(StringComparer.OrdinalIgnoreCase)
            {
                { "actions", new ActionsBlockHtmlConverter(){ SlackService = _scService} },
                { "context", new ContextBlockHtmlConverter(){ SlackService = _scService} },
                { "divider", new DividerBlockHtmlConverter(){ SlackService = _scService} },
                { "file", new FileBlockHtmlConverter(){ SlackService = _scService} },
                { "header", new HeaderBlockHtmlConverter(){ SlackService = _scService} },
                { "image", new ImageBlockHtmlConverter(){SlackService = _scService} },
                { "input", new InputBlockHtmlConverter(){ SlackService = _scService} },
                { "rich_text", new RichTextBlockHtmlConverter(){ SlackService = _scService} },
                { "section", new SectionBlockHtmlConverter(){ SlackService = _scService} },
                { UnknownType, new UnkownBlockHtmlConverter(){ SlackService = _scService} }
            };
        }

        public HtmlTag Convert(Block block)
        {
            IHtmlConverter<Block> converter = null;
            // A null type, or one with no entry such as 'video', falls back to the
            // unsupported-block converter, which then requires the block to be an UnkownBlock.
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
            // String concatenation treats null parts as empty, so a tag with no start or end tag
            // yields just its value.
            return tag.StartTag + tag.Value + tag.EndTag;
        }
    }
}
