// Stand-in for Infragistics.Win.Printing.UltraPrintPreviewDialog: a preview form that draws the pages itself.
// Mono has no printer, so no PrintController is used: each time the form is shown it calls the document's own
// OnBeginPrint / OnPrintPage (until HasMorePages is false) / OnEndPrint onto page bitmaps and shows them.
// Any PrintDocument works this way, e.g. UltraGridPrintDocument or UltraSchedulePrintDocument.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.Printing
{
    /// <summary>
    /// Each time the form is shown, it renders every page of Document into a bitmap at 100 dpi,
    /// swapping page width and height for landscape. It stops after 1000 pages or when a page sets
    /// Cancel, then shows the first page. The page buttons and the zoom list go through ShowPage.
    /// ShowPage clamps the index to the rendered pages and sizes the picture by
    /// PreviewSettings.Zoom.
    /// </summary>
    public class UltraPrintPreviewDialog : Form
    {
        private const int PageWidth = 850, PageHeight = 1100, PageMargin = 80; // hundredths of an inch, drawn at 100 dpi
        private readonly PreviewSettings m_previewSettings = new PreviewSettings();
        private readonly List<Bitmap> m_pages = new List<Bitmap>();
        private readonly PictureBox m_picture = new PictureBox();
        private readonly ToolStripLabel m_pageLabel = new ToolStripLabel();
        private readonly ToolStripComboBox m_zoom = new ToolStripComboBox();
        private int m_page;

        public UltraPrintPreviewDialog(IContainer container)
        {
            container.Add(this);
            Size = new Size(820, 760);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.BackColor = SystemColors.AppWorkspace;
            m_picture.Location = new Point(10, 10);
            m_picture.SizeMode = PictureBoxSizeMode.StretchImage;
            panel.Controls.Add(m_picture);
            ToolStrip bar = new ToolStrip();
            bar.Items.Add(new ToolStripButton("< Previous", null, (s, e) => ShowPage(m_page - 1)));
            bar.Items.Add(m_pageLabel);
            bar.Items.Add(new ToolStripButton("Next >", null, (s, e) => ShowPage(m_page + 1)));
            bar.Items.Add(new ToolStripSeparator());
            m_zoom.DropDownStyle = ComboBoxStyle.DropDownList;
            m_zoom.Items.AddRange(new object[] { "25%", "50%", "75%", "100%", "150%", "200%" });
            m_zoom.SelectedIndexChanged += (s, e) =>
            {
                m_previewSettings.Zoom = int.Parse(((string)m_zoom.SelectedItem).TrimEnd('%')) / 100.0;
                ShowPage(m_page);
            };
            bar.Items.Add(m_zoom);
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("Close", null, (s, e) => Close()));
            Controls.Add(panel);
            Controls.Add(bar);
        }

        public PrintDocument Document { get; set; }
        public PreviewSettings PreviewSettings { get { return m_previewSettings; } }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                RenderPages();
                ShowPage(0);
            }
            base.OnVisibleChanged(e);
        }

        private void RenderPages()
        {
            foreach (Bitmap b in m_pages)
                b.Dispose();
            m_pages.Clear();
            if (Document == null)
                return;
            PageSettings settings = null;
            bool landscape = false;
            try
            {
                settings = Document.DefaultPageSettings;
                landscape = settings.Landscape;
            }
            catch (InvalidPrinterException)
            {
                // Mono without a printer refuses to read Landscape back; it keeps what was set in a field.
                FieldInfo f = typeof(PageSettings).GetField("landscape", BindingFlags.Instance | BindingFlags.NonPublic);
                landscape = settings != null && f != null && f.FieldType == typeof(bool) && (bool)f.GetValue(settings);
            }
            Rectangle page = landscape ? new Rectangle(0, 0, PageHeight, PageWidth) : new Rectangle(0, 0, PageWidth, PageHeight);
            Rectangle margins = Rectangle.Inflate(page, -PageMargin, -PageMargin);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            try
            {
                typeof(PrintDocument).GetMethod("OnBeginPrint", flags).Invoke(Document, new object[] { new PrintEventArgs() });
                MethodInfo printPage = typeof(PrintDocument).GetMethod("OnPrintPage", flags);
                PrintPageEventArgs args;
                do
                {
                    Bitmap bmp = new Bitmap(page.Width, page.Height);
                    bmp.SetResolution(100, 100);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        args = new PrintPageEventArgs(g, margins, page, settings);
                        printPage.Invoke(Document, new object[] { args });
                    }
                    m_pages.Add(bmp);
                } while (args.HasMorePages && !args.Cancel && m_pages.Count < 1000);
                typeof(PrintDocument).GetMethod("OnEndPrint", flags).Invoke(Document, new object[] { new PrintEventArgs() });
            }
            catch (TargetInvocationException ex)
            {
                MessageBox.Show(this, ex.InnerException.Message, Text);
            }
        }

        private void ShowPage(int index)
        {
            m_page = Math.Max(0, Math.Min(index, m_pages.Count - 1));
            int zoom = (int)Math.Round(m_previewSettings.Zoom * 100);
            if (m_zoom.SelectedItem == null || (string)m_zoom.SelectedItem != zoom + "%")
            {
                int i = m_zoom.Items.IndexOf(zoom + "%");
                if (i >= 0)
                    m_zoom.SelectedIndex = i;
            }
            m_pageLabel.Text = m_pages.Count == 0 ? "No pages" : string.Format("Page {0} of {1}", m_page + 1, m_pages.Count);
            Image img = m_pages.Count == 0 ? null : m_pages[m_page];
            m_picture.Image = img;
            if (img != null)
                m_picture.Size = new Size((int)(img.Width * m_previewSettings.Zoom), (int)(img.Height * m_previewSettings.Zoom));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (Bitmap b in m_pages)
                    b.Dispose();
            base.Dispose(disposing);
        }
    }

    public class PreviewSettings
    {
        public PreviewSettings() { Zoom = 1.0; }
        public double Zoom { get; set; }
    }
}
