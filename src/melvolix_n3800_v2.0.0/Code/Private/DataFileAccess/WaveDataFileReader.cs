/*
 * Reads a ".wvf" file, or a ".wdf" file that IsXVWDFFile accepts, through a WVFFileDataProvider,
 * in the same steps as the ".wdf" reader. OpenDataFile reads the header and the sample count.
 * LoadAllDataBlock reads the samples in blocks of 50000 with progress reports, then loads or
 * builds a display setting. Unlike the ".wdf" reader, ReadInfo takes the path itself, the block
 * loop has no end-of-data check, and the provider is not closed afterwards. A built setting also
 * turns on dimensionAutoConvert.
 */
using System;
using MelviRix.Monitor;
using MelviRix.Data.WVFFile;
using MelviRix.Data.Core;
using System.ComponentModel;

namespace MelviRix.Data.DataFileAccess
{
    public class WaveDataFileReader : IDataFileReader
    {
        public const string FileExtName = ".wvf";
        WVFFileDataProvider provider;
        private long fileDataNum;
        const int dataBlockSize = 50000;
        private string dataFile;
        DisplaySetting displaySetting;

        #region IDataFileReader 成員
        public  WaveDataFileReader()
        {
            provider = null;
            fileDataNum = 0;
            dataFile = "";
            displaySetting=null;
        }
        public string DeviceSerialNo
        {
            get {
                return "";
            }
        }

        public long FileDataNum
        {
            get { return fileDataNum; }
        }

        public IDataProvider GetDataProvider()
        {
            return provider;
        }

        public DisplaySetting GetDisplaySetting()
        {
            return displaySetting;
        }

        public bool OpenDataFile(string path)
        {
            dataFile = path;
            provider = new WVFFileDataProvider();
            // fileDataNum is set only on success, so a failed open keeps the earlier count.
            bool success = provider.ReadInfo(dataFile);
            if (success)
                fileDataNum = provider.FileDataNum;
            return success;
        }

        public bool LoadAllDataBlock(BackgroundWorker work, int fileIndex, int fileNum)
        {
            bool success=true;

            // The block count rounds up: 50000 samples need 1 read, and 50001 need 2.
            long readBlockNum = fileDataNum / dataBlockSize;
            if (fileDataNum % dataBlockSize != 0)
                readBlockNum++;

            long no=provider.OriginNo;
            // The first failed read ends the loop; the remaining blocks are skipped, no display
            // setting is loaded and the method returns false.
            for (long i = 0;  success && i < readBlockNum; ++i)
            {
                success = provider.ReadData(no + dataBlockSize * i,dataBlockSize);
                // Progress is the percentage of blocks done: with 4 blocks it reports 25, 50, 75
                // and 100.
                work.ReportProgress(Convert.ToInt32((i + 1) * 100 / readBlockNum));
            }

            if (success)
            {
                if (!LoadDisplaySetting())
                    ConstructDisplaySetting();
            }

            return success;
        }

        public bool LoadDataBlock(int dataNum)
        {
            // Continues from the provider's NextNo; the provider stays open after
            // LoadAllDataBlock, so further reads go through it.
            return provider.ReadData(provider.NextNo,dataNum);
        }

        public void GetData(int chIndex, long startNo, long endNo, out byte[] dataBytes)
        {
            provider.GetData(chIndex, startNo, endNo, out dataBytes);
        }
        #endregion

        private void ConstructDisplaySetting()
        {
            DisplaySetting setting = DisplaySettingHelper.ConstructDisplaySetting(provider, 50, 50, LabelMode.NO_EXTEND, true, false);
            // At most 50 channels get a scale taken from their min and max; the positions returned
            // through no are not used.
            for (int i = 0; i < provider.TagNum && i < 50; ++i)
            {
                IChannel channel = provider.GetChannel(i);
                long no;
                double min = channel.GetMin(out no);
                double max = channel.GetMax(out no);
                double scaleMin;
				double scaleMax;
                DataUtility.CalcScaleMinMax(min, max, out scaleMin, out scaleMax);
				setting.groups[0].waves[i].scaleMax = scaleMax;
                setting.groups[0].waves[i].scaleMin = scaleMin;
            
            }
            setting.groups[0].zoneMode = (int)RecordZoneMode.ALL;
            setting.autoX = true;
            // Only the ".wvf" reader sets this flag in a built setting.
            setting.dimensionAutoConvert = true;
            this.displaySetting = setting;
        }

        private bool LoadDisplaySetting()
        {
            bool success=false;
            DisplaySetting setting = new DisplaySetting(50, 50);
            // A setting saved for dataFile replaces displaySetting only when it loads; a false
            // result makes the caller build a default one.
            if (DisplaySettingHelper.LoadDisplaySetting(setting,dataFile))
            {
                displaySetting = setting;
                success = true;
            }
            return success;
        }
    }
}
