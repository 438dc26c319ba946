/*
 * Reads a WDF file through a BinaryReader kept open between calls: OpenReader opens it, ReadInfo
 * checks the header and exact size and creates the channels, so it must precede ReadData, and
 * CloseReader releases the stream.
 */
using System.IO;
using MelviRix.Data.Core;

namespace MelviRix.Data.WDFFile
{
    // int32 channel count, int64 first data number, int64 data count, then each channel's float32 data.
    public class WDFFileDataProvider : FileDataProvider
    {
        /// <summary>
        /// A 4-byte count plus two 8-byte fields.
        /// </summary>
        const int headerSize = 20;
        private BinaryReader reader;

        public bool OpenReader(string path)
        {
            if (!File.Exists(path))
                return false;
            reader = new BinaryReader(File.OpenRead(path));
            return true;
        }

        public bool ReadInfo()
        {
            long length = reader.BaseStream.Length;
            if (length < headerSize)
                return false;
            int tagNum = reader.ReadInt32();
            long originNo = reader.ReadInt64();
            long dataNum = reader.ReadInt64();
            // E.g. 2 channels of 5 data need exactly 20 + 40 = 60 bytes, so a truncated file
            // fails.
            if (length != headerSize + dataNum * tagNum * 4)
                return false;
            SetInfo(tagNum, originNo, dataNum);
            return true;
        }

        // outNo: how many of the file's data, from the first, have been read.
        public bool ReadData(long no, int num, ref long outNo)
        {
            bool success = ReadData(no, num);
            outNo = NextNo - OriginNo;
            return success;
        }

        public void CloseReader()
        {
            reader.Close();
        }

        protected override void ReadValues(long startNo, long endNo)
        {
            for (int i = 0; i < TagNum; ++i)
            {
                // Channels lie one after another: channel 1 of 5 data, read from the third datum,
                // starts at 20 + (5 + 2) * 4 = 48.
                reader.BaseStream.Position = headerSize + (i * FileDataNum + startNo - OriginNo) * 4;
                for (long no = startNo; no < endNo; ++no)
                    channels[i].SetValue(no, reader.ReadSingle());
            }
        }
    }
}
