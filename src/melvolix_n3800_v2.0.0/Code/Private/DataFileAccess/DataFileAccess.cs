/*
 * Picks a reader for a data file from its lowercased extension: ".wvf" gets a WaveDataFileReader,
 * ".wdf" gets one of two readers depending on BlockFileTool.IsXVWDFFile, and any other extension
 * gets null.
 */
using System;
using MelviRix.Monitor;
using MelviRix.Data.WVFFile;
using MelviRix.Data.Core;
using System.IO;
using MelviRix.Data.WDFFile;
using MelviRix.BlockFile;

namespace MelviRix.Data.DataFileAccess
{
    public class DataFileAccess
    {
        public static IDataFileReader MakeFileProvider(string filePath)
        {
            string fileType = Path.GetExtension(filePath).ToLower();
            IDataFileReader fileReader = null;
            switch(fileType)
            {
                case WaveDataFileReader.FileExtName:
                     fileReader=new WaveDataFileReader();
                    break;
                case WDFDataFileReader.FileExtName:
                    // A ".wdf" file that passes IsXVWDFFile is read with the ".wvf" reader, so the
                    // extension alone does not choose the format.
                    bool isXVWDFFile = BlockFileTool.IsXVWDFFile(filePath);
                    if(isXVWDFFile)
                        fileReader=new WaveDataFileReader();
                    else
                        fileReader=new WDFDataFileReader();
                    break;
            }

            // Callers must check for null: a name such as "data.csv" matches neither case.
            return fileReader;
        }

    }
}
