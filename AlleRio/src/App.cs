using AlleRio.Forms;
using Xamarin.Forms;

namespace AlleRio
{
	public class App : Application
	{
		public App()
		{
			// The tab labels' font size, read by FrmMenu as a DynamicResource.
			Resources["yaziboyutu"] = 10.0;
			MainPage = new FrmMenu();
		}
	}
}
