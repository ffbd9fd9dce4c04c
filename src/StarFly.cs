/*
 * Moves a star along its local up at 5 units per second while its trail's time and width shrink
 * over a lifetime chosen by Reset.
 */
using UnityEngine;

public class StarFly : MonoBehaviour {
    private const float TRAIL_TIME_FROM = 2f;
    private const float TRAIL_TIME_TO = 0.1f;

    private const float TRAIL_WIDTH_FROM = 0.05f;
    private const float TRAIL_WIDTH_TO = 0.0001f;

    public TrailRenderer mTrailRenderer;

    private float mTimer;
    private float mLiveTime;

	void Start() {
		
	}

    /// <summary>
    /// After the lifetime ends, Update destroys the star. For example, with a
    /// 2 second life, at 1 second the trail time is Lerp(2, 0.1, 0.5) = 1.05.
    /// </summary>
    void Update() {
        if(mTimer > mLiveTime) {
            Destroy(gameObject);
            return;
        }

        mTimer += Time.deltaTime;

        mTrailRenderer.time = Mathf.Lerp(TRAIL_TIME_FROM, TRAIL_TIME_TO, mTimer / mLiveTime);
        mTrailRenderer.widthMultiplier = Mathf.Lerp(TRAIL_WIDTH_FROM, TRAIL_WIDTH_TO, mTimer / mLiveTime);

        transform.position += 5 * Time.deltaTime * transform.up; 
    }

    /// <summary>
    /// Called right after spawning, as RandomStarFly does. It restarts the timer and picks a life
    /// of 1 to 3 seconds.
    /// </summary>
    public void Reset() {
        mTimer = 0;
        mLiveTime = Random.Range(1f, 3f);
    }
}
