/*
 * String helpers.
 */
namespace Melrotra.Common
{
    using System;

    public static class StringExtensions
    {
        /// <summary>
        /// Two nulls compare equal; one null against a string gives false.
        /// </summary>
        public static bool EqualsIgnoringCaseCultureInvariant(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
