// Stand-in for Util.Graph.CodeSnippetContentBody: the JSON content of a code snippet attachment (application/vnd.microsoft.card.codesnippet).
using Newtonsoft.Json;

namespace Util.Graph
{
    public class CodeSnippetContentBody
    {
        [JsonProperty("codeSnippetUrl")]
        public string CodeSnippetUrl { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }
    }
}
