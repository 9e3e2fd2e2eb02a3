/*
 * Represents one stream of an opened device, chosen by index. The constructor reads the stream's
 * info, including the identifier that selects its buffer count in Options. The native stream is
 * opened lazily by the first Register call. Camera then drives the stream through
 * OnAcquisitionStateChange. On Starting it stops any earlier grab thread, reopens the stream if
 * the buffer count changed, and starts a GrabThread whose images are forwarded to the registered
 * handlers. On Stopping or Stopped it stops the thread. Dispose stops the thread and then closes
 * the native stream.
 */
using System;
using BraleLix.ZENLELIX;
using Convert = BraleLix.Util.Convert;

namespace BraleLix
{
    public class DataStream : BaseModule, IDisposable
    {
        private uint dsIndex;
        private Util.Handle handle;
        /// <summary>
        /// Refers to the Handle object the camera held when it built this stream.
        /// </summary>
        private Util.Handle deviceHandle;
        private Options options;

        private ZenlelixDataStreamInfo dsInfo;
        private uint numActiveBuffers;

        private GrabThread grabThread;

        public string Identifier => Convert.StringFromBytes(dsInfo.Identifier);

        public override Util.Handle NativeHandle => handle;

        public DataStream(uint idx, Util.Handle device, Options options) : base(ModuleType.DataStream)
        {
            dsIndex = idx;
            handle = 0;
            deviceHandle = device;
            this.options = options;

            this.dsInfo = new ZenlelixDataStreamInfo();
            // A failing info query throws from the constructor, which ends
            // Camera.CreateDataStreams at this stream.
            var status = zenlelix.GetDataStreamInfo(deviceHandle, idx, this.dsInfo);
            ThrowIfErr(status);
        }

        public delegate void NewImageHandler(Object sender, NewBufferEventData imgEventData);

        private event NewImageHandler NewImageEvent;

        public void Register(NewImageHandler handler)
        {
            NewImageEvent += handler;
            // Registering is what opens the stream. A stream with no handler registered before
            // acquisition starts stays closed, and StartGrabThread then starts no thread for it.
            if (!IsOpen())
            {
                this.Open();
            }
        }

        public void Unregister(NewImageHandler handler)
        {
            NewImageEvent -= handler;
        }

        private void Open()
        {
            lock (handle)
            {
                ulong h = 0;
                // The count is recorded so CheckIfOptionsChanged can tell whether the options
                // changed after opening.
                numActiveBuffers = options.NumBuffersForStream(Identifier);
                ThrowIfErr(zenlelix.CreateDataStream(deviceHandle, dsIndex, ref h, numActiveBuffers, 0));
                handle = h;
            }
        }

        private void Close()
        {
            lock (handle)
            {
                if (IsOpen())
                {
                    var status = zenlelix.CloseDataStream(handle);
                    // The handle is reset before the status check, so a failed CloseDataStream
                    // still leaves the stream marked closed.
                    handle = 0;
                    ThrowIfErr(status);
                }
            }
        }

        /// <summary>
        /// Tries to determine if the DataStream is open.
        /// </summary> 
        private bool IsOpen()
        {
            lock (handle)
            {
                return handle != 0;
            }
        }

        public void Dispose()
        {
            StopAcquisitionThread();
            Close();
        }

        internal void OnAcquisitionStateChange(object sender, AcquisitionState state)
        {
            if (state == AcquisitionState.Stopping || state == AcquisitionState.Stopped)
            {
                StopAcquisitionThread();
            }

            if (state == AcquisitionState.Starting)
            {
                // A thread of an earlier start is stopped first. The stream is reopened before the
                // thread starts, so a new buffer count is used for this acquisition.
                StopAcquisitionThread();
                CheckIfOptionsChanged();
                StartGrabThread();
            }
        }

        // should be called always in combination with the acquisition state is not running anymore
        private void StopAcquisitionThread()
        {
            if (grabThread != null)
            {
                grabThread.Stop();
                grabThread = null;
            }
        }

        private void StartGrabThread()
        {
            lock (handle)
            {
                if (!IsOpen())
                {
                    return;
                }

                grabThread = new GrabThread(handle, options);
                // NewImageEvent is looked up on every image. Handlers registered or removed while
                // the thread runs therefore take effect from the next image.
                grabThread.NewImageEvent += (object a, NewBufferEventData b) => { NewImageEvent?.Invoke(a, b); };
                grabThread.Start();
            }
        }

        private void CheckIfOptionsChanged()
        {
            // Example: the stream was opened with the global 5 buffers, and
            // NumBuffersPerStream[Identifier] = 8 is set afterwards. At the next start 8 != 5, so
            // the stream is closed and reopened with 8 buffers. A stream that is not open is left
            // alone.
            if (IsOpen() && options.NumBuffersForStream(Identifier) != numActiveBuffers)
            {
                Close();
                Open();
            }
        }
    }
}
