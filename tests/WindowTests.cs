/*
 * Checks that a window lays out title and content text, sets its background's hover state from
 * pointer enter and exit, and adds a working close button when closeable.
 */
using System.Linq;
using cytaVio.UI;
using cytaVio.UI.Utility;
using UnityEngine;
using Xunit;
using static cytaVio.Tests.Host;

namespace cytaVio.Tests
{
    public class WindowTests
    {
        [Fact]
        public void ShowsTitleAndContentAndHoversWithContent()
        {
            var lWindow = new Window { Size = new Vector3(200, 100, 1), Title = "Title", Content = "Content" };
            lWindow.Update();
            // The children are expected in order: title text first, content text second.
            Assert.Equal(new[] { "Title", "Content" }, lWindow.Children.OfType<TextBlock>().Select(t => t.Text));

            lWindow.Title = "Other";
            lWindow.Update();
            // A later Update rewrites the existing title text block in place.
            Assert.Equal("Other", lWindow.Children.OfType<TextBlock>().First().Text);

            var lBackground = lWindow.Children.OfType<Plane>().Single();
            lWindow.NotifyPointerEntered(new PointerMessage());
            Assert.Equal("Hover", lBackground.VisualizationState);
            lWindow.NotifyPointerExited(new PointerMessage());
            // On exit the state goes back to null, not to a named state.
            Assert.Null(lBackground.VisualizationState);

            var lEmpty = new Window { Title = "Title" };
            lEmpty.Update();
            lEmpty.NotifyPointerEntered(new PointerMessage());
            // A window with no Size and no Content is expected to have no background Plane, and
            // pointer enter still works.
            Assert.Empty(lEmpty.Children.OfType<Plane>());
        }

        [Fact]
        public void CloseableWindowGetsACloseButtonThatRequestsClosing()
        {
            var lWindow = new Window { Size = new Vector3(200, 100, 1), IsCloseable = true };
            var lCloseRequested = 0;
            lWindow.CloseRequested += m => ++lCloseRequested;
            // The close button does not exist until an Update builds it.
            Assert.Empty(Find<Button>(lWindow));

            lWindow.Update();
            // A second Update must not add another button, since FindButton's Single would fail on
            // two.
            lWindow.Update();
            var lClose = FindButton(lWindow, "<X>");
            // (95, 45) is 5 inside the half extents (100, 50) of the 200 by 100 window, near its
            // upper right corner.
            AssertNear(new Vector3(95, 45, 0), lClose.Position);

            Click(lClose);
            Assert.Equal(1, lCloseRequested);
        }
    }
}
