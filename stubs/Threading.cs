// Stand-in for the control processor's SIMPL+ runtime, written from the module's calls:
// the scheduler that runs waits and pulses once their time has come.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    /// <summary>Runs each action on one background thread once its delay has passed, earliest first.</summary>
    public static class Scheduler
    {
        static readonly List<(long due, Action action)> queue = new List<(long due, Action action)>();
        static Thread worker;

        public static void After(int milliseconds, Action action)
        {
            lock (queue)
            {
                queue.Add((Environment.TickCount64 + milliseconds, action));
                if (worker == null)
                {
                    worker = new Thread(Run) { IsBackground = true };
                    worker.Start();
                }
                Monitor.Pulse(queue);
            }
        }

        static void Run()
        {
            while (true)
            {
                Action next;
                lock (queue)
                {
                    int first = -1;
                    for (int i = 0; i < queue.Count; i++)
                        if (first < 0 || queue[i].due < queue[first].due)
                            first = i;
                    if (first < 0)
                    {
                        Monitor.Wait(queue);
                        continue;
                    }
                    long left = queue[first].due - Environment.TickCount64;
                    if (left > 0)
                    {
                        Monitor.Wait(queue, (int)left);
                        continue;
                    }
                    next = queue[first].action;
                    queue.RemoveAt(first);
                }
                next();
            }
        }
    }
}
