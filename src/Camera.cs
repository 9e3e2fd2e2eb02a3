/*
 * Wraps one discovered device. Open obtains a native device handle and builds one DataStream per
 * stream the device reports, subscribing each stream to AcquisitionStateChangeEvent. Close undoes
 * this, disposing the streams before the device handle is closed. StartAcquisition and
 * StopAcquisition raise Starting/Running and Stopping/Stopped around the native calls, and the
 * streams react by starting or stopping their grab threads. A handle value of 0 means closed, and
 * the Handle object also serves as the lock object.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Metadata;
using System.Resources;
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;
using BraleLix.Util;
using Convert = BraleLix.Util.Convert;

namespace BraleLix
{
    public class Camera : BaseModule, IDisposable
    {
        public delegate void AcquisitionStateHandler(object sender, AcquisitionState state);

        /// <summary>
        /// Never null: the constructor assigns 0 through the implicit conversion, which creates a
        /// Handle object, so lock(handle) has an object from the start. Each later assignment
        /// replaces the object rather than changing its Value.
        /// </summary>
        private Util.Handle handle;
        private Options options;

        public event AcquisitionStateHandler AcquisitionStateChangeEvent;

        public ZenlelixDeviceInfo DevInfo { get; }

        private List<DataStream> dataStreams;

        public Camera(ZenlelixDeviceInfo devInfo, Options options) : base(ModuleType.Device)
        {
            DevInfo = devInfo;
            handle = 0;
            this.options = options;
            dataStreams = new List<DataStream>();
        }

        /// <summary>
        /// Connects to a Camera
        /// </summary> 
        public Camera Open(ZenlelixDeviceAccessMode mode = ZenlelixDeviceAccessMode.ZENLELIX_DEV_MODE_EXCLUSIVE)
        {
            // An earlier opening is closed first, so its handle and streams are released.
            Close();
            lock (handle)
            {
                ulong h = 0;
                // The device is addressed by its identifier text. OpenDevice receives the
                // discovery timeout in whole milliseconds, which is 200 with default options.
                ThrowIfErr(zenlelix.OpenDevice(Convert.StringFromBytes(DevInfo.DeviceIdentifier), ref h,
                    (ulong) options.DiscoveryTimeout.TotalMilliseconds, mode));
                // The handle is stored only after OpenDevice succeeded. On a failing status
                // ThrowIfErr throws first, so the camera stays closed and has no streams.
                handle = h;
            }

            // Close empties the list, so each opening holds only its own streams.
            CreateDataStreams();

            return this;
        }

        /// <summary>
        /// Closes a Camera
        /// </summary> 
        public void Close()
        {
            lock (handle)
            {
                if (IsOpen())
                {
                    foreach (var stream in dataStreams)
                    {
                        // Each stream is unsubscribed before it is disposed, so a later state
                        // change reaches no disposed stream.
                        AcquisitionStateChangeEvent -= stream.OnAcquisitionStateChange;
                        stream.Dispose();
                    }
                    dataStreams.Clear();

                    var status = zenlelix.CloseDevice(handle);
                    // The handle is reset to 0 before the status is checked. A failing CloseDevice
                    // therefore still leaves the camera marked closed, and a second Close does
                    // nothing.
                    handle = 0;
                    ThrowIfErr(status);
                }
            }
        }

        /// <summary>
        /// Closes a Camera
        /// </summary> 
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Tries to determine if the Camera is open.
        /// </summary> 
        public bool IsOpen()
        {
            lock (handle)
            {
                return handle.Value != 0;
            }
        }

        public string Name => Convert.StringFromBytes(DevInfo.Name);

        public void StartAcquisition(ZenlelixAcquisitionMode mode = ZenlelixAcquisitionMode.ZENLELIX_ACQUISITION_CONTINUOUS)
        {
            InternalStartAcquisition(false, mode);
        }

        /// <summary>
        /// Stops the acquisition.
        /// </summary>
        public void StopAcquisition()
        {
            InternalStopAcquisition();
        }

        private void CreateDataStreams()
        {
            // NumDataStreams is read again from the device at each loop check. A failing query
            // throws and leaves the streams added so far in the list.
            for (uint i = 0; i < NumDataStreams; i++)
            {
                var stream = new DataStream(i, handle, options);
                dataStreams.Add(stream);
                // This subscription is what lets the camera start and stop the stream's grab
                // thread through OnAcquisitionStateChange.
                AcquisitionStateChangeEvent += stream.OnAcquisitionStateChange;
            }
        }

        /// <summary>
        /// How many different DataStreams does this Camera provide?
        /// </summary>
        public uint NumDataStreams
        {
            get
            {
                uint num = 0;
                // The count is not cached. Each read asks the device and throws through ThrowIfErr
                // on a failing status.
                var status = zenlelix.GetNumberOfDataStreams(handle, ref num);
                ThrowIfErr(status);

                return num;
            }
        }

        public List<DataStream> DataStreams
        {
            get
            {
                if (!IsOpen())
                {
                    // Reading DataStreams opens a closed camera in exclusive mode, so this getter
                    // can throw the same errors as Open.
                    this.Open(ZenlelixDeviceAccessMode.ZENLELIX_DEV_MODE_EXCLUSIVE);
                }

                return dataStreams;
            }
        }

        public override Util.Handle NativeHandle => handle;

        private void InternalStartAcquisition(bool snapImage, ZenlelixAcquisitionMode mode)
        {
            // Starting is raised before the native start, so the streams have reopened if needed
            // and started their grab threads before the device starts acquiring.
            BeforeAcquisitionStart();

            var status = zenlelix.StartAcquisition(handle, mode);
            try
            {
                // On a failed start, StopOnErr raises Stopping/Stopped so the threads started
                // above are stopped again. A GenericException from that cleanup is swallowed, and
                // this includes AbortedException, which derives from it. The start's own status is
                // then what ThrowIfErr reports.
                StopOnErr(status);
            }
            catch (GenericException)
            {
            }

            ThrowIfErr(status);
            // Running is raised only after a successful start, because a failing status throws on
            // the line above.
            AfterAcquisitionStarted();
        }

        /// <summary>
        /// Does nothing on success. On failure it runs the full stop path, which can itself throw.
        /// </summary>
        private void StopOnErr(ZenlelixErr status)
        {
            if (status != ZenlelixErr.ZenlelixSuccess)
            {
                InternalStopAcquisition();
            }
        }

        private void InternalStopAcquisition()
        {
            BeforeAcquisitionStop();
            var status = zenlelix.StopAcquisition(handle);
            // Stopped is raised even when the native stop fails, because the status is checked
            // only afterwards, so the streams stop their threads either way.
            AfterAcquisitionStopped();
            ThrowIfErr(status);
        }


        private void BeforeAcquisitionStart()
        {
            // With nothing subscribed, as on a camera never opened, these raise nothing.
            AcquisitionStateChangeEvent?.Invoke(this, AcquisitionState.Starting);
        }

        private void BeforeAcquisitionStop()
        {
            AcquisitionStateChangeEvent?.Invoke(this, AcquisitionState.Stopping);
        }

        private void AfterAcquisitionStarted()
        {
            AcquisitionStateChangeEvent?.Invoke(this, AcquisitionState.Running);
        }

        private void AfterAcquisitionStopped()
        {
            AcquisitionStateChangeEvent?.Invoke(this, AcquisitionState.Stopped);
        }
    }
}
