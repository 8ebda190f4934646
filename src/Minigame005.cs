/*
 * Runs one kind of quiz round in which several sub-questions must all be answered correctly before
 * the round ends. ShowNextQuestions slides the question box in and spawns one Question object per
 * entry of the question's QuestionsList. It then spawns the same number of initially empty answer
 * boxes, and only after that starts a 10-second timer. Answers arrive as "AnswerChosen" messages,
 * handled only between onScriptEnable and onScriptDisable. Correct ones count up subQuestionIndex
 * until it reaches totalSubQuestions; then DestroyQuestions clears the board and either the next
 * round or the end of the game follows. Wrong answers only report a miss and restart the timer.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Minigame005 : Minigame
{
    public Transform startPosQuestionBox;

    /// <summary>
    /// Spawn points for the Question objects, indexed in the same order as the question's
    /// QuestionsList; it needs at least as many entries as any question has sub-questions.
    /// </summary>
    public Transform[] QuestionsPositions;

    /// <summary>
    /// Counts correct answers within the current round; it is reset to 0 at the start of each round
    /// and when the round completes.
    /// </summary>
    int subQuestionIndex = 0;
    int totalSubQuestions = 0;

    ArrayList questionBoxes;

    protected override void Started()
    {
        // Lifts the question box 10 units out of its placed position for the first 0.5 s delay;
        // each round then moves it explicitly to startPosQuestionBox.
        objQuestionBox.transform.Translate(new Vector3(0, 10, 0));
        // StartCoroutine runs the coroutine only up to its first WaitForSeconds, so the lists and
        // PrepareQuestions below are set up before it resumes and uses them.
        StartCoroutine(ShowNextQuestions(0.5f));

        answerBoxes = new ArrayList();
        questionBoxes = new ArrayList();

        PrepareQuestions(false);
    }

    protected override IEnumerator ShowNextQuestions(float delay = 1f)
    {
        yield return new WaitForSeconds(delay);

        bAnswerClicked = false;
        Question_Minigame question = GetNextQuestion();
        // A new round starts with no correct sub-answers counted.
        subQuestionIndex = 0;
            
        bRoundEnded = false;

        // Sets 10 s for the round without running it; the countdown starts only after every box
        // has appeared.
        Timer.instance.Reset(10f);

        // Listeners receive a 1-based round number, while curQuestionIndex itself is one lower.
        Messenger<int>.Invoke("QuestionAdded", curQuestionIndex + 1);
        
        Component comp = objQuestionBox.GetComponent<QuestionBox>();

        comp.transform.position = startPosQuestionBox.position;
        // The box takes 2 s to arrive, and spawning begins after 1.5 s, so the questions start
        // appearing while it is still moving.
        TweenUtility.MoveObjectTo(comp.gameObject, endPosQuestionBox.position, LeanTweenType.easeInQuart, 2f, 0f, true);

        // Spawn Questions
        int index = 0;
        // This count decides how many answer boxes are spawned and how many correct answers end
        // the round; endPosAnswerBoxes and AnswerIndexesList need at least this many entries.
        totalSubQuestions = question.QuestionsList.Count;
        yield return new WaitForSeconds(1.5f);

        questionBoxes.Clear();
        foreach (string qStr in question.QuestionsList)
        {
            Transform question_t = SpawnManager.instance.SpawnQuestionMinigame(MinigameType.Minigame_005, QuestionsPositions[index].position);
            // Spawned almost invisible and grown to full size in 0.5 s, with a 0.2 s stagger
            // between questions.
            question_t.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            // The expected answer index is stored as text and parsed here, so a non-numeric entry
            // throws a FormatException and stops the round setup.
            question_t.GetComponent<Question>().Initialise(qStr, int.Parse(question.AnswerIndexesList[index].ToString()));
            questionBoxes.Add(question_t.GetComponent<Question>());

            LeanTween.scale(question_t.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutQuart);
            index++;

            yield return new WaitForSeconds(0.2f);
        }

        answerBoxes.Clear();
        for (int i = 0; i < totalSubQuestions; i++)
        {
            Vector3 origScale = Vector3.zero;
            Transform answer_t = null;

            answer_t = SpawnManager.instance.SpawnAnswerBoxMinigame(MinigameType.Minigame_005, endPosAnswerBoxes[i].transform.position, true);
            // Boxes start with no text and carry their slot number i, so box 0 sits at
            // endPosAnswerBoxes[0].
            answer_t.GetComponent<AnswerBox_Minigame005>().txtAnswer.text = "";
            answer_t.GetComponent<AnswerBox_Minigame005>().index = i;
            answerBoxes.Add(answer_t);

            // The prefab's own scale is read before it is zeroed, so the elastic tween restores
            // the box to its designed size.
            origScale = answer_t.localScale;

            answer_t.localScale = new Vector3(0f, 0f, 0f);
            answer_t.localRotation = Quaternion.identity;

            // Dropping the box 10 units and tweening it back to its slot makes it rise into place
            // from below.
            answer_t.Translate(new Vector3(0, -10, 0));
            TweenUtility.MoveObjectTo(answer_t.gameObject, endPosAnswerBoxes[i].transform.position, LeanTweenType.easeOutQuart, 0.5f, 0f, true);
            TweenUtility.ScaleObjectTo(answer_t.gameObject, origScale, LeanTweenType.easeOutElastic, 0.5f, 0f);

            yield return new WaitForSeconds(0.1f);
        }

            // The countdown starts after the last answer box is spawned; with 3 sub-questions and
            // delay 0.5, that is about 0.5 + 1.5 + 3×0.2 + 3×0.1 = 2.9 s after the coroutine
            // starts.
            Timer.instance.StartTimer();
    }

    protected override IEnumerator DestroyQuestions(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        // The round is marked ended before the exit animations, which then play over the next 0.5
        // s and more.
        bRoundEnded = true;

        // Destroy Question box
        TweenUtility.MoveObjectTo(objQuestionBox, endPosQuestionBox.position + new Vector3(0f, 10f, 0f), LeanTweenType.easeInQuart, 0.5f, 0f, true);
        foreach (Question qBox in questionBoxes)
        {
            // Only active question objects are despawned, which skips any already deactivated.
            if (qBox.gameObject.activeSelf)
            {
                qBox.DeSpawnWithScale(new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
            }
        }

        // Destroy answer boxes
        for (int i = answerBoxes.Count - 1; i >= 0; i--)
        {
            Transform item = answerBoxes[i] as Transform;
            item.GetComponent<AnswerBox_Minigame>().DeSpawn(0.6f);
            item.GetComponent<AnswerBox_Minigame>().parentTransform = null;
            TweenUtility.MoveObjectTo(item.gameObject, item.transform.position + new Vector3(0f, -10f, 0f), LeanTweenType.easeInQuart, 0.5f, 0f, true);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected override void onScriptEnable()
    {
        // Registering here and unregistering on disable keeps a disabled minigame from reacting to
        // "AnswerChosen".
        Messenger<bool>.AddListener("AnswerChosen", onAnswerChosen);
    }

    protected override void onScriptDisable()
    {
        Messenger<bool>.RemoveListener("AnswerChosen", onAnswerChosen);
    }

    void onAnswerChosen(bool val)
    {
        if (bAnswerClicked)
            return;

        if (val)
        {
            subQuestionIndex++;
            SoundManager.instance.PlayRandomRightSFX();
            // The round completes when the count of correct answers reaches the number of
            // sub-questions; with 3 sub-questions, the third correct answer ends it.
            if (subQuestionIndex >= totalSubQuestions)
            {
                // End
                Messenger<bool>.Invoke("BoxChosen", true);
                subQuestionIndex = 0;

                StartCoroutine(DestroyQuestions(0.5f));

                // curQuestionIndex + 1 is the number of rounds played so far; for example, with
                // maxQuestions 5, the round at index 4 is the last.
                if (curQuestionIndex+1 >= maxQuestions)
                {
                    SoundManager.instance.PlayRandomWinSFX();
                    // Setting the global pause flag also stops Timer.Update from counting down.
                    GlobalVariables.bGamePaused = true;
                    Messenger<bool>.Invoke("GameEnded", true);
                    // Invoke finds ShowSummaryMenu by name on this component and calls it 1.5 s
                    // later.
                    Invoke("ShowSummaryMenu", 1.5f);
                }
                else
                {
                    // The next round begins 1.5 s later, after the 0.5 s delay before
                    // DestroyQuestions has passed.
                    StartCoroutine(ShowNextQuestions(1.5f));
                }
                
            }
        }
        else
        {
            SoundManager.instance.PlayRandomWrongSFX();
            Messenger<bool>.Invoke("BoxChosen", false);
            // The timer resumes from its remaining time, since no Reset is made on a wrong answer.
            Timer.instance.StartTimer();

        }
        
    }


}
