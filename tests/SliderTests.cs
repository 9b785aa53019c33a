/*
 * Checks a slider's snapping, its event hold and flush, and the layout of its ticks and handle
 * along either axis.
 */
using System.Linq;
using cytaVio.UI;
using cytaVio.UI.Utility;
using UnityEngine;
using Xunit;
using static cytaVio.Tests.Host;

namespace cytaVio.Tests
{
    public class SliderTests
    {
        private static Slider MakeSlider(Slider.OrientationMode orientation, Vector3 size)
        {
            var lSlider = new Slider { Orientation = orientation, Size = size };
            // Ticks are given out of order; the layout test expects them placed in ascending value
            // order.
            lSlider.Ticks = new[] { 0.5f, 0f, 0.75f, 0.25f }.Select(v => new Slider.Tick { Value = v }).ToArray();
            return lSlider;
        }

        [Fact]
        public void DragSnapsDownAndRaisesMovedOnlyWhenTheHandleMoves()
        {
            var lSlider = MakeSlider(Slider.OrientationMode.Vertical, new Vector3(50, 200, 4));
            lSlider.InitialValue = 0.25f;
            var lMoved = 0;
            lSlider.Moved += m => ++lMoved;

            // The first Update raises Moved once for the initial value.
            lSlider.Update();
            Assert.Equal(1, lMoved);
            Assert.Equal(0.25f, lSlider.Value);

            Drag(lSlider, 0, 30);
            // The expected values fit a 200-long track spanning -100 to 100 and mapped to 0 to 1:
            // 30 gives 0.65, which snaps down to the 0.5 tick.
            Assert.Equal(0.5f, lSlider.Value);
            Assert.Equal(2, lMoved);

            lSlider.Update();
            Drag(lSlider, 0, 40);
            // 40 gives 0.7, which still snaps to 0.5, so the value is unchanged and no Moved is
            // raised.
            Assert.Equal(2, lMoved);

            lSlider.Update();
            Drag(lSlider, 0, -160);
            // -160 lies past the track start and ends at 0.
            Assert.Equal(0f, lSlider.Value);
            Assert.Equal(3, lMoved);

            lSlider.WaitsForApply = true;
            Drag(lSlider, 0, -90);
            lSlider.Update();
            Drag(lSlider, 0, 60);
            // With WaitsForApply set, -90 stays at 0, then 60 gives 0.8, which snaps to 0.75; the
            // value updates but the Moved event is held back.
            Assert.Equal(0.75f, lSlider.Value);
            Assert.Equal(3, lMoved);
            lSlider.FlushEvents();
            // FlushEvents raises the held move once, and the second flush has nothing left to
            // send.
            Assert.Equal(4, lMoved);
            lSlider.FlushEvents();
            Assert.Equal(4, lMoved);
        }

        [Theory]
        [InlineData(Slider.OrientationMode.Vertical, 1)]
        [InlineData(Slider.OrientationMode.Horizontal, 0)]
        public void TicksAreLaidOutAlongTheTrack(Slider.OrientationMode orientation, int alongAxis)
        {
            var lSize = new Vector3(50, 50, 4);
            // alongAxis 1 means y for vertical and 0 means x for horizontal; the track is 200 long
            // and 50 across.
            lSize[alongAxis] = 200;
            var lSlider = MakeSlider(orientation, lSize);
            lSlider.Ticks = lSlider.Ticks;

            lSlider.Update();

            var lTicks = Find<Model>(lSlider).Where(m => m.VisualizationClass == "Tick").ToArray();
            Assert.Equal(4, lTicks.Length);
            for (var i = 0; i < lTicks.Length; ++i)
            {
                var lExpected = Vector3.zero;
                // Tick centres are expected at -100, -50, 0 and 50 along the axis, each 50 long.
                lExpected[alongAxis] = -100 + i * 50;
                AssertNear(lExpected, lTicks[i].Position);
                Assert.Equal(50, lTicks[i].Size[alongAxis]);
            }
        }

        [Fact]
        public void HorizontalHandleFollowsTheDragAlongX()
        {
            var lSlider = MakeSlider(Slider.OrientationMode.Horizontal, new Vector3(200, 50, 4));
            var lMoved = 0;
            lSlider.Moved += m => ++lMoved;
            lSlider.Update();

            Drag(lSlider, 30, 0);
            lSlider.Update();
            Drag(lSlider, 40, 0);

            var lHandle = Find<Model>(lSlider).Single(m => m.VisualizationClass == "Handle");
            Assert.Equal(0.5f, lSlider.Value);
            // One Moved comes from the first Update and one from the drag to 30; the drag to 40
            // stays at 0.5.
            Assert.Equal(2, lMoved);
            // A value of 0.5 puts the handle at the track's centre.
            AssertNear(Vector3.zero, lHandle.Position);
            lSlider.SnapsToTicks = false;
            Drag(lSlider, 150, 0);
            // With snapping off, 150 lies past the track end, so the value clamps to 1.
            Assert.Equal(1f, lSlider.Value);
            // The handle is expected to be 50 along the track and to keep the slider's 50 across
            // and 4 deep.
            AssertNear(new Vector3(50, 50, 4), lHandle.Size);
        }
    }
}
