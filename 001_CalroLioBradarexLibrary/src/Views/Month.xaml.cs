/*
 * Fades the month name in on PlayAnimation and out on ResetAnimation, using FadeToOptionally with
 * a duration of 250 and target opacities of 1 and 0.
 */
using System;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Month : AnimatedControl
	{
		public Month()
		{
			InitializeComponent();
		}

		protected override async void PlayAnimation()
		{
			await monthName.FadeToOptionally(1, 250);
		}

		protected override async void ResetAnimation()
		{
			await monthName.FadeToOptionally(0, 250);
		}
	}
}
