/*
 * Lets callers read a channel's min and max with their data numbers.
 */
namespace MelviRix.Data.Core
{
    public interface IChannel
    {
        double GetMin(out long no);
        double GetMax(out long no);
    }
}
