/*
 * Clones a quick-menu button under a, relabels it, optionally swaps its icon and makes its click
 * run a supplied action.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace App.Ui
{
    internal class MenuButton
    {
        private static MenuButton _instance;

        public MenuButton(Transform a, string b, System.Action d, bool g = true, Sprite k = null)
        {
            // g true copies ActivitiesButton, false copies FriendsButton.
            Transform s = g ? a.Find("ShortcutMenu/ActivitiesButton").gameObject.transform : a.Find("ShortcutMenu/FriendsButton").gameObject.transform;
            GameObject n = UnityEngine.Object.Instantiate(s, s.parent).gameObject;
            n.transform.SetAsLastSibling();
            TextMeshProUGUI o = n.GetComponentInChildren<TextMeshProUGUI>();
            o.enableAutoSizing = true;
            o.text = b;
            // Failures, such as a missing Icon child, are swallowed so the button is still wired.
            try
            {
                if (k != null)
                    n.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = k;
            }
            catch {}
            var p = n.GetComponent<Button>();
            // Clearing copied listeners makes a click run only d.
            p.onClick.RemoveAllListeners();
            p.onClick.AddListener(((System.Action)d));
        }

        internal static bool IsInstanceMissing() => _instance == null;

        internal static MenuButton GetInstance() => _instance;
    }
}
