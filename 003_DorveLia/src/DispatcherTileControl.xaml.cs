/*
 * Implements a tile user control whose header text, normal and disabled images, image size and
 * enabled flag are dependency properties with CLR wrappers. All six properties share one change
 * callback. That callback copies the tile's IsEnabled onto the inner TheTileButton, so the button
 * follows the flag whichever property changed. A click handler turns button clicks into the tile's
 * own bubbling Click routed event, but only while the tile is enabled.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DorveLia
{
	public partial class DispatcherTileControl : UserControl
	{
		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(string), typeof(DispatcherTileControl),
			new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));

		public static readonly DependencyProperty ImageSourceProperty =
			DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(DispatcherTileControl),
			new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));

		public static readonly DependencyProperty DisabledImageSourceProperty =
			DependencyProperty.Register("DisabledImageSource", typeof(ImageSource), typeof(DispatcherTileControl),
			new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));

		/// <summary>
		/// The wrapper below hides the inherited UIElement.IsEnabled. This separate value, which
		/// defaults to false for a bool, is what the callback and the click handler read.
		/// </summary>
		public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled",
			typeof(bool), typeof(DispatcherTileControl), new PropertyMetadata(new
			PropertyChangedCallback(OnStateChanged)));

		/// <summary>
		/// ImageWidth and ImageHeight are ints and stay at the int default of 0 until set.
		/// </summary>
		public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
			typeof(int), typeof(DispatcherTileControl), new PropertyMetadata(new
			PropertyChangedCallback(OnStateChanged)));

		public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
			typeof(int), typeof(DispatcherTileControl), new PropertyMetadata(new
			PropertyChangedCallback(OnStateChanged)));

		public int ImageWidth
		{
			set
			{
				SetValue(ImageWidthProperty, value);
			}
			get
			{
				return (int)GetValue(ImageWidthProperty);
			}
		}
		public int ImageHeight
		{
			set
			{
				SetValue(ImageHeightProperty, value);
			}
			get
			{
				return (int)GetValue(ImageHeightProperty);
			}
		}

		public ImageSource ImageSource
		{
			set
			{
				SetValue(ImageSourceProperty, value);
			}
			get
			{
				return (ImageSource)GetValue(ImageSourceProperty);
			}
		}

		public ImageSource DisabledImageSource
		{
			set
			{
				SetValue(DisabledImageSourceProperty, value);
			}
			get
			{
				return (ImageSource)GetValue(DisabledImageSourceProperty);
			}
		}

		public string Header
		{
			set
			{
				SetValue(HeaderProperty, value);
			}
			get
			{
				return (string)GetValue(HeaderProperty);
			}
		}

		public bool IsEnabled
		{
			set
			{
				SetValue(IsEnabledProperty, value);
			}
			get
			{
				return (bool)GetValue(IsEnabledProperty);
			}
		}

		/// <summary>
		/// The callback ignores which property changed and its event args. For example, a new
		/// Header set while IsEnabled is false still leaves the button disabled.
		/// </summary>
		public static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DispatcherTileControl newUserControl = (DispatcherTileControl)d;

			newUserControl.TheTileButton.IsEnabled = newUserControl.IsEnabled;
		}

		public DispatcherTileControl()
		{
			// This must come before the setters, since each setter fires OnStateChanged, which
			// uses TheTileButton. Setting Header first disables the button because IsEnabled is
			// still false, and setting IsEnabled to true then enables it.
			this.InitializeComponent();
			Header = "Header";

			IsEnabled = true;
		}

		// Create a custom routed event by first registering a RoutedEventID
		// This event uses the bubbling routing strategy
		public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
			"Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DispatcherTileControl));

		// Provide CLR accessors for assigning an event handler
		public event RoutedEventHandler Click
		{
			add { AddHandler(ClickEvent, value); }
			remove { RemoveHandler(ClickEvent, value); }
		}

		// This method raises the Click event
		void RaiseClickEvent()
		{

			RoutedEventArgs newEventArgs = new RoutedEventArgs(DispatcherTileControl.ClickEvent);
			// Routing starts at this control and bubbles up through its ancestors.
			RaiseEvent(newEventArgs);
		}

		/// <summary>
		/// Clicks are dropped while IsEnabled is false, so a disabled tile raises no Click.
		/// </summary>
		void Button_Click(object sender, RoutedEventArgs e)
		{
			if (IsEnabled)
				RaiseClickEvent();	// custom event
		}

	}
}
