namespace Melrotra.Common
{
    /// <summary>
    /// Casts that read well in a chain.
    /// </summary>
    public static class ObjectExtensions
    {
        public static T CastTo<T>(this object item)
        {
            return (T)item;
        }
    }
}
