/*
 * Checks that FormMain sizes its canvas from the configured paper size in millimetres and the dpi,
 * times the form's own scale. A reflection helper reads the form's private canvas and scale fields
 * so the expected pixel size can be recomputed.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using MireRia;
using Xunit;

namespace Tests
{
    public class MireRiaTests
    {
        private static T GetField<T>(FormMain form, string name)
        {
            // A renamed field makes GetField return null, so the test fails with an exception
            // rather than an assertion.
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // The program starts by creating FormMain; its canvas is the card (PaperSize mm) at the
        // configured dpi, shown at the form's initial scale.
        [Fact]
        public void FormMain_SizesItsCanvasFromPaperSizeAndDpi()
        {
            float dpi = float.Parse(ConfigurationManager.AppSettings["dpi"]);
            string[] paper = ConfigurationManager.AppSettings["PaperSize"].Split(',');
            using (FormMain form = new FormMain())
            {
                PictureBox canvas = GetField<PictureBox>(form, "pbMainImage");
                float scale = GetField<float>(form, "_scale");
                // Dividing by 25.4 turns millimetres into inches; for example, 25.4 mm at 100 dpi
                // and scale 1 gives 100 pixels.
                Assert.Equal((int)Math.Round(float.Parse(paper[0]) * dpi / 25.4f * scale), canvas.Width);
                Assert.Equal((int)Math.Round(float.Parse(paper[1]) * dpi / 25.4f * scale), canvas.Height);
                Assert.True(canvas.Width > canvas.Height);
            }
        }
    }
}
