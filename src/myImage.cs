using System.Windows;
using System.Windows.Media.Media3D;

namespace ZensaTor
{
	// One photo of the panorama: its canvas, how it is turned and placed round the viewer, and the
	// matrix that UpdateImageMatrices builds from those
	public class myImage
	{
		public UIElement Element;
		public double RotateX, RotateY, RotateZ, Scale;
		public double TranslateX, TranslateY, TranslateZ;
		public Matrix3D finalMatrix;
	}
}
