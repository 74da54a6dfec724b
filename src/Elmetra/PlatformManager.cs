/*
 * Creates one shared PlatformManager on first Instance access, so every caller reaches the same
 * FastLoadingManager and its shared start count.
 */
namespace Elmetra
{
    public class PlatformManager
    {
        private static PlatformManager _instance;
        private readonly FastLoadingManager _fastLoadingManager = new FastLoadingManager();

        public static PlatformManager Instance
        {
            get
            {
                return _instance ?? (_instance = new PlatformManager());
            }
        }

        public FastLoadingManager GetFastLoadingManager()
        {
            return _fastLoadingManager;
        }
    }
}
