/*
 * Enumerations shared by the map control: icon identifiers with explicit numeric codes, the two
 * marker kinds, and the state that gates script calls.
 */
namespace WebMapControl
{
    public enum IconId
    {
        NONE = 1,
        E = 7,
        ENE = 21,
        ESE = 22,
        N = 9,
        NE = 8,
        NNE = 20,
        NNW = 27,
        NW = 10,
        S = 13,
        SE = 14,
        SSE = 23,
        SSW = 24,
        SW = 12,
        W = 11,
        WNW = 26,
        WSW = 25
    }

    public enum MarkerType
    {
        NORMAL = 1,
        EVENT = 2
    }

    public enum MapState
    {
        None,
        Reading,
        Run
    }
}
