using System.IO;
using System.Linq;
using AlleRio.Forms;
using AndroidHost;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xunit;

namespace AlleRio.Tests
{
	public class FrmMenuTests
	{
		readonly StringWriter output = new StringWriter();
		readonly AndroidDevice device;

		public FrmMenuTests() => device = new AndroidDevice(output);

		string[] Loads() => output.ToString().Split('\n').Where(line => line.Contains(" load ")).Select(line => line.Trim()).ToArray();

		[Fact]
		public void StartShowsTheMenuAndEachWebViewLoadsItsStartPage()
		{
			var menu = Assert.IsType<FrmMenu>(device.App.MainPage);
			Assert.Equal(5, menu.FindByName<SfTabView>("SfTab").Items.Count);
			Assert.Equal(new[]
			{
				"Webview1 load https://shop.example",
				"Webview2 load https://shop.example/pages/kampanyalar",
				"Webview3 load https://shop.example/account/favorite-products",
				"Webview4 load https://shop.example/cart",
				"Webview5 load https://shop.example/account/orders",
			}, Loads());
		}
	}
}
