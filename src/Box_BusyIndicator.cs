/*
 * Plays a sprite animation on a UI image while a busy box is shown, and sets the box title text. A
 * single scene instance is found on first use through the static instance property and cached
 * until the application quits. Update steps the frame index when a due time passes, and
 * UpdateSprite shows that frame and sets the next due time, so the two work as a pair.
 */
using UnityEngine;

/// <summary>
/// The busy box shown around server calls: cycles the frames sprites on imageIcon at framerate
/// frames per second, with a title set through Initialise.
/// </summary>
public class Box_BusyIndicator : HUDBox
{
    static Box_BusyIndicator	s_Instance = null;
	public static Box_BusyIndicator instance
    {
		get
		{
			if (s_Instance == null)
			{
				// The scene is searched only while the cache is empty; the result is kept so later
				// calls skip the search.
				s_Instance = FindObjectOfType(typeof(Box_BusyIndicator)) as Box_BusyIndicator;
				if (s_Instance == null) Debug.Log("Could not locate an Box_BusyIndicator object. \n You have to have exactly one Box_BusyIndicator in the scene.");
			}
			return s_Instance;
		}
	}

    void	OnApplicationQuit()
    {
		// release reference on exit
		s_Instance = null;
	}


    public UnityEngine.UI.Image imageIcon;
    public Sprite[] frames;
    public FontSelector txtTitle;
    /// <summary>
    /// Frames per second. Its sign sets the direction and zero freezes the animation. At 20, each
    /// frame is held for 1/20 = 0.05 seconds.
    /// </summary>
    protected int framerate = 20;
    public bool ignoreTimeScale = true;
    public bool loop = true;

    protected float elapsedTime = 0;
    protected bool bHideButtonShowed = false;

    protected override void Started()
    {
        base.Started();
    }

    void Update ()
    {
        if (frames == null || frames.Length == 0)
        {
            this.enabled = false;
            return;
        }

        if (framerate != 0)
        {
            float t = ignoreTimeScale ? Time.unscaledTime : Time.time;

            // mUpdate holds the time the next frame is due. It starts at 0, so the first Update
            // already steps from frames[0] to frames[1].
            if (mUpdate < t)
            {
                mUpdate = t;
                int newIndex = (framerate > 0) ? mIndex + 1 : mIndex - 1;

                if (!loop)
                {
                    // Without looping, running past either end disables the component and leaves
                    // the last shown frame in place.
                    if (newIndex < 0 || newIndex >= frames.Length)
                    {
                        this.enabled = false;
                        return;
                    }
                }

                mIndex = RepeatIndex(newIndex, frames.Length);
                UpdateSprite();
            }
        }
    }

    void UpdateSprite()
    {
        if (imageIcon == null)
        {
            this.enabled = false;
        }
        float t = ignoreTimeScale ? Time.unscaledTime : Time.time;

        if (framerate != 0) mUpdate = t + Mathf.Abs(1f / framerate);
        
        if (imageIcon != null) imageIcon.sprite = frames[mIndex];
    }

    public static int RepeatIndex (int val, int max)
    {
        // Wraps any index into 0..max-1, so val 5 with max 4 gives 1 and val -1 gives 3; a max
        // below 1 gives 0.
        if (max < 1) return 0;
        while (val < 0) val += max;
        while (val >= max) val -= max;
        return val;
    }

    public void Initialise(string strTitle)
    {
        txtTitle.SetText(strTitle, false);
    }

    public override void Show()
    {
        base.Show();
        elapsedTime = 0;
    }

    // Internal usage; we don't want this in the inspector, hence the lack of 'public'
    private int mIndex = 0;
    private float mUpdate = 0f;
}
