/*
 * Calls the native functions directly on a camera opened through the library, asserting each
 * return code and reading results from raw records by byte offset. Text outputs go into stackalloc
 * sbyte buffers whose size is passed along and read back as null-terminated strings. Delegates
 * handed to native code are kept reachable with GC.KeepAlive until the calls that use them have
 * finished. The tests cover feature access, the feature tree, invalidate callbacks, access modes,
 * producer and device info, file transfer, memory, events, log sinks and library information.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using BraleLix.ZENLELIX;
using Xunit;

namespace BraleLix.Tests
{
    /// <summary>
    /// The low-level jobs, reached through zenlelix.* with the NativeHandle of a discovered and
    /// opened Camera. Records are read at the offsets of their __Internal layouts.
    /// </summary>
    public class ZenlelixTests : SimulatedCameraTest
    {
        private const ZenlelixModuleLevel Device = ZenlelixModuleLevel.ZENLELIX_DEVICE_MODULE;
        private const ZenlelixErr Success = ZenlelixErr.ZenlelixSuccess;

        /// <summary>
        /// Opens the single default camera in the given access mode and returns its native handle
        /// as a ulong.
        /// </summary>
        private ulong OpenCamera(ZenlelixDeviceAccessMode mode = ZenlelixDeviceAccessMode.ZENLELIX_DEV_MODE_EXCLUSIVE)
        {
            return StartLibrary().Discovery.Cameras.Single().Open(mode).NativeHandle;
        }

        /// <summary>
        /// Reads a null-terminated UTF-8 string at a byte offset inside a native record.
        /// </summary>
        private static string Text(IntPtr record, int offset) => Marshal.PtrToStringUTF8(record + offset);

        [Fact]
        public unsafe void Features_OfEveryTypeAreSetAndReadBack()
        {
            var camera = OpenCamera();
            bool flag = false, active = true;
            long width = 0;
            double exposure = 0;
            var text = stackalloc sbyte[64];
            // size starts at the text buffer's 64 bytes and length at the register's 4; both are
            // passed by ref to the reads.
            ulong size = 64, length = 4;
            var register = stackalloc sbyte[4];
            var entry = new ZenlelixFeatureParameter();

            Assert.Equal(Success, zenlelix.SetFeatureBool(camera, "ReverseX", true, Device));
            Assert.Equal(Success, zenlelix.SetFeatureInt(camera, "Width", 128, Device));
            Assert.Equal(Success, zenlelix.SetFeatureFloat(camera, "ExposureTime", 2500.5, Device));
            Assert.Equal(Success, zenlelix.SetFeatureString(camera, "DeviceUserID", "left", Device));
            Assert.Equal(Success, zenlelix.SetFeatureEnum(camera, "PixelFormat", "RGB8", Device));
            // Register writes pass the byte count, 4 for "abcd". The read returns exactly 4 bytes
            // with no terminator, hence the string built from 0 to 4.
            Assert.Equal(Success, zenlelix.SetFeatureReg(camera, "UserData", "abcd", 4, Device));

            Assert.Equal(Success, zenlelix.GetFeatureBool(camera, "ReverseX", ref flag, Device));
            Assert.Equal(Success, zenlelix.GetFeatureInt(camera, "Width", ref width, Device));
            Assert.Equal(Success, zenlelix.GetFeatureFloat(camera, "ExposureTime", ref exposure, Device));
            Assert.Equal(Success, zenlelix.GetFeatureString(camera, "DeviceUserID", text, ref size, Device));
            Assert.Equal(Success, zenlelix.GetFeatureEnum(camera, "PixelFormat", entry, Device));
            Assert.Equal(Success, zenlelix.GetFeatureReg(camera, "UserData", register, ref length, Device));
            Assert.True(flag);
            Assert.Equal(128, width);
            Assert.Equal(2500.5, exposure);
            Assert.Equal("left", new string(text));
            // The enum read fills a parameter record whose text at offset 88 must match the entry
            // set above.
            Assert.Equal("RGB8", Text(entry.__Instance, 88));
            Assert.Equal("abcd", new string(register, 0, 4));

            // After UserSetLoad, IsCommandActive reports false and Width reads 64 instead of the
            // 128 written earlier, so loading the user set replaced it.
            Assert.Equal(Success, zenlelix.ExecuteCommand(camera, "UserSetLoad", Device));
            Assert.Equal(Success, zenlelix.IsCommandActive(camera, "UserSetLoad", ref active, Device));
            Assert.Equal(Success, zenlelix.GetFeatureInt(camera, "Width", ref width, Device));
            Assert.False(active);
            Assert.Equal(64, width);
        }

        [Fact]
        public unsafe void FeatureParameters_TreeAndEnumEntriesAreFilled()
        {
            var camera = OpenCamera();
            var parameter = new ZenlelixFeatureParameter();
            var name = stackalloc sbyte[64];
            var type = ZenlelixFeatureType.ZENLELIX_UNKNOWN_TYPE;
            var children = new List<string>();

            Assert.Equal(Success, zenlelix.GetFeatureParameter(camera, "Width", parameter, Device));
            // Offsets 1133, 40 and 48 follow the record's __Internal layout; for Width the test
            // expects the name and the integers 8 and 4096 there.
            Assert.Equal("Width", Text(parameter.__Instance, 1133));
            Assert.Equal(8, Marshal.ReadInt64(parameter.__Instance, 40));
            Assert.Equal(4096, Marshal.ReadInt64(parameter.__Instance, 48));

            // Walks the child indexes of Root until a call stops returning Success; each pass
            // yields one name and its feature type.
            for (uint i = 0; zenlelix.IterateFeatureTree(camera, "Root", i, name, 64, ref type, Device) == Success; i++)
            {
                children.Add(new string(name) + ":" + type);
            }
            Assert.Contains("Width:ZENLELIX_INT_TYPE", children);
            Assert.Contains("PixelFormat:ZENLELIX_ENUMERATION_TYPE", children);
            Assert.Contains("UserSetLoad:ZENLELIX_COMMAND", children);

            // Index 1 of PixelFormat is Mono16; lookup by name puts RGB8's pixel-format value at
            // offset 24.
            Assert.Equal(Success, zenlelix.GetFeatureEnumEntryByIndex(camera, "PixelFormat", 1, parameter, Device));
            Assert.Equal("Mono16", Text(parameter.__Instance, 88));
            Assert.Equal(Success, zenlelix.GetFeatureEnumEntryByName(camera, "PixelFormat", "RGB8", parameter, Device));
            Assert.Equal((long) ZenlelixPixelFormat.ZENLELIX_PIX_FORMAT_RGB8, Marshal.ReadInt64(parameter.__Instance, 24));
        }

        [Fact]
        public void InvalidateCallback_RunsOnPayloadSizeChangeUntilUnregistered()
        {
            var camera = OpenCamera();
            var calls = new List<string>();
            // Each call records the feature name and the user pointer given at registration.
            CB_FEATURE_INVALIDATED_PFN callback = (feature, obj) => calls.Add(feature + "@" + obj);

            // User pointer 42 must come back as obj in the callback.
            Assert.Equal(Success, zenlelix.RegisterInvalidateCB(camera, "PayloadSize", (IntPtr) 42, callback, Device));
            // Width 256 changes PayloadSize and triggers one call; after unregistering, Width 512
            // triggers none, leaving exactly one entry.
            Assert.Equal(Success, zenlelix.SetFeatureInt(camera, "Width", 256, Device));
            Assert.Equal(Success, zenlelix.UnRegisterInvalidateCB(camera, "PayloadSize", Device));
            Assert.Equal(Success, zenlelix.SetFeatureInt(camera, "Width", 512, Device));

            Assert.Equal(new[] { "PayloadSize@42" }, calls);
            // Keeps the delegate reachable up to here so it is not collected while native code may
            // still call it.
            GC.KeepAlive(callback);
        }

        [Fact]
        public void ReadOnlyCamera_RefusesWrites()
        {
            // In read access mode, every write must answer NoAccess.
            var camera = OpenCamera(ZenlelixDeviceAccessMode.ZENLELIX_DEV_MODE_READ);

            Assert.Equal(ZenlelixErr.ZenlelixNoAccess, zenlelix.SetFeatureInt(camera, "Width", 128, Device));
        }

        [Fact]
        public unsafe void Producers_AndDeviceInfoOfTheLastDiscovery()
        {
            WriteProducer("a.cti", "A1,Alpha,M,V,1,1");
            WriteProducer("b.cti", "B1,Beta,M,V,2,1");
            // Runs discovery over both files so the global producer and device lists are filled;
            // the Library itself is not kept.
            new Library(NewOptions()).Discovery.UpdateCameras.ToList();
            var count = 0;
            var path = stackalloc sbyte[512];
            var producer = new ZenlelixTLProducerInfos();
            var device = new ZenlelixDeviceInfo();

            Assert.Equal(Success, zenlelix.GetNumberOfTLProducers(ref count));
            // The test expects index 1 to be b.cti and device 1 to be Beta, following the order of
            // the files.
            Assert.Equal(Success, zenlelix.GetTLProducerPathByIndex(path, 512, 1));
            Assert.Equal(Success, zenlelix.GetTLProducerInfobyFilePath(producer, new string(path)));
            Assert.Equal(Success, zenlelix.GetDeviceInfo(1, device));

            Assert.Equal(2, count);
            Assert.Equal(Path.Combine(Folder, "b.cti"), new string(path));
            Assert.Equal("b.cti", Text(producer.__Instance, 0));
            Assert.Equal("Beta", Util.Convert.StringFromBytes(device.Name));
        }

        [Fact]
        public unsafe void File_DownloadedAndUploadedComesBackWithProgress()
        {
            var camera = OpenCamera();
            var source = Path.Combine(Folder, "firmware.bin");
            var copy = Path.Combine(Folder, "copy.bin");
            // 3000 bytes of i*7 cut to a byte (i = 37 gives 259, stored as 3), so any dropped or
            // reordered data fails the comparison.
            var bytes = Enumerable.Range(0, 3000).Select(i => (byte) (i * 7)).ToArray();
            File.WriteAllBytes(source, bytes);
            var type = stackalloc sbyte[32];
            var statuses = new List<ZenlelixMemTransferStatus>();
            // Each progress call reads the status as an int at offset 24 of the info record.
            ZenlelixMemTransferCallbackFunc listener = (info, userdata) => statuses.Add((ZenlelixMemTransferStatus) Marshal.ReadInt32(info, 24));

            // Asks which file type the camera gives the source, then passes that type to both
            // transfers.
            Assert.Equal(Success, zenlelix.GetUpdateFileType(camera, source, type, 32));
            Assert.Equal(Success, zenlelix.FileDownloadToDevice(camera, source, new string(type), 1000, listener, null));
            Assert.Equal(ZenlelixMemTransferStatus.ZenlelixTransferStatusFinishSucess, statuses.Last());
            // Cleared so the upload's statuses are checked on their own.
            statuses.Clear();
            Assert.Equal(Success, zenlelix.FileUploadFromDevice(camera, copy, new string(type), 1000, listener, null));

            Assert.Equal(bytes, File.ReadAllBytes(copy));
            Assert.Contains(ZenlelixMemTransferStatus.ZenlelixTransferStatusInProgress, statuses);
            Assert.Equal(ZenlelixMemTransferStatus.ZenlelixTransferStatusFinishSucess, statuses.Last());
            GC.KeepAlive(listener);
        }

        [Fact]
        public unsafe void Memory_WrittenReadsBackAndHoldsTheUserDataRegister()
        {
            var camera = OpenCamera();
            var buffer = stackalloc sbyte[5];
            var parameter = new ZenlelixFeatureParameter();

            // Five bytes written at address 100 must read back unchanged.
            Assert.Equal(Success, zenlelix.WriteMemory(camera, 100, "hello", 5));
            Assert.Equal(Success, zenlelix.ReadMemory(camera, 100, buffer, 5));
            Assert.Equal("hello", new string(buffer, 0, 5));

            Assert.Equal(Success, zenlelix.SetFeatureReg(camera, "UserData", "wxyz", 4, Device));
            Assert.Equal(Success, zenlelix.GetFeatureParameter(camera, "UserData", parameter, Device));
            // Offset 2680 of the UserData parameter gives an address. Reading 4 bytes there
            // returns what SetFeatureReg wrote, so the register lives in device memory.
            var address = (ulong) Marshal.ReadInt64(parameter.__Instance, 2680);
            Assert.Equal(Success, zenlelix.ReadMemory(camera, address, buffer, 4));
            Assert.Equal("wxyz", new string(buffer, 0, 4));
        }

        [Fact]
        public async Task DeviceEvent_NamesTheChangedFeatureAndEndsOnKill()
        {
            var camera = OpenCamera();
            ulong evt = 0;
            var data = new ZenlelixEventData();
            // Feature-change events arrive through the event handle written into evt.
            Assert.Equal(Success, zenlelix.RegisterEvent(camera, ZenlelixEventType.ZENLELIX_EVT_FEATURE_CHANGE, ref evt, Device));

            Assert.Equal(Success, zenlelix.SetFeatureBool(camera, "ReverseX", true, Device));
            Assert.Equal(Success, zenlelix.WaitForEvent(evt, 1000, data));
            // The event record names the changed feature at offset 24 and holds the camera handle
            // at offset 8.
            Assert.Equal("ReverseX", Text(data.__Instance, 24));
            Assert.Equal(camera, (ulong) Marshal.ReadInt64(data.__Instance, 8));

            // A second wait with nothing pending must still be blocked 100 ms later.
            var wait = Task.Run(() => zenlelix.WaitForEvent(evt, 10000, data));
            await Task.Delay(100);
            Assert.False(wait.IsCompleted);
            Assert.Equal(Success, zenlelix.EventKill(evt));
            // EventKill wakes the blocked wait with Aborted; WaitAsync caps the await at 2
            // seconds.
            Assert.Equal(ZenlelixErr.ZenlelixAborted, await wait.WaitAsync(TimeSpan.FromSeconds(2)));
            Assert.Equal(Success, zenlelix.UnregisterEvent(evt));
        }

        [Fact]
        public void LogSink_GetsInfoOnOpenOnlyWhileInfoIsAmongTheFlags()
        {
            var library = StartLibrary();
            var messages = new List<string>();
            ZenlelixLogSinkCallbackFunc sink = (level, message, userdata) => messages.Add(level + " " + message);

            // Reinitializes with INFO among the flags, so opening CAM1 must log an info message
            // that names it.
            zenlelix.Init(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR | ZenlelixLogLevel.ZENLELIX_LOGLEVEL_INFO, sink, null);
            library.Discovery.Cameras.Single().Open().Close();
            Assert.Contains(messages, m => m.StartsWith("ZENLELIX_LOGLEVEL_INFO") && m.Contains("CAM1"));

            messages.Clear();
            // With ERROR alone, the same open and close must log nothing.
            zenlelix.Init(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR, sink, null);
            library.Discovery.Cameras.Single().Open().Close();
            Assert.Empty(messages);
            GC.KeepAlive(sink);
        }

        [Fact]
        public unsafe void LibraryInformation_VersionBitsPerPixelAndErrorText()
        {
            StartLibrary();
            uint major = 0, minor = 0, patch = 0, revision = 0, build = 0;
            var text = stackalloc sbyte[64];

            Assert.Equal(Success, zenlelix.GetLibraryVersion(ref major, ref minor, ref patch, ref revision, ref build));
            // Checks only that some version part is nonzero, not the values themselves.
            Assert.NotEqual(0u, major + minor + patch + revision + build);
            // RGB8 has three 8-bit channels, so 24 bits per pixel.
            Assert.Equal(24, zenlelix.BitsPerPixelFromFormat(ZenlelixPixelFormat.ZENLELIX_PIX_FORMAT_RGB8));
            Assert.Equal(Success, zenlelix.GetErrorDescription(ZenlelixErr.ZenlelixInvalidHandle, text, 64));
            // The buffer receives the null-terminated text for the code.
            Assert.Equal("Invalid handle", new string(text));
        }
    }
}
