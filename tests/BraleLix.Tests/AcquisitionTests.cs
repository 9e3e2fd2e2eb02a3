/*
 * Drives acquisition end to end on simulated cameras. Each test builds a Library over a producer
 * file in the temporary folder and registers image handlers on DataStreams. It then starts and
 * stops acquisition and checks what reached the handlers, or what the native acquisition
 * statistics count. Handlers run on fetch threads, so shared counters go through Interlocked and
 * Volatile. Waits use SpinWait.SpinUntil bounded by Wait, so a stalled stream fails an assert
 * instead of hanging. Reading DataStreams opens the camera, which is why most tests never call
 * Open before StartAcquisition.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using BraleLix.Exceptions;
using BraleLix.ZENLELIX;
using Xunit;

namespace BraleLix.Tests
{
    public class AcquisitionTests : SimulatedCameraTest
    {
        /// <summary>
        /// Upper bound for every spin-wait; SpinUntil returns false when it runs out, and the
        /// surrounding Assert.True turns that into a failure.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The counter of the stream's statistics at the given place (0 buffers announced,
        /// 2 frames delivered, 3 frames released).
        /// </summary>
        private static long Statistic(DataStream stream, int counter)
        {
            // Reads the counter straight from the native record, one 8-byte integer per counter,
            // so counter 2 sits at byte offset 16 of stats.__Instance.
            var stats = new ZenlelixAcquistionStatistics();
            // A failing status fails the test here rather than handing back a record that was
            // never filled.
            Assert.Equal(ZenlelixErr.ZenlelixSuccess, zenlelix.GetAcquisitionStatistics(stream.NativeHandle, stats));
            return Marshal.ReadInt64(stats.__Instance, 8 * counter);
        }

        [Fact]
        public void Images_ReachTheHandlersOfTheirOwnStream()
        {
            // The default producer line gives one camera with two streams, so each handler below
            // must see only its own stream's images.
            var camera = StartLibrary().Discovery.Cameras.Single();
            camera.Open();
            // Keyed by stream; each bag collects the Sender of every image that stream's handler
            // received.
            var senders = new ConcurrentDictionary<DataStream, ConcurrentBag<ulong>>();
            foreach (var stream in camera.DataStreams)
            {
                senders[stream] = new ConcurrentBag<ulong>();
                // The lambda captures the loop's stream variable, which is fresh on each foreach
                // pass, so every handler stays paired with the stream it was registered on.
                stream.Register((sender, image) =>
                {
                    senders[stream].Add(image.Data.Sender);
                    // Disposing gives the buffer back; without it the stream stops after its
                    // buffer count, as ImagesNotGivenBack shows.
                    image.Dispose();
                });
            }

            camera.StartAcquisition();
            Assert.True(SpinWait.SpinUntil(() => senders.Values.All(s => s.Count > 20), Wait));
            camera.StopAcquisition();

            foreach (var pair in senders)
            {
                // The Sender in each image's data must equal the native handle of the stream whose
                // handler got it.
                Assert.All(pair.Value, sender => Assert.Equal(pair.Key.NativeHandle.Value, sender));
            }
            camera.Close();
        }

        [Fact]
        public void ImagesNotGivenBack_StopAfterTheBufferCount()
        {
            // One camera with one stream, and a global buffer count of 3 passed to NewOptions.
            WriteProducer("sim.cti", "CAM1,Camera One,M,V,S,1");
            var camera = new Library(NewOptions(3)).Discovery.Cameras.Single();
            var images = new ConcurrentQueue<NewBufferEventData>();
            // Images are queued and not disposed, so each one keeps holding its buffer.
            camera.DataStreams[0].Register((sender, image) => images.Enqueue(image));

            camera.StartAcquisition();
            Assert.True(SpinWait.SpinUntil(() => images.Count == 3, Wait));
            // Waits past the third image to show that no fourth arrives while all 3 buffers are
            // held.
            Thread.Sleep(300);
            Assert.Equal(3, images.Count);

            // Disposing one image frees one buffer; the count climbs back to 3 because exactly one
            // more image fills it.
            images.TryDequeue(out var first);
            first.Dispose();
            Assert.True(SpinWait.SpinUntil(() => images.Count == 3, Wait));
            camera.StopAcquisition();
            camera.Close();
        }

        [Fact]
        public void PositiveMode_GivesThatManyImages()
        {
            var camera = StartLibrary("CAM1,Camera One,M,V,S,1").Discovery.Cameras.Single();
            var count = 0;
            camera.DataStreams[0].Register((sender, image) =>
            {
                Interlocked.Increment(ref count);
                image.Dispose();
            });

            // Mode cast from 4; as the test name says, a positive mode asks for that many images.
            camera.StartAcquisition((ZenlelixAcquisitionMode) 4);
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref count) == 4, Wait));
            // The extra time after the fourth image shows that no fifth one follows before the
            // stop.
            Thread.Sleep(300);
            camera.StopAcquisition();

            Assert.Equal(4, count);
            camera.Close();
        }

        [Fact]
        public void StopAcquisition_RaisesStoppingAndStoppedAndEndsTheFetchThread()
        {
            var camera = StartLibrary("CAM1,Camera One,M,V,S,1").Discovery.Cameras.Single();
            var count = 0;
            var stream = camera.DataStreams[0];
            stream.Register((sender, image) =>
            {
                Interlocked.Increment(ref count);
                image.Dispose();
            });
            var states = new List<AcquisitionState>();
            // Records every state the camera reports, in the order reported.
            camera.AcquisitionStateChangeEvent += (sender, state) => states.Add(state);

            camera.StartAcquisition();
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref count) > 0, Wait));
            camera.StopAcquisition();
            // Counter 2 is frames delivered. Read right after the stop, it must not grow over the
            // next 200 ms, which shows the fetch thread ended. It must also equal the handler
            // count, since every delivered frame reached the handler.
            var delivered = Statistic(stream, 2);
            Thread.Sleep(200);

            // Start reports Starting then Running; StopAcquisition must then report Stopping
            // before Stopped.
            Assert.Equal(new[] { AcquisitionState.Starting, AcquisitionState.Running, AcquisitionState.Stopping, AcquisitionState.Stopped }, states);
            Assert.Equal(delivered, Statistic(stream, 2));
            Assert.Equal(delivered, Volatile.Read(ref count));
            camera.Close();
        }

        [Fact]
        public void StopAcquisition_FromAnImageHandlerReturns()
        {
            var camera = StartLibrary("CAM1,Camera One,M,V,S,1").Discovery.Cameras.Single();
            var stopped = false;
            camera.DataStreams[0].Register((sender, image) =>
            {
                image.Dispose();
                // Guards against a second stop from an image already in flight.
                if (!stopped)
                {
                    // This runs on the fetch thread, so the test passes only if the call comes
                    // back instead of waiting on the thread it runs on.
                    camera.StopAcquisition();
                    // Set only after StopAcquisition has returned, so seeing true proves the call
                    // came back.
                    Volatile.Write(ref stopped, true);
                }
            });

            camera.StartAcquisition();
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref stopped), Wait));
            camera.Close();
        }

        [Fact]
        public void StartAcquisition_OnACameraNeverOpenedThrowsInvalidHandle()
        {
            // DataStreams is never read and Open never called, so the camera has no native handle
            // yet.
            var camera = StartLibrary().Discovery.Cameras.Single();

            // Assert.Throws wants exactly GenericException, not a subclass.
            var e = Assert.Throws<GenericException>(() => camera.StartAcquisition());
            Assert.Equal(ZenlelixErr.ZenlelixInvalidHandle, e.ErrorCode);
        }

        [Fact]
        public void Close_DuringAcquisitionEndsTheFetchThreads()
        {
            var camera = StartLibrary().Discovery.Cameras.Single();
            var count = 0;
            foreach (var stream in camera.DataStreams)
            {
                stream.Register((sender, image) =>
                {
                    Interlocked.Increment(ref count);
                    image.Dispose();
                });
            }
            camera.StartAcquisition();
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref count) > 0, Wait));

            // Close is called with acquisition still running and no StopAcquisition first.
            camera.Close();
            // A fetch thread left running on a closed stream would fail on every pass.
            var failures = 0;
            // Counts invalid-handle GenericExceptions thrown anywhere in the process; first-chance
            // notifications see them even if the fetch loop catches them.
            EventHandler<FirstChanceExceptionEventArgs> onThrow = (sender, e) =>
            {
                if (e.Exception is GenericException g && g.ErrorCode == ZenlelixErr.ZenlelixInvalidHandle)
                {
                    Interlocked.Increment(ref failures);
                }
            };
            AppDomain.CurrentDomain.FirstChanceException += onThrow;
            Thread.Sleep(300);
            // Unsubscribed before asserting, so the handler does not outlive this test.
            AppDomain.CurrentDomain.FirstChanceException -= onThrow;
            Assert.Equal(0, failures);
        }

        [Fact]
        public void BufferCount_PerStreamOverridesGlobalAndChangesAtNextStart()
        {
            var library = StartLibrary();
            var camera = library.Discovery.Cameras.Single();
            var streams = camera.DataStreams;
            // Set before any handler is registered. Counter 0 (buffers announced) then reads 5
            // from the global count for streams[0] and 2 from this entry for streams[1].
            library.Options.NumBuffersPerStream[streams[1].Identifier] = 2;
            foreach (var stream in streams)
            {
                stream.Register((sender, image) => image.Dispose());
            }
            Assert.Equal(5, Statistic(streams[0], 0));
            Assert.Equal(2, Statistic(streams[1], 0));

            library.Options.NumBuffersPerStream[streams[0].Identifier] = 7;
            // Changing the entry for streams[0] leaves 5 announced; only after a start and stop
            // cycle does counter 0 read 7.
            Assert.Equal(5, Statistic(streams[0], 0));
            camera.StartAcquisition();
            camera.StopAcquisition();

            Assert.Equal(7, Statistic(streams[0], 0));
            camera.Close();
        }

        [Fact]
        public void Statistics_CountFramesDeliveredAndReleased()
        {
            var camera = StartLibrary("CAM1,Camera One,M,V,S,1").Discovery.Cameras.Single();
            var stream = camera.DataStreams[0];
            var images = new ConcurrentQueue<NewBufferEventData>();
            stream.Register((sender, image) => images.Enqueue(image));

            // Mode 3 gives three images, all kept in the queue.
            camera.StartAcquisition((ZenlelixAcquisitionMode) 3);
            Assert.True(SpinWait.SpinUntil(() => images.Count == 3, Wait));
            images.TryDequeue(out var first);
            // Only this one frame is given back, so released (counter 3) reads 1 while delivered
            // (counter 2) reads 3.
            first.ReleaseData();
            camera.StopAcquisition();

            Assert.Equal(3, Statistic(stream, 2));
            Assert.Equal(1, Statistic(stream, 3));
            camera.Close();
        }
    }
}
