using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Links aimed to used aimed to deepen concepts studied around the Question or Answer.
    /// </summary>
    public abstract class Link : Model
    {
        /// <summary>
        /// Visible part of the link.
        /// </summary>
        public string Text { get; set; }
    }
}
