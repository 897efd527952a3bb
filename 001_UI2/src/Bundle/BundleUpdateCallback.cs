/*
 * Signature of the callback through which IBundleService.Update reports its progress.
 */
namespace Bundle
{
    public delegate void BundleUpdateCallback(BundleUpdateProgressInfo progressInfo);
}
