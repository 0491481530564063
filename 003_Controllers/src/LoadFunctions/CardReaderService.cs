/*
 * Singleton that holds the one native wrapper and the reader state, and registers the native
 * callbacks once. EnsureInitialized runs under a lock and returns early once notifyCallback is
 * set, so later calls with other handlers are ignored.
 */
using system.ZalsaTix;

namespace WorkerBusWayService.LoadFunctions
{
    public class CardReaderService : ICardReaderService
    {
        private readonly object initLock = new object();

        // Kept referenced while the native library may call them.
        private wrapperAmiAPI.AmiAPINotify_Callback? notifyCallback;
        private wrapperAmiAPI.AmiAPILog_Callback? logCallback;

        public iwrapperAmiAPI AmiAPI { get; } = new wrapperAmiAPI();

        /// <summary>
        /// Callers set and read this flag; nothing in this class changes it.
        /// </summary>
        public bool StateOfReader { get; set; }

        public void EnsureInitialized(Action<int, string> notifyHandler, Action<IntPtr, IntPtr> logHandler)
        {
            lock (initLock)
            {
                if (notifyCallback != null)
                    return;

                notifyCallback = new wrapperAmiAPI.AmiAPINotify_Callback(notifyHandler);
                logCallback = new wrapperAmiAPI.AmiAPILog_Callback(logHandler);
                AmiAPI.API_SetNotifyCallback(notifyCallback);
                AmiAPI.API_SetLogCallback(logCallback);
            }
        }
    }
}
