// Stands in for Silverlight's System.Windows.Input: a touch's position, and a pinch step's scale.
namespace System.Windows.Input
{
	public delegate void MouseEventHandler(object sender, MouseEventArgs e);
	public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

	public class MouseEventArgs : EventArgs
	{
		readonly Point position;

		public MouseEventArgs(Point position)
		{
			this.position = position;
		}

		// Every point is given on the page, so it is the same whatever element asks
		public Point GetPosition(UIElement relativeTo) => position;
	}

	public class MouseButtonEventArgs : MouseEventArgs
	{
		public MouseButtonEventArgs(Point position) : base(position) { }
	}

	public class ManipulationDelta
	{
		public Point Scale { get; set; }
	}

	public class ManipulationDeltaEventArgs : EventArgs
	{
		public ManipulationDelta DeltaManipulation { get; set; }
	}

	public class ManipulationCompletedEventArgs : EventArgs { }
}
