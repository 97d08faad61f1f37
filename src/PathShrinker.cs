/*
 * Shortens a backslash-separated path to fit a character limit. It keeps the first and last
 * segments around "\...\" and adds back as many leading middle folders as fit. When even that
 * minimal form is too long, it cuts the front of the last segment instead. A path already within
 * the limit is returned unchanged.
 */
using System.Linq;

namespace Melrotra.Sync
{
    public class PathShrinker : IPathShrinker
    {
        private const string Ellipsis = "\\...\\";

        public string Shrink(string path, int maxNumberOfCharacters)
        {
            if (path.Length <= maxNumberOfCharacters)
            {
                return path;
            }

            var parts = GetPathParts(path);

            // This is the length of first + "\...\" + last with no middle folders. For
            // C:\a\bb\ccc\file.txt it is 2+5+8=15.
            var minLength = parts.First().Length + Ellipsis.Length + parts.Last().Length;
            if (minLength <= maxNumberOfCharacters)
            {
                // For C:\a\bb\ccc\file.txt (20 chars) with limit 18, the remaining 3 fits "\a" but
                // not "\bb", giving C:\a\...\file.txt. With limit 16 no middle folder fits, giving
                // C:\...\file.txt.
                return CutFolders(maxNumberOfCharacters, minLength, parts);
            }

            // When even the shortest form does not fit, the start of the last segment is dropped so
            // that the first segment, the four-character "\..." joiner and the rest fill the limit.
            return CutFilename(maxNumberOfCharacters, parts);
        }

        private static string[] GetPathParts(string path)
        {
            // Empty segments are removed, so doubled or leading backslashes are not kept in a
            // shortened result.
            return path.Split(new[] { "\\" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        private static string CutFilename(int maxNumberOfCharacters, string[] parts)
        {
            // Keeps the last max(0, limit - first length - 4) characters of the final segment.
            // With limit 10, first "C:" and last "abcdefghijkl.txt", that is 4 characters, giving
            // C:\....txt.
            return parts.First() + "\\..." + parts.Last().Substring(parts.Last().Length - System.Math.Max(0, maxNumberOfCharacters - parts.First().Length - 4));
        }

        private static string CutFolders(int maxNumberOfCharacters, int minLength, string[] parts)
        {
            var remaining = maxNumberOfCharacters - minLength;
            var i = DetermineNumberOfPartsMatchingIntoLimit(parts, remaining);
            var middleStrings = ConcatMatchingParts(parts, i);
            return parts.First() + middleStrings + Ellipsis + parts.Last();
        }

        private static int DetermineNumberOfPartsMatchingIntoLimit(string[] parts, int remaining)
        {
            // Starts at -1 and counts each middle folder whose length plus one separator still
            // fits the remaining budget. The result is how many folders after the first fit.
            var numberOfParts = -1;
            while (remaining >= 0)
            {
                numberOfParts++;
                remaining -= parts[numberOfParts + 1].Length + 1;
            }

            return numberOfParts;
        }

        private static string ConcatMatchingParts(string[] parts, int i)
        {
            var middleStrings = string.Empty;
            // Builds from the innermost kept folder outwards, prepending each one with a
            // backslash, so the folders keep their original order.
            for (; i > 0; i--)
            {
                middleStrings = "\\" + parts[i] + middleStrings;
            }

            return middleStrings;
        }
    }
}
