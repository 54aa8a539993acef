/*
 * Holds one map location with its icon, GPS flag, balloon text, marker kind and list indexes, used
 * for trail points, the current-position marker and stored markers. Every constructor chains to
 * the full one, so unset fields take the same defaults that ClearPoint restores: zero coordinates,
 * IconId.NONE, not GPS, empty text, a NORMAL marker and -1 for each index. Equality looks only at
 * coordinates, icon and GPS flag.
 */
namespace WebMapControl
{
    internal class MapPoint
    {
        /// <summary>座標-緯度</summary>
        public double Lat { get; set; }
        /// <summary>座標-経度</summary>
        public double Lng { get; set; }

        /// <summary>識別子</summary>
        public IconId Icon { get; set; }
        /// <summary>識別子</summary>
        public bool IsGps { get; set; }

        /// <summary>吹き出しの文言</summary>
        public string Msg { get; set; }
        /// <summary>吹き出しの文言, Id</summary>
        public MarkerType Marker { get; set; }
        /// <summary>工程リストの添字</summary>
        public int TripIndex { get; set; }
        /// <summary>単回リストの添字</summary>
        public int ChapterIndex { get; set; }
        /// <summary>イベントリストの添字</summary>
        public int EventIndex { get; set; }

        /// <summary>
        /// A default instance equals any point reset by ClearPoint, which lets callers test whether
        /// a position has been set at all.
        /// </summary>
        public MapPoint()
        : this(0, 0, IconId.NONE, false, string.Empty, MarkerType.NORMAL, -1, -1, -1){ }
        public MapPoint(double lat, double lng)
        : this(lat, lng, IconId.NONE, false, string.Empty, MarkerType.NORMAL, -1, -1, -1) { }
        public MapPoint(double lat, double lng, IconId iconId, bool isGps)
        : this(lat, lng, iconId, isGps, string.Empty, MarkerType.NORMAL, -1, -1, -1) { }
        public MapPoint(double lat, double lng, string msg, MarkerType marker)
        : this(lat, lng, IconId.NONE, false, msg, marker, -1, -1, -1) { }
        public MapPoint(double lat, double lng, string msg, MarkerType marker, int tripIndex, int chapterIndex)
        : this(lat, lng, IconId.NONE, false, msg, marker, tripIndex, chapterIndex, -1) { }
        public MapPoint(double lat, double lng, string msg, MarkerType marker, int eventIndex)
        : this(lat, lng, IconId.NONE, false, msg, marker, -1, -1, eventIndex) { }
        public MapPoint(double lat, double lng, IconId iconId, bool isGps, string msg, MarkerType marker, int tripIndex, int chapterIndex, int eventIndex)
        {
            Lat = lat;
            Lng = lng;
            Icon = iconId;
            IsGps = isGps;
            Msg = msg;
            Marker = marker;
            TripIndex = tripIndex;
            ChapterIndex = chapterIndex;
            EventIndex = eventIndex;
        }
        /// <summary> 座標更新 </summary>
        public void SetPoint(double lat, double lng, IconId iconId, bool isGps)
        {
            Lat = lat;
            Lng = lng;
            Icon = iconId;
            IsGps = isGps;
        }
        /// <summary> 座標初期化 </summary>
        public void ClearPoint()
        {
            Lat = 0;
            Lng = 0;
            Icon = IconId.NONE;
            IsGps = false;
            Msg = string.Empty;
            Marker = MarkerType.NORMAL;
            TripIndex = -1;
            ChapterIndex = -1;
            EventIndex = -1;
        }

        /// <summary> 等価演算子 </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            MapPoint other = (MapPoint)obj;

            // Msg, Marker and the three indexes are left out, so two points at the same place with
            // the same icon and GPS flag are equal even when their texts differ; the double values
            // are compared exactly.
            return (Lat == other.Lat &&
                    Lng == other.Lng &&
                    Icon == other.Icon &&
                    IsGps == other.IsGps);
        }

        /// <summary> ハッシュ値 </summary>
        public override int GetHashCode()
        {
            // XOR over the same four fields that Equals uses keeps equal points hashing alike;
            // because XOR is symmetric, swapping the Lat and Lng values gives the same hash, so
            // (35, 139) and (139, 35) collide.
            return (Lat.GetHashCode() ^ Lng.GetHashCode() ^
                    Icon.GetHashCode() ^ IsGps.GetHashCode());
        }
    }
}
