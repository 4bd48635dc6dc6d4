// Stand-in for the control processor's SIMPL+ runtime, written from the module's calls:
// the synchronisation types and string encoding of Crestron.SimplSharp.
using System.Threading;

namespace Crestron.SimplSharp
{
    public enum CrestronStringEncoding { eEncodingASCII }

    public class CCriticalSection { }

    /// <summary>An event over .NET's AutoResetEvent; each call reports success as a bool.</summary>
    public class CEvent
    {
        readonly AutoResetEvent handle = new AutoResetEvent(false);

        public bool Set() { return handle.Set(); }
        public bool Reset() { return handle.Reset(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
        public void Close() { handle.Dispose(); }
    }

    /// <summary>A mutex over .NET's Mutex.</summary>
    public class CMutex
    {
        readonly Mutex mutex = new Mutex();

        public bool WaitForMutex() { return mutex.WaitOne(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public void Close() { mutex.Dispose(); }
    }
}
