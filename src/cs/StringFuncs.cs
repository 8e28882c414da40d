/*
 * Static helpers that cut out or extract text between marker strings, sharing no state. The
 * removal methods loop, rescanning from the start after each cut. Where case is ignored, matches
 * are found in lowercased copies and then cut or copied from the original text, so its case is
 * kept.
 */
using System;

namespace cs
{
        public static class StringFuncs
        {
                /// <summary>
                /// Deletes the first left..right span, markers included. With removeall it repeats,
                /// so "a[x]b[y]c" with "[" and "]" becomes "ab[y]c", then "abc". It returns
                /// unchanged text once either marker is missing.
                /// </summary>
                public static string RemoveBetween(string source, string left, string right, bool removeall)
                {
                        for (;;)
                        {
                                var left_index = source.IndexOf(left);
                                if (left_index < 0) return source;
                                // Searching for right only after left ends keeps a shared marker
                                // such as "|" from matching the same occurrence twice.
                                var right_index = source.IndexOf(right, left_index + left.Length);
                                if (right_index < 0) return source;
                                source = source.Remove(left_index, right_index - left_index + right.Length);
                                if (!removeall) return source;
                        }
                }
        
                public static string RemoveFromString(string source, string searchstring, bool removeall)
                {
                        searchstring = searchstring.ToLower();
                        for (;;)
                        {
                                // The index found in the lowercased copy cuts the original, so the
                                // remaining text keeps its case.
                                var index = source.ToLower().IndexOf(searchstring);
                                if (index < 0) return source;
                                source = source.Remove(index, searchstring.Length);
                                if (!removeall) return source;
                        }
                }
        
                public static string FindBetween(string source, string left, string right)
                {
                        var left_index = source.IndexOf(left);
                        if (left_index < 0) return "";
                        var right_index = source.IndexOf(right, left_index + left.Length);
                        if (right_index < 0) return "";
                        // For "a<b>c", left is at 1 and right at 3, so the length is 3-1-1 and the
                        // result is "b".
                        return source.Substring(left_index + left.Length, right_index - left_index - left.Length);
                }
                
                public static string FindBetweenCaseInsensitive(string source, string left, string right)
                {
                        var left_index = source.ToLower().IndexOf(left.ToLower());
                        if (left_index < 0) return "";
                        var right_index = source.ToLower().IndexOf(right.ToLower(), left_index + left.Length);
                        if (right_index < 0) return "";
                        return source.Substring(left_index + left.Length, right_index - left_index - left.Length);
                }
                
                public static string GetSpanContent(string src, string spanname)
                {
                        var lower = src.ToLower();
                        if (spanname != null)
                                spanname = spanname.ToLower();
                        // A double-quoted id is tried first, then a single-quoted one; the id only
                        // has to start with spanname.
                        var pos1 =  lower.IndexOf("id=\"" + spanname);
                        if (pos1 < 0)
                                pos1 = lower.IndexOf("id='" + spanname);      
                        if (pos1 < 1) 
                                return "";
                        var end = lower.IndexOf("</span>", pos1);
                        if (end < 1) 
                                return "";
                        // Steps to the '>' that closes the opening tag; the content runs from
                        // there to the first following "</span>".
                        while (pos1 < end && lower.Substring(pos1, 1) != ">")
                                pos1++;
                        if (pos1 < end)
                        {
                                return src.Substring(pos1 + 1, end - pos1 - 1);
                        }
                        return "";      
                }
        }
}
