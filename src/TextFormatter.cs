/*
 * Lays out HTML for StringUtils.FormatHtml: every tag, and every run of text between tags, goes on
 * a line of its own, indented two spaces for each element it lies in. A closing tag steps back
 * out; void elements (br, img, input …), self-closed tags, comments and declarations do not step
 * in.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal static class TextFormatter
{
    private static readonly Regex Token = new Regex(@"<!--.*?-->|<[^>]*>|[^<]+", RegexOptions.Singleline);
    private static readonly string[] VoidElements = { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "track", "wbr" };

    public static string Format(string html)
    {
        StringBuilder result = new StringBuilder();
        int depth = 0;
        foreach (Match match in Token.Matches(html ?? string.Empty))
        {
            string token = match.Value.Trim();
            if (token.Length == 0)
            {
                continue;
            }
            bool closing = token.StartsWith("</");
            if (closing && depth > 0)
            {
                depth--;
            }
            result.Append(' ', depth * 2).Append(token).Append("\r\n");
            if (!closing && OpensElement(token))
            {
                depth++;
            }
        }
        return result.ToString();
    }

    private static bool OpensElement(string token)
    {
        if (!token.StartsWith("<") || token.StartsWith("<!") || token.StartsWith("<?") || token.EndsWith("/>"))
        {
            return false;
        }
        string name = Regex.Match(token, @"^<\s*([\w:-]+)").Groups[1].Value.ToLowerInvariant();
        return name.Length > 0 && Array.IndexOf(VoidElements, name) < 0;
    }
}
