/*
 * Record zone modes; ALL is the only member defined.
 */
namespace MelviRix.Monitor
{
    public enum RecordZoneMode
    {
        ALL
    }
}
