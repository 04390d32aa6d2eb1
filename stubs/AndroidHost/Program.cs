// Stand-in for the Android device and Xamarin.Forms' Android platform, which this machine lacks. It starts App as
// the Android head does and stands in for each web view: it keeps its back stack and prints what it loads and
// the scripts that it is asked to run, as no page exists here to run them on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AlleRio;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
	public static class Program
	{
		public static void Main()
		{
			var device = new AndroidDevice(Console.Out);
			for (string line; (line = Console.ReadLine()) != null;)
				device.Type(line);
		}
	}

	/// <summary>The device: starts the app, attaches a web view stand-in to each web view on its page, and takes typed
	/// lines as a finger on the screen.</summary>
	public class AndroidDevice
	{
		readonly TextWriter output;
		public App App { get; }
		public Dictionary<WebView, WebViewStandIn> WebViews { get; } = new Dictionary<WebView, WebViewStandIn>();

		public AndroidDevice(TextWriter output)
		{
			this.output = output;
			Device.PlatformServices = new PlatformServices();
			DependencyService.Register<ISystemResourcesProvider, SystemResources>();
			App = new App();
			foreach (var webView in Descendants(App.MainPage).OfType<WebView>())
				WebViews[webView] = new WebViewStandIn(webView, output);
			foreach (var standIn in WebViews.Values)
				standIn.LoadSource();
		}

		public void Type(string line)
		{
			var tabs = Descendants(App.MainPage).OfType<SfTabView>().First();
			var selected = Descendants(tabs.Items[tabs.SelectedIndex].Content).ToList();
			var webView = selected.OfType<WebView>().First();
			line = line.Trim();
			var words = line.Split(' ');
			if (words.Length == 2 && words[0] == "tab" && int.TryParse(words[1], out int tab) && tab >= 0 && tab < tabs.Items.Count)
				tabs.Items[tab].HeaderContent.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(tabs.Items[tab].HeaderContent);
			else if (line == "back")
				((IButtonController)selected.OfType<ImageButton>().First()).SendClicked();
			else if (words.Length == 2 && words[0] == "go")
				WebViews[webView].Load(words[1], WebNavigationEvent.NewPage);
			else if (line == "swipe left" || line == "swipe right")
				foreach (var swipe in webView.GestureRecognizers.OfType<SwipeGestureRecognizer>())
				{
					((ISwipeGestureController)swipe).SendSwipe(webView, line == "swipe left" ? -200 : 200, 0);
					((ISwipeGestureController)swipe).DetectSwipe(webView, swipe.Direction);
				}
			else
				output.WriteLine("usage: tab N (0-4) | back | go URL | swipe left | swipe right");
		}

		public static IEnumerable<Element> Descendants(Element element) =>
			((IElementController)element).LogicalChildren.SelectMany(child => new[] { child }.Concat(Descendants(child)));
	}

	/// <summary>Stands in for Android's WebView under one Forms WebView.</summary>
	public class WebViewStandIn : IWebViewDelegate
	{
		readonly WebView view;
		readonly TextWriter output;
		readonly List<string> backStack = new List<string>();

		public WebViewStandIn(WebView view, TextWriter output)
		{
			this.view = view;
			this.output = output;
			view.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == WebView.SourceProperty.PropertyName)
					LoadSource();
			};
			view.GoBackRequested += (sender, e) =>
			{
				if (backStack.Count > 1)
					Load(backStack[backStack.Count - 2], WebNavigationEvent.Back);
			};
			((IWebViewController)view).EvaluateJavaScriptRequested += script =>
			{
				output.WriteLine($"{view.StyleId} js {script}");
				// Returns null without running the script, unlike Android's WebView, which
				// evaluates it in the loaded page and returns its result.
				return Task.FromResult<string>(null);
			};
		}

		public void LoadSource() => view.Source?.Load(this);

		public void LoadUrl(string url) => Load(url, WebNavigationEvent.NewPage);

		/// <summary>
		/// The html argument is ignored and baseUrl is loaded as a page, unlike Android, which
		/// renders the given HTML.
		/// </summary>
		public void LoadHtml(string html, string baseUrl) => Load(baseUrl, WebNavigationEvent.NewPage);

		public void Load(string url, WebNavigationEvent how)
		{
			var source = new UrlWebViewSource { Url = url };
			var navigating = new WebNavigatingEventArgs(how, source, url);
			((IWebViewController)view).SendNavigating(navigating);
			if (navigating.Cancel)
				return;
			if (how == WebNavigationEvent.Back)
				backStack.RemoveAt(backStack.Count - 1);
			else
				backStack.Add(url);
			((IWebViewController)view).CanGoBack = backStack.Count > 1;
			output.WriteLine($"{view.StyleId} load {url}");
			((IWebViewController)view).SendNavigated(new WebNavigatedEventArgs(how, source, url, WebNavigationResult.Success));
		}
	}

	/// <summary>Forms' platform services as Android gives them, for what a page without renderers needs.</summary>
	public class PlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => false;
		public string RuntimePlatform => Device.Android;
		public OSAppTheme RequestedTheme => OSAppTheme.Light;
		/// <summary>
		/// Runs the action at once on the calling thread, where Android posts it to the main
		/// thread's looper.
		/// </summary>
		public void BeginInvokeOnMainThread(Action action) => action();
		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
		public string GetHash(string input) => input.GetHashCode().ToString("x");
		/// <summary>
		/// Gives the string's hash code in hex, not an MD5 digest as on Android.
		/// </summary>
		public string GetMD5Hash(string input) => GetHash(input);
		public Color GetNamedColor(string name) => Color.Default;
		/// <summary>
		/// Every named size gives 14 here, where Android returns a size that depends on the
		/// NamedSize asked for.
		/// </summary>
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
		public Ticker CreateTicker() => throw new NotSupportedException();
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
		public void OpenUriAction(Uri uri) => throw new NotSupportedException();
		public void QuitApplication() => Environment.Exit(0);
		public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
	}

	public class SystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}
}
