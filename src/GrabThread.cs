/*
 * Connects one data stream's new-image events to a managed event. It runs no thread itself: Start
 * creates a NewBufferEventFetcher on the stream handle, whose thread calls OnEvent, and Stop stops
 * that fetcher. An instance can be started only once, because Stop leaves the fetcher set and
 * Start throws when one exists.
 */
using System;
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;
using BraleLix.Util;
using Convert = BraleLix.Util.Convert;

namespace BraleLix
{
    internal class GrabThread : IDisposable
    {
        private readonly object conditionVariable = new object();

        internal Handle handle;
        internal Options options;

        private NewBufferEventFetcher fetcher;

        public delegate void NewImageHandler(Object sender, NewBufferEventData imgEventData);

        public event NewImageHandler NewImageEvent;

        public GrabThread(Handle handle, Options options)
        {
            this.handle = handle;
            this.options = options;
        }

        internal void Start()
        {
            if (fetcher != null)
            {
                throw new Exception("Event fetcher already running!");
            }

            this.fetcher = new NewBufferEventFetcher(this.handle, OnEvent, this.options);
        }

        internal void Stop()
        {
            if (fetcher == null)
            {
                throw new Exception("No event fetcher running to be stopped!");
            }

            fetcher.Stop();
        }

        public void Dispose()
        {
            fetcher?.Stop();
        }

        public void OnEvent(object sender, ZenlelixErr err, EventData evtData)
        {
            // Failures arrive with null data and are dropped here, so image handlers never receive
            // them.
            if (evtData != null && evtData.Type == ZenlelixEventType.ZENLELIX_EVT_NEWIMAGEDATA)
            {
                var imgEvtData = (NewBufferEventData) evtData;
                // This is invoked without a null check; DataStream subscribes before it calls
                // Start.
                NewImageEvent(this, imgEvtData);
            }
        }
    }
}
