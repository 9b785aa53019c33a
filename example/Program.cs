// The host's part, as a game does it: it builds controls, calls Update() on each root control every
// frame, passes pointer input to the control under the pointer (found by walking Children), and calls a
// script's Start once and Update each frame, as Unity does. It prints what comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using cytaVio.UI;
using cytaVio.UI.Utility;
using cytaVio.zView;
using UnityEngine;

namespace cytaVio.Example
{
    public static class Program
    {
        public static void Main()
        {
            RunSliderDialog();
            RunWindow();
            RunWizard();
            RunFrames();
        }

        /// <summary>
        /// Walks the tree depth first, yielding each child before its descendants and leaving out
        /// the root itself. The walk is lazy, so it sees Children as they are when enumerated.
        /// </summary>
        private static IEnumerable<FrameworkControl> Walk(FrameworkControl root)
        {
            return root.Children.SelectMany(c => new[] { c }.Concat(Walk(c)));
        }

        private static void Click(FrameworkControl root, string buttonText)
        {
            Console.WriteLine("  click " + buttonText);
            // Single throws unless exactly one Button in the tree, hidden or not, has that text.
            // The click goes straight to the button without any hit test.
            Walk(root).OfType<Button>().Single(b => b.Text == buttonText).NotifyPointerClicked(new PointerMessage());
        }

        private static void Print(FrameworkMessage message)
        {
            // Prints the sender's runtime type, which shows whether the dialog or one of its inner
            // controls raised the message.
            Console.WriteLine("  message " + message.Name + " from " + message.Sender.GetType().Name);
        }

        private static void RunSliderDialog()
        {
            Console.WriteLine("SliderDialog");
            var lDialog = new SliderDialog { Size = new Vector3(300, 300, 10), Title = "Volume", WaitsForApply = true };
            // The labels come from float.ToString, so their decimal separator follows the current
            // culture.
            lDialog.Slider.Ticks = new[] { 0f, 0.25f, 0.5f, 0.75f }.Select(v => new Slider.Tick { Value = v, Label = v.ToString() }).ToArray();
            // The handler reads Slider.Value when the message is raised, not when the handler is
            // added.
            lDialog.Slider.Moved += m => Console.WriteLine("  message " + m.Name + ", Value " + lDialog.Slider.Value);
            lDialog.CloseRequested += Print;
            // According to FrameworkTests, a visible Slider raises Moved on its first update, so
            // this Update can print a message before any drag.
            lDialog.Update();
            foreach (var lY in new[] { 30f, 100f })
            {
                Console.WriteLine("  drag to y = " + lY);
                // PositionLocal is in the slider's own frame, with the origin at its center. Each
                // drag is followed by an Update.
                lDialog.Slider.NotifyPointerDragged(new PointerMessage { PositionLocal = new Vector3(0, lY, 0) });
                lDialog.Update();
            }
            Click(lDialog, "Apply");
            Click(lDialog, "Cancel");
        }

        private static void RunWindow()
        {
            Console.WriteLine("Window");
            var lWindow = new Window { Size = new Vector3(200, 100, 1), Title = "Notice", Content = "Saved.", IsCloseable = true };
            lWindow.CloseRequested += Print;
            lWindow.Update();
            // The texts are listed in walk order: depth first, parents before children.
            Console.WriteLine("  texts: " + string.Join(", ", Walk(lWindow).OfType<TextBlock>().Select(t => t.Text)));
            // Single requires the window's tree to hold exactly one Plane. The same reference is
            // then read after entering and after exiting.
            var lBackground = Walk(lWindow).OfType<Plane>().Single();
            lWindow.NotifyPointerEntered(new PointerMessage());
            Console.WriteLine("  entered: background state " + lBackground.VisualizationState);
            lWindow.NotifyPointerExited(new PointerMessage());
            // Concatenating a null state would print nothing, so null is shown as "none".
            Console.WriteLine("  exited: background state " + (lBackground.VisualizationState ?? "none"));
            Click(lWindow, "<X>");
        }

        private static void RunWizard()
        {
            Console.WriteLine("Wizard");
            var lWizard = new Wizard { Size = new Vector3(400, 300, 10) };
            // Its x is positive infinity, so IsInfinite returns true for it.
            var lNoTarget = new Vector3(float.PositiveInfinity, 0, 0);
            lWizard.StepChanged += m => Console.WriteLine("  message " + m.Name + ": step " + lWizard.StepIndex + ", text " + lWizard.Step.Text);
            lWizard.QuitRequested += Print;
            lWizard.AddSteps(new[]
            {
                new WizardStep { Text = "Welcome.", FocusLocation = lNoTarget },
                new WizardStep { Text = "Press the button on the right.", FocusLocation = new Vector3(300, 100, 0) },
                new WizardStep { Text = "Done.", FocusLocation = lNoTarget },
            });
            // The nub is looked up once, after the steps are added, and the same reference is read
            // in every pass.
            var lNub = Walk(lWizard).Single(c => c.VisualizationClass == "FocusArrowNub");
            // The null entry prints the starting state without a click. The passes after it click,
            // then Update, then print.
            foreach (var lButton in new[] { null, "Next", "Next", "Back" })
            {
                if (lButton != null)
                {
                    Click(lWizard, lButton);
                }
                lWizard.Update();
                Console.WriteLine("  shown: " + Walk(lWizard).OfType<TextBlock>().Single().Text
                    + "; focus arrow nub " + (lNub.Visible ? "at " + lNub.Position : "hidden"));
            }
            Click(lWizard, "<X>");
        }

        private static void RunFrames()
        {
            Console.WriteLine("ProjectionSurfaceFrame and ViewportFrame");
            // The core is never stored. Its constructor registers it in MonoBehaviour's static
            // live list, where FindObjectOfType can find it.
            new ZSCore
            {
                // TRS scales first, then rotates (here -30° about x), then translates.
                ProjectionSurfaceFrame = Matrix4x4.TRS(new Vector3(0, 0.1f, 0), Quaternion.AngleAxis(-30, Vector3.right), new Vector3(1, 1, 1)),
                ProjectionSurfaceSize = new Vector2(0.52f, 0.29f),
                ViewportFrame = Matrix4x4.TRS(new Vector3(0, 0.1f, 0.05f), Quaternion.identity, new Vector3(2, 2, 2)),
                ViewportSize = new Vector2(0.5f, 0.3f),
            };
            foreach (var lFrame in new MonoBehaviour[] { new ProjectionSurfaceFrame(), new ViewportFrame() })
            {
                // SendMessage finds the method by name through reflection and does nothing if the
                // script has no such method.
                lFrame.SendMessage("Start");
                for (var lFrameCount = 1; lFrameCount <= 2; ++lFrameCount)
                {
                    lFrame.SendMessage("Update");
                    // Vector3 and Quaternion print each component with two decimals.
                    Console.WriteLine("  " + lFrame.GetType().Name + " frame " + lFrameCount + ": position " + lFrame.transform.position
                        + ", rotation " + lFrame.transform.rotation + ", localScale " + lFrame.transform.localScale);
                }
            }
        }
    }
}
