/*
 * Shows a network warning that hides itself after three seconds; hiding it sooner stops the
 * pending timer coroutine.
 */
using UnityEngine;
using System.Collections;

public class UI_NetWarning : UIBase
{

    public override void OnShow(string value = null)
    {
        StartCoroutine("HideDialig");
    }

    IEnumerator HideDialig()
    {
        yield return new WaitForSeconds(3);
        GameManager._UiPanelManager.HideUI(id);
    }

    public override void OnHide()
    {
        StopCoroutine("HideDialig");
    }
}
