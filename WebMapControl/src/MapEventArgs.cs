/*
 * Carries a clicked marker's id and kind, plus either its trip and chapter indexes or its event
 * index.
 */
using System;

namespace WebMapControl
{
    public class MapEventArgs : EventArgs
    {
        public string Id { get; protected set; }
        public MarkerType Marker { get; protected set; }
        public int TripIndex { get; protected set; }
        public int ChapterIndex { get; protected set; }
        public int EventIndex { get; protected set; }

        public MapEventArgs(string id, MarkerType marker, int eventIndex)
            : this(id, marker, -1, -1, eventIndex) { }

        public MapEventArgs(string id, MarkerType marker, int trip, int chapter)
            : this(id, marker, trip, chapter, -1) { }


        /// <summary>
        /// Both public constructors chain here and set the unused indexes to -1; protected setters
        /// leave later changes to subclasses.
        /// </summary>
        private MapEventArgs(string id, MarkerType marker, int trip, int chapter, int eventIndex)
        {
            Id = id;
            Marker = marker;
            TripIndex = trip;
            ChapterIndex = chapter;
            EventIndex = eventIndex;
        }
    }
}
