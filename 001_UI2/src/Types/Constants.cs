/*
 * Holds the build's version string and revision number.
 */
namespace Types
{
    public static class Constants
    {
        public const string Version = "1.0.0";
        public const int Revision = 0;
    }
}
