/*
 * Moves a pooled red ball leftward across the title screen and keeps its life indicator turned
 * toward the player ball. When the ball comes within 4 units horizontally, the indicator rises and
 * lights. mState goes 0 (waiting), then 1 (rising), then 2 (done). Once the ball passes x = -9 it
 * deactivates itself, and Entry can then reuse it through Reset.
 */
using UnityEngine;

public class EntryRedBall : MonoBehaviour
{
    public GameObject mLifeLight;
    public Transform mLifeTransform;
    public Transform mLifeCenterTransform;
    [HideInInspector]
    public Transform mBallTransform;

    private float mTimer;
    private int mState;
    private GameObject mSelf;
    private Transform mTransform;
    private Rigidbody2D mRigidBody;
    private Vector2 mForce = Vector2.zero;

    void Awake()
    {
        mSelf = gameObject;
        mTransform = transform;
        mRigidBody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Subtracting 90 degrees from the Atan2 angle points the indicator's local up axis at the
        // player ball rather than its right axis.
        Vector2 direction = mBallTransform.position - mLifeCenterTransform.position;
        direction.Normalize();
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        mLifeCenterTransform.rotation = Quaternion.Euler(0f, 0f, angle - 90f);

        // x is positive while the red ball is to the right of the player ball; a ball that has
        // already passed also counts as within 4.
        float x = mLifeCenterTransform.position.x - mBallTransform.position.x;
        if (mState == 0)
        {
            if (x <= 4f)
            {
                mState = 1;
            }
        }
        else if (mState == 1)
        {
            // At 15 per second the rise takes about 0.067 s, and SmoothStep eases the offset from
            // 0 to 0.2.
            mTimer += 15f * Time.deltaTime;
            mLifeTransform.localPosition = new Vector2(0f, Mathf.SmoothStep(0f, 0.2f, mTimer));
            if (mTimer >= 1f)
            {
                mLifeLight.SetActive(true);
                mState = 2;
            }
        }
        else if (mState == 2)
        {
        }

        if (mTransform.position.x < -9f)
        {
            mSelf.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // A constant force is added every physics step, so the ball keeps speeding up; mForce
        // stays zero until Reset is called.
        mRigidBody.AddForce(mForce);
    }

    public bool IsActive { get { return mSelf.activeSelf; } }

    public void Reset()
    {
        mSelf.SetActive(true);
        mState = 0;
        mTimer = 0f;
        mLifeLight.SetActive(false);
        mLifeTransform.localPosition = Vector2.zero;
        // Each reuse starts at x = 9 on the right, which is 18 units from the x = -9 point where
        // it deactivates.
        mTransform.position = new Vector3(9f, Random.Range(-0.5f, 2f));
        mForce = Vector2.left * Random.Range(1f, 3f);
    }
}
