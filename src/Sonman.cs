/*
 * Plays the scene's sounds from the AudioSources set in its two lists, reached from anywhere
 * through Sonman.me. play_sound first moves the chosen source to a world position; oneshot plays
 * its source where it stands.
 */
using System.Collections.Generic;
using UnityEngine;

public enum Sonnore { atk, bonus, boost }
public enum sonone { click }

/// <summary>
/// The sounds of the scene.
/// </summary>
public class Sonman : MonoBehaviour
{
    public static Sonman me;
    public AudioSource son_best, son_bonus, son_push_bonus, son_take_bonus;
    // Indexed by Sonnore and by sonone.
    public List<AudioSource> sonnore = new List<AudioSource>();
    public List<AudioSource> one = new List<AudioSource>();

    void Awake()
    {
        me = this;
    }

    public void play_sound(Sonnore son, Vector3 pos)
    {
        // Each Sonnore value has one source, so a second call before the sound ends restarts it at
        // the new position.
        AudioSource a = sonnore[(int)son];
        a.transform.position = pos;
        a.Play();
    }

    public void oneshot(sonone son)
    {
        one[(int)son].Play();
    }

    public void sound_click()
    {
        oneshot(sonone.click);
    }
}
