/*
 * Red ball that exposes a look-at component, which Level4 aims at a shared target.
 */
using UnityEngine;

public class RedBall4 : RedBall {
    public LookAtToPoint mLookAtPoint;
}
