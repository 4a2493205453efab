// Does the phone's part for the app: starts it from its manifest, delivers the commands that the
// README lists to the page through the stand-in's hooks, and reads the screen back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Emulator
{
	public class Phone
	{
		// Each command and the count of numbers it takes
		static readonly Dictionary<string, int> Commands = new Dictionary<string, int>
		{
			{"frames", 1}, {"down", 2}, {"move", 2}, {"up", 2}, {"pinch", 1}, {"pinchend", 0}, {"thumb", 3}, {"button", 0}, {"tilt", 3}
		};

		readonly FrameworkElement page;
		Canvas Viewport => (Canvas)page.FindName("Viewport");
		Canvas UserPanel => (Canvas)page.FindName("UserPanel");
		StackPanel Menu => (StackPanel)page.FindName("ImagesMenuStack");
		Button SensorButton => (Button)page.FindName("SensorButton");

		// Creates App, navigates its frame to the manifest's start page and runs the queued work
		public Phone()
		{
			XElement manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
			var frame = (PhoneApplicationFrame)new ZensaTor.App().RootVisual;
			frame.Navigate(new Uri("/" + manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage").Value, UriKind.Relative));
			page = (FrameworkElement)frame.Content;
			Dispatcher.RunQueued();
		}

		// Runs one command: the screen after frames, "" after the others, null for a line it can't read
		public string Run(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || !Commands.TryGetValue(words[0], out int count) || words.Length != count + 1)
				return null;
			var n = new double[count];
			for(int i = 0; i < count; i++)
			{
				if(!double.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
					return null;
			}
			switch(words[0])
			{
				case "frames":
					for(int i = 0; i < n[0]; i++)
					{
						Dispatcher.RunQueued();
						CompositionTarget.Render();
					}
					return Screen();
				case "down":
					Viewport.Press(new Point(n[0], n[1]));
					break;
				case "move":
					Viewport.Move(new Point(n[0], n[1]));
					break;
				case "up":
					Viewport.Lift(new Point(n[0], n[1]));
					break;
				case "pinch":
					UserPanel.Pinch(n[0]);
					break;
				case "pinchend":
					UserPanel.EndPinch();
					break;
				case "thumb":
					if(n[0] < 0 || n[0] >= Menu.Children.Count)
						return null;
					// The strip lies along the page's bottom, from y 390 to 480
					UIElement thumbnail = Menu.Children[(int)n[0]];
					thumbnail.Press(new Point(n[1], 435));
					thumbnail.Lift(new Point(n[2], 435));
					break;
				case "button":
					SensorButton.Press(new Point(680, 30));
					SensorButton.Lift(new Point(680, 30));
					break;
				case "tilt":
					Accelerometer.Read(n[0], n[1], n[2]);
					break;
			}
			return "";
		}

		// Where a picture's top-left (0,0) and bottom-right (640,480) corners land through its
		// projection, after the divide by w, in viewport pixels
		public (Point TopLeft, Point BottomRight) Corners(int picture)
		{
			Matrix3D m = (Viewport.Children[picture].Projection as Matrix3DProjection)?.ProjectionMatrix ?? Matrix3D.Identity;
			Point Land(double x, double y)
			{
				double w = x*m.M14 + y*m.M24 + m.M44;
				return new Point((x*m.M11 + y*m.M21 + m.OffsetX)/w, (x*m.M12 + y*m.M22 + m.OffsetY)/w);
			}
			return (Land(0, 0), Land(640, 480));
		}

		public string Screen()
		{
			var screen = new StringBuilder();
			for(int i = 0; i < Viewport.Children.Count; i++)
			{
				var picture = (Canvas)Viewport.Children[i];
				var (topLeft, bottomRight) = Corners(i);
				screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "picture {0}: {1:0.0},{2:0.0} {3:0.0},{4:0.0} opacity {5} {6}",
					i, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y, picture.Children[0].Opacity, picture.OpacityMask != null ? "blended" : "plain"));
			}
			screen.AppendLine("menu: " + string.Join(" ", Menu.Children.Select(t => (BitmapSource)((Image)t).Source).Select(b => b.PixelWidth + "x" + b.PixelHeight)));
			screen.AppendLine("button: " + SensorButton.Content);
			screen.Append("idle detection: " + PhoneApplicationService.Current.UserIdleDetectionMode);
			return screen.ToString();
		}
	}
}
