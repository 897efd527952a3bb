/*
 * Exception whose message names the path that failed to load.
 */
using System;

namespace Common.StaticInfo
{
    public class ResourceLoadFailedException : Exception
    {
        public ResourceLoadFailedException(string path)
            : base(String.Format("Resource load failed : {0}", path))
        {
        }
    }
}
