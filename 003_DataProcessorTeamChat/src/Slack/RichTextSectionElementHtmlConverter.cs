/*
 * Renders a rich-text section as a span holding the joined HTML of its child elements, with no
 * wrapper markup of its own. Before a code-styled TextElement is rendered, its Style flags mark it
 * as the start, middle or end of a run of adjacent code-styled text elements. The text converter
 * uses these flags to join the borders of the run into one box.
 */
using System.Text;
using Util.SlackOfflineAPI.Objects;

namespace Data.Processor.TeamChat.Slack
{
    internal class RichTextSectionElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<RichTextSectionElement>
    {
        public HtmlTag Convert(RichTextSectionElement obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            // When Elements is null, the span is returned empty.
            if (obj.Elements != null)
            {
                bool headOfBlock = false;
                bool middleOfBlock = false;
                bool endOfBlock = false;
                for (int index = 0; index < obj.Elements.Count; index++)
                {
                    if (obj.Elements[index] is TextElement textElement)
                    {
                        if (textElement.Style?.Code == true)
                        {
                            // The run ends on the last element, or when the next element is not a
                            // TextElement with Code style.
                            if (obj.Elements.Count - 1 <= index)
                            {
                                endOfBlock = true;
                            }
                            else if ((obj.Elements[index + 1] as TextElement)?.Style?.Code != true)
                            {
                                endOfBlock = true;
                            }

                            // For two adjacent code elements, the first gets start only, and the
                            // second clears start and, being the end, gets end only. A code
                            // element between them would get middle.
                            if (!headOfBlock && !middleOfBlock)
                            {
                                headOfBlock = true;
                            }
                            else if (headOfBlock)
                            {
                                headOfBlock = false;
                            }

                            if (!headOfBlock && !endOfBlock)
                            {
                                middleOfBlock = true;
                            }
                            else
                            {
                                middleOfBlock = false;
                            }

                            // The flags are written onto the element's own Style before ToHtml
                            // below reads them, so this step has to come before the Append.
                            textElement.Style.CodeStart = headOfBlock;
                            textElement.Style.CodeMiddle = middleOfBlock;
                            textElement.Style.CodeEnd = endOfBlock;

                            // Resetting the flags lets a later run begin with a fresh start flag.
                            if (endOfBlock)
                            {
                                headOfBlock = false;
                                middleOfBlock = false;
                                endOfBlock = false;
                            }
                        }
                    }
                    stringBuilder.Append(obj.Elements[index]?.ToHtml(this.SlackService));
                }
            }
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is RichTextSectionElement, "Input obj should be RichTextSectionElement");

            return this.Convert(obj as RichTextSectionElement);
        }
    }
}
