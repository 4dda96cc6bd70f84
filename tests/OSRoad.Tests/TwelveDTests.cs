/*
 * Checks that the analysis export writes a header line plus one tab-separated row per element of
 * the current direction, and that the parent process name matches what Linux reports under /proc.
 */
using System.IO;
using System.Linq;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class TwelveDTests
    {
        [Fact]
        public void AnalysisFileHoldsARowPerElementOfTheCurrentDirection()
        {
            Alignment alignment = Ui.Build(Ui.Straight(1000), Ui.Curve(200, 150), Ui.Straight(300));
            alignment.CurrentDirection = Direction.BA;
            string file = Path.GetTempFileName();

            alignment.SaveAnalysisToFile(file);

            string[][] rows = File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray();
            // Three elements plus the header give four lines.
            Assert.Equal(4, rows.Length);
            Assert.Equal("V85", rows[0][8]);
            Assert.Equal(new[] { "3", "2", "1" }, rows.Skip(1).Select(r => r[0]));
            Element curve = alignment.CurrentElements[1];
            // rows[2] is the curve; 1000 and 1200 are its bounds, the 1000 m straight plus its 200
            // m length.
            Assert.Equal(new[] { "2", "CurveRight", "1200", "1000", "200", "150", "100", curve.Sos.ToString(), curve.V85.ToString("0.###"), curve.V85Delta.ToString(), curve.Lcs.ToString("0.###"), curve.DesignChecks }, rows[2]);
        }

        [Fact]
        public void ParentProcessIsNamed()
        {
            // Reads the parent id from the "PPid:" line, so this test needs a Linux /proc.
            string parentId = File.ReadAllLines("/proc/self/status").First(l => l.StartsWith("PPid:")).Substring(5).Trim();
            Assert.Equal(File.ReadAllText("/proc/" + parentId + "/comm").Trim(), Utils.GetParentProcessName());
        }
    }
}
