/*
 * SetInfo, called once a subclass has read a header, makes one Channel per tag sized to the data
 * count and resets NextNo; ReadData checks a start number, clips the range to the file's end, has
 * ReadValues fill every channel and moves NextNo past what it read.
 */
using System;

namespace MelviRix.Data.Core
{
    // What the wave and WDF file providers share: the header's counts and the channels.
    public abstract class FileDataProvider : IDataProvider
    {
        protected Channel[] channels = new Channel[0];

        public long FileDataNum { get; private set; }
        public long OriginNo { get; private set; }
        public long NextNo { get; private set; }

        public int TagNum
        {
            get { return channels.Length; }
        }

        public IChannel GetChannel(int index)
        {
            return channels[index];
        }

        public void GetData(int chIndex, long startNo, long endNo, out byte[] dataBytes)
        {
            channels[chIndex].GetData(startNo, endNo, out dataBytes);
        }

        public bool ReadData(long no, int num)
        {
            long endNo = OriginNo + FileDataNum;
            if (no < OriginNo || no >= endNo)
                return false;
            // E.g. OriginNo 100 with 5 data and ReadData(103, 3): the end clips from 106 to 105,
            // data 103 and 104 are read, and NextNo becomes 105.
            endNo = Math.Min(no + num, endNo);
            ReadValues(no, endNo);
            NextNo = endNo;
            return true;
        }

        // Reads the data numbers startNo..endNo-1 of every channel.
        protected abstract void ReadValues(long startNo, long endNo);

        protected void SetInfo(int tagNum, long originNo, long dataNum)
        {
            channels = new Channel[tagNum];
            for (int i = 0; i < tagNum; ++i)
                channels[i] = new Channel(originNo, dataNum);
            OriginNo = NextNo = originNo;
            FileDataNum = dataNum;
        }
    }
}
