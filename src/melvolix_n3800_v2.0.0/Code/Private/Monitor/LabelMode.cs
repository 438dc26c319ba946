/*
 * Label modes for a display setting; NO_EXTEND is the only member.
 */
namespace MelviRix.Monitor
{
    public enum LabelMode
    {
        NO_EXTEND
    }
}
