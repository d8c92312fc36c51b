using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The removable dialogs one tutorial popup shows, a screen each.
    /// </summary>
    public class Tutorial : Model
    {
        public List<RemovableDialog> Dialogs { get; }

        public Tutorial(IEnumerable<RemovableDialog> dialogs)
        {
            Dialogs = new List<RemovableDialog>(dialogs);
        }
    }
}
