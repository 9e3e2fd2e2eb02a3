/*
 * Checks how Library and Discovery find cameras: default Options, caching of Cameras until
 * UpdateCameras, skipping producer lines with an empty identifier, and when the
 * GENICAM_GENTL64_PATH folder counts. The variable is set through libc setenv so that the native
 * process environment itself changes.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using BraleLix.ZENLELIX;
using Xunit;

namespace BraleLix.Tests
{
    public class DiscoveryTests : SimulatedCameraTest
    {
        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetNativeEnvironment(string name, string value, int overwrite);

        [Fact]
        public void Library_InitializesTheSdkWithDefaultOptions()
        {
            // Closes the SDK first so the parameterless Library does its own initialization.
            zenlelix.Close();
            var library = new Library();

            Assert.Equal(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR, library.Options.LogLevel);
            Assert.Equal(5u, library.Options.NumBuffersForStream("any"));
            Assert.NotNull(library.Discovery.UpdateCameras);
        }

        [Fact]
        public void Cameras_FromTwoProducersAreCachedUntilUpdateAndSkipEmptyIdentifiers()
        {
            // The second line of a.cti has an empty identifier and must not appear among the
            // cameras.
            WriteProducer("a.cti", "A1,Alpha,M,V,1,1", ",No Identifier,M,V,2,1");
            WriteProducer("b.cti", "B1,Beta,M,V,3,1");
            var library = new Library(NewOptions());

            var cameras = library.Discovery.Cameras;
            Assert.Equal(new[] { "Alpha", "Beta" }, cameras.Select(c => c.Name).OrderBy(n => n));
            Assert.Same(cameras, library.Discovery.Cameras);

            var updated = library.Discovery.UpdateCameras;
            // UpdateCameras builds new Camera objects and replaces the cached list with them.
            Assert.NotSame(cameras[0], updated[0]);
            Assert.Same(updated, library.Discovery.Cameras);
        }

        [Fact]
        public void GenTLPathFolder_CountsOnlyWhenNotSearchingAdditionalPathsOnly()
        {
            var envFolder = System.IO.Directory.CreateTempSubdirectory("bralelix-env").FullName;
            System.IO.File.WriteAllLines(System.IO.Path.Combine(envFolder, "env.cti"), new[] { "E1,FromEnv,M,V,1,1" });
            SetNativeEnvironment("GENICAM_GENTL64_PATH", envFolder, 1);
            try
            {
                WriteProducer("a.cti", "A1,Alpha,M,V,1,1");
                var library = new Library(NewOptions());
                // NewOptions searches the additional paths only, so the env folder's camera is
                // left out.
                Assert.Single(library.Discovery.Cameras);

                library.Options.UseAdditionSearchPathsOnly = false;
                // With that flag off, the env folder adds its camera, giving 2.
                Assert.Equal(2, library.Discovery.UpdateCameras.Count);
            }
            finally
            {
                // An empty value resets the variable for later tests; the folder is deleted either
                // way.
                SetNativeEnvironment("GENICAM_GENTL64_PATH", "", 1);
                System.IO.Directory.Delete(envFolder, true);
            }
        }
    }
}
