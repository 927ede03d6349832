using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The running level's mission, with the level music on its AudioSource.
/// </summary>
public class Mission : MonoBehaviour
{
    public static Mission Instance;

    private AudioSource Music;

    void Awake()
    {
        Instance = this;
        Music = GetComponent<AudioSource>();
    }

    /// <summary>
    /// The volume falls by speed × its start volume per second, then the music stops.
    /// </summary>
    public IEnumerator FadeOutMusic(float speed)
    {
        float start = Music.volume;
        while (Music.volume > 0f)
        {
            Music.volume = Math.Max(0f, Music.volume - speed * Time.deltaTime * start);
            yield return new WaitForEndOfFrame();
        }
        Music.Stop();
    }
}
