/*
 * Flashes a random group of stars around the ball and spins each star continuously. A new group
 * appears 3 to 5 seconds after the last star hides. The counter mVisibleStars, shared by the Show
 * and Single coroutines, keeps groups from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5BallStar : MonoBehaviour {
    public List<GameObject> mStars;

    private List<Transform> mStarTransforms = new List<Transform>();
    private List<Transform> mRotatorTransform = new List<Transform>();

    private int mVisibleStars;

	/// <summary>
	/// Each star's parent serves as its rotator, which sets the direction of the star's flash.
	/// </summary>
	void Start() {
        foreach(GameObject go in mStars) {
            mStarTransforms.Add(go.transform);
            mRotatorTransform.Add(go.transform.parent);
        }

        StartCoroutine(Show());        
    }

    void Update() {
        foreach(Transform t in mStarTransforms) {
            t.Rotate(0, 0, 45*Time.deltaTime);
        }
    }


    IEnumerator Show() {
        while(true) {
            if(mVisibleStars == 0) {
                yield return new WaitForSeconds(Random.Range(3f, 5f));

                // Random.Range with ints excludes the maximum, so 1 to Count stars are shown,
                // always taken from the start of the list.
                int starCount = Random.Range(0, mStars.Count) + 1;
                float currAngle = 0;

                for(int i = 0; i < starCount; i++) {
                    // Each angle adds up to 360 / starCount to the previous one, so the group
                    // stays within one turn. For example, four stars step by up to 90 degrees
                    // each.
                    currAngle += Random.Range(0f, 360f / starCount);

                    StartCoroutine(Single(mStars[i], mStarTransforms[i], mRotatorTransform[i], currAngle));
                }
            } else
                yield return null;
        }
    }

    IEnumerator Single(GameObject o, Transform startTransform, Transform rotator, float a) {
        // The counter rises before the first wait, so Show sees the star at once and does not
        // start another group.
        mVisibleStars++;

        // The delay is 0 to 0.9 seconds in steps of 0.1, because the integer Range gives 0 to 9.
        yield return new WaitForSeconds(Random.Range(0, 10) * 0.1f);

        rotator.rotation = Quaternion.Euler(0, 0, a);
        startTransform.localScale = Vector3.one * Random.Range(0.6f, 1f);
        o.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        mVisibleStars--;
        o.SetActive(false);
    }
}
