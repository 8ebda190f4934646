/*
 * Tilts this object toward the mouse pointer around its starting rotation, by at most range
 * degrees on each axis.
 */
using UnityEngine;

public class UI_TiltWindow : MonoBehaviour
{
    Vector2 mRot = Vector2.zero;
    public Vector2 range = new Vector2(5f, 3f);

    Transform mTrans;
    Quaternion mStart;

    void Start ()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    void Update ()
    {
        Vector3 pos = Input.mousePosition;

        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;

        // Calculate X and Y position as -1...1 values
        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);

        // Lerp the rotation around the X and Y axis
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);
        // For example, a pointer at the right edge gives x = 1, so with the default range the
        // rotation eases toward 5 degrees about Y; a pointer near the top tilts by -y about X.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
