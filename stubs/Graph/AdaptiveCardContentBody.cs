// Stand-in for Util.Graph.AdaptiveCardContentBody: the JSON content of an adaptive card attachment (application/vnd.microsoft.card.adaptive).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Util.Graph
{
    public class AdaptiveCardChoice
    {
        [JsonProperty("title")]
        public string Title { get; set; }
    }

    public class AdaptiveCardElement
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("altText")]
        public string AltText { get; set; }

        [JsonProperty("size")]
        public string Size { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("items")]
        public List<AdaptiveCardElement> Items { get; set; }

        [JsonProperty("columns")]
        public List<AdaptiveCardElement> Columns { get; set; }

        [JsonProperty("choices")]
        public List<AdaptiveCardChoice> Choices { get; set; }
    }

    public class AdaptiveCardContentBody
    {
        [JsonProperty("body")]
        public List<AdaptiveCardElement> Body { get; set; }
    }
}
