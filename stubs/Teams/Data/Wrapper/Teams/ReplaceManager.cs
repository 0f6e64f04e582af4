// Stands in for Data.Wrapper.Teams.ReplaceManager, IReplaceableProvider<T>, ReplaceLevel and UrlReplaceItem: the job-wide URL/id replace rules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Data.Wrapper.Teams
{
    public enum ReplaceLevel
    {
        Node = 0,
        Parent = 1,
        Root = 2
    }

    public interface IReplaceableProvider<T>
    {
        ReplaceLevel ReplaceLevel { get; }

        T ReplaceValue { get; }
    }

    public class UrlReplaceItem : IReplaceableProvider<string>
    {
        public UrlReplaceItem(string url)
        {
            ReplaceValue = url?.TrimEnd('/');
        }

        public ReplaceLevel ReplaceLevel
        {
            get
            {
                return ReplaceLevel.Root;
            }
        }

        public string ReplaceValue { get; }
    }

    public class ReplaceManager : TMSingleBase<ReplaceManager>
    {
        private readonly ConcurrentDictionary<string, string> mappings = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AddReplaceMapping(IReplaceableProvider<string> source, IReplaceableProvider<string> destination)
        {
            foreach (KeyValuePair<string, string> pair in GetReplaceMapping(source, destination))
            {
                mappings[pair.Key] = pair.Value;
            }
        }

        public void AddReplaceMapping(string source, string destination, ReplaceLevel level)
        {
            if (!string.IsNullOrEmpty(source) && destination != null)
            {
                mappings[source] = destination;
            }
        }

        public Dictionary<string, string> GetReplaceMapping(IReplaceableProvider<string> source, IReplaceableProvider<string> destination)
        {
            Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string sourceValue = source?.ReplaceValue;
            string destinationValue = destination?.ReplaceValue;
            if (!string.IsNullOrEmpty(sourceValue) && destinationValue != null && !sourceValue.Equals(destinationValue, StringComparison.OrdinalIgnoreCase))
            {
                result[sourceValue] = destinationValue;
            }
            return result;
        }

        public string ReplaceUrl(string input)
        {
            return ReplaceUrl(input, null);
        }

        public string ReplaceUrl(string input, Dictionary<string, string> extraMapping)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            IEnumerable<KeyValuePair<string, string>> rules = mappings;
            if (extraMapping != null)
            {
                rules = rules.Concat(extraMapping);
            }
            string result = input;
            foreach (KeyValuePair<string, string> rule in rules.Where(pair => !string.IsNullOrEmpty(pair.Key)).OrderByDescending(pair => pair.Key.Length))
            {
                result = Regex.Replace(result, Regex.Escape(rule.Key), rule.Value.Replace("$", "$$"), RegexOptions.IgnoreCase);
            }
            return result;
        }
    }
}
