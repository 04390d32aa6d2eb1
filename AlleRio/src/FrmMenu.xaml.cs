/*
 * A tabbed page that holds five web views on one site, where the tab view's selected index picks
 * which view to act on. Selecting a tab loads that tab's fixed page into its own view, and the
 * back action calls GoBack on the selected tab's view. After navigation, scripts restyle two page
 * elements. A helper opens a URI in the system browser.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlleRio.Forms
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FrmMenu : ContentPage
	{
		public FrmMenu()
		{

			InitializeComponent();
		}

		private void TabDegisti(int gelenTab)
		{
			// Indexes outside 0 to 4 match no case, so no view is changed.
			switch (gelenTab)
			{
				case  0:
					Webview1.Source = "https://shop.example";
					break;
				case 1:
					Webview2.Source = "https://shop.example/pages/kampanyalar";
					break;
				case 2:
                    Webview3.Source = "https://shop.example/account/favorite-products";
                    break;
				case 3:
                    Webview4.Source = "https://shop.example/cart";
                    break;
				case 4:
                    Webview5.Source = "https://shop.example/account/orders";
                    break;
			}
		}

		private void SfTab_OnSelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
		{
			// The index is read from the tab view, not the event args, so both handlers map tab
			// positions the same way.
			TabDegisti(SfTab.SelectedIndex);
		}

		private void GeriButonu(int gelenTab)
		{
			// Only the selected tab's view goes back, and each tab keeps its own history.
			switch (gelenTab)
			{
				case  0:
                    Webview1.GoBack();
                    break;
				case 1:
                    Webview2.GoBack();
                    break;
				case 2:
                    Webview3.GoBack();
                    break;
				case 3:
                    Webview4.GoBack();
                    break;
				case 4:
                    Webview5.GoBack();
                    break;
			}
		}
		private void OncekiSayfa(object sender, EventArgs e)
		{
			GeriButonu(SfTab.SelectedIndex);
		}

		public async Task OpenBrowser(Uri uri)
		{
			// Any launch exception is swallowed, so callers never see a failure.
			try
			{
				await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception)
			{
				// An unexpected error occured. No browser may be installed on the device.
			}
		}
		
		private async void Webview1_OnNavigated(object sender, WebNavigatedEventArgs e)
		{
			// Each script takes one element by position from a list, so it only restyles pages
			// that have that element.
			await Webview1.EvaluateJavaScriptAsync("document.getElementsByClassName('filter_roundedButton__o8FbM')[0].style.backgroundColor='#32355D';");
			await Webview1.EvaluateJavaScriptAsync("document.getElementsByName('product-list-sort-select')[1].style.backgroundColor='#32355D';");
		}

		private async void Webview5_OnNavigating(object sender, WebNavigatingEventArgs e)
		{
			// Each time Webview5 starts navigating, this runs the same two scripts as
			// Webview1_OnNavigated, against Webview1.
			await Webview1.EvaluateJavaScriptAsync("document.getElementsByClassName('filter_roundedButton__o8FbM')[0].style.backgroundColor='#32355D';");
			await Webview1.EvaluateJavaScriptAsync("document.getElementsByName('product-list-sort-select')[1].style.backgroundColor='#32355D';");
		}

		private void Webview1_OnSwipeLeft(object sender, EventArgs e)
		{
		}
		

	}
}
