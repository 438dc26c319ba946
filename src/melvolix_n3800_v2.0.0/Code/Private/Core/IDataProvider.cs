/*
 * Lets callers count a provider's channels and fetch one by index.
 */
namespace MelviRix.Data.Core
{
    public interface IDataProvider
    {
        int TagNum {get;}
        IChannel GetChannel(int index);
    }
}
