/*
 * Drives bare controls by calling Update on a parent and the pointer methods by hand, then checks
 * the base framework's rules. These are per-axis layout, a Position that changes only on layout,
 * skipped hidden children, named message handlers and reparenting. It also checks the quaternion
 * and vector extensions.
 */
using System.Linq;
using cytaVio.Common;
using cytaVio.UI;
using cytaVio.UI.Utility;
using UnityEngine;
using Xunit;
using static cytaVio.Tests.Host;

namespace cytaVio.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void LayoutSizesAndPlacesEachAlignmentWithinTheMargins()
        {
            var lParent = new FrameworkControl { Size = new Vector3(100, 60, 10) };
            var lChild = new FrameworkControl { Parent = lParent };
            lChild.LayoutAttributes.Alignment = new[] { Alignment.Stretch, Alignment.Negative, Alignment.Positive };
            var lCentered = new FrameworkControl { Parent = lParent };
            lCentered.LayoutAttributes.Alignment = new[] { Alignment.Center, Alignment.Center, Alignment.Center };
            foreach (var lControl in new[] { lChild, lCentered })
            {
                lControl.Size = new Vector3(7, 8, 4);
                lControl.LayoutAttributes.MarginsNegative = new Vector3(10, 5, 1);
                lControl.LayoutAttributes.MarginsPositive = new Vector3(20, 3, 2);
            }

            lParent.Update();

            // On x, Stretch gives a size of 100 - 10 - 20 = 70 and a center of (10 - 20) / 2 = -5.
            // On y, Negative keeps the size of 8 and places the bottom edge at -60 / 2 + 5 = -25.
            // On z, Positive places the top edge at 10 / 2 - 2 = 3.
            AssertNear(new Vector3(70, 8, 4), lChild.Size);
            AssertNear(new Vector3(-5, -25, 3), lChild.Position);
            // Center keeps its own size and sits at zero, so its margins have no effect.
            AssertNear(new Vector3(7, 8, 4), lCentered.Size);
            AssertNear(Vector3.zero, lCentered.Position);
        }

        [Fact]
        public void PositionKeepsTheTranslationOfTheLastLayout()
        {
            var lParent = new FrameworkControl { Size = new Vector3(10, 10, 10) };
            var lChild = new FrameworkControl { Parent = lParent };
            lChild.TransformAttributes.Translation = new Vector3(1, 2, 3);
            lParent.Update();
            lChild.TransformAttributes.Translation = new Vector3(4, 5, 6);

            // Position is written only by the parent's layout, so a Translation set after the last
            // Update does not show until the next one.
            AssertNear(new Vector3(1, 2, 3), lChild.Position);
            lParent.Update();
            AssertNear(new Vector3(4, 5, 6), lChild.Position);
        }

        [Fact]
        public void HiddenChildIsNeitherLaidOutNorUpdated()
        {
            var lParent = new FrameworkControl { Size = new Vector3(10, 10, 10) };
            var lSlider = new Slider { Parent = lParent, Visible = false };
            var lMoved = 0;
            lSlider.Moved += m => ++lMoved;

            // Both LayoutChildren and Update skip the hidden slider: its size stays zero and its
            // Update never runs.
            lParent.Update();
            Assert.Equal(0, lMoved);
            AssertNear(Vector3.zero, lSlider.Size);

            lSlider.Visible = true;
            lParent.Update();
            // Once visible, the slider's Update raises Moved once, and its all-Stretch layout with
            // zero margins gives it the parent's full size.
            Assert.Equal(1, lMoved);
            AssertNear(new Vector3(10, 10, 10), lSlider.Size);
        }

        [Fact]
        public void MessageReachesTheHandlersOfItsNameUntilRemoved()
        {
            var lWizard = new Wizard();
            lWizard.AddSteps(new[] { new WizardStep { Text = "A" } });
            FrameworkMessage lQuit = null;
            var lStepChanged = 0;
            FrameworkMessageHandler lOnQuit = m => lQuit = m;
            lWizard.QuitRequested += lOnQuit;
            lWizard.StepChanged += m => ++lStepChanged;

            Click(FindButton(lWizard, "<X>"));
            Assert.Equal(Wizard.MessageWizardQuitRequested, lQuit.Name);
            Assert.Same(lWizard, lQuit.Sender);
            // Only handlers added under the raised name are called, so StepChanged stays silent.
            Assert.Equal(0, lStepChanged);

            lQuit = null;
            // Removal needs the same delegate instance that was added, which is why the handler
            // was kept in lOnQuit rather than written inline.
            lWizard.QuitRequested -= lOnQuit;
            Click(FindButton(lWizard, "<X>"));
            Assert.Null(lQuit);
        }

        [Fact]
        public void SettingParentMovesTheControlAndNullDetachesIt()
        {
            var lFirst = new FrameworkControl();
            var lSecond = new FrameworkControl();
            var lChild = new FrameworkControl();

            lFirst.AddChild(lChild);
            Assert.Same(lFirst, lChild.Parent);
            // Setting Parent removes the control from its old parent's list before adding it to
            // the new one, so a control is never listed under two parents.
            lChild.Parent = lSecond;
            Assert.Empty(lFirst.Children);
            Assert.Equal(new[] { lChild }, lSecond.Children);
            lChild.Parent = null;
            Assert.Empty(lSecond.Children);
        }

        [Fact]
        public void ScaleAngleTurnsUpToDownAndToLeft()
        {
            // FromToRotation from up to right is a 90° turn about -z.
            var lQuarterTurn = Quaternion.FromToRotation(Vector3.up, Vector3.right);

            // Doubling the angle gives 180°, which sends up to down. Tripling it gives 270°, which
            // sends up to left.
            AssertNear(-Vector3.up, lQuarterTurn.ScaleAngle(2) * Vector3.up);
            AssertNear(-Vector3.right, lQuarterTurn.ScaleAngle(3) * Vector3.up);
        }

        [Fact]
        public void IsInfiniteWhenAnyComponentIs()
        {
            // Either sign of infinity in any single component is enough.
            Assert.True(new Vector3(float.PositiveInfinity, 0, 0).IsInfinite());
            Assert.True(new Vector3(0, 0, float.NegativeInfinity).IsInfinite());
            Assert.False(new Vector3(1, 2, 3).IsInfinite());
        }
    }
}
