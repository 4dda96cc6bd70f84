/*
 * Shows one alignment as a tab: its title is the alignment's short file name, its name and tooltip
 * are the file spec, and it hosts the alignment's grid view.
 */
namespace Dalrinex.NorreRio.OSRoadLibrary
{
    using System.Windows.Forms;
    public class AlignmentTabPage : TabPage
    {
        public AlignmentTabPage(Alignment alignment)
            : base(alignment.ShortFileName)
        {
            this.Alignment = alignment;
            this.Name = alignment.FileSpec;
            ToolTipText = alignment.FileSpec;
            alignment.TabPage = this;
            base.Controls.Add(alignment.GridView);
        }
        public Alignment Alignment { get; private set; }
    }
}
