/*
 * One block of a report: the primitives (text lines and rules) that an IPrintable adds, drawn in
 * order from the top down. PrintEngine keeps or moves an element to the next page as a whole.
 */
using System.Collections;
using System.Drawing;

namespace DriverLicenseImport
{
    public class PrintElement
    {
        private ArrayList _printPrimitives = new ArrayList();
        public PrintElement(IPrintable printObject)
        {
        }

        public void AddText(string buf)
        {
            _printPrimitives.Add(new PrintPrimitiveText(buf));
        }

        public void AddHorizontalRule()
        {
            _printPrimitives.Add(new PrintPrimitiveRule());
        }

        public void AddBlankLine()
        {
            AddText("");
        }

        public float CalculateHeight(PrintEngine engine, Graphics graphics)
        {
            float height = 0;
            foreach (IPrintPrimitive primitive in _printPrimitives)
            {
                height += primitive.CalculateHeight(engine, graphics);
            }
            return height;
        }

        public void Draw(PrintEngine engine, float yPos, Graphics graphics, Rectangle elementBounds)
        {
            foreach (IPrintPrimitive primitive in _printPrimitives)
            {
                primitive.Draw(engine, yPos, graphics, elementBounds);
                yPos += primitive.CalculateHeight(engine, graphics);
            }
        }
    }
}
