/*
 * Lays out a week as a grid with one equal-width column per weekday in Calendar.WeekdaysWithTest,
 * placing one Day view per day model. The view binds its Days property to the bound Week view
 * model, and each change to Days clears and rebuilds every column and child.
 */
using System.Collections.ObjectModel;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Week : Control
	{
		public Week()
		{
			InitializeComponent();
		}

		public ObservableCollection<ViewModels.Day> Days
		{
			get => (ObservableCollection<ViewModels.Day>)GetValue(DaysProperty);
			set => SetValue(DaysProperty, value);
		}

		/// <summary>
		/// The propertyChanged callback makes every new Days value trigger a full rebuild in
		/// daysChanged.
		/// </summary>
		BindableProperty DaysProperty = BindableProperty.Create(nameof(Days), typeof(ObservableCollection<ViewModels.Day>), typeof(Week), propertyChanged: daysChanged);

		protected override void OnBindingContextChanged()
		{
			// Any other binding context returns before the base call and leaves Days unbound.
			if (!(BindingContext is ViewModels.Week model))
			{
				return;
			}

			SetBinding(DaysProperty, new Binding(nameof(Days), BindingMode.OneWay, source: model));

			base.OnBindingContextChanged();
		}

		static void daysChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (!(bindable is Week control))
			{
				return;
			}

			// Columns and day views are rebuilt on every change, one equal-width star column per
			// weekday in Calendar.WeekdaysWithTest.
			control.main.ColumnDefinitions = new ColumnDefinitionCollection();
			control.main.Children.Clear();

			for (var i = 0; i < Models.Calendar.NumberOfWeekdaysWithTest; ++i)
			{
				control.main.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			}

			var weekdaysWithTest = Models.Calendar.WeekdaysWithTest;

			foreach (var model in control.Days)
			{
				var day = new Day { BindingContext = model };
				// The binding has no source, so Done follows the day view model set as
				// BindingContext.
				day.SetBinding(Day.DoneProperty, new Binding(nameof(Day.Done), BindingMode.OneWay));

				var dayOfWeek = model.Model.Date.GetDayOfWeekNumber();

				// FindIndex gives -1 when the day's weekday is not in WeekdaysWithTest.
				var column = weekdaysWithTest.FindIndex(x => x == dayOfWeek);

				if (BradarexApp.Me.AppSettings.CalendarOrderHasDaysDescending)
				{
					// Mirrors the column order. With 5 columns, index 1 becomes 3, and -1 becomes
					// 5.
					column = (int)Models.Calendar.NumberOfWeekdaysWithTest - column - 1;
				}

				// Out-of-range columns, which come from weekdays missing from the list, drop the
				// day from the grid.
				if (column >= 0 && column < Models.Calendar.NumberOfWeekdaysWithTest)
				{
					control.main.Children.Add(day);
					Grid.SetColumn(day, column);
				}
			}
		}
	}
}
