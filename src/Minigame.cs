/*
 * Runs a timed question round shared by the numbered minigame subclasses. Start reads the
 * per-level question count and calls the Started hook, which loads and shuffles the questions.
 * GetNextQuestion walks the shuffled list, while subclasses spawn answer boxes into answerBoxes
 * and remove them with DestroyAnswerBoxes or DestroyQuestions. Messenger events drive each round:
 * clicks reach onAnswerClicked, and a timeout ends the round here. bAnswerClicked blocks input
 * between rounds, and bRoundEnded tells the timeout handler whether the round is already over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Minigame : MonoBehaviour
{
    public Sprite[] allSprites;

    public TextAsset configQuestions;

    public int curQuestionIndex;

    public GameObject objQuestionBox;
    public Transform endPosQuestionBox;
    public Transform[] endPosAnswerBoxes;

    public Hashtable questionTable;

    public GameObject objTopLayer;

    protected int maxQuestions;
    protected ArrayList answerBoxes;
    /// <summary>
    /// bRoundEnded is set by DestroyQuestions and cleared by GetNextQuestion, so OnTimeEnded can
    /// end each round only once.
    /// </summary>
    protected bool bRoundEnded, bAnswerClicked;
    protected List<Question_Minigame> questionsList;
    protected Question_Minigame curQuestion;

    protected virtual void Started()
    { 
        
    }

    protected virtual IEnumerator ShowNextQuestions(float delay = 1f)
    { yield return new WaitForSeconds(delay);
    }

    protected virtual void onAnswerClicked(Answer val)
    {
        
    }

    protected virtual void onScriptEnable()
    { 
        
    }

    protected virtual void onScriptDisable()
    { 
        
    }

    void Start()
    {
        maxQuestions = LevelBehaviors.instance.NumTimesPerLevel;

        questionTable = new Hashtable();
        questionsList = new List<Question_Minigame>();

        // Starts at -1 so the first GetNextQuestion call lands on index 0.
        curQuestionIndex = -1;

        // The subclass hook runs last because it fills the collections created above.
        Started();
    }

    public virtual void PrepareQuestions(bool bCheckForNone = false)
    {
        // The asset must decode to a JSON array of objects, because each element is cast to a
        // Hashtable for the Question_Minigame constructor.
        ArrayList questions = (ArrayList)MiniJSON.jsonDecode(configQuestions.text);

        foreach (object x in questions)
        {
            Question_Minigame question = new Question_Minigame((Hashtable)x);

            // A duplicate ID is only logged and kept out of the table, but it still reaches
            // questionsList below.
            if (questionTable.ContainsKey(question.ID))
                Debug.Log(question.ID + " key already contained.");
            else
                questionTable.Add(question.ID, question);

            // With the filter on, a question whose object type and sprite type are both None is
            // left out of the list.
            if (bCheckForNone)
            {
                if (question.objectType != MinigameObjectType.None || question.spriteType != ReadingMinigameSprite.None)
                    questionsList.Add(question);
            }
            else
                questionsList.Add(question);
        }

        questionsList = Utility.ShuffleList<Question_Minigame>(questionsList);
    }

    protected virtual IEnumerator DestroyAnswerBoxes(float delay = 0f)
    {
        bAnswerClicked = true;
        // The shared list is copied and cleared before the first yield. A DestroyQuestions started
        // right after this call then finds no boxes and moves only the question box, while this
        // loop still animates every copied box.
        ArrayList boxes = new ArrayList(answerBoxes);
        answerBoxes.Clear();

        yield return new WaitForSeconds(delay);

        for (int i = boxes.Count - 1; i >= 0; i--)
        {
            Transform trans = (Transform)boxes[i];
            trans.GetComponent<AnswerBox_Minigame>().DeSpawn(0.6f);
            trans.GetComponent<AnswerBox_Minigame>().parentTransform = null;
            TweenUtility.MoveObjectTo(trans.gameObject, trans.transform.position + new Vector3(0, -10, 0), LeanTweenType.easeInQuart, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected virtual IEnumerator DestroyQuestions(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        bRoundEnded = true;

        TweenUtility.MoveObjectTo(objQuestionBox, endPosQuestionBox.position + new Vector3(0, 10, 0), LeanTweenType.easeInQuart, 0.5f);

        for (int i = answerBoxes.Count - 1; i >= 0; i--)
        {
            Transform trans = (Transform)answerBoxes[i];
            trans.GetComponent<AnswerBox_Minigame>().DeSpawn(0.6f);
            trans.GetComponent<AnswerBox_Minigame>().parentTransform = null;
            TweenUtility.MoveObjectTo(trans.gameObject, trans.transform.position + new Vector3(0, -10, 0), LeanTweenType.easeInQuart, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }

        answerBoxes.Clear();
    }

    /// <summary>
    /// Builds four choices: the question's own sprite plus the next three in allSprites, wrapping
    /// past the end. Example: with 6 sprites and index 4, the choices are sprites 4, 5, 0 and 1,
    /// returned shuffled.
    /// </summary>
    public List<Sprite> PrepareAnswersSprites()
    {
        Sprite[] list_answers = new Sprite[4];
        List<Sprite> list_randomAnswers = new List<Sprite>();

        int index = curQuestion.GetSpriteIndex();
        list_answers[0] = allSprites[index];

        list_randomAnswers.Add(list_answers[0]);

        int incrementIndex = index;
        list_answers[0] = allSprites[index];

        for (int i = 1; i < 4; i++)
        {
            incrementIndex++;
            if (incrementIndex >= allSprites.Length)
                incrementIndex = 0;

            if (incrementIndex < 0)
                incrementIndex = allSprites.Length - 1;

            list_answers[i] = allSprites[incrementIndex];

            list_randomAnswers.Add(list_answers[i]);
        }

        return Utility.ShuffleList<Sprite>(list_randomAnswers);
    }

    public Question_Minigame GetNextQuestion()
    {
        curQuestionIndex++;

        // Returns null once maxQuestions questions have been used. questionsList must hold at
        // least maxQuestions entries, or the indexing below throws.
        if (curQuestionIndex >= maxQuestions)
            return null;

        curQuestion = questionsList[curQuestionIndex];

        bRoundEnded = false;

        return curQuestion;
    }

    protected virtual void ShowSummaryMenu()
    {
        if (IngameMenuManager.instance.curIngameMenuType == IngameMenuType.SummaryMenu)
            return;

        IngameMenuManager.instance.DestroyBox();
        IngameMenuManager.instance.CreateBox(IngameMenuType.SummaryMenu);
    }

    /// <summary>
    /// Listeners added here are removed in OnDisable with the same handlers, so a disabled minigame
    /// gets no click, timer or end events. The two lists must stay in step.
    /// </summary>
    void OnEnable()
    {
        Messenger<Answer>.AddListener("AnswerClicked", onAnswerClicked);
        Messenger<bool>.AddListener("TimeEnded", OnTimeEnded);
        Messenger<bool>.AddListener("GameEnded", OnGameEnded);

        onScriptEnable();
    }

    void OnDisable()
    {
        Messenger<Answer>.RemoveListener("AnswerClicked", onAnswerClicked);
        Messenger<bool>.RemoveListener("TimeEnded", OnTimeEnded);
        Messenger<bool>.RemoveListener("GameEnded", OnGameEnded);

        onScriptDisable();
    }

    protected virtual void OnTimeEnded (bool val)
    {    
        if (bRoundEnded == false)
        {
            // A timeout is broadcast as a wrong choice: input is locked and the boxes leave half a
            // second later.
            bAnswerClicked = true;
            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Timer, new Vector3(9.6f, -5.4f, -5f), 3f);
            SoundManager.instance.PlayRandomWrongSFX();

            Messenger<bool>.Invoke("BoxChosen", false);
            StartCoroutine(DestroyQuestions(0.5f));

            // Invoke finds ShowSummaryMenu by its name, so renaming that method silently breaks
            // this call.
            if (curQuestionIndex + 1 >= maxQuestions)
            {
                SoundManager.instance.PlayRandomWinSFX();

                GlobalVariables.bGamePaused = true;
                Invoke("ShowSummaryMenu", 1.5f);
            }
            else
                StartCoroutine(ShowNextQuestions(1.5f));
        }
    }

    protected virtual void OnGameEnded(bool val)
    {
        objTopLayer.SetActive(true);
    }
}
