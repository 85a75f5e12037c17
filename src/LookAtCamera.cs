/*
 * Gives the object the main camera's rotation every frame, so it always faces the same way as the
 * camera.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    private Transform targeTransform;
    private void Start()
    {
        // The camera transform is cached once, so Update does not look it up each frame.
        targeTransform = GameManager._CarmerMgr.MainCamera.transform;
    }
    void Update()
    {
        transform.eulerAngles = targeTransform.eulerAngles;
    }
}
