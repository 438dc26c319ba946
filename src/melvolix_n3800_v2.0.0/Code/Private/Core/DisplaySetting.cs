/*
 * Holds a display layout as public fields: groups of waves, each naming a channel index and a
 * scale; XmlSerializer needs the empty constructor, and the other builds every group and wave.
 */
using MelviRix.Monitor;

namespace MelviRix.Data.Core
{
    public class DisplaySetting
    {
        public Group[] groups;
        public bool autoX;
        public bool dimensionAutoConvert;
        public LabelMode labelMode;

        public DisplaySetting()
        {
        }

        public DisplaySetting(int groupNum, int waveNum)
        {
            groups = new Group[groupNum];
            for (int g = 0; g < groupNum; ++g)
            {
                groups[g] = new Group();
                groups[g].waves = new Wave[waveNum];
                for (int w = 0; w < waveNum; ++w)
                    groups[g].waves[w] = new Wave();
            }
        }

        public class Group
        {
            public int zoneMode;
            public Wave[] waves;
        }

        public class Wave
        {
            /// <summary>
            /// Stays -1 on waves that ConstructDisplaySetting gives no channel.
            /// </summary>
            public int channelIndex = -1;
            public double scaleMin;
            public double scaleMax;
        }
    }
}
