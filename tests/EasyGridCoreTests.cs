using System.Data;
using System.Drawing;
using Xunit;

namespace Tests
{
    public class EasyGridCoreTests
    {
        const int LineHeight = 22;

        internal static DataSet Rows(int count)
        {
            var ds = new DataSet();
            var t = ds.Tables.Add();
            t.Columns.Add("ID");
            t.Columns.Add("Name");
            t.Columns.Add("Qty");
            for (int i = 0; i < count; i++)
            {
                t.Rows.Add((i + 1).ToString(), "Item " + (i + 1), (i * 7).ToString());
            }
            return ds;
        }

        /// <summary>The smallest use of the grid: three columns, a header and a DataSet.</summary>
        static EasyGrid.EasyGrid Grid(DataSet ds, bool memorySafe)
        {
            var g = new EasyGrid.EasyGrid { Size = new Size(400, 200), MemorySafe = memorySafe };
            g.lineHeight = LineHeight;
            g.columnsString = "60,180,100";
            g.headerString = "ID,Name,Qty";
            g.textAlignString = "M,L,R";
            g.DataSet = ds;
            return g;
        }

        static Bitmap Shot(EasyGrid.EasyGrid g)
        {
            var bmp = new Bitmap(g.Width, g.Height);
            g.DrawToBitmap(bmp, new Rectangle(0, 0, g.Width, g.Height));
            return bmp;
        }

        static bool Same(Color a, Color b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B;
        }

        /// <summary>Pixels clearly darker than any background in the box: the text drawn there.</summary>
        internal static int Ink(Bitmap bmp, int x0, int y0, int x1, int y1)
        {
            int n = 0;
            for (int x = x0; x < x1; x++)
                for (int y = y0; y < y1; y++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.4f) n++;
            return n;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BoundRowsPaintWithHeaderAlternatingColoursLinesAndText(bool memorySafe)
        {
            var g = Grid(Rows(3), memorySafe);
            using (var bmp = Shot(g))
            {
                // The header line, then the rows in the two grid colours, each cell closed by a grey line.
                Assert.True(Same(g.HeadBackColor, bmp.GetPixel(30, 4)));
                Assert.True(Same(g.gridBackColor1, bmp.GetPixel(100, LineHeight + 3)));
                Assert.True(Same(g.gridBackColor2, bmp.GetPixel(100, 2 * LineHeight + 3)));
                Assert.True(Same(Color.Gray, bmp.GetPixel(59, LineHeight + 5)));
                Assert.True(Same(Color.Gray, bmp.GetPixel(100, 2 * LineHeight - 1)));
                Assert.True(Ink(bmp, 61, LineHeight, 240, 2 * LineHeight - 1) > 0);
                // Below the third row there is no data.
                Assert.True(Same(g.BackColor, bmp.GetPixel(100, 4 * LineHeight + 3)));
            }

            // Scrolled by one, the second row takes the first line, in its own colour and text.
            g.scrollPos = 1;
            using (var bmp = Shot(g))
            {
                Assert.True(Same(g.gridBackColor2, bmp.GetPixel(100, LineHeight + 3)));
                Assert.True(Same(g.BackColor, bmp.GetPixel(100, 3 * LineHeight + 3)));
            }
        }

        [Fact]
        public void ColumnsStringLinesAndSpansLayOutTheCells()
        {
            var ds = new DataSet();
            var t = ds.Tables.Add();
            foreach (var c in new[] { "A", "B", "C", "D" }) t.Columns.Add(c);
            t.Rows.Add("a", "b", "c", "d");
            var g = new EasyGrid.EasyGrid { Size = new Size(400, 200), headerDisplay = false };
            g.lineHeight = LineHeight;
            // Two lines a record; "*60" on the second line leaves the first cell spanning both.
            g.columnsString = "60,100&*60,50,50";
            g.DataSet = ds;

            Assert.Equal(4, g.DispColumnsCount);
            using (var bmp = Shot(g))
            {
                // A grid line closes the first line of cells B, but not the spanning cell A.
                Assert.True(Same(Color.Gray, bmp.GetPixel(100, LineHeight - 1)));
                Assert.False(Same(Color.Gray, bmp.GetPixel(30, LineHeight - 1)));
                // C and D share the second line, split at 60 + 50.
                Assert.True(Same(Color.Gray, bmp.GetPixel(109, LineHeight + 5)));
                Assert.True(Ink(bmp, 61, LineHeight, 108, 2 * LineHeight - 1) > 0);
                Assert.True(Ink(bmp, 111, LineHeight, 158, 2 * LineHeight - 1) > 0);
            }
        }

        [Fact]
        public void ControlAndAlignStringsSetAfterTheColumnsTakeEffect()
        {
            // Edit cells are painted by the grid itself in the virtual input mode.
            var g = new EasyGrid.EasyGrid { Size = new Size(400, 200), inputMode = EasyGrid.Model.INPUT_MODE.iVirtual };
            g.lineHeight = LineHeight;
            g.columnsString = "200,100";
            g.DataSet = Rows(1);
            g.textAlignString = "R,L";
            g.controlString = ",E";

            Assert.Equal("R,L", g.textAlignString);
            using (var bmp = Shot(g))
            {
                // "1" sits at the right of the first cell.
                Assert.Equal(0, Ink(bmp, 1, LineHeight, 150, 2 * LineHeight - 1));
                Assert.True(Ink(bmp, 150, LineHeight, 199, 2 * LineHeight - 1) > 0);
                // The second cell is an edit cell: a text-box face, not the row colour.
                Assert.True(Same(g.CellBackColorTextBox, bmp.GetPixel(285, LineHeight + LineHeight / 2)));
            }
        }

        [Fact]
        public void ValuesAreReadAndWrittenOnTheRowTheCursorShows()
        {
            var ds = Rows(3);
            var g = Grid(ds, false);

            g.setValue(1, 2, "#READONLY:99");
            Assert.Equal("#READONLY:99", ds.Tables[0].Rows[1][2]);
            Assert.Equal("99", g.getValueExt(1, 2));
            Assert.Null(g.getValue(3, 0));

            // setFocus and activeCell count data rows, as getValue does; the cursor line is drawn
            // under the second data row, the third line on screen.
            g.setFocus(1, 0);
            Assert.Equal(new Point(0, 1), g.activeCell);
            Assert.Equal("2", g.getValue(g.activeCell.Y, 0));
            using (var bmp = Shot(g))
            {
                Assert.True(Same(g.CursorBorderColor, bmp.GetPixel(100, 3 * LineHeight - 2)));
                Assert.False(Same(g.CursorBorderColor, bmp.GetPixel(100, 2 * LineHeight - 2)));
            }
        }
    }
}
