/*
 * Checks the alignment's printing without a printer by rendering its print document onto bitmaps
 * and measuring the pages and their ink. RenderPages calls the document's protected begin and page
 * handlers by reflection, drawing each page on a fresh bitmap until the handler reports no more
 * pages. The tests compare page counts and count rows of dark pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Runs the document's page events onto bitmaps, as a print controller does, with no printer.
        /// </summary>
        private static List<Bitmap> RenderPages(PrintDocument document)
        {
            // Each page is an 1100 by 850 bitmap with a 1000 by 750 margin box inset 50 px. The
            // loop stops at 20 pages even if HasMorePages stays true.
            var pages = new List<Bitmap>();
            MethodInfo onBeginPrint = typeof(PrintDocument).GetMethod("OnBeginPrint", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo onPrintPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            // OnBeginPrint runs once before the pages, as in a print job, so any state it resets
            // starts each rendering afresh.
            onBeginPrint.Invoke(document, new object[] { new PrintEventArgs() });
            PrintPageEventArgs e;
            do
            {
                var page = new Bitmap(1100, 850);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    e = new PrintPageEventArgs(g, new Rectangle(50, 50, 1000, 750), new Rectangle(0, 0, 1100, 850), new PageSettings());
                    onPrintPage.Invoke(document, new object[] { e });
                }
                pages.Add(page);
            }
            while (e.HasMorePages && pages.Count < 20);
            return pages;
        }

        private static int InkedRows(Bitmap page, int top, int bottom)
        {
            // Counts rows from top up to but not including bottom where any pixel in x 50 to 1049
            // has brightness below 0.5.
            return Enumerable.Range(top, bottom - top).Count(y => Enumerable.Range(50, 1000).Any(x => page.GetPixel(x, y).GetBrightness() < 0.5));
        }

        [Fact]
        public void LongAlignmentPrintsItsRowsOnSeveralPages()
        {
            Alignment alignment = Ui.Build(Enumerable.Range(0, 200).Select(i => i % 2 == 0 ? Ui.Straight(300) : Ui.Curve(100, 400)).ToArray());

            List<Bitmap> pages = RenderPages(alignment.PrintDocument);
            // A second rendering must give the same page count as the first.
            List<Bitmap> again = RenderPages(alignment.PrintDocument);

            Assert.InRange(pages.Count, 2, 19);
            Assert.Equal(pages.Count, again.Count);
            // The first page must have ink on more than 100 of rows 400 to 799. The last page must
            // be less inked than the first from row 100 down.
            Assert.True(InkedRows(pages[0], 400, 800) > 100);
            Assert.True(InkedRows(pages.Last(), 100, 800) < InkedRows(pages[0], 100, 800));
        }

        [Fact]
        public void PrintAfterAPreviewGoesToThePrinter()
        {
            Alignment alignment = Ui.Build(Ui.Straight(300), Ui.Curve(100, 400));
            // Mono's preview dialog leaves its own controller on the document it previewed (a
            // preview shown here would stop at "No printers are installed").
            alignment.PrintDocument.PrintController = new PrintControllerWithStatusDialog(new PreviewPrintController());

            // Print and the next preview read the document from the alignment.
            Assert.IsType<StandardPrintController>(alignment.PrintDocument.PrintController);
        }

        [Fact]
        public void HiddenTransitionsAreNotPrinted()
        {
            // Built transitions alternate with 300 m straights. Hiding them with ShowTransitions
            // must print on fewer pages.
            Alignment alignment = Ui.Build(Enumerable.Range(0, 200).Select(i => i % 2 == 0 ? Ui.Straight(300) : new Element(ElementType.Transition, 0, 50, double.NaN, double.NaN, 0, 0, string.Empty)).ToArray());
            int shown = RenderPages(alignment.PrintDocument).Count;

            alignment.ShowTransitions = false;
            Assert.True(RenderPages(alignment.PrintDocument).Count < shown);
        }
    }
}
