/*
 * Process exit codes: zero means success, and negative values mark failure levels.
 */
namespace TigerLoaderCoreUtils
{
    public static class ExitCodes
    {
        public const int SUCCESS = 0;
        public const int FAILED = -1;
        public const int FATAL_ERROR = -2;
    }
}
