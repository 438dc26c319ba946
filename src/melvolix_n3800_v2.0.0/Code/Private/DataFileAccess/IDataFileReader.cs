/*
 * Contract shared by both file readers: the caller opens a file, loads its data in blocks, and
 * then asks for the provider, the display setting or the raw bytes of a channel range.
 */
using MelviRix.Data.Core;
using System.ComponentModel;

namespace MelviRix.Data.DataFileAccess
{
    public interface IDataFileReader
    {
        string DeviceSerialNo{get; }
        IDataProvider GetDataProvider();
        DisplaySetting GetDisplaySetting();
        bool OpenDataFile(string path);
        long FileDataNum   {get;}
        bool LoadAllDataBlock(BackgroundWorker work, int fileIndex, int fileNum);
        bool LoadDataBlock(int dataNum);
        void GetData(int chIndex, long startNo, long endNo, out byte[] dataBytes);
    }
}
