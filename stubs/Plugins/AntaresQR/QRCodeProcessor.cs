// Stands in for Antares QR Code: decodes a QR code in a picture's pixels by handing on to ZXing.Net.
using UnityEngine;
using ZXing;

namespace Antares.QRCode
{
	public class Result
	{
		public string Text { get; private set; }

		internal Result(string text) { Text = text; }
	}

	public static class QRCodeProcessor
	{
		/// <summary>The decoded text, or null when no QR code is found. Rows are read in the order given.</summary>
		public static Result Decode(Color32[] pixels, int width, int height) { return Decode(pixels, width, height, false); }

		/// <summary>As Decode, with the rows read from last to first (Unity's textures keep the bottom row first).</summary>
		public static Result DecodeFlipVertical(Color32[] pixels, int width, int height) { return Decode(pixels, width, height, true); }

		static Result Decode(Color32[] pixels, int width, int height, bool flip)
		{
			byte[] rgba = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(flip ? height - 1 - y : y) * width + x];
					int i = (y * width + x) * 4;
					rgba[i] = c.r; rgba[i + 1] = c.g; rgba[i + 2] = c.b; rgba[i + 3] = c.a;
				}
			BarcodeReaderGeneric reader = new BarcodeReaderGeneric();
			reader.Options.PossibleFormats = new[] { BarcodeFormat.QR_CODE };
			reader.Options.TryHarder = true;
			ZXing.Result result = reader.Decode(new RGBLuminanceSource(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32));
			return result == null ? null : new Result(result.Text);
		}
	}
}
