using System;
using System.Collections.Generic;
using UnityEngine;

namespace cytaVio.UI
{
    /// <summary>
    /// The base of every control. A control lays out and updates its children, raises messages by
    /// name, and is told about the pointer by the host's input.
    /// </summary>
    /// <example>
    /// // Each frame the host updates the root control.
    /// lRoot.Update();
    /// </example>
    public class FrameworkControl
    {
        #region Public Fields and Properties

        /// <summary>How this control asks to be laid out by its parent.</summary>
        public LayoutAttributes LayoutAttributes = new LayoutAttributes();

        /// <summary>How this control is moved and turned from its place in the layout.</summary>
        public TransformAttributes TransformAttributes = new TransformAttributes();

        /// <summary>Which look the renderer shows.</summary>
        public String VisualizationClass;

        /// <summary>Which state of its look the renderer shows, such as "Hover".</summary>
        public String VisualizationState;

        /// <summary>A hidden control is neither laid out nor updated by its parent.</summary>
        public bool Visible = true;

        /// <summary>
        /// Where the parent's last layout put this control, plus its Translation at that moment.
        /// </summary>
        public Vector3 Position { get; private set; }

        /// <summary>
        /// The size of this control: its LayoutAttributes.Size.
        /// </summary>
        public Vector3 Size
        {
            get
            {
                return LayoutAttributes.Size;
            }
            set
            {
                LayoutAttributes.Size = value;
            }
        }

        /// <summary>
        /// The control this one is a child of. Setting it moves this control under the new parent;
        /// null detaches it.
        /// </summary>
        public FrameworkControl Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != null)
                {
                    _parent._children.Remove(this);
                }
                _parent = value;
                if (_parent != null)
                {
                    _parent._children.Add(this);
                }
            }
        }

        /// <summary>
        /// The child controls, in order.
        /// </summary>
        public IList<FrameworkControl> Children
        {
            get
            {
                return _children.AsReadOnly();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Moves the child under this control.
        /// </summary>
        /// <param name="child">The control to add.</param>
        public void AddChild(FrameworkControl child)
        {
            child.Parent = this;
        }

        /// <summary>
        /// Lays out the children, then updates each visible one. The host calls this on the root
        /// control once a frame.
        /// </summary>
        public virtual void Update()
        {
            LayoutChildren();
            foreach (var lChild in _children.ToArray())
            {
                if (lChild.Visible)
                {
                    lChild.Update();
                }
            }
        }

        /// <summary>Called by the host's input when the pointer comes over this control.</summary>
        public virtual void NotifyPointerEntered(PointerMessage pointerMessage)
        {
        }

        /// <summary>Called by the host's input when the pointer leaves this control.</summary>
        public virtual void NotifyPointerExited(PointerMessage pointerMessage)
        {
        }

        /// <summary>Called by the host's input when the pointer drags on this control.</summary>
        public virtual void NotifyPointerDragged(PointerMessage pointerMessage)
        {
        }

        /// <summary>Called by the host's input when the pointer clicks on this control.</summary>
        public virtual void NotifyPointerClicked(PointerMessage pointerMessage)
        {
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Sizes and places each visible child on each axis by its alignment and margins. The place
        /// is the child's center when stretched or centered, and its aligned edge otherwise.
        /// </summary>
        protected virtual void LayoutChildren()
        {
            foreach (var lChild in _children)
            {
                if (!lChild.Visible)
                {
                    continue;
                }
                var lLayout = lChild.LayoutAttributes;
                var lSize = lLayout.Size;
                var lPlace = Vector3.zero;
                for (var i = 0; i < 3; ++i)
                {
                    var lParentSize = Size[i];
                    switch (lLayout.Alignment[i])
                    {
                        case Alignment.Stretch:
                            lSize[i] = lParentSize - lLayout.MarginsNegative[i] - lLayout.MarginsPositive[i];
                            lPlace[i] = (lLayout.MarginsNegative[i] - lLayout.MarginsPositive[i]) / 2;
                            break;
                        case Alignment.Negative:
                            lPlace[i] = -lParentSize / 2 + lLayout.MarginsNegative[i];
                            break;
                        case Alignment.Positive:
                            lPlace[i] = lParentSize / 2 - lLayout.MarginsPositive[i];
                            break;
                    }
                }
                lLayout.Size = lSize;
                lChild.Position = lPlace + lChild.TransformAttributes.Translation;
            }
        }

        /// <summary>Adds a handler for the messages of that name raised by this control.</summary>
        protected void AddMessageHandler(String name, FrameworkMessageHandler handler)
        {
            FrameworkMessageHandler lHandlers;
            _messageHandlers.TryGetValue(name, out lHandlers);
            _messageHandlers[name] = lHandlers + handler;
        }

        /// <summary>Removes a handler added under that name.</summary>
        protected void RemoveMessageHandler(String name, FrameworkMessageHandler handler)
        {
            FrameworkMessageHandler lHandlers;
            if (_messageHandlers.TryGetValue(name, out lHandlers))
            {
                _messageHandlers[name] = lHandlers - handler;
            }
        }

        /// <summary>Calls the handlers added under that name on this control.</summary>
        protected void RaiseMessage(String name)
        {
            FrameworkMessageHandler lHandlers;
            if (_messageHandlers.TryGetValue(name, out lHandlers) && lHandlers != null)
            {
                lHandlers(new FrameworkMessage { Name = name, Sender = this });
            }
        }
        #endregion

        #region Private Fields

        private FrameworkControl _parent;
        private List<FrameworkControl> _children = new List<FrameworkControl>();
        private Dictionary<String, FrameworkMessageHandler> _messageHandlers = new Dictionary<String, FrameworkMessageHandler>();
        #endregion
    }
}
