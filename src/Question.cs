/*
 * A pooled question label that shows a text and stores its expected answer index. It can also be
 * dragged: once OnClicked sets bHold, Update pulls the object toward QuadUI's current touch
 * position each frame. A "CancelledOnScreen" touch message then drops it: the object broadcasts
 * "PlacedAnswer" with itself and springs back to where it was when it started.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Question : PoolObject
{
    public TextMeshPro txtQuestion;
    public int CorrectIndex;
    
    protected bool bHold;

    protected Vector3 offsetPos;
    protected Vector3 tarPos;
    protected Vector3 inputPos;

    protected Vector3 origPos;

    

    public void Initialise(string strText, int correctIndex)
    {
        txtQuestion.text = strText;
        CorrectIndex = correctIndex;
    }

    public void DespawnWithScale()
    {
        bHold = false;
        PathologicalGames.PoolManager.Pools["ObjectPool"].Despawn(transform);
    }

    protected override void Started()
    {
        // The position at start becomes the home point that a released drag returns to.
        origPos = transform.position;
        tarPos = origPos;
        bHold = false;
    }

    void Update()
    {
        if (bHold)
        {
            tarPos = QuadUI.instance.curTouchPos;
            tarPos.z = origPos.z;
            // Moves 15 × deltaTime of the remaining distance each frame, about a quarter per frame
            // at 60 fps, while keeping the original depth.
            transform.position = Vector3.Lerp(transform.position, tarPos, Time.deltaTime * 15f);
        }
    }

    protected void OnEnable()
    {
        Messenger<TouchInfo>.AddListener("CancelledOnScreen", OnCancelledOnScreen);
    }

    protected void OnDisable()
    {
        Messenger<TouchInfo>.RemoveListener("CancelledOnScreen", OnCancelledOnScreen);
    }

    protected virtual void OnClicked(TouchInfo touchInfo)
    {
        bHold = true;
    }

    protected virtual void OnCancelledOnScreen(TouchInfo touchInfo)
    {
        // Only an object being held reacts, so cancelled touches elsewhere leave other questions
        // still.
        if (bHold)
        {
            bHold = false;

            tarPos = origPos;

            // The placement is announced before the return tween starts.
            Messenger<GameObject>.Invoke("PlacedAnswer", gameObject);

            TweenUtility.MoveObjectTo(this.gameObject, tarPos, LeanTweenType.easeOutElastic, 0.3f, 0f, false);
        }
    }
}
