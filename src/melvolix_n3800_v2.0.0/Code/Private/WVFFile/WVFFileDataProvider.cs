/*
 * Reads a signature-marked wave file: ReadInfo confirms the signature, keeps the path and sets up
 * channels from the header, and each ReadValues reopens the file and walks data number by data
 * number across all channels.
 */
using System.IO;
using MelviRix.BlockFile;
using MelviRix.Data.Core;

namespace MelviRix.Data.WVFFile
{
    // Signature, int32 channel count, int64 first data number, int64 data count, then a row of float32 a data.
    public class WVFFileDataProvider : FileDataProvider
    {
        /// <summary>
        /// Four signature bytes, a 4-byte count and two 8-byte fields.
        /// </summary>
        const int headerSize = 24;
        private string path;

        public bool ReadInfo(string path)
        {
            if (!BlockFileTool.IsXVWDFFile(path))
                return false;
            this.path = path;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                reader.ReadBytes(BlockFileTool.Signature.Length);
                SetInfo(reader.ReadInt32(), reader.ReadInt64(), reader.ReadInt64());
            }
            return true;
        }

        protected override void ReadValues(long startNo, long endNo)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // E.g. 2 channels, starting three data in: 24 + 3 * 2 * 4 = 48.
                reader.BaseStream.Position = headerSize + (startNo - OriginNo) * TagNum * 4;
                for (long no = startNo; no < endNo; ++no)
                    for (int i = 0; i < TagNum; ++i)
                        channels[i].SetValue(no, reader.ReadSingle());
            }
        }
    }
}
