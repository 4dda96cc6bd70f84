/*
 * Holds the speed-model arithmetic, built on lookups and interpolation in the static tables of
 * Table through Utils.Interpolate. GetStraightDepartureSpeed picks one of three straight models by
 * length. LookupCurveOutSpeed interpolates a two-dimensional table over radius and in-speed.
 * LookupLimitingCurveSpeed iterates the point-mass formula V = sqrt(127 R (e/100 + f)) until speed
 * and side friction agree. MaximumAcceptableSpeed picks a superelevation band from the radius and
 * then calls the limiting-speed search. The class keeps no state of its own.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Dalrinex.NorreRio.OSRoadLibrary
{
    /// <summary>
    /// OpenSpeed calculations.
    /// </summary>
    public static class Model
    {
        /// <summary>
        /// Calculates the departure speed of a straight.
        /// </summary>
        /// <param name="inSpeed">The in speed.</param>
        /// <param name="length">The straight length.</param>
        /// <returns>Calculated desired speed.</returns>
        public static double GetStraightDepartureSpeed(double inSpeed, double length)
        {
            double desiredSpeed = 0.0;
            double divisor = 1.0; // So divisions by zero don't occur.

            // Straights shorter than 200 m and those of 1000 m or more gain speed linearly:
            // in-speed plus length divided by a speed-dependent divisor. For example, with a
            // divisor of 10, 100 m at 80 gives 80 + 100/10 = 90.
            if (length < 200)
            {
                divisor = Model.LookupShortStraightDivisor(inSpeed);
                desiredSpeed = inSpeed + length / divisor;
            }
            else if (length >= 1000)
            {
                divisor = Model.LookupLongStraightDivisor(inSpeed);
                desiredSpeed = inSpeed + length / divisor;
            }
            else
            {
                // Lengths from 200 up to but not including 1000 use the two-way table. That lookup
                // throws for in-speeds below 80, and it returns 120 for in-speeds of 120 or more.
                desiredSpeed = Model.LookupStraightOutSpeed(inSpeed, length);
            }
            return desiredSpeed;
        }

        /// <summary>
        /// Find the short straight divisor table value of the given in speed.
        /// </summary>
        /// <param name="inSpeed">The given in speed.</param>
        /// <returns>The short straight divisor table value of the in speed.</returns>
        public static double LookupShortStraightDivisor(double inSpeed)
        {
            double shortStraightDivisor = 0;

            // In-speeds at or below 10 take the first row's divisor. In-speeds of 110 or more take
            // the divisor of the row at GetUpperBound(0) - 1.
            if (inSpeed <= 10)
            {
                shortStraightDivisor = Table.ShortStraightDivisor[0, 1];
            }
            else if (inSpeed >= 110)
            {
                shortStraightDivisor = Table.ShortStraightDivisor[Table.ShortStraightDivisor.GetUpperBound(0) - 1, 1];
            }
            else
            {
                for (int i = 0; i < Table.ShortStraightDivisor.GetLength(0) - 1; i++)
                {
                    // Finds the pair of rows whose speeds bracket the in-speed (lower bound
                    // inclusive, upper exclusive) and interpolates the divisor between them.
                    if ((inSpeed >= Table.ShortStraightDivisor[i, 0]) && (inSpeed < Table.ShortStraightDivisor[i + 1, 0]))
                    {
                        double x1 = Table.ShortStraightDivisor[i, 0];
                        double x2 = Table.ShortStraightDivisor[i + 1, 0];
                        double y1 = Table.ShortStraightDivisor[i, 1];
                        double y2 = Table.ShortStraightDivisor[i + 1, 1];
                        shortStraightDivisor = Utils.Interpolate(y1, y2, x1, x2, inSpeed);
                    }
                }
            }
            return shortStraightDivisor;
        }

        /// <summary>
        /// Find the long straight divisor table value of the givene in speed.
        /// </summary>
        /// <param name="inSpeed">The given in speed.</param>
        /// <returns>The long straight divisor table value of the in speed.</returns>
        public static double LookupLongStraightDivisor(double inSpeed)
        {
            double longStraightDivisor = 0;

            // Uses the same clamping and bracketing scheme as the short straight lookup, but reads
            // the long straight divisor table.
            if (inSpeed <= 10)
            {
                longStraightDivisor = Table.LongStraightDivisor[0, 1];
            }
            else if (inSpeed >= 110)
            {
                longStraightDivisor = Table.LongStraightDivisor[Table.LongStraightDivisor.GetUpperBound(0) - 1, 1];
            }
            else
            {
                for (int i = 0; i < Table.LongStraightDivisor.GetLength(0) - 1; i++)
                {
                    if ((inSpeed >= Table.LongStraightDivisor[i, 0]) && (inSpeed < Table.LongStraightDivisor[i + 1, 0]))
                    {
                        double x1 = Table.LongStraightDivisor[i, 0];
                        double x2 = Table.LongStraightDivisor[i + 1, 0];
                        double y1 = Table.LongStraightDivisor[i, 1];
                        double y2 = Table.LongStraightDivisor[i + 1, 1];
                        longStraightDivisor = Utils.Interpolate(y1, y2, x1, x2, inSpeed);
                    }
                }
            }
            return longStraightDivisor;
        }

        /// <summary>
        /// Finds the resulting speed from a straight travel.
        /// </summary>
        /// <param name="inSpeed">In-speed to the straight.</param>
        /// <param name="length">Length of the straight.</param>
        /// <returns>Resulting speed.</returns>
        public static double LookupStraightOutSpeed(double inSpeed, double length)
        {
            // The 120 cap is checked before the range checks. An in-speed of 120 or more therefore
            // returns 120 whatever the length, even one outside 200 to 1000.
            if (inSpeed >= 120) return 120;
            if (double.IsNaN(inSpeed) || inSpeed < 80) throw new ArgumentOutOfRangeException("inSpeed", inSpeed, "Parameter must be >= 80");
            if (double.IsNaN(length) || length < 200 || length > 1000) throw new ArgumentOutOfRangeException("length", length, "Parameter must be >= 200 and <= 1000");
            
            int iIndex = (int)((inSpeed - 80) / 10);
            int jIndex = (int)(length / 200);

            double y1_x1 = Table.StraightOutSpeed[iIndex, jIndex];
            double y2_x1 = Table.StraightOutSpeed[iIndex, jIndex + 1];
            double y1_x2 = Table.StraightOutSpeed[iIndex + 1, jIndex];
            double y2_x2 = Table.StraightOutSpeed[iIndex + 1, jIndex + 1];

            // Interpolates first across speed at each of the two length columns, then across
            // length between jIndex × 200 and (jIndex + 1) × 200. With 450 m that second step runs
            // between 400 and 600.
            double y1 = Utils.Interpolate(y1_x1, y1_x2, Table.StraightOutSpeed[iIndex, 0], Table.StraightOutSpeed[iIndex + 1, 0], inSpeed);
            double y2 = Utils.Interpolate(y2_x1, y2_x2, Table.StraightOutSpeed[iIndex, 0], Table.StraightOutSpeed[iIndex + 1, 0], inSpeed);
            return Utils.Interpolate(y1, y2, jIndex * 200, (jIndex + 1) * 200, length);
        }

        /// <summary>
        /// Finds the resulting speed from a curve travel.
        /// </summary>
        /// <param name="inSpeed">In-speed to the curve.</param>
        /// <param name="radius">Radius of the curve.</param>
        /// <returns>Resulting speed.</returns>
        public static double LookupCurveOutSpeed(double inSpeed, double radius)
        {
            if (double.IsNaN(inSpeed) || inSpeed < 50 || inSpeed > 120) throw new ArgumentOutOfRangeException("inSpeed", inSpeed, "Parameter must be >= 50 and <= 120");
            if (double.IsNaN(radius) || radius < 50) throw new ArgumentOutOfRangeException("radius", radius, "Parameter must be >= 50");
            // Large radii do not slow the vehicle: above (inSpeed − 20) × 10 metres the in-speed
            // is returned unchanged. For example, at 80 the limit is 600 m, so a 700 m radius
            // returns 80.
            if (radius > (inSpeed - 20) * 10) return inSpeed;
                        

            Point p1x1 = new Point(0, 0); // Minimum x1 point.
            Point p2x1 = new Point(0, 0); // Maximum x1 point.
            Point p1x2 = new Point(0, 0); // Minimum x2 point.
            Point p2x2 = new Point(0, 0); // Maximum x2 point.
            // Column 0 holds radii and column k holds in-speed 45 + 5k, so column 1 is 50. For
            // example, 63 gives (13 / 5) + 1 = 3, which means columns 3 and 4 for speeds 60 and
            // 65.
            int iIndex = (int)((inSpeed - 50) / 5) + 1;

            int x1 = 0;
            // Scans from the last row upward for the largest radius not above the given one. Rows
            // whose entry in this speed column is zero are skipped.
            for (x1 = Table.CurveOutSpeed.GetLength(0) - 1; x1 > -1; x1--)
            {
                if (Table.CurveOutSpeed[x1, 0] <= radius && Table.CurveOutSpeed[x1, iIndex] > 0)
                {
                    p1x1 = new Point(Table.CurveOutSpeed[x1, 0], Table.CurveOutSpeed[x1, iIndex]);
                    break;
                }
            }
            int x2 = 0;
            // Scans from the first row for the smallest radius above the given one, again skipping
            // zero entries.
            for (x2 = 0; x2 < Table.CurveOutSpeed.GetLength(0); x2++)
            {
                if (Table.CurveOutSpeed[x2, 0] > radius && Table.CurveOutSpeed[x2, iIndex] > 0)
                {
                    p2x1 = new Point(Table.CurveOutSpeed[x2, 0], Table.CurveOutSpeed[x2, iIndex]);
                    break;
                }
            }

            // At 120 the next speed column is not read, so the second speed column reuses the
            // first one's points. The final speed interpolation then has equal end values.
            if (Utils.Equals(inSpeed, 120))
            {
                p1x2.X = p1x1.X;
                p1x2.Y = p1x1.Y;
                p2x2.X = p2x1.X;
                p2x2.Y = p2x1.Y;
            }
            else
            {
                for (x1 = Table.CurveOutSpeed.GetLength(0) - 1; x1 > -1; x1--)
                {
                    if (Table.CurveOutSpeed[x1, 0] <= radius && Table.CurveOutSpeed[x1, iIndex + 1] > 0)
                    {
                        p1x2 = new Point(Table.CurveOutSpeed[x1, 0], Table.CurveOutSpeed[x1, iIndex + 1]);
                        break;
                    }
                }

                for (x2 = 0; x2 < Table.CurveOutSpeed.GetLength(0); x2++)
                {
                    if (Table.CurveOutSpeed[x2, 0] > radius && Table.CurveOutSpeed[x2, iIndex + 1] > 0)
                    {
                        p2x2 = new Point(Table.CurveOutSpeed[x2, 0], Table.CurveOutSpeed[x2, iIndex + 1]);
                        break;
                    }
                }
            }

            double y1 = Utils.Interpolate(p1x1.Y, p2x1.Y, p1x1.X, p2x1.X, radius);
            double y2 = Utils.Interpolate(p1x2.Y, p2x2.Y, p1x2.X, p2x2.X, radius);
            
            // Blends the two radius-interpolated results across the 5 km/h band that holds the
            // in-speed, for example 60 to 65 for an in-speed of 63.
            return Utils.Interpolate(y1, y2, 45 + iIndex * 5, 45 + (iIndex + 1) * 5, inSpeed);
        }

        public static double LookupLimitingCurveSpeed(double radius, double superelevation)
        {
            // At radii of 50 m or less the friction of the first table row is used directly, with
            // no iteration.
            if (radius <= 50)
            {
                return Math.Sqrt(127 * radius * (superelevation / 100 + Table.Friction[0, 1]));
            }

            double rho;
            // Gives a first speed estimate from radius and superelevation (in percent). For
            // example, R = 300 and e = 6 give 25.5 × ln 300 − (40 + 6^1.8 / 4) ≈ 99.
            rho = (22.5 + superelevation / 2) * Math.Log(radius) - (40 + Math.Pow(Math.Abs(superelevation), 1.8) / 4);

            double rho2 = Math.Sqrt(127 * radius * (superelevation / 100 + Model.GetAbsoluteMaxSideFriction(rho)));

            // The estimate is accepted when the speed computed from the friction at that estimate
            // lies within 0.5 of it.
            if (Math.Abs(rho2 - rho) < 0.5) 
            {
                return rho2;
            }

            // Otherwise the estimate moves 1 km/h at a time toward the computed speed, re-reading
            // friction each step, until the gap is within 0.5. The last computed speed is
            // returned.
            if (rho2 > rho)
            {
                while (rho2 > rho + 0.5)
                {
                    rho = rho + 1;
                    rho2 = Math.Sqrt(127 * radius * (superelevation / 100 + Model.GetAbsoluteMaxSideFriction(rho)));
                }
            }
            else
            {
                while (rho > rho2 + 0.5)
                {
                    rho = rho - 1;
                    rho2 = Math.Sqrt(127 * radius * (superelevation / 100 + Model.GetAbsoluteMaxSideFriction(rho)));
                }
            }
            return rho2;
        }

        public static double GetAbsoluteMaxSideFriction(double speed)
        {
            double f = 0;

            // Speeds at or below 50 take the first row's friction. Speeds above 130 take the row
            // at GetUpperBound(0) - 1. Speeds between are interpolated between bracketing rows.
            if (speed <= 50)
            {
                f = Table.Friction[0, 1];
            }
            else if (speed > 130)
            {
                f = Table.Friction[Table.Friction.GetUpperBound(0) - 1, 1];
            }
            else
            {
                for (int i = 0; i < Table.Friction.GetLength(0) - 1; i++)
                {
                    if ((speed >= Table.Friction[i, 0]) && (speed < Table.Friction[i + 1, 0]))
                    {
                        double x1 = Table.Friction[i, 0];
                        double x2 = Table.Friction[i + 1, 0];
                        double y1 = Table.Friction[i, 1];
                        double y2 = Table.Friction[i + 1, 1];
                        f = Utils.Interpolate(y1, y2, x1, x2, speed);
                    }
                }
            }

            return f;
        }

        /// <summary>
        /// Finds the maximum acceptable speed for a curve radius.
        /// </summary>
        /// <param name="radius">Radius of the curve.</param>
        /// <returns>Maximum acceptable speed.</returns>
        public static double MaximumAcceptableSpeed(double radius)
        {
            if (double.IsNaN(radius) || radius < 50) throw new ArgumentOutOfRangeException("radius", radius, "Parameter must be >= 50");
            
            double superelevation = 0;
            // Radius bands choose a superelevation of 10, 7 or 6 percent for the limiting-speed
            // search. Two narrow bands return fixed speeds instead: 80 for 142 to 154 m and 100
            // for 325 to 342 m. For example, 200 m uses 7 percent.
            if (radius >= 50 && radius < 142)
            {
                superelevation = 10;
            }
            else if (radius >= 142 && radius < 154)
            {
                return 80;
            }
            else if (radius >= 154 && radius < 325)
            {
                superelevation = 7;
            }
            else if (radius >= 325 && radius < 342)
            {
                return 100;
            }
            else
            {
                superelevation = 6;
            }

            return Model.LookupLimitingCurveSpeed(radius, superelevation);
        }
    }
}
