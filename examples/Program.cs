/*
 * Picks a reader for the file named by the first argument, opens it and loads all its data while
 * printing progress, then prints the data count and, per channel, its scale in group 0 and its
 * first values.
 */
using System;
using System.ComponentModel;
using MelviRix.Data.Core;
using MelviRix.Data.DataFileAccess;

// Loads the data file given as the argument and prints its data count, each channel's scale and first values.
IDataFileReader reader = DataFileAccess.MakeFileProvider(args[0]);
if (reader == null || !reader.OpenDataFile(args[0]))
{
    Console.WriteLine((reader == null ? "Unknown file kind: " : "Cannot open: ") + args[0]);
    return;
}
BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
worker.ProgressChanged += (sender, e) => Console.WriteLine("Loaded " + e.ProgressPercentage + "%");
reader.LoadAllDataBlock(worker, 0, 1);
Console.WriteLine("Data: " + reader.FileDataNum);
DisplaySetting setting = reader.GetDisplaySetting();
FileDataProvider provider = (FileDataProvider)reader.GetDataProvider();
for (int i = 0; i < provider.TagNum; ++i)
{
    DisplaySetting.Wave wave = setting.groups[0].waves[i];
    Console.Write("Channel " + i + ": scale " + wave.scaleMin + ".." + wave.scaleMax + ", first values");
    // Reads at most five values from OriginNo, e.g. OriginNo..OriginNo+2 for a file of three data;
    // the loop below decodes each four-byte float32.
    reader.GetData(i, provider.OriginNo, provider.OriginNo + Math.Min(provider.FileDataNum, 5) - 1, out byte[] bytes);
    for (int k = 0; k < bytes.Length; k += 4)
        Console.Write(" " + BitConverter.ToSingle(bytes, k));
    Console.WriteLine();
}
