using System.Drawing;

namespace DriverLicenseImport
{
	public interface IPrintPrimitive
	{
		float CalculateHeight(PrintEngine engine, Graphics graphics);
		void Draw(PrintEngine engine,float yPos, Graphics graphics, Rectangle elementBounds);
	}

	public interface IPrintable
	{
		void Print(PrintElement element);
	}
}
