/*
 * Returns a shortened form of a path given a maximum character count.
 */
namespace Melrotra.Sync
{
    public interface IPathShrinker
    {
        string Shrink(string path, int maxNumberOfCharacters);
    }
}
