using System;
using System.IO;
using BraleLix.ZENLELIX;

namespace BraleLix.Tests
{
    /// <summary>
    /// Base of the tests that run against the native stand-in: a temporary folder for the producer
    /// files that each test writes, Options that search only that folder, and a closed SDK after
    /// the test.
    /// </summary>
    public abstract class SimulatedCameraTest : IDisposable
    {
        protected readonly string Folder = Directory.CreateTempSubdirectory("bralelix").FullName;

        protected Options NewOptions(uint globalNumBuffers = 5)
        {
            var options = new Options(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR, 200, true, globalNumBuffers, 200);
            options.AdditionalSearchPaths.Add(Folder);
            return options;
        }

        protected void WriteProducer(string fileName, params string[] cameraLines)
        {
            File.WriteAllLines(Path.Combine(Folder, fileName), cameraLines);
        }

        /// <summary>
        /// A Library over one producer file with the given cameras (by default one camera, "CAM1",
        /// with two data streams).
        /// </summary>
        protected Library StartLibrary(params string[] cameraLines)
        {
            WriteProducer("sim.cti", cameraLines.Length > 0 ? cameraLines : new[] { "CAM1,Camera One,M1,V1,S1,2" });
            return new Library(NewOptions());
        }

        public void Dispose()
        {
            zenlelix.Close();
            Directory.Delete(Folder, true);
        }
    }
}
