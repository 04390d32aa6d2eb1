using System;
using Xamarin.Forms;

namespace AlleRio
{
	/// <summary>
	/// A web view that raises SwipeLeft and SwipeRight when the user swipes on it.
	/// </summary>
	public class CustomWebView : WebView
	{
		public event EventHandler SwipeLeft;
		public event EventHandler SwipeRight;

		public CustomWebView()
		{
			var sola = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
			sola.Swiped += (sender, e) => SwipeLeft?.Invoke(this, EventArgs.Empty);
			var saga = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
			saga.Swiped += (sender, e) => SwipeRight?.Invoke(this, EventArgs.Empty);
			GestureRecognizers.Add(sola);
			GestureRecognizers.Add(saga);
		}
	}
}
