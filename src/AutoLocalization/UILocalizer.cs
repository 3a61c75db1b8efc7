// UILocalizer: the base of every localized label and
// image. It shows its content once in Start and, while enabled, refreshes on each language change.
using UnityEngine;

namespace AutoLocalization
{
    public class UILocalizer : MonoBehaviour
    {
        public virtual void UpdateUI() { }

        // Subscribed only while enabled, so a hidden object is refreshed by Start or by its next
        // language change after it is shown again.
        private void OnEnable()
        {
            LocalizationData.Entity.OnUpdateLocalizer += UpdateUI;
        }

        private void OnDisable()
        {
            LocalizationData.Entity.OnUpdateLocalizer -= UpdateUI;
        }

        private void Start()
        {
            UpdateUI();
        }
    }
}
