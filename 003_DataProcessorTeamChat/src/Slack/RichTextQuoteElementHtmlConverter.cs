/*
 * Renders a rich-text quote as a span holding a left-bordered div with an indented inner div,
 * filled with the HTML of each child element. Before each code-styled TextElement is rendered, its
 * Style is flagged as the start, middle or end of a run of adjacent code-styled text elements. The
 * text converter reads those flags to draw one joined border around the run, so the flags are set
 * before that element's ToHtml call in the same iteration.
 */
using System.Text;
using Util.SlackOfflineAPI.Objects;
using System;

namespace Data.Processor.TeamChat.Slack
{
    internal class RichTextQuoteElementHtmlConverter : BaseAttributeConverter, IHtmlConverter<Element>, IHtmlConverter<RichTextQuoteElement>
    {
        public HtmlTag Convert(RichTextQuoteElement obj)
        {
            HtmlTag htmlTag = HtmlTag.Span();
            StringBuilder stringBuilder = new StringBuilder();
            string text = $"<div style=\"border-left: .4rem solid #DDDDDD;margin-top: 4px;margin-bottom: 4px;\"><div style=\"padding-left: 1rem\">";
            stringBuilder.Append(text);
            // When Elements is null, the quote box is returned empty.
            if (obj.Elements != null)
            {
                // The run state carries across iterations and is cleared after each run's last
                // element.
                var headOfBlock = false;
                var middleOfBlock = false;
                var endOfBlock = false;
                for (int index = 0; index < obj.Elements.Count; index++)
                {
                    if (obj.Elements[index] is TextElement textElement)
                    {
                        if (textElement.Style?.Code == true)
                        {
                            // An element ends the run when it is the last element, or when the
                            // next element is not a TextElement with Code style.
                            if (obj.Elements.Count - 1 <= index)
                            {
                                endOfBlock = true;
                            }
                            else if ((obj.Elements[index + 1] as TextElement)?.Style?.Code != true)
                            {
                                endOfBlock = true;
                            }

                            // Trace for code elements a, b and c: a gets start; b clears start
                            // and, not being an end, gets middle; c is last, so it gets end only.
                            // A lone code element gets both start and end.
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

                            textElement.Style.CodeStart = headOfBlock;
                            textElement.Style.CodeMiddle = middleOfBlock;
                            textElement.Style.CodeEnd = endOfBlock;

                            // Clearing all three flags lets a later code run, after some non-code
                            // elements, begin again with a start flag.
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
            stringBuilder.Append("</div></div>");
            htmlTag.Value = stringBuilder.ToString();
            return htmlTag;
        }

        public HtmlTag Convert(Element obj)
        {
            CodeContract.Require(obj is RichTextQuoteElement, "Input should be RichTextQutoeElement");

            return this.Convert(obj as RichTextQuoteElement);
        }
    }
}
