/*
 * Tests the readers end to end on small files in a temporary directory: Write builds wave or WDF
 * files with known values, Load opens one and loads everything while recording progress, and the
 * tests check reader choice, values, extremes, scales, block loading, rejected files and a setting
 * saved beside the data. Dispose deletes the directory with all it holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using MelviRix.Data.Core;
using MelviRix.Data.DataFileAccess;
using Xunit;

public class DataFileAccessTests : IDisposable
{
    const long origin = 100;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own directory.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory().FullName;
    readonly List<int> progress = new List<int>();

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    // A wave (or else WDF) file of two channels holding n and -n at the data n after the first.
    string Write(string name, bool wave, long dataNum)
    {
        string path = Path.Combine(dir, name);
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            if (wave)
                writer.Write("XVBF".ToCharArray());
            writer.Write(2);
            writer.Write(origin);
            writer.Write(dataNum);
            for (long k = 0; k < dataNum * 2; ++k)
                writer.Write((float)(wave ? (k % 2 == 0 ? k / 2 : -(k / 2)) : (k < dataNum ? k : dataNum - k)));
        }
        return path;
    }

    IDataFileReader Load(string path)
    {
        IDataFileReader reader = DataFileAccess.MakeFileProvider(path);
        BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
        worker.ProgressChanged += (sender, e) => progress.Add(e.ProgressPercentage);
        Assert.True(reader.OpenDataFile(path));
        Assert.True(reader.LoadAllDataBlock(worker, 0, 1));
        return reader;
    }

    [Theory]
    [InlineData(-0.83, 4.2, -1, 5)]
    [InlineData(120, 480, 100, 500)]
    [InlineData(5, 5, 4, 6)]
    public void ScaleIsRoundedOutwardToPowerOfTen(double min, double max, double scaleMin, double scaleMax)
    {
        // Traced: -0.83..4.2 spans 5.03, step 1, giving -1..5; 120..480 spans 360, step 100,
        // giving 100..500; 5..5 widens to 4..6, step 1.
        DataUtility.CalcScaleMinMax(min, max, out double low, out double high);
        Assert.Equal(scaleMin, low, 9);
        Assert.Equal(scaleMax, high, 9);
    }

    [Theory]
    [InlineData("a.wvf", true, typeof(WaveDataFileReader))]
    [InlineData("B.WVF", true, typeof(WaveDataFileReader))]
    [InlineData("c.wdf", true, typeof(WaveDataFileReader))]
    [InlineData("d.wdf", false, typeof(WDFDataFileReader))]
    [InlineData("notes.txt", true, null)]
    public void ReaderFollowsFileKind(string name, bool wave, Type readerType)
    {
        // The expected reader follows the extension in any letter case, but a .wdf file carrying
        // the signature expects the wave reader; an unknown extension expects null, which ?. turns
        // into a null type.
        Assert.Equal(readerType, DataFileAccess.MakeFileProvider(Write(name, wave, 1))?.GetType());
    }

    [Theory]
    [InlineData("a.wvf", true)]
    [InlineData("a.wdf", false)]
    public void LoadsWholeFile(string name, bool wave)
    {
        IDataFileReader reader = Load(Write(name, wave, 60001));
        Assert.Equal(60001, reader.FileDataNum);
        Assert.Equal(new[] { 50, 100 }, progress);
        reader.GetData(1, origin + 5, origin + 6, out byte[] bytes);
        // The second float of channel 1's data 5..6 is the value at data 6, which is -6.
        Assert.Equal(-6f, BitConverter.ToSingle(bytes, 4));
        IChannel channel = reader.GetDataProvider().GetChannel(1);
        Assert.Equal(-60000, channel.GetMin(out long minNo));
        Assert.Equal(origin + 60000, minNo);
        Assert.Equal(0, channel.GetMax(out long maxNo));
        Assert.Equal(origin, maxNo);
        DisplaySetting setting = reader.GetDisplaySetting();
        // Channel 1 spans -60000..0, so the step is 10000 and the scale is -60000..0; channel 0
        // spans 0..60000 in the same way.
        Assert.Equal(-60000, setting.groups[0].waves[1].scaleMin);
        Assert.Equal(60000, setting.groups[0].waves[0].scaleMax);
        Assert.True(setting.autoX);
        Assert.Equal(wave, setting.dimensionAutoConvert);
    }

    [Theory]
    [InlineData("a.wvf", true)]
    [InlineData("a.wdf", false)]
    public void LoadsNextBlockUntilFileEnd(string name, bool wave)
    {
        string path = Write(name, wave, 5);
        IDataFileReader reader = DataFileAccess.MakeFileProvider(path);
        Assert.True(reader.OpenDataFile(path));
        IChannel channel = reader.GetDataProvider().GetChannel(0);
        // With 5 data in blocks of 3, the first load holds data 0..2, the second 3..4, and the
        // third starts past the end and fails.
        Assert.True(reader.LoadDataBlock(3));
        Assert.Equal(2, channel.GetMax(out long no));
        Assert.True(reader.LoadDataBlock(3));
        Assert.Equal(4, channel.GetMax(out no));
        Assert.False(reader.LoadDataBlock(3));
    }

    [Fact]
    public void OpenFailsOnMissingOrForeignFile()
    {
        // Cutting four bytes breaks the exact size check; the .wvf file written without a
        // signature is expected to be rejected too.
        string cut = Write("cut.wdf", false, 5);
        using (FileStream stream = File.OpenWrite(cut))
            stream.SetLength(stream.Length - 4);
        Assert.False(new WDFDataFileReader().OpenDataFile(cut));
        Assert.False(new WDFDataFileReader().OpenDataFile(Path.Combine(dir, "none.wdf")));
        Assert.False(new WaveDataFileReader().OpenDataFile(Write("e.wvf", false, 5)));
        Assert.False(new WaveDataFileReader().OpenDataFile(Path.Combine(dir, "none.wvf")));
    }

    [Fact]
    public void ReaderGivesSettingSavedBesideFile()
    {
        DisplaySetting saved = new DisplaySetting(1, 2);
        saved.groups[0].waves[1].scaleMax = 7;
        // Named s.xml to sit beside s.wvf; the loaded setting should carry this 7.
        using (FileStream stream = File.Create(Path.Combine(dir, "s.xml")))
            new XmlSerializer(typeof(DisplaySetting)).Serialize(stream, saved);
        DisplaySetting setting = Load(Write("s.wvf", true, 3)).GetDisplaySetting();
        Assert.Equal(7, setting.groups[0].waves[1].scaleMax);
    }
}
