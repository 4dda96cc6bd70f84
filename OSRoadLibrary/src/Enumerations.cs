/*
 * The enumerations shared by the library and the program.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// The geometric kind of an Element.
    /// </summary>
    public enum ElementType
    {
        Straight,
        Transition,
        CurveLeft,
        CurveRight
    }

    /// <summary>
    /// The direction of travel: AB runs with increasing chainage, BA against it.
    /// </summary>
    public enum Direction
    {
        AB,
        BA
    }

    /// <summary>
    /// The units shown for lengths and chainages.
    /// </summary>
    public enum MeasurementMode
    {
        Metric,
        Imperial,
        Both
    }

    /// <summary>
    /// Whether a new element goes to the end of the current direction or after the selected row.
    /// </summary>
    public enum AddElementMode
    {
        Append,
        Insert
    }

    /// <summary>
    /// How an Element property appears as a grid column.
    /// </summary>
    public enum ColumnVisibility
    {
        Visible,
        Hidden,
        Metric,
        Imperial
    }
}
