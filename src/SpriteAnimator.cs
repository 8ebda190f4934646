/*
 * Steps an Image through a sprite array at framerate frames per second. It moves forward when
 * framerate is positive and backward when it is negative, and either wraps or stops at the ends.
 * mUpdate holds the time at which the next frame is due.
 */
using UnityEngine;
using AldaRex;
using UnityEngine.UI;
using System;


public class SpriteAnimator : MonoBehaviour
{
    // Image
    public Image imageIcon;

    // Animation settings
    [NonSerialized]
    protected int framerate = 20;
    public bool ignoreTimeScale = true;
    public bool loop = true;

    // List of sprite animation frames
    public Sprite[] frames;

    // Index of the current sprite
    int mIndex = 0;

    // Last update time
    float mUpdate = 0f;

    void Update()
    {
        // With no frames the component disables itself and stops updating.
        if (frames == null || frames.Length == 0)
        {
            enabled = false;
            return;
        }

        if (framerate != 0)
        {
            // Unscaled time keeps the animation running when Time.timeScale is 0.
            float delta = ignoreTimeScale ? Time.unscaledTime : Time.time;

            if (mUpdate < delta)
            {
                mUpdate = delta;
                int val = (framerate > 0) ? mIndex + 1 : mIndex - 1;

                // Without looping, reaching either end disables the component and leaves the last
                // sprite in place.
                if (!loop)
                {
                    if (val < 0 || val >= frames.Length)
                    {
                        enabled = false;
                        return;
                    }
                }

                mIndex = RepeatIndex(val, frames.Length);
                UpdateSprite();
            }
        }
    }

    void UpdateSprite()
    {
        // A missing image disables the component, but the timer below is still advanced.
        if (imageIcon == null)
        {
            enabled = false;
        }

        float delta = ignoreTimeScale ? Time.unscaledTime : Time.time;
        // With framerate 20, the next frame is due 0.05 seconds later. Abs keeps the interval
        // positive for negative framerates.
        if (framerate != 0) mUpdate = delta + Mathf.Abs(1f / framerate);

        if (imageIcon != null)
        {
            imageIcon.sprite = frames[mIndex];
        }
    }

    /// <summary>
    /// Wraps val into the range 0 to max minus 1. With max 8, -1 becomes 7 and 8 becomes 0. Any max
    /// below 1 returns 0.
    /// </summary>
    public static int RepeatIndex(int val, int max)
    {
        if (max < 1)
        {
            return 0;
        }

        while (val < 0)
        {
            val += max;
        }

        while (val >= max)
        {
            val -= max;
        }

        return val;
    }
}
