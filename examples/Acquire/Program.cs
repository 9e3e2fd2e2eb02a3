using System;
using System.Threading;
using BraleLix;

// Lists the cameras found in the folder given as the argument, then acquires a few images from
// the first data stream of the first camera.
var options = new Options();
options.AdditionalSearchPaths.Add(args.Length > 0 ? args[0] : ".");
var library = new Library(options);

var cameras = library.Discovery.Cameras;
foreach (var camera in cameras)
{
    // Reading DataStreams opens the camera.
    var streams = camera.DataStreams;
    Console.WriteLine($"{camera.Name}: {camera.NumDataStreams} data stream(s)");
    foreach (var stream in streams)
    {
        Console.WriteLine($"  {stream.Identifier}");
    }
}

if (cameras.Count == 0)
{
    Console.WriteLine("No camera found.");
    return;
}

var first = cameras[0];
var count = 0;
first.DataStreams[0].Register((sender, image) =>
{
    Interlocked.Increment(ref count);
    image.Dispose();
});
first.StartAcquisition();
SpinWait.SpinUntil(() => Volatile.Read(ref count) >= 10, TimeSpan.FromSeconds(5));
first.StopAcquisition();

foreach (var camera in cameras)
{
    camera.Close();
}
Console.WriteLine($"{count} images acquired from {first.Name}");
