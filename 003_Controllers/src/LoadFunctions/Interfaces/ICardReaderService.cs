/*
 * Exposes the native reader wrapper, a settable reader-ready flag, and a setup call taking notice
 * and log handlers.
 */
using System;
using system.ZalsaTix;

namespace WorkerBusWayService.LoadFunctions
{
    public interface ICardReaderService
    {
        iwrapperAmiAPI AmiAPI { get; }
        bool StateOfReader { get; set; }
        void EnsureInitialized(Action<int, string> notifyHandler, Action<IntPtr, IntPtr> logHandler);
    }
}
