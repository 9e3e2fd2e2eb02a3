/*
 * EventData tags a result with its event type, and EventFetcher turns a native event into a
 * background loop. The fetcher's constructor registers the event on a module handle and starts a
 * thread. That thread repeatedly calls the subclass's WaitForEvent and passes each result to the
 * handler given at construction; for a failure it passes the error code with null data instead.
 * Stop, which Dispose also calls, ends the loop, waits for the thread and unregisters the event.
 */
using System;
using System.Threading;
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;
using BraleLix.Util;

namespace BraleLix
{
    public abstract class EventData
    {
        protected EventData(ZenlelixEventType type)
        {
            Type = type;
        }

        public ZenlelixEventType Type { get; internal set; }
    }

    internal abstract class EventFetcher : IDisposable
    {
        public delegate void NewEventHandler(Object sender, ZenlelixErr err, EventData evtData);

        protected readonly Handle moduleHandle;
        protected Handle evtHandle;
        protected Options options;

        private Thread eventThread;
        private bool keepRunning;

        public bool IsEventRegistered
        {
            get
            {
                lock (evtHandle)
                {
                    return evtHandle != 0;
                }
            }
        }

        /// <summary>
        /// The handler is attached and the event registered before the thread starts, so Run has a
        /// subscriber and a registered handle from its first pass. If RegisterEvent fails, the
        /// constructor throws and no thread is started.
        /// </summary>
        public EventFetcher(Handle moduleHandle, ZenlelixEventType eventType, NewEventHandler handler, Options options,
            ZenlelixModuleLevel module)
        {
            NewEvent += handler;

            this.moduleHandle = moduleHandle;
            this.options = options;

            keepRunning = true;

            ulong h = 0;

            var status = zenlelix.RegisterEvent(moduleHandle, eventType, ref h, module);
            Helper.ThrowIfErr(status);
            evtHandle = h;

            eventThread = new Thread(Run);
            eventThread.Start();
        }

        public abstract EventData WaitForEvent();
        private event NewEventHandler NewEvent;

        private void Run()
        {
            while (keepRunning)
            {
                lock (evtHandle)
                {
                    // This is checked on each pass, so a loop that finds the event already
                    // unregistered ends without waiting.
                    if (!IsEventRegistered)
                    {
                        return;
                    }
                }

                try
                {
                    var evtData = WaitForEvent();
                    NewEvent(this, ZenlelixErr.ZenlelixSuccess, evtData);
                }
                catch (AbortedException)
                {
                    // An abort ends the loop without any call to the handler.
                    return;
                }
                catch (GenericException e)
                {
                    // Any other failure reaches the handler with null data, and then the loop
                    // waits again, so handlers must accept null.
                    NewEvent(this, e.ErrorCode, null);
                }
            }
        }

        internal void Stop()
        {
            // The flag is cleared first so that the loop, once its current wait returns, does not
            // start another wait.
            keepRunning = false;
            // A second Stop finds the handle at 0 and does nothing.
            if (IsEventRegistered)
            {
                ZenlelixErr status;
                lock (evtHandle)
                {
                    status = zenlelix.EventKill(evtHandle);
                    if (status != ZenlelixErr.ZenlelixSuccess)
                    {
                        // A failed kill is only logged, and Stop still goes on to join and
                        // unregister.
                        Console.WriteLine("Error killing event: " + ((int) status));
                    }
                }

                // Join runs outside the lock, because the thread may be waiting for it at the top
                // of its loop. Called from a handler on that thread, Stop does not wait for itself:
                // the loop ends when the handler returns.
                if (Thread.CurrentThread != eventThread)
                {
                    eventThread.Join();
                }

                lock (evtHandle)
                {
                    status = zenlelix.UnregisterEvent(evtHandle);
                    // The handle is reset before the status check, so a failed unregister still
                    // leaves the event marked unregistered.
                    evtHandle = 0;
                    Helper.ThrowIfErr(status);
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
