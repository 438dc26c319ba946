/*
 * Builds display settings in two ways: ConstructDisplaySetting makes a fresh layout mapping
 * channels onto group 0's waves, and LoadDisplaySetting overwrites an existing setting's fields
 * with those of an XML file saved beside the data file.
 */
using System.IO;
using System.Xml.Serialization;
using MelviRix.Data.Core;

namespace MelviRix.Monitor
{
    public class DisplaySettingHelper
    {
        // Group 0's first waves show the provider's channels in order.
        public static DisplaySetting ConstructDisplaySetting(IDataProvider provider, int groupNum, int waveNum,
            LabelMode labelMode, bool autoX, bool dimensionAutoConvert)
        {
            DisplaySetting setting = new DisplaySetting(groupNum, waveNum);
            // Channels beyond waveNum get no wave, and waves beyond TagNum keep -1; groupNum must
            // be at least 1 whenever a channel is mapped.
            for (int i = 0; i < provider.TagNum && i < waveNum; ++i)
                setting.groups[0].waves[i].channelIndex = i;
            setting.labelMode = labelMode;
            setting.autoX = autoX;
            setting.dimensionAutoConvert = dimensionAutoConvert;
            return setting;
        }

        // Fills setting from the one saved beside dataFile, under its name with the extension .xml.
        public static bool LoadDisplaySetting(DisplaySetting setting, string dataFile)
        {
            // E.g. run.wvf pairs with run.xml in the same folder; with no such file, setting stays
            // unchanged.
            string settingFile = Path.ChangeExtension(dataFile, ".xml");
            if (!File.Exists(settingFile))
                return false;
            DisplaySetting saved;
            using (FileStream stream = File.OpenRead(settingFile))
                saved = (DisplaySetting)new XmlSerializer(typeof(DisplaySetting)).Deserialize(stream);
            // Saved groups replace the current ones whole.
            setting.groups = saved.groups;
            setting.autoX = saved.autoX;
            setting.dimensionAutoConvert = saved.dimensionAutoConvert;
            setting.labelMode = saved.labelMode;
            return true;
        }
    }
}
