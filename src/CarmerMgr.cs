/*
 * Drives the main camera from touch input. A single-finger tap raycasts into the scene to open a
 * house or a gold-car dialog. A one-finger drag moves a hidden target transform, and the camera
 * eases toward it inside clamped bounds; a two-finger pinch changes the field of view between 45
 * and 65. Start creates the target and the bounds, and SetMaxPosX reads MainCameraOrgPos, so
 * SetCameraOrgPos should run before it. Touches that begin over UI are ignored, and after a drag
 * the house nearest the camera in x is reported to the main view and stored on the house manager.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CarmerMgr : MonoBehaviour
{
    /// <summary>
    /// Only seeds SmoothVec, the velocity that SmoothDamp overwrites each step; the easing time is
    /// SmoothTime.
    /// </summary>
    private static float Smooth = 6;

    public Camera MainCamera;
    public Camera RenderCamer;

    [HideInInspector]
    public Vector3 MainCameraOrgPos;
    [HideInInspector]
    public Vector3 RenderCameraOrgPos;
    [HideInInspector]
    public Transform MainCarmerTrans;
    [HideInInspector]
    public float RightMax_PosX;
    /// <summary>
    /// Stores both cameras' current positions; MainCameraOrgPos later fixes the target's height in
    /// the clamp and is the base for SetMaxPosX.
    /// </summary>
    public void SetCameraOrgPos()
    {
        MainCameraOrgPos = MainCamera.transform.position;
        RenderCameraOrgPos = RenderCamer.transform.position;
    }
    private float LeftMin_PosX;
    private float TopMax_PosY;
    private float BottomMin_PosY;
    private Ray ray;
    private RaycastHit raycastHit;

    public void SetResolutions()
    {
        // Keeps a design width of 720 px; a narrower screen is left as it is.
        if (Screen.width > 720)
        {
            // Multiplying before dividing keeps integer precision; for 1080×1920, 720 × 1920 /
            // 1080 gives 1280.
            Screen.SetResolution(720, 720 * Screen.height / Screen.width, true);
        }
    }

    private void Start()
    {
        MainCarmerTrans = MainCamera.transform;
        // Bounds come from the camera's pose at Start: at most 2 units toward +x and 1.5 units
        // either way in z. Despite the names, LeftMin_PosX is the upper x bound and TopMax_PosY
        // the lower z bound.
        LeftMin_PosX = MainCarmerTrans.position.x + 2;
        TopMax_PosY = MainCarmerTrans.position.z - 1.5f;
        BottomMin_PosY = MainCarmerTrans.position.z + 1.5f;

        // The target starts at the camera's pose so there is no jump on the first frame, and
        // copying the rotation makes Translate move along the camera's own axes.
        if (TargetCamerTrans == null)
        {
            TargetCamerTrans = new GameObject("TargetTrans").transform;
            TargetCamerTrans.position = MainCarmerTrans.position;
            TargetCamerTrans.rotation = MainCarmerTrans.rotation;
        }
    }

    public void SetMaxPosX(int HouseIndex)
    {
        // Houses are taken as 11.74 units apart along -x, with a 2-unit margin; for an origin x of
        // 10 and HouseIndex 3, the bound is 10 − 35.22 − 2 = −27.22.
        RightMax_PosX = MainCameraOrgPos.x - HouseIndex * 11.74f - 2;
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            // The fingerId overload checks whether the first touch is over a UI element, so UI
            // taps never reach the scene raycast.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }
        OnMouseRay();
    }

    private void LateUpdate()
    {
        if(Input.touchCount > 0)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }
        // Touches change once a frame, so panning and zoom run once a frame and scale by
        // Time.deltaTime.
        MoveCamera();
        ScaleCamera();
    }

    private void OnMouseRay()
    {
        // Only a single finger's Began phase counts as a tap, so drags and pinches never open
        // anything.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = MainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out raycastHit))
                {
                    if (!EventSystem.current.IsPointerOverGameObject())
                    {
                        if (raycastHit.transform.tag.Equals("House"))
                        {
                            // House taps are dropped while Guid.Instane exists and reports
                            // IsStartingCutCarSpeed; otherwise OnHouseClick always receives 0.
                            if (Guid.Instane && Guid.Instane.IsStartingCutCarSpeed)
                            {
                                return;
                            }
							GameManager._HouseMgr.OnHouseClick(0);
						}
                        else if (raycastHit.transform.tag.Equals("GoldCar"))
                        {
                            if (EventSystem.current.IsPointerOverGameObject())
                            {
                                return;
                            }
                            Car car = raycastHit.transform.GetComponent<Car>();
                            // The GoldCar tag alone is not enough; the hit object's Car component
                            // must also have type Gold, and its CarID goes to the dialog as a
                            // string.
                            if (car._CarType == CarType.Gold)
                            {
                                GameManager._UiPanelManager.ShowUI(UiId.Gold_car_Dialog, car.CarID.ToString());
                            }
                        }
                    }
                }
            }
        }
    }

    [HideInInspector]
    public Transform TargetCamerTrans;
    private Vector2 lastPos;
    private Touch CurentTouch;
    /// <summary>
    /// Each component starts at 6, and SmoothDamp then replaces the whole vector with its own
    /// velocity.
    /// </summary>
    private Vector3 SmoothVec = Vector3.one * Smooth;

    /// <summary>
    /// Divisor that turns finger speed in pixels per second into a speed factor.
    /// </summary>
    private int MoveRate = 1800;
    private float SpeedX;
    private float SpeedY;

    private void MoveCamera()
    {
        if (Input.touches.Length == 1)
        {
            CurentTouch = Input.touches[0];
            if (CurentTouch.phase == TouchPhase.Began)
            {
                lastPos = CurentTouch.position;
            }
            else if (CurentTouch.phase == TouchPhase.Moved)
            {
                if (lastPos != CurentTouch.position)
                {
                    // Speed grows with finger velocity, so movement is roughly quadratic. For 30
                    // px in 0.016 s: 30/0.016/1800 ≈ 1.04, and 30 × 1.04 × 0.016 ≈ 0.5 units.
                    SpeedX = Mathf.Abs(CurentTouch.deltaPosition.x / CurentTouch.deltaTime / MoveRate);
                    SpeedY = Mathf.Abs(CurentTouch.deltaPosition.y / CurentTouch.deltaTime / MoveRate);
                    // Taking the absolute value of the speed keeps the drag's sign in
                    // deltaPosition, so the target follows the finger's direction.
                    TargetCamerTrans.Translate(new Vector3(CurentTouch.deltaPosition.x * SpeedX, 0, CurentTouch.deltaPosition.y * SpeedY) * Time.deltaTime);
                }
                lastPos = CurentTouch.position;
                if (UI_MainView.Instance)
                {
                    UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex());
                }
            }
            if (CurentTouch.phase == TouchPhase.Ended)
            {
                // Starting the coroutine by name lets several copies run at once when the finger
                // lifts again; none is stopped here.
                StartCoroutine("LateCacultateHouseName");
            }
        }

        // The clamp runs only while the camera is catching up, and after this step's move. The
        // pitched target's forward move also changes its height, which stays at the start height.
        if (Vector3.Distance(MainCarmerTrans.position, TargetCamerTrans.position) > 0.005f)
        {
            MainCarmerTrans.position = Vector3.SmoothDamp(MainCarmerTrans.position, TargetCamerTrans.position, ref SmoothVec, SmoothTime);

            TargetCamerTrans.position = new Vector3(
                Mathf.Clamp(TargetCamerTrans.position.x, RightMax_PosX, LeftMin_PosX),
                MainCameraOrgPos.y,
                Mathf.Clamp(TargetCamerTrans.position.z, TopMax_PosY, BottomMin_PosY));
        }
    }

    private float SmoothTime = 0.25f;

    /// <summary>
    /// Rechecks the nearest house at 0.5, 1.5, 3, 5 and 7.5 s after release, because the camera
    /// keeps easing after the finger lifts.
    /// </summary>
    IEnumerator LateCacultateHouseName()
    {
        yield return new WaitForSeconds(0.5f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex());
        yield return new WaitForSeconds(1);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex());
        yield return new WaitForSeconds(1.5f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex());
        yield return new WaitForSeconds(2);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex());
        yield return new WaitForSeconds(2.5f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex());
    }

    /// <summary>
    /// A linear scan for the smallest x distance; ties keep the earlier index. For a camera at x
    /// −12 and houses at 0, −11.74 and −23.48, the distances are 12, 0.26 and 11.48, giving index
    /// 1. Every call also writes StayHouseIndex.
    /// </summary>
    private int GetCurHouseIndex()
    {
        int Index = 0;
        float MinDist = Mathf.Abs(MainCamera.transform.position.x - GameManager._HouseMgr.HouseTransPosXList[0]);
        for (int i = 1; i < GameManager._HouseMgr.HouseTransPosXList.Count; i++)
        {
            float CurDist = Mathf.Abs(MainCamera.transform.position.x - GameManager._HouseMgr.HouseTransPosXList[i]);
            if (CurDist < MinDist)
            {
                MinDist = CurDist;
                Index = i;
            }
        }
        GameManager._HouseMgr.StayHouseIndex = Index;
        return Index;
    }

    /// <summary>
    /// A fixed step of 1 degree per frame, however far the fingers moved.
    /// </summary>
    private float ScaleRate = 1;
    private float newDistance;
    private float oldDistance;
    private Vector3 pos1;
    private Vector3 pos2;

    private void ScaleCamera()
    {
        if (Input.touches.Length > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                pos1 = Input.GetTouch(0).position;
                pos2 = Input.GetTouch(1).position;
                newDistance = Vector2.Distance(pos1, pos2);
                // oldDistance starts at 0, so the first pinch frame only records the finger
                // spacing.
                if (oldDistance != 0)
                {
                    if (newDistance < oldDistance)
                    {
                        // Fingers closing widens the view, which zooms out; fingers spreading
                        // narrows it.
                        MainCamera.fieldOfView = Mathf.Clamp(MainCamera.fieldOfView + ScaleRate, 45, 65);
                    }
                    if (newDistance > oldDistance)
                    {
                        MainCamera.fieldOfView = Mathf.Clamp(MainCamera.fieldOfView - ScaleRate, 45, 65);
                    }
                }
                oldDistance = newDistance;
            }
        }
    }
}
