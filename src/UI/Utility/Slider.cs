using System;
using System.Linq;
using UnityEngine;

namespace cytaVio.UI.Utility
{
    /// <summary>
    /// A Slider FrameworkControl is used to elicit a value between 0.0 and 1.0 from the user.
    /// </summary>
    /// <example>
    /// // Simple slider.
    /// var lSlider = new Slider();
    /// lSlider.Size = new Vector3(50, 15, 4);
    /// lSlider.Parent = this;
    /// lSlider.Moved += OnSliderMoved;
    /// </example>
    public class Slider : FrameworkControl
    {
        #region Public Fields and Properties

        /// <summary>
        /// Message raised when a user moves the handle on the slider
        /// </summary>
        public const string MessageSliderMoved = "SliderMoved";


        /// <summary>Whether the slider has extra functionality.</summary>
        public bool WaitsForApply;

        /// <summary>The direction the slider interally lays out it's ticks.</summary>
        public OrientationMode Orientation = OrientationMode.Vertical;

        /// <summary>
        /// Margins around the track.
        /// </summary>
        public float TrackMargin = 0;

        /// <summary>
        /// Whether the slider snaps to the ticks or allows infinite positions between.
        /// </summary>
        public bool SnapsToTicks = true;

        [Serializable]
        public class Tick
        {
            public float Value = 0;
            public string Label = String.Empty;
        }

        /// <summary>
        /// Message raised when a user moves the handle on the slider
        /// </summary>
        public event FrameworkMessageHandler Moved
        {
            add
            {
                AddMessageHandler(MessageSliderMoved, value);
            }
            remove
            {
                RemoveMessageHandler(MessageSliderMoved, value);
            }
        }

        /// <summary>
        /// The position of this slider between 0 an 1.
        /// </summary>
        public float Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Not clamped to 0..1. Example: a vertical slider of height 200 at value 0.25 gets
                // a handle translation of (0, 50, 0). Before the first Update the track extents
                // are zero, so the handle stays at zero translation.
                _handleModel.TransformAttributes.Translation = value * (_trackEnd - _trackStart);
            }
        }

        /// <summary>
        /// The initial value of the Slider. Only applied the first time the control is updated.
        /// </summary>
        public float InitialValue;

        /// <summary>
        /// Markings along the entire track, that snap the slider to a given value position.
        /// </summary>
        public Tick[] Ticks
        {
            get
            {
                return _ticks;
            }
            set
            {
                // Ticks are kept sorted by Value, because snapping in NotifyPointerDragged takes
                // the last tick not above the dragged value. A null array throws from OrderBy.
                _ticks = value.OrderBy(t => t.Value).ToArray();
                // The models of earlier ticks leave the slider, so only the new ticks are shown.
                foreach (var lOldTickModel in _tickModels)
                {
                    lOldTickModel.Parent = null;
                }
                _tickModels = new Model[_ticks.Length];
                // This is the cross axis (x for vertical, y for horizontal), not the axis the
                // ticks run along. Margins go on it and on depth.
                var lLayoutAxis = (Orientation == OrientationMode.Vertical) ? 0 : 1;
                for (var i = 0; i < _ticks.Length; ++i)
                {
                    var lTickModel = new Model();
                    lTickModel.VisualizationClass = "Tick";

                    lTickModel.LayoutAttributes.MarginsNegative[lLayoutAxis] = TrackMargin;
                    lTickModel.LayoutAttributes.MarginsPositive[lLayoutAxis] = TrackMargin;
                    lTickModel.LayoutAttributes.MarginsNegative[2] = TrackMargin;
                    lTickModel.LayoutAttributes.MarginsPositive[2] = TrackMargin;

                    var lTextBlock = new TextBlock();
                    lTextBlock.Text = _ticks[i].Label;
                    lTextBlock.LayoutAttributes.Alignment[2] = Alignment.Negative;
                    // The label gets zero depth and sits at the negative z side of its tick.
                    lTextBlock.LayoutAttributes.Size[2] = 0;
                    lTickModel.AddChild(lTextBlock);

                    AddChild(lTickModel);
                    _tickModels[i] = lTickModel;
                }
            }
        }
        #endregion

        #region Public Methods

        public Slider()
        {
            _handleModel = new Model();
            _handleModel.VisualizationClass = "Handle";
            _handleModel.LayoutAttributes.Alignment[1] = Alignment.Negative;
            base.AddChild(_handleModel);
            _trackModel = new Model();
            _trackModel.VisualizationClass = "Track";
            base.AddChild(_trackModel);
        }
        
        /// <summary>
        /// Updates the state of the slider before rendering.
        /// </summary>
        public override void Update()
        {
            // The track runs half the size each way from the center. Example: vertical Size (50,
            // 200, 4) gives trackStart (0, -100, 0) and trackEnd (0, 100, 0).
            var lRangeDirection = (Orientation == OrientationMode.Vertical) ? Vector3.up : Vector3.right;
            _trackEnd = 0.5f * Size;
            _trackEnd = Vector3.Scale(_trackEnd, lRangeDirection);
            _trackStart = -_trackEnd;
            
            // The handle is one tick slot long along the track (y when vertical, x when horizontal):
            // 200 / 4 ticks = 50. With no ticks it falls back to a length of 1.
            var lAlongAxis = (Orientation == OrientationMode.Vertical) ? 1 : 0;
            _handleModel.LayoutAttributes.Alignment[lAlongAxis] = Alignment.Negative;
            _handleModel.LayoutAttributes.Alignment[1 - lAlongAxis] = Alignment.Stretch;
            var lHandleSize = Size;
            lHandleSize[lAlongAxis] = (_ticks.Length > 0) ? Size[lAlongAxis] / _ticks.Length : 1;
            _handleModel.LayoutAttributes.Size = lHandleSize;
            
            for (var i = 0; i < _tickModels.Length; ++i)
            {
                var lTickModel = _tickModels[i];
                var lLayoutAxis = (Orientation == OrientationMode.Vertical) ? 0 : 1;
                lTickModel.LayoutAttributes.Alignment[lLayoutAxis] = Alignment.Stretch;
                lTickModel.LayoutAttributes.Alignment[2] = Alignment.Stretch;
                lTickModel.LayoutAttributes.Alignment[1 - lLayoutAxis] = Alignment.Negative;
                // Each tick gets an equal slice, and tick i starts at i * slice. Example: 4 ticks
                // over height 200 put tick 2 at y = 100. The loop is empty when there are no
                // ticks, so it never divides by zero.
                lTickModel.LayoutAttributes.Size = (Orientation == OrientationMode.Vertical) ? new Vector3(Size.x, Size.y / _ticks.Length, Size.z) : new Vector3(Size.x / _ticks.Length, Size.y, Size.z);
                lTickModel.TransformAttributes.Translation = (Orientation == OrientationMode.Vertical) ? new Vector3(0, i * Size.y / _ticks.Length, 0) : new Vector3(i * Size.x / _ticks.Length, 0, 0);
            }

            // InitialValue is applied on the first Update, after the track extents above exist. It
            // raises Moved once even without user input and even when WaitsForApply is set.
            if (!_isInitialized)
            {
                _isInitialized = true;
                Value = InitialValue;
                RaiseMessage(MessageSliderMoved);
            }

            base.Update();
        }

        /// <summary>
        /// INTERNAL USE ONLY.
        /// <para>Update slider position to match interaction position.</para>
        /// </summary>
        /// <param name="pointerMessage">The pointer message.</param>
        public override void NotifyPointerDragged(PointerMessage pointerMessage)
        {
            // The pointer is projected onto the track and measured from trackStart. Example: 50
            // along a 200-long track gives 0.25. The measure is signed and kept within 0..1, so a
            // pointer past either end of the track gives 0 or 1.
            var lRangeDirection = _trackEnd - _trackStart;
            var lLocal = pointerMessage.PositionLocal - _trackStart;
            var lNewValue = Mathf.Clamp01(Vector3.Dot(lLocal, lRangeDirection) / Vector3.Dot(lRangeDirection, lRangeDirection));

            if (SnapsToTicks)
            {
                // Floor snap: this picks the greatest tick value not above the new value. It falls
                // to 0 when there are no ticks or the value is below every tick.
                var lClosestTickValue = 0.0f;
                foreach (var tick in _ticks)
                {
                    if (lNewValue >= tick.Value)
                    {
                        lClosestTickValue = tick.Value;
                    }
                }

                lNewValue = lClosestTickValue;
            }

            Value = lNewValue;
            var lTranslation = Value * lRangeDirection;
            var lHandlePos = _trackStart + lTranslation;
            // Only an actual move of the handle raises or queues a message, so dragging within one
            // tick slot stays silent.
            if (!Mathf.Approximately(Vector3.Distance(lHandlePos, _handleModel.Position), 0f))
            {
                _handleModel.TransformAttributes.Translation = lTranslation;
                if (!WaitsForApply)
                {
                    RaiseMessage(MessageSliderMoved);
                }
                else
                {
                    // With WaitsForApply the change is held until FlushEvents. Many drags still
                    // give a single message.
                    _isDirty = true;
                }
            }
        }
        
        /// <summary>
        /// Service any unprocessed events. Slider events are always sampled at update time but are held
        /// from dispatch until this method is called.
        /// </summary>
        public void FlushEvents()
        {
            // Raises at most one Moved per call, and nothing when nothing was held.
            if (_isDirty)
            {
                RaiseMessage(MessageSliderMoved);
                _isDirty = false;
            }
        }
        #endregion

        #region Private Fields and Properties

        public enum OrientationMode { Horizontal, Vertical }
        protected Tick[] _ticks = new Tick[0];
        private Vector3 _trackStart;
        private Vector3 _trackEnd;
        private Model _handleModel;
        private Model _trackModel;
        private Model[] _tickModels = new Model[0];
        private bool _isDirty;
        private bool _isInitialized;
        protected float _value;
        #endregion
    }
}
