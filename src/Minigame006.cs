/*
 * Runs rounds in which the player must click answers in a set order. Each round shows a sprite
 * picked by the question's objectType, shuffles AnswersList and spawns one box per answer. Each
 * click compares the box's strID with the AnswerIndexesList entry at subQuestionIndex. A wrong
 * click ends the round at once: the boxes are removed and GoToNext runs after 1 s. Clicking the
 * whole sequence correctly runs GoToNext immediately. GoToNext is the shared exit: it despawns any
 * answer texts, removes the question and then starts either the next round or the end of the game.
 * AnimateWrongScene lays the expected sequence out as a row of texts before calling GoToNext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Minigame006 : Minigame
{
    public Transform startPosQuestionBox;
    public Transform startPosAnswer;

    /// <summary>
    /// Holds the AnswerText objects created by AnimateWrongScene, so that GoToNext and
    /// AnimateWrongScene can despawn them.
    /// </summary>
    ArrayList answersList;

    int subQuestionIndex = 0;
    int totalSubQuestions = 0;

    protected override void Started()
    {
        objQuestionBox.transform.Translate(new Vector3(0, 10, 0));
        // The coroutine waits 0.5 s before its first real step, so the lists and PrepareQuestions
        // below are ready when it uses them.
        StartCoroutine(ShowNextQuestions(0.5f));

        answerBoxes = new ArrayList();
        answersList = new ArrayList();

        PrepareQuestions(true);
    }

    protected override IEnumerator ShowNextQuestions(float delay = 1f)
    {
        yield return new WaitForSeconds(delay);

        bAnswerClicked = false;
        Question_Minigame question = GetNextQuestion();
        subQuestionIndex = 0;

        Timer.instance.Reset(10f);

        Messenger<int>.Invoke("QuestionAdded", curQuestionIndex + 1);

        Component comp = objQuestionBox.GetComponent<QuestionBox>();

        // The object type's enum value is used directly as the index into allSprites.
        int spriteIndex = (int)question.objectType;

        // Logs the object type when it has no sprite slot; the array lookup on the next line still
        // runs with the same index.
        if (spriteIndex >= allSprites.Length)
        {
            Debug.Log("Something missing : " + question.objectType);
        }

        objQuestionBox.GetComponent<QuestionBox>().Initialise(allSprites[spriteIndex]);
        comp.transform.position = startPosQuestionBox.position;
        TweenUtility.MoveObjectTo(comp.gameObject, endPosQuestionBox.position, LeanTweenType.easeOutQuart, 2f, 0f, true);
        // The length of AnswerIndexesList sets how many correct clicks in a row finish the round.
        totalSubQuestions = question.AnswerIndexesList.Count;

        answerBoxes.Clear();
        answersList.Clear();

        Debug.Log("Number of answers : " + question.AnswersList.Count);

        // Shuffling changes only where each answer is placed on screen; correctness is checked by
        // string, not by position.
        question.AnswersList = Utility.ShuffleArrayList(question.AnswersList);

        for (int i = 0; i < question.AnswersList.Count; i++)
        {
            Vector3 origScale = Vector3.zero;
            Transform answer_t = null;


                // This needs endPosAnswerBoxes to have at least as many slots as AnswersList has
                // entries.
                answer_t = SpawnManager.instance.SpawnAnswerBoxMinigame(MinigameType.Minigame_006, endPosAnswerBoxes[i].transform.position, true);
                answer_t.GetComponent<AnswerBox_Minigame>().Initialise(question.AnswersList[i].ToString());
                answerBoxes.Add(answer_t);
                // Every box grows to a fixed 0.8 scale, whatever its prefab scale is.
                origScale = new Vector3(0.8f, 0.8f, 0.8f);


            answer_t.localScale = new Vector3(0f, 0f, 0f);
            answer_t.localRotation = Quaternion.identity;
            TweenUtility.ScaleObjectTo(answer_t.gameObject, origScale, LeanTweenType.easeOutElastic, 0.5f, 0f);

            yield return new WaitForSeconds(0.1f);
        }

        Timer.instance.StartTimer();
    }

    protected override void onAnswerClicked(Answer val)
    {
        if (bAnswerClicked)
            return;

        Vector3 pos = val.sender.transform.position;
        // The particle spawn point is offset 5 units on z from the clicked box.
        pos.z -= 5f;

        bool answer = false;

        // Checks the click against the expected answer for the current step; for example, with
        // AnswerIndexesList ["3","1"], the first click must be on a box with strID "3" and the
        // second on one with "1".
        if (curQuestion.AnswerIndexesList[subQuestionIndex].ToString() == val.strID)
        {
            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Green, pos, 3f);
            // A correctly clicked box shrinks away, while the other boxes stay on screen for the
            // remaining steps.
            TweenUtility.ScaleObjectTo(val.sender, new Vector3(0.01f, 0.01f, 0.01f), LeanTweenType.easeInQuart, 0.5f, 0f);
            answer = true;
            SoundManager.instance.PlayRandomRightSFX();
            
        }
        else
        {
            answer = false;

            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Red, pos, 3f);
            Messenger<bool>.Invoke("BoxChosen", false);
            SoundManager.instance.PlayRandomWrongSFX();
            // A single wrong click ends the whole round: all boxes are removed, and GoToNext runs
            // 1 s later.
            StartCoroutine(DestroyAnswerBoxes(0f));
            Invoke("GoToNext", 1f);

            // Returning here keeps a wrong click from advancing subQuestionIndex.
            return;
        }

        subQuestionIndex++;
        // Only correct clicks reach this point, so answer is always true here; completion depends
        // on the count alone.
        if (subQuestionIndex >= totalSubQuestions && answer == true)
        {
            if (answer)
            {
                Messenger<bool>.Invoke("BoxChosen", true);
                StartCoroutine(DestroyAnswerBoxes(0f));
                // On completion the next step starts at once, with no 1 s delay as on a wrong
                // click.
                GoToNext();
            }
        }
    }

    /// <summary>
    /// Shared by every way a round can end; it resets the step counter, so the next round's checks
    /// start again at AnswerIndexesList[0].
    /// </summary>
    protected void GoToNext()
    {
        subQuestionIndex = 0;
        // Only active texts are scaled away; AnimateWrongScene is what fills this list.
        foreach (AnswerText item in answersList)
        {
            if (item.gameObject.activeSelf)
                item.DeSpawnWithScale(new Vector3(0f, 0f, 0f), 0.2f);
        }
        StartCoroutine(DestroyQuestions(0.5f));

        Debug.Log(curQuestionIndex + ", " + maxQuestions);
        // curQuestionIndex + 1 counts the rounds played; once it reaches maxQuestions, the game
        // ends instead of starting another round.
        if (curQuestionIndex + 1 >= maxQuestions)
        {
            SoundManager.instance.PlayRandomWinSFX();
            GlobalVariables.bGamePaused = true;
            Messenger<bool>.Invoke("GameEnded", true);
            // The summary is called by name 1.5 s after the game ends.
            Invoke("ShowSummaryMenu", 1.5f);
        }
        else
        {
            StartCoroutine(ShowNextQuestions(1.5f));
        }

    }

    protected IEnumerator AnimateWrongScene()
    {
        yield return new WaitForSeconds(0.5f);

        // Destroy boxes
        foreach (AnswerText item in answersList)
        {
            if (item.gameObject.activeSelf)
                item.DeSpawnWithScale(new Vector3(0f, 0f, 0f), 0.2f);
        }

        // Clearing the list before respawning keeps only the newly created row in it.
        answersList.Clear();

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < curQuestion.AnswerIndexesList.Count; i++)
        {
            // The expected sequence is laid out left to right, 1.05 units apart; for example, the
            // third entry (i = 2) sits 2.1 units to the right of startPosAnswer.
            Transform txtAnswer_t = SpawnManager.instance.SpawnAnswerText(MinigameType.Minigame_006, startPosAnswer.position + new Vector3(1.05f * i, 0f, 0f),
                curQuestion.AnswerIndexesList[i].ToString(), new Color(1f, 1f, 1f));
            answersList.Add(txtAnswer_t.GetComponent<AnswerText>());

            TweenUtility.ScaleObjectTo(txtAnswer_t.gameObject, new Vector3(1f, 1f, 1f), LeanTweenType.easeOutQuart, 0.5f, 0f);
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1f);

        // Reached about 2.5 s plus 0.2 s per entry after the coroutine starts.
        GoToNext();
    }
}
