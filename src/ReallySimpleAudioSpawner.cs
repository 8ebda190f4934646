/*
 * Drives a SpawnPool on the same GameObject. One coroutine spawns the audio prefab forever at a
 * fixed interval with a random pitch. When a music prefab is set, a second coroutine spawns it
 * three times, ending the first by despawn and the other two by stopping the source.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleAudioSpawner : MonoBehaviour
{
    public AudioSource prefab;
    public float spawnInterval = 2.0f;
    public AudioSource musicPrefab; 
    private SpawnPool pool;

	void Start () 
    {
        // A SpawnPool must sit on this GameObject; both coroutines use it without a null check.
        pool = GetComponent<SpawnPool>();
        StartCoroutine(Spawner());
        if (musicPrefab != null){
            StartCoroutine(MusicSpawner());
        }
	}

    IEnumerator MusicSpawner(){
        AudioSource music = pool.Spawn(musicPrefab);
        yield return new WaitForSeconds(2f);            // Interrupt the music
        pool.Despawn(music.transform);
        yield return new WaitForSeconds(1f);

        music = pool.Spawn(musicPrefab);                // Start over, 
        yield return new WaitForSeconds(2f);
        music.Stop();                                   // Manual stop
        yield return new WaitForSeconds(1f);

        music = pool.Spawn(musicPrefab);     
        yield return new WaitForSeconds(2f);
        music.Stop();
    }

    IEnumerator Spawner()
    {
        while (true) // repeat forever
        {
            AudioSource aud = pool.Spawn(prefab, transform.position, transform.rotation);
            // Random.Range with floats can return either end, so the pitch lies between 0.7 and
            // 1.4 inclusive.
            aud.pitch = Random.Range(0.7f, 1.4f);       // Vary things a bit
            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
