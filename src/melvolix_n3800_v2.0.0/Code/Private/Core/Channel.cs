/*
 * Keeps one channel's samples in an array indexed from its first data number and tracks the
 * smallest and largest values set so far, with the data numbers where they occur; GetData copies a
 * range out as raw float32 bytes.
 */
using System;

namespace MelviRix.Data.Core
{
    // One channel's float32 samples by data number, with the min and max of those stored.
    public class Channel : IChannel
    {
        private long originNo;
        private float[] values;
        private double min = double.MaxValue;
        private double max = double.MinValue;
        private long minNo;
        private long maxNo;

        public Channel(long originNo, long dataNum)
        {
            this.originNo = originNo;
            values = new float[dataNum];
        }

        public void SetValue(long no, float value)
        {
            values[no - originNo] = value;
            // Strict comparisons keep the data number set first when a later value only ties the
            // current extreme.
            if (value < min)
            {
                min = value;
                minNo = no;
            }
            if (value > max)
            {
                max = value;
                maxNo = no;
            }
        }

        public double GetMin(out long no)
        {
            no = minNo;
            return min;
        }

        public double GetMax(out long no)
        {
            no = maxNo;
            return max;
        }

        public void GetData(long startNo, long endNo, out byte[] dataBytes)
        {
            dataBytes = new byte[(endNo - startNo + 1) * 4];
            // The byte offset is four per float, e.g. originNo 100 and startNo 105 start the copy
            // at byte 20.
            Buffer.BlockCopy(values, (int)(startNo - originNo) * 4, dataBytes, 0, dataBytes.Length);
        }
    }
}
