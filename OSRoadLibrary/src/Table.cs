/*
 * The operating speed model's data tables, read by Model and Element. Each table is ascending in
 * its first key column, and the lookups interpolate linearly between rows.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary
{
    internal static class Table
    {
        /// <summary>
        /// Rows of [in-speed (km/h), metres per 1 km/h gained] for straights under 200 m. Lookups
        /// of 110 km/h and above read the 110 row, so the last row lies one step past it.
        /// </summary>
        internal static readonly double[,] ShortStraightDivisor =
        {
            { 10, 3 }, { 20, 4 }, { 30, 5 }, { 40, 6 }, { 50, 7 }, { 60, 8 },
            { 70, 9 }, { 80, 9.5 }, { 90, 10 }, { 100, 11 }, { 110, 12 }, { 120, 13 }
        };

        /// <summary>
        /// Rows of [in-speed (km/h), metres per 1 km/h gained] for straights over 1000 m, laid out
        /// as the short straight table.
        /// </summary>
        internal static readonly double[,] LongStraightDivisor =
        {
            { 10, 8 }, { 20, 10 }, { 30, 12 }, { 40, 14 }, { 50, 16 }, { 60, 19 },
            { 70, 23 }, { 80, 28 }, { 90, 36 }, { 100, 50 }, { 110, 100 }, { 120, 200 }
        };

        /// <summary>
        /// The straight acceleration graph: a row per in-speed of 80, 90, 100, 110 and 120 km/h;
        /// column j is the speed after j x 200 m, so column 0 is the in-speed itself.
        /// </summary>
        internal static readonly double[,] StraightOutSpeed =
        {
            { 80, 102, 108, 112, 114, 116, 117 },
            { 90, 108, 113, 115, 117, 118, 119 },
            { 100, 112, 116, 118, 119, 120, 120 },
            { 110, 116, 118, 119, 120, 120, 120 },
            { 120, 120, 120, 120, 120, 120, 120 }
        };

        /// <summary>
        /// The curve deceleration graph: column 0 is the radius (m), columns 1 to 15 the out-speed
        /// for in-speeds of 50 to 120 km/h in 5 km/h steps. A cell of 0 or less has no value.
        /// </summary>
        internal static readonly int[,] CurveOutSpeed =
        {
            // radius (m), then out-speeds (km/h) for in-speeds 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100, 105, 110, 115, 120
            {   50,   42,   42,   42,   43,   43,   43,   43,   43,   44,   44,   44,   44,   44,   44,   44 },
            {   60,   44,   44,   45,   45,   45,   46,   46,   46,   46,   46,   46,   46,   47,   47,   47 },
            {   70,   45,   46,   47,   47,   48,   48,   48,   48,   49,   49,   49,   49,   49,   49,   49 },
            {   80,   47,   48,   49,   49,   50,   50,   51,   51,   51,   51,   51,   52,   52,   52,   52 },
            {   90,   49,   50,   51,   51,   52,   52,   53,   53,   53,   54,   54,   54,   54,   54,   54 },
            {  100,   50,   51,   52,   53,   54,   55,   55,   55,   56,   56,   56,   56,   57,   57,   57 },
            {  125,   50,   55,   57,   58,   59,   60,   60,   61,   61,   62,   62,   62,   63,   63,   63 },
            {  150,   50,   55,   60,   62,   63,   64,   65,   66,   66,   67,   68,   68,   68,   69,   69 },
            {  175,   50,   55,   60,   63,   65,   66,   68,   69,   69,   70,   71,   71,   72,   72,   73 },
            {  200,   50,   55,   60,   65,   67,   69,   70,   71,   72,   73,   74,   74,   75,   76,   76 },
            {  250,   50,   55,   60,   65,   70,   72,   74,   76,   77,   78,   79,   80,   81,   82,   82 },
            {  300,   50,   55,   60,   65,   70,   75,   78,   80,   81,   83,   84,   86,   87,   88,   88 },
            {  350,   50,   55,   60,   65,   70,   75,   80,   83,   85,   87,   89,   90,   92,   93,   94 },
            {  400,   50,   55,   60,   65,   70,   75,   80,   85,   88,   90,   92,   94,   96,   98,   99 },
            {  450,   50,   55,   60,   65,   70,   75,   80,   85,   90,   93,   96,   98,  100,  102,  104 },
            {  500,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,   98,  101,  103,  106,  108 },
            {  600,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,  100,  104,  107,  109,  112 },
            {  700,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,  100,  105,  110,  114,  117 },
            {  800,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,  100,  105,  110,  114,  118 },
            {  900,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,  100,  105,  110,  115,  119 },
            { 1000,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,  100,  105,  110,  115,  120 },
            { 1100,   50,   55,   60,   65,   70,   75,   80,   85,   90,   95,  100,  105,  110,  115,  120 }
        };

        /// <summary>
        /// Rows of [speed (km/h), absolute maximum side friction]. Speeds above 130 km/h read the
        /// 130 row, so the last row lies one step past it.
        /// </summary>
        internal static readonly double[,] Friction =
        {
            { 50, 0.35 }, { 60, 0.33 }, { 70, 0.31 }, { 80, 0.26 }, { 90, 0.21 },
            { 100, 0.16 }, { 110, 0.12 }, { 120, 0.11 }, { 130, 0.10 }, { 140, 0.09 }
        };

        /// <summary>
        /// Single curve section operating speeds: rows of [lowest and highest SOS of the 10 km/h
        /// band around it, radius (m), SOS (km/h)], the radius running past the 600 m of an
        /// effective curve.
        /// </summary>
        internal static readonly double[,] Sos =
        {
            { 35, 45, 50, 40 }, { 40, 50, 75, 45 }, { 45, 55, 100, 50 }, { 55, 65, 150, 60 },
            { 60, 70, 200, 65 }, { 65, 75, 250, 70 }, { 70, 80, 300, 75 }, { 75, 85, 350, 80 },
            { 80, 90, 400, 85 }, { 85, 95, 450, 90 }, { 90, 100, 500, 95 }, { 95, 105, 600, 100 },
            { 105, 115, 700, 110 }
        };
    }
}
