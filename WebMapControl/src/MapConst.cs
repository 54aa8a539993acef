/*
 * Holds the default map zoom as text for map setup.
 */
namespace WebMapControl
{
    public class MapConst
    {
        /// <summary>地図の大きさの既定値</summary>
        public static readonly string DEFAULT_ZOOM = "15";
    }
}
