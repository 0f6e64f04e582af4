// Stand-in for Util.Graph.AttachmentContentBody: the JSON content of a card attachment (hero, thumbnail, connector card with sections).
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Util.Graph
{
    public class AttachmentFact
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class AttachmentSection
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("activityTitle")]
        public string ActivityTitle { get; set; }

        [JsonProperty("activitySubtitle")]
        public string ActivitySubtitle { get; set; }

        [JsonProperty("activityText")]
        public string ActivityText { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("facts")]
        public List<AttachmentFact> Facts { get; set; }

        public string GetHtml()
        {
            var html = new StringBuilder();
            foreach (var part in new[] { this.Title, this.ActivityTitle, this.ActivitySubtitle, this.ActivityText, this.Text })
            {
                if (!string.IsNullOrEmpty(part))
                {
                    html.Append("<div>" + part + "</div>");
                }
            }
            if (this.Facts != null)
            {
                foreach (var fact in this.Facts)
                {
                    html.Append("<div><b>" + WebUtility.HtmlEncode(fact.Name ?? string.Empty) + "</b> " + WebUtility.HtmlEncode(fact.Value ?? string.Empty) + "</div>");
                }
            }
            return html.ToString();
        }
    }

    public class AttachmentContentBody
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subtitle")]
        public string Subtitle { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("sections")]
        public List<AttachmentSection> Sections { get; set; }
    }
}
