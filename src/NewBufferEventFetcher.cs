/*
 * Specializes EventFetcher for new-image events on a stream module. Each WaitForEvent blocks in
 * GetNextImage for at most ImageWaitTimeout, which is 5000 ms with default options. It throws on a
 * failing status, and an aborted status throws as AbortedException.
 */
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;
using BraleLix.Util;

namespace BraleLix
{
    class NewBufferEventFetcher : EventFetcher
    {
        public NewBufferEventFetcher(Handle streamHandle, NewEventHandler handler, Options options) : 
            base(streamHandle, ZenlelixEventType.ZENLELIX_EVT_NEWIMAGEDATA, handler, options, ZenlelixModuleLevel.ZENLELIX_STREAM_MODULE)
        {
        }

        public override EventData WaitForEvent()
        {
            ZenlelixNewBufferEventData data = new ZenlelixNewBufferEventData();
            var status = zenlelix.GetNextImage(evtHandle, data, (ulong)options.ImageWaitTimeout.TotalMilliseconds);
            Exceptions.Helper.ThrowIfErr(status);
            return new NewBufferEventData(data);
        }
    }
}
