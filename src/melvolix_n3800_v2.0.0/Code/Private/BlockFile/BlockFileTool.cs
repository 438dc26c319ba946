/*
 * Checks whether a file begins with the ASCII Signature bytes; a missing file, or one shorter than
 * the signature, yields false.
 */
using System.IO;
using System.Text;

namespace MelviRix.BlockFile
{
    public class BlockFileTool
    {
        public const string Signature = "XVBF";

        public static bool IsXVWDFFile(string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(filePath)))
                return Encoding.ASCII.GetString(reader.ReadBytes(Signature.Length)) == Signature;
        }
    }
}
