/*
 * Ad reward kinds, numbered from 1; AdColony1 is the only one.
 */
namespace Types
{
    public enum AdsRewardType
    {
        AdColony1 = 1,
    }
}
