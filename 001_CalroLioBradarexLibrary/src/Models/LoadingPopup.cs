/*
 * Holds the text for a loading popup, fixed once by the constructor.
 */
namespace CalroLio.Bradarex.Library.Models
{
    internal class LoadingPopup : Model
    {
        private string text;

        public string Text
        {
            get
            {
                return text;
            }
        }

        public LoadingPopup(string text)
        {
            this.text = text;
        }
    }
}
