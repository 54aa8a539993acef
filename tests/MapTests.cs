/*
 * Feeds WebMapControl its page callbacks directly, calling OnClick, OnHideClick, OnPopupClick and
 * OnHtmlInitialize without a live page. It checks that marker clicks carry the indices given to
 * AddMarker, that removing markers silences their clicks, and how the initialize callback sets
 * CurrentMapState.
 */
using System.Collections.Generic;
using System.Linq;
using WebMapControl;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class MapTests
    {
        [Fact]
        public void MarkerClicksCarryTheirIndicesUntilTheMarkerIsRemoved()
        {
            List<string> clicks = new List<string>();
            using (global::WebMapControl.WebMapControl map = new global::WebMapControl.WebMapControl())
            {
                // Each click is recorded as the id, the marker type, then the trip, chapter and
                // event indices.
                map.MarkerClick += (sender, e) => clicks.Add(string.Join(" ", e.Id, e.Marker, e.TripIndex, e.ChapterIndex, e.EventIndex));
                // A NORMAL marker's two trailing numbers come back as trip and chapter, with event
                // -1. An EVENT marker's single number comes back as event, with trip and chapter
                // -1.
                map.AddMarker("n1", 35.0, 139.0, "chapter", MarkerType.NORMAL, 1, 2);
                map.AddMarker("n2", 35.1, 139.1, "chapter", MarkerType.NORMAL, 3, 4);
                map.AddMarker("e1", 35.2, 139.2, "event", MarkerType.EVENT, 5);
                map.AddMarker("e2", 35.3, 139.3, "event", MarkerType.EVENT, 6);

                map.OnClick("n1");
                map.OnClick("e1");
                // An id that was never added raises nothing.
                map.OnClick("never-added");
                map.RemoveMarker("n1");
                map.OnClick("n1");
                // Removing by type drops both EVENT markers, so e1 and e2 go silent while n2 still
                // fires.
                map.RemoveMarker(MarkerType.EVENT);
                map.OnClick("e1");
                map.OnClick("e2");
                map.OnClick("n2");
                // After RemoveMarkerAll even n2 raises nothing, which leaves exactly three
                // recorded clicks.
                map.RemoveMarkerAll();
                map.OnClick("n2");
            }
            Assert.Equal(new[] { "n1 NORMAL 1 2 -1", "e1 EVENT -1 -1 5", "n2 NORMAL 3 4 -1" }, clicks);
        }

        [Fact]
        public void PageCallbacksSetTheStateAndRaiseTheButtonEvents()
        {
            List<string> raised = new List<string>();
            using (global::WebMapControl.WebMapControl map = new global::WebMapControl.WebMapControl())
            {
                map.HideClick += (sender, e) => raised.Add("hide");
                map.PopupClick += (sender, e) => raised.Add("popup");
                map.OnHideClick();
                map.OnPopupClick();

                // The exact text "true" moves the state to Run, and "false" moves it back to None.
                map.OnHtmlInitialize("true");
                Assert.Equal(MapState.Run, map.CurrentMapState);
                map.OnHtmlInitialize("false");
                Assert.Equal(MapState.None, map.CurrentMapState);
                // After "True" and then "loaded" the state is still None.
                map.OnHtmlInitialize("True");
                map.OnHtmlInitialize("loaded");
                Assert.Equal(MapState.None, map.CurrentMapState);
            }
            Assert.Equal(new[] { "hide", "popup" }, raised);
        }
    }
}
