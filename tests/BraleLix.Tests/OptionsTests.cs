/*
 * Checks Options on their own with no SDK: a per-stream buffer count wins over the global one, and
 * search paths flatten to one string with a semicolon after each path.
 */
using System;
using System.Collections.Generic;
using BraleLix;
using BraleLix.ZENLELIX;
using Xunit;

// The native stand-in is one process-wide library, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraleLix.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void NumBuffersForStream_PerStreamEntryWinsElseGlobalCount()
        {
            // The fourth argument, 7, is the global buffer count that s2 falls back to.
            var options = new Options(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR, 200, false, 7, 5000);
            options.NumBuffersPerStream["s1"] = 3;

            Assert.Equal(3u, options.NumBuffersForStream("s1"));
            Assert.Equal(7u, options.NumBuffersForStream("s2"));
            Assert.Throws<ArgumentNullException>(() => options.NumBuffersForStream(null));
        }

        [Fact]
        public void AdditionalSearchPathsFlattened_EndsEachPathWithSemicolon()
        {
            var options = new Options();
            // No paths give an empty string.
            Assert.Equal("", options.AdditionalSearchPathsFlattened);

            options.AdditionalSearchPaths = new List<string> { "a", "b" };
            Assert.Equal("a;b;", options.AdditionalSearchPathsFlattened);
        }
    }
}
