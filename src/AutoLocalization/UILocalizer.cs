// UILocalizer: the base of every localized label and image. It shows its content whenever it is
// enabled and, while enabled, refreshes on each language change.
using UnityEngine;

namespace AutoLocalization
{
    public class UILocalizer : MonoBehaviour
    {
        public virtual void UpdateUI() { }

        // Refreshed on enable, before any script's Start, so a screen that appends to a label in
        // its Start keeps what it added.
        private void OnEnable()
        {
            LocalizationData.Entity.OnUpdateLocalizer += UpdateUI;
            UpdateUI();
        }

        private void OnDisable()
        {
            LocalizationData.Entity.OnUpdateLocalizer -= UpdateUI;
        }
    }
}
