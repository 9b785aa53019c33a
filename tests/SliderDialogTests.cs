/*
 * Checks that a slider dialog holds slider moves behind Apply and Cancel buttons while
 * WaitsForApply is set, and passes its orientation to the embedded slider.
 */
using System.Linq;
using cytaVio.UI;
using cytaVio.UI.Utility;
using UnityEngine;
using Xunit;
using static cytaVio.Tests.Host;

namespace cytaVio.Tests
{
    public class SliderDialogTests
    {
        private static SliderDialog MakeDialog()
        {
            // Four ticks at quarter steps from 0 to 0.75; the dialog's slider gets them directly.
            var lDialog = new SliderDialog { Size = new Vector3(300, 300, 10), Title = "Volume" };
            lDialog.Slider.Ticks = new[] { 0f, 0.25f, 0.5f, 0.75f }.Select(v => new Slider.Tick { Value = v }).ToArray();
            return lDialog;
        }

        [Fact]
        public void ApplySendsTheHeldMoveAndCancelRequestsClosing()
        {
            var lDialog = MakeDialog();
            var lMoved = 0;
            var lCloseRequested = 0;
            lDialog.Slider.Moved += m => ++lMoved;
            lDialog.CloseRequested += m => ++lCloseRequested;

            // Set before the first Update, so the first layout already includes the Apply and
            // Cancel buttons.
            lDialog.WaitsForApply = true;
            lDialog.Update();
            Assert.Contains("Volume", Find<TextBlock>(lDialog).Select(t => t.Text));
            Drag(lDialog.Slider, 0, 30);
            lDialog.Update();
            Drag(lDialog.Slider, 0, -140);
            // Only one Moved so far, which the test expects from the first Update; neither held
            // drag raises its own.
            Assert.Equal(1, lMoved);

            Click(FindButton(lDialog, "Apply"));
            // Apply releases the held move as a single extra Moved.
            Assert.Equal(2, lMoved);
            Click(FindButton(lDialog, "Cancel"));
            Assert.Equal(1, lCloseRequested);

            lDialog.WaitsForApply = false;
            // Turning WaitsForApply off removes the buttons before any Update runs.
            Assert.Empty(Find<Button>(lDialog));
            lDialog.Update();
            Drag(lDialog.Slider, 0, 30);
            // Without the hold, the drag raises Moved at once.
            Assert.Equal(3, lMoved);
        }

        [Fact]
        public void HorizontalDialogGivesAHorizontalSlider()
        {
            var lDialog = MakeDialog();
            lDialog.Orientation = Slider.OrientationMode.Horizontal;
            lDialog.Update();

            // The y of -140 has no effect here; only x steers a horizontal slider.
            Drag(lDialog.Slider, 30, -140);

            Assert.Equal(0.5f, lDialog.Slider.Value);
        }
    }
}
