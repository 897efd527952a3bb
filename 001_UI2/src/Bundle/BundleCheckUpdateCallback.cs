/*
 * Signature of the callback through which IBundleService.CheckUpdate reports its outcome.
 */
namespace Bundle
{
    public delegate void BundleCheckUpdateCallback(string error, long size, string other);
}
