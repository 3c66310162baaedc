/*
 * Lays out and prints reports through PrintDocument. Callers register IPrintable objects; when
 * printing starts, each one fills its own PrintElement with primitives such as text lines and
 * rules. Each page then draws the optional header at the top margin and the footer at the bottom
 * margin, and fills the space between with whole elements until the next one would overflow,
 * resuming there on the following page. Text primitives pass through ReplaceTokens, so "[pagenum]"
 * shows the page being drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Windows.Forms;

namespace DriverLicenseImport
{
    //Implement this interface for each printable object
    public interface IPrintable
    {
        /// <summary>
        /// Called once per print run with a fresh element that the object fills with its lines.
        /// </summary>
        void Print(PrintElement element);
    }

    //Subclass this for each primitive type of print
    public interface IPrintPrimitive
    {
        /// <summary>
        /// ypos is the top edge to draw at; elementBounds supplies the left and right edges.
        /// </summary>
        void Draw(PrintEngine engine, float ypos, Graphics graphics, Rectangle elementBounds);
        /// <summary>
        /// Must agree with what Draw uses, since the engine advances its cursor by this value.
        /// </summary>
        float CalculateHeight(PrintEngine engine, Graphics graphics);
    }

    //Derived from PrintDocument but adds convenience methods and properties for layout.
    //also provides print preview ablility.
    public class PrintEngine : PrintDocument
    {
        /// <summary>
        /// Drawn on every page; null means no header or footer and no space reserved for it.
        /// </summary>
        public PrintElement Header;
        public PrintElement Footer;
        public int Columns
        {
            set { _Columns = value; }
        }
        private ArrayList _printElements;
        /// <summary>
        /// Kept across print runs; the elements built from these are rebuilt on every BeginPrint.
        /// </summary>
        private ArrayList _printObjects = new ArrayList();

        public Font PrintFont = new Font("Arial", 10);
        public Brush PrintBrush = Brushes.Black;
        private int _printIndex = 0;
        private int _pageNum = 0;
        private int _Columns = 0;

        /// <summary>
        /// A non-null header becomes text, a rule and a blank line; a non-null footer becomes a
        /// blank line, a rule, text and a blank line, so the rule always sits next to the body.
        /// </summary>
        public PrintEngine(string header, string footer)
        {
            if (header != null)
            {
                Header = new PrintElement(null);
                Header.AddText(header);
                Header.AddHorizontalRule();
                Header.AddBlankLine();
            }
            else
            {
                Header = null;
            }

            if (footer != null)
            {
                Footer = new PrintElement(null);
                Footer.AddBlankLine();
                Footer.AddHorizontalRule();
                Footer.AddText(footer);
                Footer.AddBlankLine();
            }
            else
            {
                Footer = null;
            }
        }

        public void AddPrintObject(IPrintable printObject)
        {
            _printObjects.Add(printObject);
        }

        //
        // Creates a print preview dialog
        // 
        public void ShowPreview()
        {
            // Assigning this document means the preview itself runs BeginPrint and PrintPage.
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            dlg.Document = this;
            dlg.ShowDialog();
            dlg.Dispose();
        }


        //
        // Preps the report by resetting the engine and laying out the 
        // document as a series of print elements (collection of print primitives).
        //
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            //
            // Each printable object is rendered into a PrintElement and
            // then added to the collection
            //
            _printElements = new ArrayList();

            //
            // Reset report info
            //
            _pageNum = 0;
            // Resetting these lets a second print or preview start again from page 1 and the first
            // element.
            _printIndex = 0;

            //
            // Send each printable object to print
            //
            foreach (IPrintable printObject in _printObjects)
            {
                PrintElement pe = new PrintElement(printObject);
                _printElements.Add(pe);
                // The element is added before Print fills it, so list order matches registration
                // order.
                printObject.Print(pe);
            }
        }



        //
        // Prints the actual page using GDI+
        //
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            float headerHeight = 0;
            float footerHeight = 0;

            // Incremented before the header and footer are drawn, so their "[pagenum]" tokens show
            // this page's number, starting at 1.
            _pageNum++;

            //
            // Calculate where the space is for the header and footer
            //
            if (Header != null)
            {
                headerHeight = Header.CalculateHeight(this, e.Graphics);
                Header.Draw(this, e.MarginBounds.Top, e.Graphics, e.MarginBounds);
            }
            if (Footer != null)
            {
                footerHeight = Footer.CalculateHeight(this, e.Graphics);
                // Placed so its bottom meets the bottom margin.
                Footer.Draw(this, e.MarginBounds.Bottom - footerHeight, e.Graphics, e.MarginBounds);
            }

            //
            // Calculate the bounding rect for the actual report
            //
            Rectangle bounds = new Rectangle(e.MarginBounds.Left,
              (int)(e.MarginBounds.Top + headerHeight),
              e.MarginBounds.Width,
              (int)(e.MarginBounds.Height -
              footerHeight - headerHeight));

            //
            // Draw the report
            //
            float yPos = bounds.Top;
            bool morePages = false;
            int count = 0;
            while (_printIndex < _printElements.Count)
            {
                PrintElement pe = (PrintElement)_printElements[_printIndex];
                //
                // Ask each print primitive how tall it is
                //
                float elementHeight = pe.CalculateHeight(this, e.Graphics);

                //
                // Skip if past bottom of page
                //
                if (yPos + elementHeight > bounds.Bottom)
                {
                    // An element that does not fit moves to the next page, except when it is the
                    // first on this page; it is then drawn anyway and may overrun, so every page
                    // makes progress.
                    if (count != 0)
                    {
                        morePages = true;
                        break;
                    }
                }

                //
                // Draw it
                //
                pe.Draw(this, yPos, e.Graphics, bounds);

                //
                // Move our cursor down
                //
                yPos += elementHeight;

                // Advanced only after drawing, so an element deferred by the break above is the
                // first one on the next page.
                _printIndex++; count++;
            }

            // False once every element is drawn, which ends the print job.
            e.HasMorePages = morePages;
        }

        /// <summary>
        /// Only "[pagenum]" is replaced, with the number of the page currently being printed.
        /// </summary>
        public string ReplaceTokens(string buf)
        {
            buf = buf.Replace("[pagenum]", _pageNum.ToString());
            return buf;
        }
    }

    //
    // Contains a single horizontal rule
    //
    public class PrintPrimitiveRule : IPrintPrimitive
    {
        public PrintPrimitiveRule()
        {
        }
        public float CalculateHeight(PrintEngine engine, Graphics graphics)
        {
            return 5;
        }
        public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
        {
            Pen pen = new Pen(engine.PrintBrush, 1);
            graphics.DrawLine(pen, elementBounds.Left, yPos + 2, elementBounds.Right, yPos + 2);
            pen.Dispose();
        }
    }

    //
    // Contains a single line of text
    //
    public class PrintPrimitiveText : IPrintPrimitive
    {
        public string Text;

        public PrintPrimitiveText(string txt)
        {
            Text = txt;
        }
        public float CalculateHeight(PrintEngine engine, Graphics graphics)
        {
            // One line of the engine's font, so all text lines share the same spacing.
            return engine.PrintFont.GetHeight(graphics);
        }
        public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
        {
            // Tokens are replaced at draw time, not when the text is added, so the page number is
            // correct on every page.
            graphics.DrawString(engine.ReplaceTokens(Text),
              engine.PrintFont,
              engine.PrintBrush,
              elementBounds.Left,
              yPos,
              new StringFormat());
        }
    }
}
