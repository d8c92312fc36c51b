/*
 * Declares a web view contract that asynchronously runs a script, yielding a string result, and
 * hides the keyboard.
 */
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface IHybridWebView
    {
        Task<string> CSharpToJavascript(string script);

        void HideKeyboard();
    }
}
