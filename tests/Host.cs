/*
 * Test helpers that act as the host: they search a control's descendants by type and hand controls
 * synthetic pointer clicks and drags, so tests drive widgets without a running scene.
 */
using System.Collections.Generic;
using System.Linq;
using cytaVio.UI;
using UnityEngine;
using Xunit;

namespace cytaVio.Tests
{
    /// <summary>
    /// The host's part, as a game does it: walks Children to find a control and passes it pointer input.
    /// </summary>
    internal static class Host
    {
        public static IEnumerable<T> Find<T>(FrameworkControl root) where T : FrameworkControl
        {
            // Pre-order walk: each child comes before its own descendants, and the recursion uses
            // FrameworkControl so every level is searched before the type filter; root itself is
            // never returned.
            return root.Children.SelectMany(c => Enumerable.Repeat(c, 1).Concat(Find<FrameworkControl>(c))).OfType<T>();
        }

        public static Button FindButton(FrameworkControl root, string text)
        {
            // Single throws on zero or several matches, so a duplicated label fails the test.
            return Find<Button>(root).Single(b => b.Text == text);
        }

        public static void Click(FrameworkControl control)
        {
            control.NotifyPointerClicked(new PointerMessage());
        }

        public static void Drag(FrameworkControl control, float x, float y)
        {
            control.NotifyPointerDragged(new PointerMessage { PositionLocal = new Vector3(x, y, 0) });
        }

        public static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Euclidean tolerance of 0.001 absorbs float rounding in layout math.
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
        }
    }
}
