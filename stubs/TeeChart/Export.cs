// Stand-in for the Steema TeeChart WinForms chart: export of the drawn chart as an image file (BMP, GIF, JPEG,
// PNG, TIFF through System.Drawing; EPS, PDF and SVG as documents that hold the drawn bitmap) or to the clipboard.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace Steema.TeeChart.Export
{
	public class Exports
	{
		internal Exports(TChart chart)
		{
			Image = new ImageExport(chart);
		}

		public ImageExport Image { get; private set; }
	}

	public class ImageExport
	{
		internal ImageExport(TChart chart)
		{
			Bitmap = new BitmapFormat(chart, ImageFormat.Bmp);
			GIF = new BitmapFormat(chart, ImageFormat.Gif);
			JPEG = new BitmapFormat(chart, ImageFormat.Jpeg);
			PNG = new BitmapFormat(chart, ImageFormat.Png);
			TIFF = new BitmapFormat(chart, ImageFormat.Tiff);
			EPS = new EpsFormat(chart);
			PDF = new PdfFormat(chart);
			SVG = new SvgFormat(chart);
		}

		public ImageExportFormat Bitmap { get; private set; }
		public ImageExportFormat EPS { get; private set; }
		public ImageExportFormat GIF { get; private set; }
		public ImageExportFormat JPEG { get; private set; }
		public ImageExportFormat PDF { get; private set; }
		public ImageExportFormat PNG { get; private set; }
		public ImageExportFormat SVG { get; private set; }
		public ImageExportFormat TIFF { get; private set; }
	}

	/// <summary>One export format; Width and Height give the size the chart is drawn at (0: the control's size).</summary>
	public abstract class ImageExportFormat
	{
		protected ImageExportFormat(TChart chart)
		{
			Chart = chart;
		}

		protected TChart Chart { get; private set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public void Save(string fileName)
		{
			using (var stream = File.Create(fileName))
				Save(stream);
		}

		public void Save(Stream stream)
		{
			using (Bitmap bitmap = Render())
				Write(bitmap, stream);
		}

		public void CopyToClipboard()
		{
			using (Bitmap bitmap = Render())
				Clipboard.SetImage(bitmap);
		}

		protected abstract void Write(Bitmap bitmap, Stream stream);

		private Bitmap Render()
		{
			int width = Width > 0 ? Width : Math.Max(1, Chart.Width);
			int height = Height > 0 ? Height : Math.Max(1, Chart.Height);
			var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				Chart.Draw(g, new Rectangle(0, 0, width, height));
			}
			return bitmap;
		}

		/// <summary>The pixels as rows of red, green, blue bytes from the top.</summary>
		protected static byte[] RgbBytes(Bitmap bitmap)
		{
			var bytes = new byte[bitmap.Width * bitmap.Height * 3];
			int i = 0;
			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					Color c = bitmap.GetPixel(x, y);
					bytes[i++] = c.R;
					bytes[i++] = c.G;
					bytes[i++] = c.B;
				}
			}
			return bytes;
		}
	}

	internal sealed class BitmapFormat : ImageExportFormat
	{
		private readonly ImageFormat m_Format;

		public BitmapFormat(TChart chart, ImageFormat format)
			: base(chart)
		{
			m_Format = format;
		}

		protected override void Write(Bitmap bitmap, Stream stream)
		{
			bitmap.Save(stream, m_Format);
		}
	}

	/// <summary>Encapsulated PostScript with the chart as an RGB image.</summary>
	internal sealed class EpsFormat : ImageExportFormat
	{
		public EpsFormat(TChart chart)
			: base(chart)
		{
		}

		/// <summary>
		/// This stub writes the EPS as the rendered bitmap, given as hex RGB rows to colorimage,
		/// unlike TeeChart, whose EPS export draws the chart as vector graphics.
		/// </summary>
		protected override void Write(Bitmap bitmap, Stream stream)
		{
			int w = bitmap.Width, h = bitmap.Height;
			var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\n" };
			writer.WriteLine("%!PS-Adobe-3.0 EPSF-3.0");
			writer.WriteLine("%%BoundingBox: 0 0 {0} {1}", w, h);
			writer.WriteLine("%%EndComments");
			writer.WriteLine("gsave");
			writer.WriteLine("/line {0} string def", w * 3);
			writer.WriteLine("{0} {1} scale", w, h);
			writer.WriteLine("{0} {1} 8 [{0} 0 0 -{1} 0 {1}]", w, h);
			writer.WriteLine("{currentfile line readhexstring pop} false 3 colorimage");
			byte[] rgb = RgbBytes(bitmap);
			var hex = new StringBuilder(80);
			for (int i = 0; i < rgb.Length; i++)
			{
				hex.Append(rgb[i].ToString("x2", CultureInfo.InvariantCulture));
				if (hex.Length >= 78)
				{
					writer.WriteLine(hex.ToString());
					hex.Clear();
				}
			}
			if (hex.Length > 0)
				writer.WriteLine(hex.ToString());
			writer.WriteLine("grestore");
			writer.WriteLine("showpage");
			writer.WriteLine("%%EOF");
			writer.Flush();
		}
	}

	/// <summary>A one-page PDF showing the chart as a deflated RGB image.</summary>
	internal sealed class PdfFormat : ImageExportFormat
	{
		public PdfFormat(TChart chart)
			: base(chart)
		{
		}

		/// <summary>
		/// This stub writes the PDF page as one deflated RGB image of the rendered bitmap, unlike
		/// TeeChart, whose PDF export draws the chart as vector graphics.
		/// </summary>
		protected override void Write(Bitmap bitmap, Stream stream)
		{
			int w = bitmap.Width, h = bitmap.Height;
			byte[] image = Zlib(RgbBytes(bitmap));
			string content = string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {1} 0 0 cm /Im0 Do Q", w, h);

			var output = new MemoryStream();
			var offsets = new long[6];
			Action<string> put = text =>
			{
				byte[] bytes = Encoding.ASCII.GetBytes(text);
				output.Write(bytes, 0, bytes.Length);
			};

			put("%PDF-1.4\n");
			offsets[1] = output.Position;
			put("1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n");
			offsets[2] = output.Position;
			put("2 0 obj << /Type /Pages /Kids [3 0 R] /Count 1 >> endobj\n");
			offsets[3] = output.Position;
			put(string.Format(CultureInfo.InvariantCulture, "3 0 obj << /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >> endobj\n", w, h));
			offsets[4] = output.Position;
			put(string.Format(CultureInfo.InvariantCulture, "4 0 obj << /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode /Length {2} >>\nstream\n", w, h, image.Length));
			output.Write(image, 0, image.Length);
			put("\nendstream endobj\n");
			offsets[5] = output.Position;
			put(string.Format(CultureInfo.InvariantCulture, "5 0 obj << /Length {0} >>\nstream\n{1}\nendstream endobj\n", content.Length, content));
			long xref = output.Position;
			put("xref\n0 6\n0000000000 65535 f \n");
			for (int i = 1; i < 6; i++)
				put(offsets[i].ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
			put(string.Format(CultureInfo.InvariantCulture, "trailer << /Size 6 /Root 1 0 R >>\nstartxref\n{0}\n%%EOF\n", xref));

			output.Position = 0;
			output.CopyTo(stream);
		}

		/// <summary>Deflated data with the zlib header and Adler-32 check sum that PDF's FlateDecode expects.</summary>
		private static byte[] Zlib(byte[] data)
		{
			var result = new MemoryStream();
			result.WriteByte(0x78);
			result.WriteByte(0x9C);
			using (var deflate = new DeflateStream(result, CompressionMode.Compress, true))
				deflate.Write(data, 0, data.Length);

			uint a = 1, b = 0;
			foreach (byte value in data)
			{
				a = (a + value) % 65521;
				b = (b + a) % 65521;
			}
			uint adler = (b << 16) | a;
			result.WriteByte((byte)(adler >> 24));
			result.WriteByte((byte)(adler >> 16));
			result.WriteByte((byte)(adler >> 8));
			result.WriteByte((byte)adler);
			return result.ToArray();
		}
	}

	/// <summary>An SVG document holding the chart as an embedded PNG image.</summary>
	internal sealed class SvgFormat : ImageExportFormat
	{
		public SvgFormat(TChart chart)
			: base(chart)
		{
		}

		/// <summary>
		/// This stub wraps a PNG of the rendered bitmap in a single SVG image element, unlike
		/// TeeChart, whose SVG export writes the chart as SVG shapes and text.
		/// </summary>
		protected override void Write(Bitmap bitmap, Stream stream)
		{
			string png;
			using (var buffer = new MemoryStream())
			{
				bitmap.Save(buffer, ImageFormat.Png);
				png = Convert.ToBase64String(buffer.ToArray());
			}

			var writer = new StreamWriter(stream, new UTF8Encoding(false));
			writer.Write(string.Format(CultureInfo.InvariantCulture,
				"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"{0}\" height=\"{1}\" viewBox=\"0 0 {0} {1}\">\n<image width=\"{0}\" height=\"{1}\" xlink:href=\"data:image/png;base64,{2}\"/>\n</svg>\n",
				bitmap.Width, bitmap.Height, png));
			writer.Flush();
		}
	}
}
