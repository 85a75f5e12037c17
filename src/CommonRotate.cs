/*
 * Spins the object about Axis at Speed degrees per second once DelayTime has counted down to zero.
 */
using UnityEngine;

public class CommonRotate : MonoBehaviour{

    public Vector3 Axis;
    public float DelayTime;
    public float Speed;

    private void Update()
    {
        // DelayTime keeps decreasing every frame after it passes zero. It is not reset.
        DelayTime -= Time.deltaTime;
        if (DelayTime <= 0)
        {
            transform.Rotate(Axis, Time.deltaTime * Speed);
        }
    }
}
