// Stands in for Silverlight's System.Windows.Media: brushes, geometry, projections and caches only
// hold their values; Matrix3D computes for real; CompositionTarget is the phone's display loop.
using System.Collections.Generic;
using System.Numerics;

namespace System.Windows.Media
{
	public record struct Color(byte A, byte R, byte G, byte B)
	{
		public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color(a, r, g, b);
	}

	public class Brush { }

	public class GradientStop
	{
		public Color Color { get; set; }
		public double Offset { get; set; }
	}

	public class LinearGradientBrush : Brush
	{
		public Point StartPoint { get; set; }
		public Point EndPoint { get; set; }
		public List<GradientStop> GradientStops { get; } = new List<GradientStop>();
	}

	public class Geometry { }

	public class RectangleGeometry : Geometry
	{
		public Rect Rect { get; set; }
	}

	public class CacheMode { }
	public class BitmapCache : CacheMode { }
	public class Transform { }
	public class ImageSource { }
	public enum Stretch { Fill }

	public class Projection { }

	public class Matrix3DProjection : Projection
	{
		public Media3D.Matrix3D ProjectionMatrix { get; set; }
	}

	public static class CompositionTarget
	{
		public static event EventHandler Rendering;

		// Hook: one display frame
		public static void Render() => Rendering?.Invoke(null, EventArgs.Empty);
	}
}

namespace System.Windows.Media.Media3D
{
	// A row vector times the matrix, so a product applies its left matrix first. The fourth row
	// holds the translation, OffsetX to OffsetZ. The arithmetic is handed on to System.Numerics.
	public struct Matrix3D
	{
		public double M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, OffsetX, OffsetY, OffsetZ, M44;

		public Matrix3D(double m11, double m12, double m13, double m14, double m21, double m22, double m23, double m24,
			double m31, double m32, double m33, double m34, double offsetX, double offsetY, double offsetZ, double m44)
		{
			M11 = m11; M12 = m12; M13 = m13; M14 = m14;
			M21 = m21; M22 = m22; M23 = m23; M24 = m24;
			M31 = m31; M32 = m32; M33 = m33; M34 = m34;
			OffsetX = offsetX; OffsetY = offsetY; OffsetZ = offsetZ; M44 = m44;
		}

		public static Matrix3D Identity => new Matrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

		Matrix4x4 Numerics => new Matrix4x4((float)M11, (float)M12, (float)M13, (float)M14, (float)M21, (float)M22, (float)M23, (float)M24,
			(float)M31, (float)M32, (float)M33, (float)M34, (float)OffsetX, (float)OffsetY, (float)OffsetZ, (float)M44);

		static Matrix3D From(Matrix4x4 m) => new Matrix3D(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
			m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);

		public static Matrix3D operator *(Matrix3D a, Matrix3D b) => From(a.Numerics * b.Numerics);

		public void Invert()
		{
			Matrix4x4.Invert(Numerics, out Matrix4x4 inverse);
			this = From(inverse);
		}
	}
}

namespace System.Windows.Media.Imaging
{
	public class BitmapSource : ImageSource
	{
		internal SkiaSharp.SKBitmap bitmap;

		public int PixelWidth => bitmap.Width;
		public int PixelHeight => bitmap.Height;
	}

	public class BitmapImage : BitmapSource
	{
		// Read from the app's folder, so a missing picture fails at once
		public BitmapImage(Uri uriSource)
		{
			bitmap = SkiaSharp.SKBitmap.Decode(IO.File.ReadAllBytes(Application.AppFile(uriSource.OriginalString)));
		}
	}

	public class WriteableBitmap : BitmapSource
	{
		internal WriteableBitmap(SkiaSharp.SKBitmap bitmap)
		{
			this.bitmap = bitmap;
		}

		// A snapshot of an Image: its source stretched to the element's size
		public WriteableBitmap(UIElement element, Transform transform)
		{
			var image = (Controls.Image)element;
			bitmap = ((BitmapSource)image.Source).bitmap.Resize(new SkiaSharp.SKImageInfo((int)image.Width, (int)image.Height), SkiaSharp.SKSamplingOptions.Default);
		}

		// The phone's JPEG encoder: the bitmap scaled to the target size
		public void SaveJpeg(IO.Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
		{
			using SkiaSharp.SKBitmap scaled = bitmap.Resize(new SkiaSharp.SKImageInfo(targetWidth, targetHeight), SkiaSharp.SKSamplingOptions.Default);
			scaled.Encode(targetStream, SkiaSharp.SKEncodedImageFormat.Jpeg, quality);
		}
	}
}
