// Stands in for the phone's own libraries: Microsoft.Phone (the JPEG decoder, the page and its
// frame, the application service) and Microsoft.Devices.Sensors (the accelerometer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Microsoft.Phone
{
	public static class PictureDecoder
	{
		public static WriteableBitmap DecodeJpeg(Stream source) => new WriteableBitmap(SkiaSharp.SKBitmap.Decode(source));
	}
}

namespace Microsoft.Phone.Controls
{
	public class PhoneApplicationPage : Page { }

	public class PhoneApplicationFrame : ContentControl
	{
		// Creates the page that the .xaml's x:Class names
		public void Navigate(Uri source)
		{
			Content = Activator.CreateInstance(Application.ClassOf(Application.ReadXaml(source.OriginalString)));
		}
	}
}

namespace Microsoft.Phone.Shell
{
	public enum IdleDetectionMode { Enabled, Disabled }

	public class PhoneApplicationService
	{
		public static PhoneApplicationService Current { get; private set; }
		public IdleDetectionMode UserIdleDetectionMode { get; set; }

		public PhoneApplicationService()
		{
			Current = this;
		}
	}
}

namespace Microsoft.Devices.Sensors
{
	public class AccelerometerReadingEventArgs : EventArgs
	{
		public double X { get; init; }
		public double Y { get; init; }
		public double Z { get; init; }
	}

	public class Accelerometer : IDisposable
	{
		static readonly List<Accelerometer> started = new List<Accelerometer>();

		public event EventHandler<AccelerometerReadingEventArgs> ReadingChanged;

		public void Start() => started.Add(this);
		public void Stop() => started.Remove(this);
		public void Dispose() => Stop();

		// Hook: one reading, handed to each started accelerometer
		public static void Read(double x, double y, double z)
		{
			foreach(Accelerometer sensor in started.ToArray())
				sensor.ReadingChanged?.Invoke(sensor, new AccelerometerReadingEventArgs{X = x, Y = y, Z = z});
		}
	}
}
