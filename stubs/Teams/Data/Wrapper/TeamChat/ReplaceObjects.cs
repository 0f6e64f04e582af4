// Stand-in for the Teams wrapper's deferred replacements: links in a converted message that point at source objects, swapped for their destination once those are mapped.
using System.Collections.Generic;

namespace Data.Wrapper.TeamChat
{
    public interface INeedReplacedObject
    {
        string Replace(string body);
    }

    public class MessageLinkReplaceObject : INeedReplacedObject
    {
        public string ChatId { get; set; }

        public string Link { get; set; }

        public string MessageId { get; set; }

        public bool InMessageReference { get; set; }

        public string Replace(string body)
        {
            TCMappingCache cache = TCMappingCache.Instance;
            if (string.IsNullOrEmpty(Link) || string.IsNullOrEmpty(MessageId)
                || !cache.MessageMapping.TryGetValue(MessageId, out string destinationMessageId)
                || !cache.DstChatMapping.TryGetValue(ChatId ?? string.Empty, out TCChat destinationChat))
            {
                return body;
            }

            return body.Replace(Link, string.Format(TCConstant.MessageLinkFormat, destinationChat.Id, destinationMessageId));
        }
    }

    public class FileLinkReplaceObject : INeedReplacedObject
    {
        public string Link { get; set; }

        public string DestinationLink { get; set; }

        public bool InMessageReference { get; set; }

        public string Replace(string body)
        {
            return string.IsNullOrEmpty(Link) || string.IsNullOrEmpty(DestinationLink) ? body : body.Replace(Link, DestinationLink);
        }
    }

    public class ReferenceMessageReplaceObject : INeedReplacedObject
    {
        public string AttachmentId { get; set; }

        public string Replace(string body)
        {
            if (string.IsNullOrEmpty(AttachmentId) || !TCMappingCache.Instance.MessageMapping.TryGetValue(AttachmentId, out string destinationMessageId))
            {
                return body;
            }

            return body.Replace($"<attachment id=\"{AttachmentId}\">", $"<attachment id=\"{destinationMessageId}\">");
        }
    }
}
