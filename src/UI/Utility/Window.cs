using System;
using UnityEngine;

using cytaVio.Common;

namespace cytaVio.UI.Utility
{
    /// <summary>
    /// A class that serves as a base for displaying information to the user.
    /// </summary>
    public class Window : FrameworkControl
    {
        /// <summary>
        /// Message raised when a user activates the close control of a closeable window.
        /// </summary>
        public const string MessageWindowCloseRequested = "WindowCloseRequested";

        /// <summary>
        /// The title of the window.
        /// </summary>
        public String Title;

        /// <summary>
        /// The content of the window.
        /// </summary>
        public String Content;

        /// <summary>
        /// Can the user interact with this window to close it?
        /// This generates another control, which can be activated.
        /// This control does not know how to close itself.
        /// </summary>
        public bool IsCloseable;

        /// <summary>
        /// Message raised when a user activates the close control of a closeable window.
        /// </summary>
        public event FrameworkMessageHandler CloseRequested
        {
            add
            {
                AddMessageHandler(MessageWindowCloseRequested, value);
            }
            remove
            {
                RemoveMessageHandler(MessageWindowCloseRequested, value);
            }
        }

        public Window()
        {
            Title = String.Empty;
            Content = String.Empty;
            _frameModel = new Model();
            _frameModel.VisualizationClass = "Frame";
            AddChild(_frameModel);
        }

        public override void Update()
        {
            // Base update runs first; child text blocks are created lazily afterwards.
            base.Update();

            // The title block is made once Title is non-empty and then kept. Clearing Title later
            // shows empty text rather than removing the block.
            if (_titleTextBlock == null && !String.IsNullOrEmpty(Title))
            {
                _titleTextBlock = new TextBlock();
                _titleTextBlock.LayoutAttributes.Alignment[1] = Alignment.Positive;
                _titleTextBlock.LayoutAttributes.Size.y = 50;
                AddChild(_titleTextBlock);
            }

            // The close button is made once IsCloseable is set and then kept, as the title block is.
            if (_closeButton == null && IsCloseable)
            {
                _closeButton = new Button();
                _closeButton.VisualizationClass = "Close";
                _closeButton.Text = "<X>";
                _closeButton.LayoutAttributes.Alignment[0] = Alignment.Positive;
                _closeButton.LayoutAttributes.Alignment[1] = Alignment.Positive;
                _closeButton.LayoutAttributes.Size = new Vector3(20, 20, 1);
                _closeButton.LayoutAttributes.MarginsPositive[0] = 5;
                _closeButton.LayoutAttributes.MarginsPositive[1] = 5;
                _closeButton.Activated += OnCloseButtonActivated;
                AddChild(_closeButton);
            }

            if (_contentTextBlock == null && !String.IsNullOrEmpty(Content))
            {
                _contentTextBlock = new TextBlock();
                // This leaves 50 free at the positive y edge, the same height as the title block.
                _contentTextBlock.LayoutAttributes.MarginsPositive.y = 50;
                AddChild(_contentTextBlock);

                // The background only exists alongside content, so a window without Content shows
                // no hover state.
                _backgroundPlane = new Plane();
                _backgroundPlane.VisualizationClass = "Background";
                AddChild(_backgroundPlane);

            }

            if (_titleTextBlock != null)
            {
                _titleTextBlock.Text = Title;
            }

            if (_contentTextBlock != null)
            {
                _contentTextBlock.Text = Content;
            }
        }

        public override void NotifyPointerEntered(PointerMessage pointerMessage)
        {
            // Null until Content has been set at least once.
            if (_backgroundPlane != null)
            {
                _backgroundPlane.VisualizationState = "Hover";
            }
        }

        public override void NotifyPointerExited(PointerMessage pointerMessage)
        {
            if (_backgroundPlane != null)
            {
                _backgroundPlane.VisualizationState = null;
            }
        }

        private void OnCloseButtonActivated(FrameworkMessage message)
        {
            // Only requests closing; the window does not close itself.
            RaiseMessage(MessageWindowCloseRequested);
        }

        #region Private Fields

        private Model _frameModel;
        private Plane _backgroundPlane;
        private Placeholder _contentPlaceholder;
        private TextBlock _contentTextBlock;
        private TextBlock _titleTextBlock;
        private Button _closeButton;
        #endregion
    }
}
