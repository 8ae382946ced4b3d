/*
 * Stand-in for the decoder of the embedded data: it decodes nothing and returns null, so the
 * hidden strings and the embedded assembly stay hidden and a job stops where it first needs a
 * hidden string.
 */
namespace Embedded
{
    internal static class ResourceDecoder
    {
        internal static byte[] Decode(long key, System.IO.Stream stream)
        {
            return null;
        }
    }
}
