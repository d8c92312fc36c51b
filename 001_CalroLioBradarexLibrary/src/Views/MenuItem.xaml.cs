/*
 * Tints the menu item's icon by the bound item's IsSelected flag. Each time the binding context
 * changes, the icon's triggers are rebuilt with one data trigger per state.
 */
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using CalroLio.Bradarex.Library.Extensions;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuItem : Control
	{
		public MenuItem()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Clearing first keeps repeated context changes from stacking triggers bound to an
			// earlier context.
			icon.Triggers.Clear();
			addDataTrigger(true, (Color)BradarexApp.Me.Resources["colorMainDark"]);
			addDataTrigger(false, (Color)BradarexApp.Me.Resources["colorButtonActive"]);
		}

		private void addDataTrigger(bool isSelected_value, Color color)
		{
			// The binding names the current BindingContext as its source.
			DataTrigger isSelected = new DataTrigger(typeof(FFImageLoading.Forms.CachedImage))
			{
				Value = isSelected_value,
				Binding = new Binding("IsSelected", mode: BindingMode.OneWay, source: BindingContext)
			};
			// Color channels are doubles from 0 to 1, scaled to 0–255 integers by truncation, so a
			// channel of 0.5 becomes 127.
			isSelected.Setters.Add(new Setter
			{
				Property = FFImageLoading.Forms.CachedImage.TransformationsProperty,
				Value = new List<ITransformation>
				{
					new TintTransformation((int) (color.R * 255), (int) (color.G * 255), (int) (color.B * 255), (int) (color.A * 255)) { EnableSolidColor = true }
				}
			});
			icon.Triggers.Add(isSelected);
		}
	}
}
