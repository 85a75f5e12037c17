using UnityEngine;

/// <summary>
/// Base of every panel: UIPanelManager calls OnInit once, then OnShow and OnHide each time.
/// </summary>
public class UIBase : MonoBehaviour
{
    [HideInInspector]
    public UiId id;

    public virtual void OnInit()
    {
    }

    public virtual void OnShow(string value = null)
    {
    }

    public virtual void OnHide()
    {
    }
}
