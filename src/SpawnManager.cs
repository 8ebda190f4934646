/*
 * Scene singleton that spawns minigame answer boxes, questions, particles and answer texts from
 * the "ObjectPool" pool. Each method picks a prefab from GameResources or an inspector field and
 * spawns it at the given position with no rotation. It then resets or starts the new object
 * through a component on it.
 */
using UnityEngine;
using PathologicalGames;

public class SpawnManager : PR_SpawnManager {

    private static SpawnManager s_Instance = null;

    // This defines a static instance property that attempts to find the manager object in the scene and
    // returns it to the caller.
    public static SpawnManager instance {
        get {
            // The scene search runs only while no instance is cached, so later calls reuse the
            // first one found; if none is found, a message is logged and null is returned.
            if (s_Instance == null) {
                //  FindObjectOfType(...) returns the first SpawnManager object in the scene.
                s_Instance =  FindObjectOfType(typeof(SpawnManager)) as SpawnManager;

                // If it is still null, log a warning
                if (s_Instance == null)
                    Debug.Log("Could not locate an SpawnManager object. \n You have to have exactly one SpawnManager in the scene.");
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Clearing the static reference forces a fresh scene search on the next access.
    /// </summary>
    void OnApplicationQuit () {
        // release reference on exit
        s_Instance = null;
    }

    public Transform SpawnpointCloud;

    public Transform txtAnswer006;
    public Transform txtAnswer007;

    /// <summary>
    /// Minigames 003 and 004 each have two box prefabs, and boxRight chooses between them; the
    /// other types ignore it.
    /// </summary>
    public Transform SpawnAnswerBoxMinigame(MinigameType type, Vector3 pos, bool boxRight = false) {
        Transform trBox = null;
        switch (type) {
            case MinigameType.Minigame_001:
				trBox = GameResources.Answerbox_Minigame001.transform; 
				break;
            case MinigameType.Minigame_002: 
				trBox = GameResources.Answerbox_Minigame002.transform; 
				break;
            case MinigameType.Minigame_003:
                if(boxRight)
				    trBox = GameResources.Answerbox_Minigame003_Right.transform; 
                else
				    trBox = GameResources.Answerbox_Minigame003_Wrong.transform; 
                break;
            case MinigameType.Minigame_004:
                if(boxRight)
				    trBox = GameResources.Answerbox_Minigame004_001.transform; 
                else
				    trBox = GameResources.Answerbox_Minigame004_002.transform; 
                break;
            case MinigameType.Minigame_005: 
				trBox = GameResources.Answerbox_Minigame005.transform; 
				break;
            case MinigameType.Minigame_006: 
				trBox = GameResources.Answerbox_Minigame006.transform; 
				break;
            case MinigameType.Minigame_007: 
				trBox = GameResources.Answerbox_Minigame007.transform; 
				break;
            case MinigameType.Minigame_008: 
				trBox = GameResources.Answerbox_Minigame008.transform; 
				break;
            default: break;
		}

		Transform question = PoolManager.Pools["ObjectPool"].Spawn(trBox, pos, Quaternion.identity);
		// Pooled objects are reused, so Reset clears state left from an earlier spawn.
		question.GetComponent<PoolObject>().Reset();
        return question;
    }

    public Transform SpawnQuestionMinigame(MinigameType type, Vector3 pos) {

        Transform trBox = GameResources.Question_Minigame005.transform; 

		Transform question = PoolManager.Pools["ObjectPool"].Spawn(trBox, pos, Quaternion.identity);
		question.GetComponent<PoolObject>().Reset();
        return question;
    }

    public Transform SpawnParticle(ParticleType type, Vector3 pos, float delay = 3) {
        // The prefab is indexed by the enum's integer value, so the ParticleType order must match
        // the order of GameResources.Particles.
        Transform trParticle = GameResources.Particles[(int)type].transform;

        Transform particle = PoolManager.Pools["ObjectPool"].Spawn(trParticle, pos, Quaternion.identity);
        // The delay is handed to the particle's controller and defaults to 3.
        particle.GetComponent<ParticleController>().StartEmitter(delay);
        return particle;
    }

    /// <summary>
    /// Only Minigame_006 and Minigame_007 have answer-text prefabs, taken from the txtAnswer006 and
    /// txtAnswer007 fields.
    /// </summary>
    public Transform SpawnAnswerText(MinigameType type, Vector3 pos, string strText, Color newColor) {
        Transform trText = null;
        Debug.Log("Trying to spwan answer text");
        switch (type) {
            case MinigameType.Minigame_006:
                trText = PoolManager.Pools["ObjectPool"].Spawn(txtAnswer006, pos, Quaternion.identity); 
                break;

            case MinigameType.Minigame_007:
                trText = PoolManager.Pools["ObjectPool"].Spawn(txtAnswer007, pos, Quaternion.identity); 
                break;

            default: break;
		}

        Debug.Log("Resetting answer text");
        trText.GetComponent<PoolObject>().Reset();
        Debug.Log("Setting Answer Text");
        // After the reset, the AnswerText component receives the string and colour to display.
        trText.GetComponent<AnswerText>().SetText(strText, newColor);
        return trText;
    }
}
