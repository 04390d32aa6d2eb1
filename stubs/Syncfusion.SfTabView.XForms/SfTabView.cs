// Stand-in for Syncfusion's tab view (assembly Syncfusion.SfTabView.XForms), which the registry does not serve:
// a small working tab view on Xamarin.Forms, with only the members that FrmMenu uses.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
	public enum TabHeaderPosition { Top, Bottom }

	public class SelectionChangedEventArgs : EventArgs
	{
	}

	public class SfTabItem
	{
		public string Title { get; set; }
		public View HeaderContent { get; set; }
		public View Content { get; set; }
	}

	[ContentProperty(nameof(Items))]
	public class SfTabView : ContentView
	{
		readonly Grid root = new Grid { RowSpacing = 0 };
		readonly Grid header = new Grid { ColumnSpacing = 0 };
		int selectedIndex;

		public SfTabView()
		{
			Items.CollectionChanged += (sender, e) =>
			{
				foreach (SfTabItem item in e.NewItems)
					Add(item, Items.IndexOf(item));
			};
			root.Children.Add(header);
			Content = root;
		}

		public ObservableCollection<SfTabItem> Items { get; } = new ObservableCollection<SfTabItem>();
		/// <summary>
		/// Stored but never read, so swiping does not change tabs here, unlike Syncfusion's tab
		/// view, where this setting turns swiping between tabs on.
		/// </summary>
		public bool EnableSwiping { get; set; }
		public TabHeaderPosition TabHeaderPosition { get; set; }
		public double TabHeight { get; set; } = 48;
		public int VisibleHeaderCount { get; set; } = 4;
		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

		public int SelectedIndex
		{
			get => selectedIndex;
			set
			{
				if (selectedIndex == value)
					return;
				selectedIndex = value;
				Show();
				SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
			}
		}

		void Add(SfTabItem item, int index)
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, e) => SelectedIndex = index;
			item.HeaderContent.GestureRecognizers.Add(tap);
			header.Children.Add(item.HeaderContent, index, 0);

			bool bottom = TabHeaderPosition == TabHeaderPosition.Bottom;
			root.Children.Add(item.Content, 0, bottom ? 0 : 1);
			root.RowDefinitions = new RowDefinitionCollection
			{
				new RowDefinition { Height = bottom ? GridLength.Star : new GridLength(TabHeight) },
				new RowDefinition { Height = bottom ? new GridLength(TabHeight) : GridLength.Star },
			};
			Grid.SetRow(header, bottom ? 1 : 0);
			while (header.ColumnDefinitions.Count < Math.Max(Items.Count, VisibleHeaderCount))
				header.ColumnDefinitions.Add(new ColumnDefinition());
			Show();
		}

		void Show()
		{
			for (int i = 0; i < Items.Count; i++)
				Items[i].Content.IsVisible = i == selectedIndex;
		}
	}
}
