/*
 * Extracts placeholder names from text with regular expressions, either as one flat list or
 * grouped by which of several patterns matched.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace LabelPrint.Core.Services
{
    public class LqParser
    {
        public LqParser()
        {

        }
        public static List<string> ParseString(string content, string pattern)
        {
            var lstmatches = new List<string>();

            foreach (Match match in Regex.Matches(content, pattern))
            {
                if (match.Success)
                {
                    // Every brace is removed from the match, so "{{title}}" yields "title".
                    lstmatches.Add(match.Value.Replace("{", "").Replace("}", ""));
                }
            }

            return lstmatches;
        }
        public static Dictionary<string, List<string>> ParseStringGroup(string content, string[] patterns, string patternbase)
        {
            Dictionary<string, List<string>> dctmatches = new Dictionary<string, List<string>>();

            // Patterns become alternatives, and group i+1 is read as pattern i's result, so each
            // pattern is expected to hold exactly one capturing group.
            string group = string.Join('|', patterns);

            foreach (Match match in Regex.Matches(content, group))
            {
                for (int i = 0; i < patterns.Length; i++)
                {
                    // A key exists for each pattern once any match is found; with no matches the
                    // dictionary stays empty.
                    if (!dctmatches.ContainsKey(patterns[i]))
                    {
                        dctmatches[patterns[i]] = new List<string>();
                    }

                    if (match.Groups[i + 1].Success)
                    {
                        dctmatches[patterns[i]].Add(match.Groups[i + 1].Value);
                    }
                }
            }

            return dctmatches;
        }
    }
}
