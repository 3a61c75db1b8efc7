// LocalizerInterface: the event handler that
// LocalizationData reaches through ExecuteEvents to refresh a localized object's UI.
using UnityEngine.EventSystems;

namespace AutoLocalization
{
    public interface LocalizerInterface : IEventSystemHandler
    {
        void UpdateUI();
    }
}
