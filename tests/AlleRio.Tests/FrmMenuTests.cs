/*
 * Drives the app through the AndroidDevice harness and checks the lines it prints. Each test types
 * commands as a finger would and compares the "load" and "js" lines with the URLs and restyle
 * scripts the menu should produce. xUnit builds a new instance for each test, so each test starts
 * from a fresh App whose web views have already printed their start pages into the shared
 * StringWriter. After clears that writer before typing, so it returns only what the typed lines
 * caused, while Printed alone still holds the startup loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AlleRio.Forms;
using AndroidHost;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xunit;

namespace AlleRio.Tests
{
	public class FrmMenuTests
	{
		/// <summary>
		/// Filtre and Siralama are the exact lines the harness prints when the two restyle scripts
		/// are sent to Webview1.
		/// </summary>
		const string Filtre = "Webview1 js document.getElementsByClassName('filter_roundedButton__o8FbM')[0].style.backgroundColor='#32355D';";
		const string Siralama = "Webview1 js document.getElementsByName('product-list-sort-select')[1].style.backgroundColor='#32355D';";

		readonly StringWriter output = new StringWriter();
		readonly AndroidDevice device;

		public FrmMenuTests() => device = new AndroidDevice(output);

		FrmMenu Menu => (FrmMenu)device.App.MainPage;

		/// <summary>Types the lines on the device and returns what it printed for them.</summary>
		string[] After(params string[] lines)
		{
			// Clearing here drops the startup loads and any earlier output, so the result covers
			// only these lines.
			output.GetStringBuilder().Clear();
			foreach (var line in lines)
				device.Type(line);
			return Printed();
		}

		/// <summary>
		/// Trimming removes the carriage return that WriteLine leaves before each '\n' on Windows.
		/// </summary>
		string[] Printed() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim()).ToArray();

		static string[] Loads(string[] printed) => printed.Where(line => line.Contains(" load ")).ToArray();

		[Fact]
		public void StartShowsTheMenuAndEachWebViewLoadsItsStartPage()
		{
			Assert.IsType<FrmMenu>(device.App.MainPage);
			Assert.Equal(5, Menu.FindByName<SfTabView>("SfTab").Items.Count);
			Assert.Equal(new[]
			{
				"Webview1 load https://shop.example",
				"Webview2 load https://shop.example/pages/kampanyalar",
				"Webview3 load https://shop.example/account/favorite-products",
				"Webview4 load https://shop.example/cart",
				"Webview5 load https://shop.example/account/orders",
			}, Loads(Printed()));
		}

		[Fact]
		public void ChoosingATabLoadsItsStartPageAgainAndAnIndexOutsideTheTabsLoadsNothing()
		{
			// Webview3's trace: "tab 2" loads its start page, "go" loads products/1, and returning
			// with "tab 2" loads the start page again instead of showing products/1.
			Assert.Equal(new[]
			{
				"Webview3 load https://shop.example/account/favorite-products",
				"Webview3 load https://shop.example/products/1",
				"Webview1 load https://shop.example",
				"Webview3 load https://shop.example/account/favorite-products",
			}, Loads(After("tab 2", "go https://shop.example/products/1", "tab 0", "tab 2")));

			output.GetStringBuilder().Clear();
			// Set directly because Type rejects a negative tab number before it reaches the tab
			// view.
			Menu.FindByName<SfTabView>("SfTab").SelectedIndex = -1;
			Assert.Empty(Printed());
		}

		[Fact]
		public void BackReturnsTheSelectedWebViewToThePageBefore()
		{
			// Webview2's back stack is kampanyalar, products/1, products/2, so "back" loads
			// products/1, the second-to-last entry.
			Assert.Equal(new[]
			{
				"Webview2 load https://shop.example/pages/kampanyalar",
				"Webview2 load https://shop.example/products/1",
				"Webview2 load https://shop.example/products/2",
				"Webview2 load https://shop.example/products/1",
			}, Loads(After("tab 1", "go https://shop.example/products/1", "go https://shop.example/products/2", "back")));
		}

		[Fact]
		public void NavigationsSendTheRestyleScriptsToWebview1()
		{
			Assert.Equal(new[] { "Webview4 load https://shop.example/cart", Filtre, Siralama }, After("tab 3"));
			Assert.Equal(new[] { Filtre, Siralama, "Webview5 load https://shop.example/account/orders", Filtre, Siralama }, After("tab 4"));
		}

		[Fact]
		public async Task OpenBrowserSwallowsAFailedLaunch()
		{
			// Passes only if the awaited call returns without an exception escaping.
			await Menu.OpenBrowser(new Uri("https://shop.example"));
		}

		[Fact]
		public void SwipesRaiseSwipeLeftAndSwipeRight()
		{
			var swipes = "";
			var webView = Menu.FindByName<CustomWebView>("Webview1");
			webView.SwipeLeft += (sender, e) => swipes += "left ";
			webView.SwipeRight += (sender, e) => swipes += "right ";
			// Each typed swipe should raise only the event for its own direction, which gives one
			// word per line, in order.
			After("swipe left", "swipe right", "swipe left");
			Assert.Equal("left right left ", swipes);
		}
	}
}
