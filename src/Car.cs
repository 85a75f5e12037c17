/*
 * Moves along a spline and reacts to trigger colliders by tag. On a "Cash" trigger, a normal car
 * spawns a floating "+amount" label, credits its CarCash to the gold total, swaps its bubble icon
 * and plays the house's cash particles. On a "Destory" trigger it leaves the shared car dictionary
 * and returns to the pool. The first gold car to reach a "StopGoldCar" trigger while the guide
 * flag is set halts every gold car.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Car : MonoBehaviour
{
    [HideInInspector]
    public CarType _CarType;
    [HideInInspector]
    public int CarCash;
    [HideInInspector]
    public int CarID;
    public int HouseIndex;
    public float CarSpeed;

    Text MoneyText;
    int randNum;
    Sprite randSprite;
    Image image;
    Color color = new Color(1f, 1f, 1f, 0f);
    float scaleTime = 0.25f;
    private void OnTriggerEnter(Collider other)
    {
        //Collect Money
        if (other.tag.Equals("Cash"))
        {
            // Only normal cars pay out on a cash trigger; gold cars pass through.
            if (_CarType == CarType.Normal)
            {
                Transform moneytext = SpawnMgr._SpawnPool.Spawn(SpawnMgr.MoneyTextPrefab);
                moneytext.position = transform.position;
                moneytext.localScale = Vector3.one;
                // The label's Text sits two levels down, in the first child of the spawned
                // prefab's first child.
                MoneyText = moneytext.GetChild(0).GetChild(0).GetComponent<Text>();
                MoneyText.color = Color.white;
                MoneyText.text = string.Format("+{0}", CarCash);

                UI_MainView.Instance.UpdateGlodeText(CarCash);

                moneytext.GetComponent<AutoDestoryMoneyText>().HideMoney(MoneyText,color);
                StartCoroutine(HideSmail(transform.GetChild(0)));
                GameManager._HouseMgr.PlayCashMoney_Particle(HouseIndex);
            }
        }
        //GC Destory Car
        else if (other.tag.Equals("Destory"))
        {
            // The car is removed from the dictionary before it is despawned, so loops over
            // AllCarDic (such as the one in Guid.Update) no longer see a pooled car.
            SpawnMgr.AllCarDic.Remove(CarID);
            SpawnMgr._SpawnPool.Despawn(transform);
        }
        //First CreatGoldCar 
        else if (other.tag.Equals("StopGoldCar"))
        {
            // Runs once at most. The flag is cleared here, and the trigger object is destroyed so
            // later gold cars cannot hit it.
            if (Guid.Instane&& Guid.Instane.IsFirstGenGoldCar && _CarType == CarType.Gold)
            {
                Guid.Instane.IsFirstGenGoldCar = false;
                Destroy(other.gameObject);
                foreach (var item in SpawnMgr.GoldCarList)
                {
                    item.GetComponent<SWS.splineMove>().Stop();
                }
            }
        }
    }

    /// <summary>
    /// Shrinks the bubble canvas, swaps in the smile or love sprite with equal odds, grows it back,
    /// holds it, then shrinks it again.
    /// </summary>
    private IEnumerator HideSmail(Transform canvas)
    {
        canvas.DOScale(Vector3.zero, scaleTime);
        yield return new WaitForSeconds(scaleTime);
        // The integer Range excludes its upper bound, so randNum is 0 or 1.
        randNum = Random.Range(0, 2);
        if (randNum == 0)
        {
            randSprite = SpawnMgr.SmileSprite;
        }
        else
        {
            randSprite = SpawnMgr.LoveSprite;
        }


        image = canvas.GetChild(1).GetComponent<Image>();
        image.overrideSprite = randSprite;

        image.SetNativeSize();

        canvas.DOScale(SpawnMgr.CavaseScale * Vector3.one, 0.8f);

        // The hold time shrinks as the current speed drifts from the house's original speed. For
        // example, original 10 and current 14 give 3.5 - 4/4 = 2.5 seconds. Once the gap reaches
        // 14, the wait is zero or less.
        float timer = 3.5f - Mathf.Abs(SpawnMgr.CarOrgSpeed_Arry[HouseIndex] - GetComponent<SWS.splineMove>().speed) / 4;
        yield return new WaitForSeconds(timer);
        canvas.DOScale(Vector3.zero, 0.3f);
    }
}
