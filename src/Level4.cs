/*
 * Aims each red ball's shine at a shared scene transform. Once started, it toggles a ground light
 * forever: off for 3 to 5 seconds, then on for 2 to 3.
 */
using UnityEngine;
using System.Collections;

public class Level4 : Levels {
    public Transform mRedBallShineLookAtTransform;
    public GameObject mGroundLight;

    #region Levels
    /// <summary>
    /// Requires each created red ball to carry a RedBall4 component.
    /// </summary>
    public override void OnCreateRedBall(RedBall rb) {
        rb.GetComponent<RedBall4>().mLookAtPoint.mTargetTransform = mRedBallShineLookAtTransform;
    }

    public override void OnStart() {
        StartCoroutine(GroundLight());
    }
    #endregion

    IEnumerator GroundLight() {
        while(true) {
            yield return new WaitForSeconds(Random.Range(3f, 5f));
            mGroundLight.SetActive(true);

            yield return new WaitForSeconds(Random.Range(2f, 3f));
            mGroundLight.SetActive(false);
        }
    }
}
