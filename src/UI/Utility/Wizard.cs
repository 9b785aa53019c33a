using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using cytaVio.Common;

namespace cytaVio.UI.Utility
{
    /// <summary>
    /// Given some WizardSteps, messages are presented and various UI mechanisms allow the user to
    /// navigate the application. This is useful for startup applications, or mini-games. The Wizard also allows the user to
    /// skip ahead to a certain step by clicking on the Window frame or pressing another button.
    /// </summary>
    public class Wizard : FrameworkControl
    {
        /// <summary>
        /// Message raised when the step index or the active step has been changed.
        /// </summary>
        public const string MessageWizardStepChanged = "WizardStepChanged";

        /// <summary>
        /// Message raised when the user acknowledges the close button, but the decision whether or not to close
        /// is left to a different component.
        /// </summary>
        public const string MessageWizardQuitRequested = "WizardQuitRequested";
        
        /// <summary>
        /// The index of the active step.
        /// </summary>
        public int StepIndex
        {
            get { return GetStepIndex(); }
            // Assigning StepIndex never forces StepChanged; it is raised only when the index
            // changes.
            set { SetStepIndex(value, false); }
        }

        /// <summary>
        /// The active step.
        /// </summary>
        public WizardStep Step
        {
            get { return GetStep(); }
            set { SetStep(value); }
        }

        /// <summary>
        /// All the steps this Wizard might now or in the future display.
        /// </summary>
        public IEnumerable<WizardStep> Steps
        {
            get { return GetSteps(); }
        }

        public Wizard()
        {
            _steps = new List<WizardStep>();
            _stepIndex = 0;
            
            _window = new Window();
            _window.Parent = this;

            _windowText = new TextBlock();
            _windowText.Parent = _window;
            _windowText.LayoutAttributes.MarginsPositive = new Vector3(15, 30, 0);
            // The 60 bottom margin leaves room for the 40-high buttons and their 15 margin.
            _windowText.LayoutAttributes.MarginsNegative = new Vector3(15, 60, 0);

            _focusArrowNub = new Model();
            _focusArrowNub.Parent = this;
            _focusArrowNub.VisualizationClass = "FocusArrowNub";
            _focusArrowNub.LayoutAttributes.Size = new Vector3(12, 12, 12);
            
            _focusArrow = new Model();
            _focusArrow.Parent = _focusArrowNub;
            _focusArrow.VisualizationClass = "FocusArrow";
            _focusArrow.LayoutAttributes.Size = new Vector3(20, 60, 20);
            _focusArrow.LayoutAttributes.Alignment[0] = Alignment.Center;
            _focusArrow.LayoutAttributes.Alignment[1] = Alignment.Negative;
            _focusArrow.LayoutAttributes.Alignment[2] = Alignment.Center;
            // Half the nub's height: 12 * 0.5 = 6.
            _focusArrow.LayoutAttributes.MarginsNegative.y = _focusArrowNub.LayoutAttributes.Size.y * 0.5f;
            _focusArrow.TransformAttributes.RotationOrigin = new Vector3(0, -27, 0);

            _backwardButton = new Button();
            _backwardButton.Parent = _window;
            _backwardButton.VisualizationClass = "Backward";
            _backwardButton.Text = "Back";
            _backwardButton.LayoutAttributes.Alignment[0] = Alignment.Positive;
            _backwardButton.LayoutAttributes.Alignment[1] = Alignment.Negative;
            _backwardButton.LayoutAttributes.Size = new Vector3(80, 40, 1);
            // 105 = Next's 15 margin + 80 width + a 10 gap, so Back sits left of Next.
            _backwardButton.LayoutAttributes.MarginsPositive = new Vector3(105, 0, 0);
            _backwardButton.LayoutAttributes.MarginsNegative = new Vector3(0, 15, 0);
            _backwardButton.Activated += OnBackwardButtonActivated;

            _forwardButton = new Button();
            _forwardButton.Parent = _window;
            _forwardButton.VisualizationClass = "Forward";
            _forwardButton.Text = "Next";
            _forwardButton.LayoutAttributes.Alignment[0] = Alignment.Positive;
            _forwardButton.LayoutAttributes.Alignment[1] = Alignment.Negative;
            _forwardButton.LayoutAttributes.Size = new Vector3(80, 40, 1);
            _forwardButton.LayoutAttributes.MarginsPositive = new Vector3(15, 0, 0);
            _forwardButton.LayoutAttributes.MarginsNegative = new Vector3(0, 15, 0);
            _forwardButton.Activated += OnForwardButtonActivated;

            _quitButton = new Button();
            _quitButton.Parent = _window;
            _quitButton.VisualizationClass = "Close";
            _quitButton.Text = "<X>";
            _quitButton.LayoutAttributes.Alignment[0] = Alignment.Positive;
            _quitButton.LayoutAttributes.Alignment[1] = Alignment.Positive;
            _quitButton.LayoutAttributes.Size = new Vector3(20, 20, 1);
            _quitButton.LayoutAttributes.MarginsPositive[0] = 5;
            _quitButton.LayoutAttributes.MarginsPositive[1] = 5;
            _quitButton.Activated += OnQuitButtonActivated;
        }


        /// <summary>
        /// Message raised when the step index or the active step has been changed.
        /// </summary>
        public event FrameworkMessageHandler StepChanged
        {
            add
            {
                AddMessageHandler(MessageWizardStepChanged, value);
            }
            remove
            {
                RemoveMessageHandler(MessageWizardStepChanged, value);
            }
        }

        /// <summary>
        /// Message raised when the user acknowledges the close button, but the decision whether or not to close
        /// is left to a different component.
        /// </summary>
        public event FrameworkMessageHandler QuitRequested
        {
            add
            {
                AddMessageHandler(MessageWizardQuitRequested, value);
            }
            remove
            {
                RemoveMessageHandler(MessageWizardQuitRequested, value);
            }
        }

        /// <summary>
        /// Add steps to the collection of steps to present in order.
        /// </summary>
        /// <param name="steps">Steps to add.</param>
        public void AddSteps(WizardStep[] steps)
        {
            // Only the first batch added to an empty wizard selects step 0 and forces StepChanged.
            // Later batches keep the current step and show Next again if it is no longer the last.
            // An empty array on an empty wizard makes SetStepIndex index -1, which throws.
            var resetStep = (_steps.Count == 0);
            _steps.AddRange(steps);
            if (resetStep)
            {
                SetStepIndex(0, true);
            }
            else
            {
                SetStepIndex(_stepIndex, false);
            }
        }
        
        /// <summary>
        /// Getter for steps property.
        /// </summary>
        /// <returns>All the steps this Wizard might now or in the future display.</returns>
        public IEnumerable<WizardStep> GetSteps()
        {
            return _steps;
        }

        /// <summary>
        /// Remove all steps.
        /// </summary>
        public void ClearSteps()
        {
            // Raises no message and leaves the shown text and buttons as they were.
            _steps.Clear();
            _stepIndex = 0;
        }
        
        /// <summary>
        /// Getter for the StepIndex property.
        /// </summary>
        /// <returns>The index of the active step.</returns>
        protected int GetStepIndex()
        {
            return _stepIndex;
        }

        /// <summary>
        /// Setter for the StepIndex property.
        /// </summary>
        /// <param name="stepIndex">The desired index to change.</param>
        /// <param name="forceMessage">Should trigger the StepChanged event even if the index is the same?</param>
        protected void SetStepIndex(int stepIndex, bool forceMessage)
        {
            var oldStepIndex = _stepIndex;
            // Clamped to 0..Count-1. Example: with 3 steps, 5 becomes 2 and -1 becomes 0. With no
            // steps it becomes -1 and the indexer below throws, so at least one step must exist.
            if (stepIndex < 0)
            {
                stepIndex = 0;
            }
            else if (stepIndex >= _steps.Count)
            {
                stepIndex = _steps.Count - 1;
            }
            var step = _steps[stepIndex];
            _windowText.Text = step.Text;
            // Back is hidden on the first step and Next on the last. A single step hides both.
            _backwardButton.Visible = stepIndex != (0);
            _forwardButton.Visible = stepIndex != (_steps.Count - 1);
            _stepIndex = stepIndex;

            // A clamped move that lands on the same index, such as Next on the last step, raises
            // nothing unless forced.
            if (oldStepIndex != stepIndex || forceMessage)
            {
                RaiseMessage(MessageWizardStepChanged);
            }
        }

        /// <summary>
        /// Getter for the Step property.
        /// </summary>
        /// <returns>The active step.</returns>
        protected WizardStep GetStep()
        {
            // Returns null when there are no steps, since the index is 0 and Count is 0.
            if (_stepIndex >= _steps.Count)
            {
                return null;
            }
            else
            {
                return _steps[_stepIndex];
            }
        }
        /// <summary>
        /// Setter for the Step property.
        /// </summary>
        /// <param name="step">The step to become active.</param>
        protected void SetStep(WizardStep step)
        {
            // Uses IndexOf, so duplicates resolve to the first occurrence. A step not in the list
            // throws.
            var index = _steps.IndexOf(step);
            if (index >= 0)
            {
                StepIndex = index;
            }
            else
            {
                throw new Exception("The provided step has not been added to this Wizard.");
            }

        }

        protected override void LayoutChildren()
        {
            // Order matters. The nub's side and margins must be set before base layout positions
            // it, and the arrow angle needs the nub's resulting Position.
            LayoutFocusArrow();
            base.LayoutChildren();
            LayoutFocusArrow2();
        }

        /// <summary>
        /// Find the best place to put the arrow in 3D space.
        /// </summary>
        protected void LayoutFocusArrow()
        {
            var step = Step;
            // An infinite FocusLocation means the step has no target, so no arrow is shown.
            if (step == null || step.FocusLocation.IsInfinite())
            {
                _focusArrowNub.Visible = false;
                return;
            }
            // The bounds are centered on the origin with the wizard's size. A target inside them
            // needs no arrow.
            var lBounds = new Bounds(Vector3.zero, LayoutAttributes.Size);
            if (lBounds.Contains(step.FocusLocation))
            {
                _focusArrowNub.Visible = false;
            }
            else
            {
                _focusArrowNub.Visible = true;
                Vector3[] axes = { Vector3.up, Vector3.right, -Vector3.up, -Vector3.right };
                // Picks the side whose direction has the largest dot product with the target.
                // Example: (300, 100, 0) gives right (300) over up (100). OrderByDescending is
                // stable, so ties go to the earlier axis: up, right, down, left.
                var bestAxisIndex = axes.Select((v, i) => new { MatchStrength = Vector3.Dot(v, step.FocusLocation), Index = i })
                   .OrderByDescending(v => v.MatchStrength)
                   .Select(v => v.Index)
                   .First();

                var arrowNubSize = _focusArrowNub.Size.y;
                if (bestAxisIndex == 0)
                {
                    // Top
                    _focusArrowNub.LayoutAttributes.Alignment[0] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.Alignment[1] = Alignment.Positive;
                    _focusArrowNub.LayoutAttributes.Alignment[2] = Alignment.Center;
                    // A negative margin of one nub height pushes the nub outside that edge.
                    _focusArrowNub.LayoutAttributes.MarginsPositive.y = -arrowNubSize;
                    _focusArrowNub.TransformAttributes.Rotation = Quaternion.identity;
                }
                else if (bestAxisIndex == 1)
                {
                    // Right
                    _focusArrowNub.LayoutAttributes.Alignment[0] = Alignment.Positive;
                    _focusArrowNub.LayoutAttributes.Alignment[1] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.Alignment[2] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.MarginsPositive.x = -arrowNubSize;
                    _focusArrowNub.TransformAttributes.Rotation = Quaternion.FromToRotation(Vector3.up, Vector3.right);
                }
                else if (bestAxisIndex == 2)
                {
                    // Bottom
                    _focusArrowNub.LayoutAttributes.Alignment[0] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.Alignment[1] = Alignment.Negative;
                    _focusArrowNub.LayoutAttributes.Alignment[2] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.MarginsNegative.y = -arrowNubSize;
                    _focusArrowNub.TransformAttributes.Rotation = Quaternion.FromToRotation(Vector3.up, Vector3.right).ScaleAngle(2);
                }
                else if (bestAxisIndex == 3)
                {
                    // Left
                    _focusArrowNub.LayoutAttributes.Alignment[0] = Alignment.Negative;
                    _focusArrowNub.LayoutAttributes.Alignment[1] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.Alignment[2] = Alignment.Center;
                    _focusArrowNub.LayoutAttributes.MarginsNegative.x = -arrowNubSize;
                    _focusArrowNub.TransformAttributes.Rotation = Quaternion.FromToRotation(Vector3.up, Vector3.right).ScaleAngle(3);
                }
            }
        }

        /// <summary>
        /// Chooses an angle that gets the arrow closer to the focus location.
        /// </summary>
        protected void LayoutFocusArrow2()
        {
            if (!_focusArrowNub.Visible)
            {
                return;
            }
            var step = Step;
            var from = _focusArrowNub.Position;
            var to = step.FocusLocation;
            var arrowDirection = to - from;
            // Turns the arrow from the nub's rotated up direction toward the vector from the nub
            // to the target.
            var rotation = Quaternion.FromToRotation(_focusArrowNub.TransformAttributes.Rotation * Vector3.up, arrowDirection);
            _focusArrow.TransformAttributes.Rotation = rotation;
        }

        private void OnQuitButtonActivated(FrameworkMessage message)
        {
            // Only a request; another component decides whether to close.
            RaiseMessage(MessageWizardQuitRequested);
        }

        private void OnForwardButtonActivated(FrameworkMessage message)
        {
            // Goes through the StepIndex setter, so it clamps and raises StepChanged only on a
            // change.
            ++StepIndex;
        }

        private void OnBackwardButtonActivated(FrameworkMessage message)
        {
            --StepIndex;
        }

        #region Private Fields

        private List<WizardStep> _steps;
        private int _stepIndex;

        private Window _window;
        private TextBlock _windowText;
        private Button _forwardButton;
        private Button _backwardButton;
        private Button _quitButton;
        private Model _focusArrowNub;
        private Model _focusArrow;
        #endregion

    }

    /// <summary>
    /// Information about each step the user can progress to in a Wizard.
    /// </summary>
    public class WizardStep
    {
        /// <summary>
        /// The guidance for the user.
        /// </summary>
        public string Text;

        /// <summary>
        /// The location to act upon in this step, of infinity if there is no location
        /// to focus the user's attention to.
        /// </summary>
        public Vector3 FocusLocation;
    }
}
