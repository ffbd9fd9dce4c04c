/*
 * Moves the object sideways at mSpeed units per second and wraps its x by WIDTH. It bobs y along a
 * cosine of x around the starting height. When mScaleTo exceeds mScaleFrom, it also pulses the
 * vertical scale between the two.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {

    public float mValueY;
    public float WIDTH = 12.8f;
    public float mSpeed = -1f;
    public float mScaleToSpeed = 0.1f;
    public float mScaleTo = 1f;
    public float mScaleFrom = 1f;
    public float mCoefficientY = 1f;

    private float mPositionY;
    private Transform mTransform;

    void Start ()
    {
        mTransform = this.transform;
        mPositionY = mTransform.localPosition.y;
    }
	
	// Update is called once per frame
	void Update () {

        Vector3 position = mTransform.localPosition;
        position.x += mSpeed * Time.deltaTime;
        // C# % keeps the dividend's sign, so with a negative speed x stays in (-WIDTH, 0]; for
        // example, -12.9 becomes -0.1.
        position.x %= WIDTH;

        position.y = mPositionY + mValueY * Mathf.Cos (position.x * mCoefficientY);

        mTransform.localPosition = position;

        if (mScaleTo > mScaleFrom) {
            Vector3 scale = mTransform.localScale;
            // PingPong rises from 0 to 1 and falls back, so with mScaleToSpeed 0.1 each rise takes
            // 10 seconds.
            scale.y = mScaleFrom + (mScaleTo - mScaleFrom) * Mathf.PingPong (Time.time * mScaleToSpeed, 1f);
            mTransform.localScale = scale;
        }

    }
}
