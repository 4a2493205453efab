// Stands in for the code that the phone SDK's XAML compiler generates from MainPage.xaml: the named
// fields and InitializeComponent.
using System;
using System.Windows;
using System.Windows.Controls;

// Namespaces that the page names in its usings and calls nothing from
namespace System.Windows.Documents { }
namespace System.Windows.Ink { }
namespace System.Windows.Media.Animation { }

namespace ZensaTor
{
	public partial class MainPage
	{
		internal Grid LayoutRoot;
		internal Canvas UserPanel;
		internal Canvas Viewport;
		internal ScrollViewer ImagesMenuScrollView;
		internal StackPanel ImagesMenuStack;
		internal Button SensorButton;
		private bool _contentLoaded;

		public void InitializeComponent()
		{
			if(_contentLoaded)
				return;
			_contentLoaded = true;
			Application.LoadComponent(this, new Uri("/ZensaTor;component/MainPage.xaml", UriKind.Relative));
			LayoutRoot = (Grid)FindName("LayoutRoot");
			UserPanel = (Canvas)FindName("UserPanel");
			Viewport = (Canvas)FindName("Viewport");
			ImagesMenuScrollView = (ScrollViewer)FindName("ImagesMenuScrollView");
			ImagesMenuStack = (StackPanel)FindName("ImagesMenuStack");
			SensorButton = (Button)FindName("SensorButton");
		}
	}
}
