using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorroTra
{
    /// <summary>
    /// The events edited in PlayerSettingsDialog: Read fills it with copies, so edits reach the
    /// player's settings only when the dialog hands its list back.
    /// </summary>
    public class PlayerEventCollection : ObservableCollection<PlayerEvent>
    {
        public void Read(List<PlayerEvent> list)
        {
            if (list != null)
            {
                foreach (var item in list)
                    this.Add(X.Json.Clone<PlayerEvent>(item));
            }
        }
    }
}
