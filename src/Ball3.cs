/*
 * Scrolls a reflection texture with the ball's x position and fades the reflection to half the
 * ball's alpha.
 */
using UnityEngine;

public class Ball3 : Ball {
    public MeshRenderer mReflectionMeshRenderer;

    #region Ball
    public override void OnStatePlay() {
        // The offset repeats every 12.8 units. For example, at x = 0 the value (6.7 % 12.8) / 12.8
        // ≈ 0.523, giving an offset of ≈ 0.477. Below x = -6.7 the C# remainder turns negative and
        // the offset rises above 1.
        mReflectionMeshRenderer.material.mainTextureOffset = new Vector2(1f - ((mRigidBody.position.x + 6.7f) % 12.8f) / 12.8f, 0);

    }

    public override void OnUpdateAlpha(float k) {
        if(mReflectionMeshRenderer != null) {
            Color c = mReflectionMeshRenderer.material.color;
            c.a = k/2f;

            mReflectionMeshRenderer.material.color = c;
        }

    }
    #endregion
}
