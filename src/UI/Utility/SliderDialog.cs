using System;
using UnityEngine;

namespace cytaVio.UI.Utility
{
    /// <summary>
    /// A Slider Dialog FrameworkControl is used to elicit a value between 0.0 and 1.0 from the user.
    /// It is similar to a Slider, but requires more room to display.
    /// </summary>
    /// <example>
    /// var dialog = new SliderDialog();
    /// dialog.Title = "Slider Dialog Demo";
    /// dialog.Slider.Moved += SliderChanged;
    /// 
    /// void SliderChanged(FrameworkMessage message)
    /// {
    /// }
    /// </example>
    public class SliderDialog : FrameworkControl
    {
        /// <summary>
        /// Message raised when a user closes this dialog with the cancel button.
        /// </summary>
        public const string MessageSliderDialogCloseRequested = "SliderDialogCloseRequested";

        /// <summary>
        /// The slider attached to this SliderDialog.
        /// </summary>
        public Slider Slider;

        /// <summary>
        /// Whether the slider dialog has extra functionality.
        /// 
        /// This includes an Apply and Cancel button on the window control to commit or abort the interaction.
        /// By default this is false and the slider will trigger an event every time it is interacted with.
        /// </summary>
        public bool WaitsForApply { get {
            return _waitsForApply;
            }
            set
            {
                // Returning early on an unchanged value keeps a second button pair from being
                // created, or absent buttons from being detached.
                if (value == _waitsForApply)
                {
                    return;
                }
                if (value)
                {
                    // Apply flushes the slider's held message. Cancel only raises CloseRequested.
                    _applyButton = new Button();
                    _applyButton.Parent = _window;
                    _applyButton.VisualizationClass = "Apply";
                    _applyButton.Text = "Apply";
                    _applyButton.LayoutAttributes.Size = new Vector3(50, 50, 1);
                    _applyButton.Activated += OnApplyButtonActivated;
                    _applyButton.LayoutAttributes.Alignment[0] = Alignment.Positive;
                    _applyButton.LayoutAttributes.Alignment[1] = Alignment.Negative;
                    _cancelButton = new Button();
                    _cancelButton.Parent = _window;
                    _cancelButton.Text = "Cancel";
                    _cancelButton.LayoutAttributes.Size = new Vector3(20, 20, 1);
                    _cancelButton.LayoutAttributes.MarginsPositive[0] = 5;
                    _cancelButton.LayoutAttributes.MarginsPositive[1] = 5;
                    _cancelButton.Activated += OnCancelButtonActivated;
                    _cancelButton.LayoutAttributes.Alignment[0] = Alignment.Positive;
                    _cancelButton.LayoutAttributes.Alignment[1] = Alignment.Positive;
                }
                else
                {
                    // Clearing Parent takes the buttons out of the window's control tree before
                    // the references are dropped.
                    _applyButton.Parent = null;
                    _applyButton = null;
                    _cancelButton.Parent = null;
                    _cancelButton = null;
                }

                _waitsForApply = value;
                Slider.WaitsForApply = value;
            }
        }
        
        /// <summary>
        /// The title of this dialog.
        /// </summary>
        public String Title
        {
            get
            {
                return _window.Title;
            }
            set
            {
                _window.Title = value;
            }
        }

        /// <summary>
        /// The orientation of the slider.
        /// </summary>
        public Slider.OrientationMode Orientation
        {
            get { return Slider.Orientation; }
            set { Slider.Orientation = value; }
        }

        /// <summary>
        /// Message raised when a user closes this dialog.
        /// </summary>
        public event FrameworkMessageHandler CloseRequested {
            add
            {
                AddMessageHandler(MessageSliderDialogCloseRequested, value);
            }
            remove
            {
                RemoveMessageHandler(MessageSliderDialogCloseRequested, value);
            }
        }

        public SliderDialog()
        {
            _window = new Window();
            _window.Parent = this;
            // The window is aligned to the positive z side of the dialog.
            _window.LayoutAttributes.Alignment[2] = Alignment.Positive;

            Slider = new Slider();
            Slider.Parent = _window;
            // WaitsForApply and Orientation reach the slider when they are set on the dialog.
        }
        
        #region Private Fields
        private Window _window;
        private Button _applyButton;
        private Button _cancelButton;
        private bool _waitsForApply;
        
        private void OnApplyButtonActivated(FrameworkMessage message)
        {
            // Sends the slider's pending Moved message, if any, so listeners see one value per
            // Apply.
            Slider.FlushEvents();
        }

        private void OnCancelButtonActivated(FrameworkMessage message)
        {
            // Only requests closing; the dialog does not remove itself.
            RaiseMessage(MessageSliderDialogCloseRequested);
        }

        #endregion
    }
}
