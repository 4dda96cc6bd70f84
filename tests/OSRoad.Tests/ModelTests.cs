/*
 * Checks the speed model's lookups and formulas and the Utils helpers against fixed values, ranges
 * and orderings. It then builds short alignments to check how curves are grouped into sections and
 * given SOS values.
 */
using System;
using System.Linq;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class ModelTests
    {
        [Fact]
        public void StraightDepartureSpeedUsesTheBandOfItsLength()
        {
            // The lookup accepts speeds from 80 and lengths up to 1000, throwing for 70 or 1001.
            // GetStraightDepartureSpeed agrees with it inside that range and keeps rising past
            // 1000: 1500 gives more than 1000 does. Speed 125 is accepted and gives 120.
            Assert.Equal(105, Model.GetStraightDepartureSpeed(90, 150), 6);
            Assert.Equal(Model.LookupStraightOutSpeed(85, 999), Model.GetStraightDepartureSpeed(85, 999));
            Assert.Equal(116, Model.LookupStraightOutSpeed(80, 1000));
            Assert.True(Model.GetStraightDepartureSpeed(80, 1500) > Model.GetStraightDepartureSpeed(80, 1000));
            Assert.Equal(120, Model.LookupStraightOutSpeed(125, 50));
            Assert.Throws<ArgumentOutOfRangeException>(() => Model.LookupStraightOutSpeed(70, 500));
            Assert.Throws<ArgumentOutOfRangeException>(() => Model.LookupStraightOutSpeed(90, 1001));
        }

        [Fact]
        public void CurveOutSpeedFallsOnlyForRadiiTheSpeedCannotCarry()
        {
            // At 90, radius 701 leaves the speed unchanged, while 700 and below may lower it and a
            // tighter radius lowers it more. Speeds above 120 and radii below 50 throw.
            Assert.Equal(90, Model.LookupCurveOutSpeed(90, 701));
            Assert.True(Model.LookupCurveOutSpeed(90, 700) <= 90);
            Assert.True(Model.LookupCurveOutSpeed(90, 100) < Model.LookupCurveOutSpeed(90, 300));
            Assert.True(Model.LookupCurveOutSpeed(117, 300) <= Model.LookupCurveOutSpeed(120, 300));
            Assert.Throws<ArgumentOutOfRangeException>(() => Model.LookupCurveOutSpeed(121, 300));
            Assert.Throws<ArgumentOutOfRangeException>(() => Model.LookupCurveOutSpeed(80, 49));
        }

        [Fact]
        public void LimitingCurveSpeedBalancesSideFriction()
        {
            // Each limiting speed must be within 1 of sqrt(127 R (e + f)), where e = 0.06 comes
            // from superelevation 6 and f is the friction at that speed. For example, R250 checks
            // v against sqrt(31750 (0.06 + f)).
            foreach (double radius in new[] { 80d, 250, 600 })
            {
                double v = Model.LookupLimitingCurveSpeed(radius, 6);
                double balanced = Math.Sqrt(127 * radius * (0.06 + Model.GetAbsoluteMaxSideFriction(v)));
                Assert.InRange(v - balanced, -1, 1);
            }
            // Friction is higher at 60 than at 120 and the same at 130 and 150.
            // MaximumAcceptableSpeed gives 80 at R150 and 100 at R330, and throws at R40.
            Assert.True(Model.GetAbsoluteMaxSideFriction(60) > Model.GetAbsoluteMaxSideFriction(120));
            Assert.Equal(Model.GetAbsoluteMaxSideFriction(130), Model.GetAbsoluteMaxSideFriction(150));
            Assert.Equal(80, Model.MaximumAcceptableSpeed(150));
            Assert.Equal(100, Model.MaximumAcceptableSpeed(330));
            Assert.Throws<ArgumentOutOfRangeException>(() => Model.MaximumAcceptableSpeed(40));
        }

        [Fact]
        public void UtilsRoundAndCompareAsTheModelNeeds()
        {
            // Roundup goes up to a multiple of 5 (51 becomes 55, 55 stays) and moves negatives
            // toward zero (-17 becomes -15). Equals treats two NaNs as equal. Interpolate(50, 60,
            // 100, 150, 125) gives 55, the midpoint. A lone minus sign is not a valid double.
            Assert.Equal(55, Utils.Roundup(51));
            Assert.Equal(55, Utils.Roundup(55));
            Assert.Equal(-15, Utils.Roundup(-17));
            Assert.True(Utils.Equals(double.NaN, double.NaN));
            Assert.False(Utils.Equals(double.NaN, 0));
            Assert.Equal(55, Utils.Interpolate(50, 60, 100, 150, 125));
            Assert.Equal("Start Chainage", Utils.SplitPascalCase("StartChainage"));
            Assert.False(Utils.IsValidDouble("-"));
        }

        [Fact]
        public void CurvesWithinTenKmhFormOneSectionWithAnSosRange()
        {
            // R150 has a single curve SOS of 60 and R200 one of 65; R60 (about 45) is too far off.
            Alignment alignment = Ui.Build(Ui.Straight(1000), Ui.Curve(150, 150), Ui.Straight(40), Ui.Curve(150, 200), Ui.Straight(40), Ui.Curve(100, 60));
            Element[] e = alignment.CurrentElements.ToArray();

            // Straights and curves alternate, so e[1], e[3] and e[5] are the three curves.
            Assert.Equal(e[1].Section, e[3].Section);
            Assert.NotEqual(e[3].Section, e[5].Section);
            // Speed falls from the approach of 100, so the section takes the top of its range.
            Assert.Equal(65, e[1].Sos);
            Assert.Equal(65, e[3].Sos);
            // The first curve of the section must list rule [14] among its applied rules.
            Assert.Contains("[14]", e[1].AppliedRules);
            Assert.Equal(45, e[5].Sos);
        }

        [Fact]
        public void NoEffectiveCurveIsLeftWithoutAnSos()
        {
            // The R40 and R42 curves with a 20 m straight between them must share a section and
            // the same SOS. Every curve, including the R500 one, must end with a positive SOS and
            // V85.
            Alignment alignment = Ui.Build(Ui.Straight(300), Ui.Curve(60, 40, 10), Ui.Straight(20), Ui.Curve(60, 42, 10), Ui.Straight(300), Ui.Curve(300, 500));
            Element[] e = alignment.CurrentElements.ToArray();

            Assert.Equal(e[1].Section, e[3].Section);
            Assert.All(e.Where(x => x.IsCurve), x => Assert.True(x.Sos > 0 && x.V85 > 0));
            Assert.Equal(e[3].Sos, e[1].Sos);
        }
    }
}
