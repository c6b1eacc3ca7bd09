/*
 * Declares an empty bitmap class with only a default constructor.
 */
using System.Drawing;
using System.Drawing.Imaging;
using WinStream = System.IO.Stream;

namespace KKDE.Image
{
	public class SpiBitmap
	{
		public SpiBitmap()
		{
		}
	}
}
