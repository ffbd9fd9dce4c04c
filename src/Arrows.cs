/*
 * Sweeps a single lit sprite along the row in mLights. After one idle second, every 0.1 s it makes
 * the previous sprite transparent and the next one opaque, then goes idle again once the last
 * sprite has been cleared. mAlphas holds the alpha for each sprite, and UpdateAlphas copies those
 * values into the renderers' colors.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrows : MonoBehaviour
{
    private const int STATE_MOVE = 0;
    private const int STATE_IDLE = 1;

    public List<SpriteRenderer> mLights = new List<SpriteRenderer>();

    /// <summary>
    /// Starting idle means the first sweep begins one second after the scene starts.
    /// </summary>
    private int mState = STATE_IDLE;
    private float mTimer;
    private int mCurrentIndex;
    private List<float> mAlphas = new List<float>();

    /// <summary>
    /// mAlphas must have one entry per light before UpdateAlphas indexes it in parallel with
    /// mLights.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < mLights.Count; i++)
        {
            mAlphas.Add(0f);
        }
        UpdateAlphas();
    }

    void Update()
    {
        mTimer += Time.deltaTime;
        if (mState == STATE_IDLE)
        {
            if (mTimer >= 1f)
            {
                mState = STATE_MOVE;
                mTimer = 0f;
                mCurrentIndex = 0;
            }
        }
        else if (mState == STATE_MOVE)
        {
            if (mTimer >= 0.1f)
            {
                // Example with 3 lights: the ticks run at index 0 through 3, and at index 3 the
                // tick clears light 2 and, because 3 equals Count, returns to idle.
                if (mCurrentIndex > 0)
                {
                    mAlphas[mCurrentIndex - 1] = 0f;
                    if (mCurrentIndex == mAlphas.Count)
                    {
                        mState = STATE_IDLE;
                    }
                }
                // This guard stops the final tick, where the index equals Count, from writing past
                // the end of mAlphas.
                if (mCurrentIndex < mAlphas.Count)
                {
                    mAlphas[mCurrentIndex] = 1f;
                }
                UpdateAlphas();
                mCurrentIndex++;
                mTimer = 0f;
            }
        }
    }

    public void UpdateAlphas()
    {
        for (int i = 0; i < mLights.Count; i++)
        {
            Color color = mLights[i].color;
            color.a = mAlphas[i];
            mLights[i].color = color;
        }
    }
}
