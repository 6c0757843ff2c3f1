/*
 * Starts the game with three seconds of streaming and follows the loader. The text shows first,
 * then a green bar whose width is 1024 times the loaded fraction, and by 3.5 s level 1 is loaded
 * and the loader is gone.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void LoadingScreenShowsProgressThenBuildsTheMap()
        {
            var h = new Harness(new Options { StreamSeconds = 3 });
            h.Run("frames 1");
            Assert.Contains("  [loading, please wait]", h.Gui());
            h.Run("seconds 1.5");
            var bar = h.Gui().Single(l => l.StartsWith("<Bar_Green"));
            // The bar's line starts with its width, truncated to an int: 1024 times the loader's
            // own percentageLoaded read at the same moment.
            Assert.StartsWith("<Bar_Green " + (int)(1024 * Harness.Get<Loader>("Loader").percentageLoaded), bar);
            Assert.Contains(h.Gui(), l => l.Contains("Please wait patiently while the game is loading"));
            Assert.Equal(0, StandIn.Engine.LoadedLevel);
            h.Run("seconds 2");
            Assert.Equal(1, StandIn.Engine.LoadedLevel);
            Assert.Null(Harness.Find("Loader"));
        }
    }
}
