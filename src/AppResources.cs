/*
 * AppResources and the ApplicationTextInfo members are further names of hidden strings. They read
 * a resource table that is not shipped and have no text of their own, so a job stops where it
 * first needs one of them.
 */
using System.Resources;

namespace DalveLia
{
    internal static class AppResources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("DalveLia.AppResources", typeof(AppResources).Assembly);

        internal static string GetString(string name)
        {
            return resourceManager.GetString(name);
        }

        internal static string string_26 { get { return GetString("string_26"); } }
        internal static string string_1164 { get { return GetString("string_1164"); } }
        internal static string string_1235 { get { return GetString("string_1235"); } }
        internal static string string_1388 { get { return GetString("string_1388"); } }
        internal static string string_1413 { get { return GetString("string_1413"); } }
        internal static string string_1438 { get { return GetString("string_1438"); } }
        internal static string string_1566 { get { return GetString("string_1566"); } }
        internal static string string_1745 { get { return GetString("string_1745"); } }
        internal static string string_1872 { get { return GetString("string_1872"); } }
        internal static string string_2054 { get { return GetString("string_2054"); } }
        internal static string string_2086 { get { return GetString("string_2086"); } }
        internal static string string_3161 { get { return GetString("string_3161"); } }
        internal static string string_3290 { get { return GetString("string_3290"); } }
        internal static string string_3905 { get { return GetString("string_3905"); } }
        internal static string string_3906 { get { return GetString("string_3906"); } }
        internal static string string_3967 { get { return GetString("string_3967"); } }
        internal static string string_4928 { get { return GetString("string_4928"); } }
    }

    public partial class MainWindow
    {
        private static string ApplicationTextInfo181 { get { return AppResources.GetString("ApplicationTextInfo181"); } }
        private static string ApplicationTextInfo30543 { get { return AppResources.GetString("ApplicationTextInfo30543"); } }
        private static string ApplicationTextInfo30553 { get { return AppResources.GetString("ApplicationTextInfo30553"); } }
        private static string ApplicationTextInfo64107 { get { return AppResources.GetString("ApplicationTextInfo64107"); } }
        private static string ApplicationTextInfo64108 { get { return AppResources.GetString("ApplicationTextInfo64108"); } }
        private static string ApplicationTextInfo64109 { get { return AppResources.GetString("ApplicationTextInfo64109"); } }
        private static string ApplicationTextInfo64223 { get { return AppResources.GetString("ApplicationTextInfo64223"); } }
        private static string ApplicationTextInfo64369 { get { return AppResources.GetString("ApplicationTextInfo64369"); } }
        private static string ApplicationTextInfo64394 { get { return AppResources.GetString("ApplicationTextInfo64394"); } }
        private static string ApplicationTextInfo64413 { get { return AppResources.GetString("ApplicationTextInfo64413"); } }
        private static string ApplicationTextInfo64434 { get { return AppResources.GetString("ApplicationTextInfo64434"); } }
        private static string ApplicationTextInfo64457 { get { return AppResources.GetString("ApplicationTextInfo64457"); } }
        private static string ApplicationTextInfo64472 { get { return AppResources.GetString("ApplicationTextInfo64472"); } }
        private static string ApplicationTextInfo64489 { get { return AppResources.GetString("ApplicationTextInfo64489"); } }
        private static string ApplicationTextInfo64523 { get { return AppResources.GetString("ApplicationTextInfo64523"); } }
        private static string ApplicationTextInfo64764 { get { return AppResources.GetString("ApplicationTextInfo64764"); } }
        private static string ApplicationTextInfo64765 { get { return AppResources.GetString("ApplicationTextInfo64765"); } }
        private static string ApplicationTextInfo64766 { get { return AppResources.GetString("ApplicationTextInfo64766"); } }
    }
}
