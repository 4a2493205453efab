// Stands in for Silverlight's System.Windows: the element tree, the application with its XAML
// loader, and the dispatcher. Touches, pinches and frames come in through the hooks marked below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
	public record struct Point(double X, double Y);
	public record struct Rect(double X, double Y, double Width, double Height);
	public record struct Thickness(double Left, double Top, double Right, double Bottom);
	public enum Visibility { Visible }
	public class RoutedEvent { }

	public class DependencyObject
	{
		public Dispatcher Dispatcher { get; } = new Dispatcher();
	}

	public class UIElement : DependencyObject
	{
		public static readonly RoutedEvent MouseLeftButtonUpEvent = new RoutedEvent();
		static bool fingerDown;

		public double Opacity { get; set; } = 1;
		public Brush OpacityMask { get; set; }
		public Visibility Visibility { get; set; }
		public Geometry Clip { get; set; }
		public Projection Projection { get; set; }
		public CacheMode CacheMode { get; set; }

		public event MouseButtonEventHandler MouseLeftButtonDown;
		public event MouseEventHandler MouseMove;
		public event MouseButtonEventHandler MouseLeftButtonUp;
		public event EventHandler<ManipulationDeltaEventArgs> ManipulationDelta;
		public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

		// Capture is only had while a finger is on the screen
		public bool CaptureMouse() => fingerDown;
		public void ReleaseMouseCapture() { }

		// Only the mouse-up is added this way, and it reaches the handler even where it is handled
		public void AddHandler(RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
		{
			MouseLeftButtonUp += (MouseButtonEventHandler)handler;
		}

		// Hooks: a finger pressed, moved and lifted at a page point
		public void Press(Point point)
		{
			fingerDown = true;
			MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs(point));
		}

		public void Move(Point point) => MouseMove?.Invoke(this, new MouseEventArgs(point));

		public void Lift(Point point)
		{
			fingerDown = false;
			MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs(point));
		}

		// Hooks: one step of a two-finger pinch, and its end
		public void Pinch(double scale)
		{
			ManipulationDelta?.Invoke(this, new ManipulationDeltaEventArgs{DeltaManipulation = new ManipulationDelta{Scale = new Point(scale, scale)}});
		}

		public void EndPinch() => ManipulationCompleted?.Invoke(this, new ManipulationCompletedEventArgs());
	}

	public class FrameworkElement : UIElement
	{
		internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

		public double Width { get; set; }
		public double Height { get; set; }
		public Thickness Margin { get; set; }

		public object FindName(string name) => names.GetValueOrDefault(name);
	}

	public class Application
	{
		static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

		public static Application Current { get; private set; }
		public UIElement RootVisual { get; set; }
		public IList ApplicationLifetimeObjects { get; } = new List<object>();

		public Application()
		{
			Current = this;
		}

		public static void LoadComponent(object component, Uri resourceLocator)
		{
			string path = resourceLocator.OriginalString;
			Fill((FrameworkElement)component, ReadXaml(path.Substring(path.IndexOf("component/") + 10)), (FrameworkElement)component);
		}

		// The .xaml files and the other content lie in the app's folder
		internal static string AppFile(string path) => Path.Combine(AppContext.BaseDirectory, path.TrimStart('/'));

		internal static XElement ReadXaml(string path) => XElement.Load(AppFile(path));

		internal static Type ClassOf(XElement xaml) => Current.GetType().Assembly.GetType(xaml.Attribute(X + "Class").Value);

		// Sets the attributes the app reads, registers each x:Name with the page and creates the children
		static void Fill(FrameworkElement element, XElement xaml, FrameworkElement page)
		{
			foreach(XAttribute attribute in xaml.Attributes())
			{
				if(attribute.Name == X + "Name")
					page.names[attribute.Value] = element;
				else if(attribute.Name == "Width")
					element.Width = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
				else if(attribute.Name == "Height")
					element.Height = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
				else if(attribute.Name == "Content")
					((ContentControl)element).Content = attribute.Value;
			}
			foreach(XElement child in xaml.Elements())
			{
				var created = (FrameworkElement)Activator.CreateInstance(typeof(Panel).Assembly.GetType("System.Windows.Controls." + child.Name.LocalName));
				Fill(created, child, page);
				if(element is Panel panel)
					panel.Children.Add(created);
				else
					((ContentControl)element).Content = created;
			}
		}
	}
}

namespace System.Windows.Threading
{
	public class Dispatcher
	{
		static readonly Queue<Action> queued = new Queue<Action>();

		public void BeginInvoke(Action action) => queued.Enqueue(action);

		// Hook: the frame loop runs the queued work
		public static void RunQueued()
		{
			while(queued.Count > 0)
				queued.Dequeue()();
		}
	}
}
