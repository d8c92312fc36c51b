using CalroLio.Bradarex.Library.Extensions;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Day : AnimatedControl
	{
		public Day()
		{
			InitializeComponent();
		}

		internal const uint FADE_TIME = 250;
		private const string TAP_COMMAND_PROPERTY = "ClickCommand";

		public static readonly BindableProperty DoneProperty =
			 BindableProperty.Create(nameof(Done), typeof(bool), typeof(Day), false, BindingMode.OneWay);

		public bool Done
		{
			get => (bool)GetValue(DoneProperty);
			set => SetValue(DoneProperty, value);
		}

		protected override async void PlayAnimation()
		{
			await this.FadeToOptionally(1, FADE_TIME);

			// Taps are enabled only after the fade-in completes, so a half-visible tile ignores
			// them.
			IsEnabled = true;

			// add the gesture recognizer
			var tapGestureRecognizer = new TapGestureRecognizer();
			// The command path is resolved against the tile's binding context.
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, TAP_COMMAND_PROPERTY);
				GestureRecognizers.Add(tapGestureRecognizer);
		}

		protected override async void ResetAnimation()
		{
			await this.FadeToOptionally(0, FADE_TIME);

			IsEnabled = false;

			// remove the gesture recognizer. this is important to
			// keep the animation working in list views
			GestureRecognizers.Clear();
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);

			// A size of -1 means the tile has not been laid out yet.
			if (width == -1 || height == -1)
			{
				return;
			}

			// The grid height is bound to the tile width, so the text is sized only once the tile
			// is square.
			if (width != height)
			{
				return;
			}

			// the height of a grid is the sum of the percentages.
			// we want a row to take up 75% of the height, so we need
			// to know the height in pixels and calculate a new percentage
			// based on that
			var percentageSum = grid.RowDefinitions.Sum(x => x.Height.Value);
			// Rows are 2* and 5*, so the sum is 7; a 70-high grid gives 10 per unit, leaving 20
			// for the name row and 50 for the number row.
			var height_pixels = grid.Height / percentageSum;
			var gridWidth = grid.Width;
			var availableTextHeight =
				height_pixels * grid.RowDefinitions[0].Height.Value;
			var availableNumberHeight =
				height_pixels * grid.RowDefinitions[1].Height.Value;

			// set the text size to fit the widths - we want the
			// widest possible number to fit
			name.SetFontSizeToFit(new Size(gridWidth, availableTextHeight), "WWW");
			number.SetFontSizeToFit(new Size(gridWidth, availableNumberHeight), "99");
		}
	}
}
