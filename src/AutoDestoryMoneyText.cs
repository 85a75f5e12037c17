/*
 * Animates a floating money label after a car pays out, then returns the label to the spawn pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AutoDestoryMoneyText : MonoBehaviour
{

    public void HideMoney(Text moneyText,Color color)
    {
        StartCoroutine(HideMoneyText( moneyText, color));
    }

    public IEnumerator HideMoneyText(Text _moneyText,Color color)
    {
        // The rise runs for 2 seconds. The fade starts 1.3 seconds in and lasts 1 second, so the
        // label is despawned about 2.3 seconds after HideMoney is called.
        transform.DOLocalMove( transform.position + new  Vector3(-0.25f, 2.5f, -0.5f), 2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1.3f);
        _moneyText.DOColor(color, 1).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1f);
        SpawnMgr._SpawnPool.Despawn(transform);
    }
}
