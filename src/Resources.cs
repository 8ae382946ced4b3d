/*
 * Serves embedded data from the executing assembly's manifest resources. AssemblyLoader's static
 * constructor hooks the app domain's resource and assembly resolve events, then loads an assembly
 * under a name derived from this one. The assembly-resolve handler supplies that assembly by
 * decoding a manifest resource. StringResources decodes another resource once into a byte table
 * and returns strings from it by byte offset. Calling Touch is enough to run the loader's static
 * constructor.
 */
using System;
using System.Reflection;
using System.IO;

namespace
        Embedded
{
    internal class AssemblyLoader
    {
        private static readonly System.Reflection.Assembly embeddedAssembly;

        /// <summary>
        /// The handlers are attached before Assembly.Load, because that load is what raises
        /// AssemblyResolve for the derived name.
        /// </summary>
        static AssemblyLoader()
        {
            System.AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(Resolver);
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // get name of calling assembly
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string cRessourceName = GetAssemblyName(assembly);

            embeddedAssembly = System.Reflection.Assembly.Load(cRessourceName);
        }

        internal static void Touch()
        { }

        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string cRessourceName = GetAssemblyName(assembly);
            // Only names that start with the derived name are answered. Any other request returns
            // null, which leaves it to other handlers or lets it fail.
            if (args.Name.StartsWith(cRessourceName))
            {
                Stream s = assembly.GetManifestResourceStream(cRessourceName);
                byte[] block;
                // The resource stream is decoded with ResourceDecoder using 97L, and the resulting
                // bytes are loaded as an in-memory assembly.
                block = ResourceDecoder.Decode(97L, s);

                return System.Reflection.Assembly.Load(block);
            }

            return null;
        }

        /// <summary>
        /// Keeps the simple name before the first comma of FullName and appends the character with
        /// code 38. A name with no comma is kept whole before the character is appended.
        /// </summary>
        private static string GetAssemblyName(System.Reflection.Assembly assembly)
        {
            string cRessourceName = assembly.FullName;
            int iTmp = cRessourceName.IndexOf(Char.Parse(","));
            if (iTmp >= 0) cRessourceName = cRessourceName.Substring(0, iTmp);
            cRessourceName = cRessourceName + Convert.ToChar(38);
            return cRessourceName;
        }

        /// <summary>
        /// Returns the embedded assembly only when one of its manifest resource names exactly
        /// equals the requested name. In every other case, including when no embedded assembly was
        /// loaded, it returns null.
        /// </summary>
        private static System.Reflection.Assembly Resolver(object sender, ResolveEventArgs args)
        {
            if (embeddedAssembly != null)
            {
                foreach (string Name in embeddedAssembly.GetManifestResourceNames())
                    if (Name == args.Name)
                        return embeddedAssembly;
                return null;
            }
            return embeddedAssembly;
        }
    }

    internal class StringResources
    {
        internal static readonly byte[] StringData = null;
        /// <summary>
        /// Reads the manifest resource whose name is stored as Base64 text, decodes it once and
        /// keeps the bytes in StringData for all later lookups.
        /// </summary>
        static StringResources()
        {
            if (StringData == null)
            {
                string resourceName = "U29mdHdhcmVJbXBlcmlhbEdvb2dsZVRha2VvdXQk";
                byte[] arr = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(arr, 0, arr.Length);
                Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StringData = ResourceDecoder.Decode(97L, stream);
            }
        }

        /// <summary>
        /// Each entry is a length prefix followed by UTF-16 bytes. A top bit of 0 means a 1-byte
        /// length. Top bits 10 mean a 2-byte length with 0x80 masked off, and 11 mean a 4-byte
        /// length with 0xC0 masked off. For example, bytes 0x81 0x04 give 0x104, so 260 bytes, or
        /// 130 characters, are read from index + 2.
        /// </summary>
        internal static string GetString(int index)
        {
            int length = 0;
            if ((StringData[index] & 0x80) == 0) // single byte
            {
                length = StringData[index];
                ++index;
            }
            else if ((StringData[index] & 0x40) == 0) // double byte
            {
                length = ((StringData[index] & ~0x80) << 8);
                length |= StringData[index + 1];
                index += 2;
            }
            else // Quadruple byte
            {

                length = ((StringData[index] & ~0xC0) << 24);
                length |= StringData[index + 1] << 16;
                length |= StringData[index + 2] << 8;
                length |= StringData[index + 3];
                index += 4;
            }
            // A zero length returns an empty string. Other results are interned, so repeated
            // lookups share one instance.
            if (length < 1) return string.Empty;
            string text = System.Text.Encoding.Unicode.GetString(StringData, index, length);
            return string.Intern(text);
        }
    }
}
