/*
 * Shows a house level-up panel whose root acts as one button. Clicks are ignored until SetCanHide
 * allows them, 1.5 seconds after showing. The first accepted click confirms through the house
 * manager and animates the panel out before hiding it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_House_Level_Up : UIBase
{
    private Color HideColor;
    private Color ShowColor;
    private Transform BG_Trans;
    bool IsClick;
    bool CanHide;
    public override void OnInit()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        Color ViewBGColor = GetComponent<Image>().color;
        ShowColor = ViewBGColor;
        HideColor = new Color(ViewBGColor.r, ViewBGColor.g, ViewBGColor.b, 0);
    }
    public override void OnShow(string value = null)
    {
        if (BG_Trans == null)
        {
            BG_Trans = transform.GetChild(0);
        }
        CanHide = false;
        IsClick = false;
        // HideView leaves the panel scaled to zero and faded out, so both are restored.
        BG_Trans.localScale = Vector3.one;
        GetComponent<Image>().color = ShowColor;
        // A click before the 1.5 seconds pass is dropped, not queued.
        StartCoroutine(SetCanHide());
    }
    IEnumerator SetCanHide()
    {
        yield return new WaitForSeconds(1.5f);
        CanHide = true;
    }

    void OnClick()
    {
        if (CanHide)
        {
            if (IsClick)
                return;
            IsClick = true;
            MusicController.Instance.PlayMusicEff("btn");
            GameManager._HouseMgr.OnComfirClick();
            // Together with IsClick, this stops repeat confirms during the exit animation.
            CanHide = false;
            StartCoroutine(HideView());
        }
    }
    IEnumerator HideView()
    {
        // Grows to 1.3, then shrinks to zero and fades out, 0.25 s per step, before hiding.
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.25f);
        yield return new WaitForSeconds(0.25f);

        BG_Trans.DOScale(Vector3.zero, 0.25f);
        GetComponent<Image>().DOColor(HideColor, 0.25f);
        yield return new WaitForSeconds(0.25f);
        GameManager._UiPanelManager.HideUI(id);
    }
}
