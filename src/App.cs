using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace ZensaTor
{
	public class App : Application
	{
		// The phone navigates the root frame to the start page that the manifest names
		public App()
		{
			ApplicationLifetimeObjects.Add(new PhoneApplicationService());
			RootVisual = new PhoneApplicationFrame();
		}
	}
}
