/*
 * RGE.WriteOPIM is called right after the exports create a file or folder, with the kind of item
 * just made. Nothing ever reads what it would record and the callers tell no more of it, so it
 * records nothing.
 */
namespace DalveLia
{
    internal enum OPIMType
    {
        Directory,
        Info,
        MBox,
        PkgInfo,
        Text
    }

    internal static class RGE
    {
        internal static void WriteOPIM(string path, OPIMType type)
        {
        }
    }
}
