/*
 * Shows and hides panels named after UiId values. On its first ShowUI a panel is found under
 * UIRoot, initialised and cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    public Transform UIRoot;

    private Dictionary<UiId, UIBase> PanelDic = new Dictionary<UiId, UIBase>();

    public void ShowUI(UiId id, string value = null)
    {
        UIBase panel;
        // The first showing finds the panel by name under UIRoot and initialises it.
        if (!PanelDic.TryGetValue(id, out panel))
        {
            panel = UIRoot.Find(id.ToString()).GetComponent<UIBase>();
            panel.id = id;
            panel.OnInit();
            PanelDic.Add(id, panel);
        }
        panel.gameObject.SetActive(true);
        panel.transform.SetAsLastSibling();
        panel.OnShow(value);
    }

    public void HideUI(UiId id)
    {
        // This throws KeyNotFoundException for a panel that was never shown, since only ShowUI
        // fills PanelDic.
        UIBase panel = PanelDic[id];
        panel.OnHide();
        panel.gameObject.SetActive(false);
    }
}
