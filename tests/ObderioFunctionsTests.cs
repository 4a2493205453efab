/*
 * Checks the 3D helpers by pushing points through their matrices as row vectors, dividing by w and
 * comparing each coordinate within 0.001. It covers the camera, the rotations and the order of a
 * product, the perspective and viewport mapping, and the blend masks.
 */
using System;
using System.Linq;
using System.Windows.Media.Media3D;
using Xunit;
using static ZensaTor.ObderioFunctions;

namespace Tests
{
	public class ObderioFunctionsTests
	{
		// A row vector (x, y, z, 1) times the matrix, after the divide by w
		static double[] Apply(Matrix3D m, double x, double y, double z)
		{
			// For an affine matrix the fourth column is (0,0,0,1), so w is 1 and the divide
			// changes nothing.
			double w = x*m.M14 + y*m.M24 + z*m.M34 + m.M44;
			return new[]{(x*m.M11 + y*m.M21 + z*m.M31 + m.OffsetX)/w, (x*m.M12 + y*m.M22 + z*m.M32 + m.OffsetY)/w, (x*m.M13 + y*m.M23 + z*m.M33 + m.OffsetZ)/w};
		}

		static void Near(double[] expected, double[] actual)
		{
			// Zip compares only as many coordinates as the shorter array holds.
			Assert.True(expected.Zip(actual, (e, a) => Math.Abs(e - a) < 1e-3).All(ok => ok), $"expected {string.Join(",", expected)}, got {string.Join(",", actual)}");
		}

		[Fact]
		public void CameraLooksAtItsTargetDownPlusZWithPlusYUp()
		{
			Matrix3D view = lookAtMatrix(0, 0, -1, 0, 0, 0);
			// The eye sits 1 unit from the origin, so the origin lands at depth 1.
			Near(new[]{0d, 0, 1}, Apply(view, 0, 0, 0));
			Near(new[]{1d, 1, 1}, Apply(view, 1, 1, 0));

			// From +X looking back at the origin, world +Z lies to the right
			view = lookAtMatrix(5, 0, 0, 0, 0, 0);
			Near(new[]{1d, 1, 5}, Apply(view, 0, 1, 1));
		}

		[Fact]
		public void RotationsTurnRowVectorsAndProductsApplyTheLeftMatrixFirst()
		{
			Near(new[]{0d, 0, 1}, Apply(rotationXMatrix(Math.PI/2), 0, 1, 0));
			Near(new[]{1d, 0, 0}, Apply(rotationYMatrix(Math.PI/2), 0, 0, 1));
			Near(new[]{0d, 1, 0}, Apply(rotationZMatrix(Math.PI/2), 1, 0, 0));
			// Scaling first turns (1,0,0) into (2,0,0), the shift gives (2,0,1) and the turn gives
			// (1,0,-2); the reverse order would give (0,0,0).
			Near(new[]{1d, 0, -2}, Apply(scaleMatrix(2, 1, 1)*translationMatrix(0, 0, 1)*rotationYMatrix(Math.PI/2), 1, 0, 0));
		}

		[Fact]
		public void PerspectiveAndViewportSpreadTheFieldOfViewOverTheViewport()
		{
			Matrix3D screen = perspectiveFieldOfViewMatrix(Degree2Radians(60), 2, 1, 1000)*viewportTransformationMatrix(800, 391);
			double edge = Math.Tan(Math.PI/6);
			Near(new[]{400, 195.5, 0}, Apply(screen, 0, 0, 1));
			// A corner of the far plane, 1000 away, lands on the viewport's bottom-left (0,391) at
			// depth 1.
			Near(new[]{0, 391, 1d}, Apply(screen, -2*edge*1000, -edge*1000, 1000));
			// Depth is not linear: at 10, only 1% of the way from near to far, it is already
			// 900/999, about 0.9.
			Near(new[]{800, 0, 900/999d}, Apply(screen, 2*edge*10, edge*10, 10));
		}

		[Fact]
		public void BlendMasksFadeTheEdgesAcrossAndDown()
		{
			var horizontal = new System.Windows.Media.LinearGradientBrush();
			// Both start as one brush; SetupGradients replaces each with its own.
			var vertical = horizontal;
			SetupGradients(ref horizontal, ref vertical);
			Assert.True(horizontal.StartPoint.Y == horizontal.EndPoint.Y && horizontal.StartPoint.X < horizontal.EndPoint.X);
			Assert.True(vertical.StartPoint.X == vertical.EndPoint.X && vertical.StartPoint.Y < vertical.EndPoint.Y);
			foreach(var mask in new[]{horizontal, vertical})
			{
				var stops = mask.GradientStops.OrderBy(s => s.Offset).ToList();
				Assert.True(stops.First().Offset == 0 && stops.First().Color.A == 0 && stops.Last().Offset == 1 && stops.Last().Color.A == 0);
				Assert.Contains(stops, s => s.Color.A == 255);
			}
		}
	}
}
