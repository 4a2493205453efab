// Stands in for Silverlight's System.Windows.Controls: elements that only hold their values and
// children. Nothing is laid out or drawn.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
	public class Panel : FrameworkElement
	{
		public List<UIElement> Children { get; } = new List<UIElement>();
	}

	public class Canvas : Panel { }
	public class Grid : Panel { }
	public class StackPanel : Panel { }

	public class ContentControl : FrameworkElement
	{
		public object Content { get; set; }
	}

	public class Button : ContentControl { }
	public class ScrollViewer : ContentControl { }
	public class Page : ContentControl { }

	public class Image : FrameworkElement
	{
		public ImageSource Source { get; set; }
		public Stretch Stretch { get; set; }
	}
}
