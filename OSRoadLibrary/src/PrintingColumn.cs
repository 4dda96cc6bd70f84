/*
 * Holds a grid column together with its left position and width for printing. All three values are
 * set once in the constructor and then stay read-only.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary {
    #region Using Directives

    using System.Windows.Forms;

    #endregion
    public class PrintingColumn {

        public PrintingColumn(System.Windows.Forms.DataGridViewColumn column, int left, int width) {
            this.Left = left;
            this.Width = width;
            this.GridColumn = column;
        }

        public DataGridViewColumn GridColumn { get; private set; }

        public int Left { get; private set; }

        public int Width { get; private set; }


    }
}
