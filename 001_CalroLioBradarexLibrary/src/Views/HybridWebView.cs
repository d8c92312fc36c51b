using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Interfaces;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A web view of an HTML text whose JavaScript functions named in Functions call
    /// JavascriptToCSharp with their argument.
    /// </summary>
    public class HybridWebView : Xamarin.Forms.View, IHybridWebView
    {
        public static readonly BindableProperty HtmlProperty =
            BindableProperty.Create(nameof(Html), typeof(string), typeof(HybridWebView), null);

        public static readonly BindableProperty JavascriptToCSharpProperty =
            BindableProperty.Create(nameof(JavascriptToCSharp), typeof(Action<string>), typeof(HybridWebView), null);

        public static readonly BindableProperty FunctionsProperty =
            BindableProperty.Create(nameof(Functions), typeof(IEnumerable<string>), typeof(HybridWebView), null);

        public string Html
        {
            get => (string)GetValue(HtmlProperty);
            set => SetValue(HtmlProperty, value);
        }

        public Action<string> JavascriptToCSharp
        {
            get => (Action<string>)GetValue(JavascriptToCSharpProperty);
            set => SetValue(JavascriptToCSharpProperty, value);
        }

        public IEnumerable<string> Functions
        {
            get => (IEnumerable<string>)GetValue(FunctionsProperty);
            set => SetValue(FunctionsProperty, value);
        }

        /// <summary>
        /// Set by the platform's renderer, which runs the script in the page.
        /// </summary>
        public Func<string, Task<string>> ScriptRunner { get; set; }

        /// <summary>
        /// Set by the platform's renderer, which hides the soft keyboard.
        /// </summary>
        public Action KeyboardHider { get; set; }

        public Task<string> CSharpToJavascript(string script)
        {
            return ScriptRunner == null ? Task.FromResult<string>(null) : ScriptRunner(script);
        }

        public void HideKeyboard()
        {
            KeyboardHider?.Invoke();
        }
    }
}
