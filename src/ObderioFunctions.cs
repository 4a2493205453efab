using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ZensaTor
{
	// The page's 3D helpers. Every matrix is for row vectors, as Matrix3D uses them: a point times the
	// matrix, so a product applies its left matrix first. The camera looks down +Z with +Y up.
	public static class ObderioFunctions
	{
		public static double Degree2Radians(double degrees)
		{
			return degrees*Math.PI/180;
		}

		// Fills the opacity masks that Blend lays on each photo: opaque in the middle, fading to
		// nothing at the left and right edges (horizontal) or the top and bottom ones (vertical)
		public static void SetupGradients(ref LinearGradientBrush horizontal, ref LinearGradientBrush vertical)
		{
			horizontal = new LinearGradientBrush{StartPoint = new Point(0, 0.5), EndPoint = new Point(1, 0.5)};
			vertical = new LinearGradientBrush{StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1)};
			foreach(double offset in new[]{0, 0.15, 0.85, 1})
			{
				byte alpha = (byte)(offset == 0 || offset == 1 ? 0 : 255);
				horizontal.GradientStops.Add(new GradientStop{Color = Color.FromArgb(alpha, 0, 0, 0), Offset = offset});
				vertical.GradientStops.Add(new GradientStop{Color = Color.FromArgb(alpha, 0, 0, 0), Offset = offset});
			}
		}

		// Moves the eye to the origin and turns the view so that the target lies along +Z, with +Y up
		public static Matrix3D lookAtMatrix(double eyeX, double eyeY, double eyeZ, double targetX, double targetY, double targetZ)
		{
			// The view's axes in world space: z looks at the target, x = up × z, y = z × x
			double zx = targetX - eyeX, zy = targetY - eyeY, zz = targetZ - eyeZ;
			double zLength = Math.Sqrt(zx*zx + zy*zy + zz*zz);
			zx /= zLength;
			zy /= zLength;
			zz /= zLength;
			double xLength = Math.Sqrt(zz*zz + zx*zx);
			double xx = zz/xLength, xz = -zx/xLength;
			double yx = zy*xz, yy = zz*xx - zx*xz, yz = -zy*xx;
			
			return new Matrix3D(xx, yx, zx, 0,
			                    0, yy, zy, 0,
			                    xz, yz, zz, 0,
			                    -(xx*eyeX + xz*eyeZ), -(yx*eyeX + yy*eyeY + yz*eyeZ), -(zx*eyeX + zy*eyeY + zz*eyeZ), 1);
		}

		// Left-handed perspective: after the divide by w, the field of view spans -1..1 in X and Y,
		// and depth runs from 0 at the near plane to 1 at the far one
		public static Matrix3D perspectiveFieldOfViewMatrix(double fieldOfView, double aspectRatio, double nearPlane, double farPlane)
		{
			double yScale = 1/Math.Tan(fieldOfView/2);
			double depth = farPlane/(farPlane - nearPlane);
			return new Matrix3D(yScale/aspectRatio, 0, 0, 0,
			                    0, yScale, 0, 0,
			                    0, 0, depth, 1,
			                    0, 0, -nearPlane*depth, 0);
		}

		// From the projection's -1..1 square to viewport pixels, with Y growing down
		public static Matrix3D viewportTransformationMatrix(double width, double height)
		{
			return new Matrix3D(width/2, 0, 0, 0,
			                    0, -height/2, 0, 0,
			                    0, 0, 1, 0,
			                    width/2, height/2, 0, 1);
		}

		// A positive angle turns +Y towards +Z
		public static Matrix3D rotationXMatrix(double angle)
		{
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			return new Matrix3D(1, 0, 0, 0,
			                    0, cos, sin, 0,
			                    0, -sin, cos, 0,
			                    0, 0, 0, 1);
		}

		// A positive angle turns +Z towards +X
		public static Matrix3D rotationYMatrix(double angle)
		{
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			return new Matrix3D(cos, 0, -sin, 0,
			                    0, 1, 0, 0,
			                    sin, 0, cos, 0,
			                    0, 0, 0, 1);
		}

		// A positive angle turns +X towards +Y
		public static Matrix3D rotationZMatrix(double angle)
		{
			double cos = Math.Cos(angle), sin = Math.Sin(angle);
			return new Matrix3D(cos, sin, 0, 0,
			                    -sin, cos, 0, 0,
			                    0, 0, 1, 0,
			                    0, 0, 0, 1);
		}

		public static Matrix3D translationMatrix(double x, double y, double z)
		{
			return new Matrix3D(1, 0, 0, 0,
			                    0, 1, 0, 0,
			                    0, 0, 1, 0,
			                    x, y, z, 1);
		}

		public static Matrix3D scaleMatrix(double x, double y, double z)
		{
			return new Matrix3D(x, 0, 0, 0,
			                    0, y, 0, 0,
			                    0, 0, z, 0,
			                    0, 0, 0, 1);
		}
	}
}
