/*
 * Checks the Camera lifecycle against simulated producers. Open and Close track IsOpen, and
 * reading DataStreams opens a closed camera. Reopening or closing drops the earlier native
 * handles, so only new DataStream objects deliver images. Native errors surface as
 * GenericException carrying the code and its SDK text.
 */
using System;
using System.Linq;
using System.Threading;
using BraleLix.Exceptions;
using BraleLix.ZENLELIX;
using Xunit;

namespace BraleLix.Tests
{
    public class CameraTests : SimulatedCameraTest
    {
        [Fact]
        public void OpenAndClose_TrackIsOpenAndASecondCloseDoesNothing()
        {
            var camera = StartLibrary().Discovery.Cameras.Single();
            Assert.False(camera.IsOpen());

            camera.Open();
            Assert.True(camera.IsOpen());
            Assert.Equal("Camera One", camera.Name);

            camera.Close();
            Assert.False(camera.IsOpen());
            // A second Close on a closed camera must not throw.
            camera.Close();
        }

        [Fact]
        public void Open_OfACameraThatIsGoneThrowsNotFoundWithTheCodeText()
        {
            var library = StartLibrary();
            var camera = library.Discovery.Cameras.Single();
            // Rewriting sim.cti replaces CAM1 with CAM2; rerunning discovery leaves the old Camera
            // object naming a device the producer no longer lists.
            WriteProducer("sim.cti", "CAM2,Camera Two,M,V,S,1");
            library.Discovery.UpdateCameras.ToList();

            var e = Assert.Throws<GenericException>(() => camera.Open());
            Assert.Equal(ZenlelixErr.ZenlelixNotFound, e.ErrorCode);
            // The message begins with the SDK's text for the code.
            Assert.StartsWith("Not found", e.Message);
            Assert.False(camera.IsOpen());
        }

        [Fact]
        public void DataStreams_OpensAClosedCameraAndGivesDistinctIdentifiers()
        {
            // The last field of the producer line asks for three streams.
            var camera = StartLibrary("CAM1,Camera One,M,V,S,3").Discovery.Cameras.Single();

            var streams = camera.DataStreams;

            Assert.True(camera.IsOpen());
            Assert.Equal(3u, camera.NumDataStreams);
            Assert.Equal(3, streams.Select(s => s.Identifier).Distinct().Count());
            camera.Close();
        }

        [Fact]
        public void Open_OfAnOpenCameraClosesTheEarlierHandleAndStreams()
        {
            var camera = StartLibrary().Discovery.Cameras.Single();
            var first = camera.DataStreams[0];
            first.Register((sender, image) => image.Dispose());
            // Keeps the old native handle so it can be probed after reopening.
            var earlier = camera.NativeHandle.Value;

            camera.Open();

            uint num = 0;
            // The old handle is rejected natively, and the old DataStream has its handle zeroed.
            Assert.Equal(ZenlelixErr.ZenlelixInvalidHandle, zenlelix.GetNumberOfDataStreams(earlier, ref num));
            Assert.Equal(0ul, first.NativeHandle.Value);
            // DataStreams holds only the new streams; the old ones are not appended.
            Assert.Equal((int) camera.NumDataStreams, camera.DataStreams.Count);
            camera.Close();
        }

        [Fact]
        public void DataStreams_AfterCloseAndReopenAreOnlyTheNewOnesAndDeliverImages()
        {
            var camera = StartLibrary().Discovery.Cameras.Single();
            var first = camera.DataStreams[0];
            first.Register((sender, image) => image.Dispose());
            camera.Close();
            Assert.Equal(0ul, first.NativeHandle.Value);

            // Reading DataStreams on the closed camera reopens it, and the new first stream must
            // still deliver.
            var streams = camera.DataStreams;
            Assert.Equal((int) camera.NumDataStreams, streams.Count);

            var count = 0;
            streams[0].Register((sender, image) =>
            {
                Interlocked.Increment(ref count);
                image.Dispose();
            });
            camera.StartAcquisition();
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref count) > 0, TimeSpan.FromSeconds(5)));
            camera.StopAcquisition();
            camera.Close();
        }
    }
}
