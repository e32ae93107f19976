// Stand-in for the phone's imaging library (Microsoft.Drawing): decodes the buffer it is given into a bitmap.
using System.Drawing;
using System.IO;

namespace Microsoft.Drawing
{
	public interface IImage
	{
	}

	public enum BufferDisposalFlag
	{
		BufferDisposalFlagNone
	}

	public class ImagingFactory
	{
		public static ImagingFactory GetImaging()
		{
			return new ImagingFactory();
		}

		public void CreateImageFromBuffer(byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image)
		{
			image = new DecodedImage(new Bitmap(new MemoryStream(buffer, 0, (int)size)));
		}

		private class DecodedImage : IImage
		{
			private Bitmap bitmap;

			public DecodedImage(Bitmap bitmap)
			{
				this.bitmap = bitmap;
			}
		}
	}
}
