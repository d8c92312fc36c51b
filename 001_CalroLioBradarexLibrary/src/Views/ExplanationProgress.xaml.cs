using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// For details on "XAML Compilation", see http://aka.ms/xaml

namespace CalroLio.Bradarex.Library.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ExplanationProgress : Control
  {
    /// <summary>
    /// Items and the focus command come from the BindingContext; each icon's source is chosen by
    /// triggers on IsCurrent and IsCorrect.
    /// </summary>
    public ExplanationProgress()
    {
      InitializeComponent();
    }
  }
}
