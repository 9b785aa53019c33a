/*
 * Checks a wizard's step navigation, its Next and Back visibility, its quit request and the focus
 * arrow that points from its edge toward a step's FocusLocation.
 */
using System.Linq;
using cytaVio.UI;
using cytaVio.UI.Utility;
using UnityEngine;
using Xunit;
using static cytaVio.Tests.Host;

namespace cytaVio.Tests
{
    public class WizardTests
    {
        private static string ShownText(Wizard wizard)
        {
            // Single means the wizard is expected to hold exactly one TextBlock, which shows the
            // current step's text.
            return Find<TextBlock>(wizard).Single().Text;
        }

        [Fact]
        public void NextAndBackMoveThroughTheStepsInOrder()
        {
            var lWizard = new Wizard { Size = new Vector3(400, 300, 10) };
            var lStepChanged = 0;
            var lQuitRequested = 0;
            lWizard.StepChanged += m => ++lStepChanged;
            lWizard.QuitRequested += m => ++lQuitRequested;
            var lSteps = new[] { new WizardStep { Text = "A" }, new WizardStep { Text = "B" }, new WizardStep { Text = "C" } };

            lWizard.AddSteps(lSteps);
            lWizard.Update();
            var lNext = FindButton(lWizard, "Next");
            var lBack = FindButton(lWizard, "Back");
            // Adding the steps and running the first Update raises StepChanged once, for the first
            // step.
            Assert.Equal(1, lStepChanged);
            Assert.Equal("A", ShownText(lWizard));
            Assert.False(lBack.Visible);
            Assert.True(lNext.Visible);

            Click(lNext);
            Assert.Equal("B", ShownText(lWizard));
            Assert.Equal(2, lStepChanged);
            Click(lNext);
            // At the last step Next is hidden, and the click at 298 then changes nothing:
            // StepChanged stays at 3.
            Assert.False(lNext.Visible);
            Click(lNext);
            Assert.Equal("C", ShownText(lWizard));
            Assert.Equal(3, lStepChanged);
            lWizard.AddSteps(new[] { new WizardStep { Text = "D" } });
            Assert.True(lNext.Visible);
            // A new step after the current last one makes Next visible again without raising
            // StepChanged.
            Assert.Equal(3, lStepChanged);

            Click(lBack);
            Assert.Equal("B", ShownText(lWizard));
            Click(FindButton(lWizard, "<X>"));
            Assert.Equal(1, lQuitRequested);

            // Setting Step directly moves StepIndex to that step's position and shows its text.
            lWizard.Step = lSteps[0];
            Assert.Equal(0, lWizard.StepIndex);
            Assert.Equal("A", ShownText(lWizard));
        }

        [Fact]
        public void FocusArrowPointsFromTheSideFacingAnOutsideLocation()
        {
            var lWizard = new Wizard { Size = new Vector3(400, 300, 10) };
            var lStep = new WizardStep { FocusLocation = new Vector3(300, 100, 0) };
            lWizard.AddSteps(new[] { lStep });
            // The nub and arrow models exist once steps are added, before any Update.
            var lNub = Find<Model>(lWizard).Single(m => m.VisualizationClass == "FocusArrowNub");
            var lArrow = Find<Model>(lWizard).Single(m => m.VisualizationClass == "FocusArrow");

            lWizard.Update();
            Assert.True(lNub.Visible);
            // The wizard's half extents are (200, 150); a focus to the right puts the nub 12
            // beyond the right edge, at 212.
            AssertNear(new Vector3(212, 0, 0), lNub.Position);
            var lPointing = lArrow.TransformAttributes.Rotation * (lNub.TransformAttributes.Rotation * Vector3.up);
            // The arrow is expected to point from the nub toward the focus: (300-212, 100-0) =
            // (88, 100), normalised.
            AssertNear((1 / new Vector3(88, 100, 0).magnitude) * new Vector3(88, 100, 0), lPointing);

            lStep.FocusLocation = new Vector3(0, 400, 0);
            lWizard.Update();
            // A focus above the wizard puts the nub at 150 + 12 = 162 on the top edge.
            AssertNear(new Vector3(0, 162, 0), lNub.Position);

            lStep.FocusLocation = new Vector3(10, 10, 0);
            lWizard.Update();
            // A focus inside the wizard's bounds hides the nub.
            Assert.False(lNub.Visible);

            lStep.FocusLocation = new Vector3(float.PositiveInfinity, 0, 0);
            lWizard.Update();
            // An infinite coordinate is expected to hide the nub as well.
            Assert.False(lNub.Visible);
        }
    }
}
