/*
 * Plays endless background music by picking a random track from seven inspector-assigned clips
 * each time the source goes idle, and lets a UI button toggle it. Update polls every frame: while
 * isPlay is set it starts a new random clip whenever nothing is playing, otherwise it stops the
 * source. MusicButtonClick flips isPlay and swaps the button sprite. Start must run first because
 * it fetches the Image and AudioSource from the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicBox : MonoBehaviour {
    private Image imgButton;
    private bool isPlay;
    private AudioSource sceneSound;
    private List<AudioClip> clipList;
    public AudioClip track_1;
    public AudioClip track_2;
    public AudioClip track_3;
    public AudioClip track_4;
    public AudioClip track_5;
    public AudioClip track_6;
    public AudioClip track_7;
     // Срайт кнопки включения музыки
    public Sprite spriteMusOn;
     // Срайт кнопки выключения музыки
    public Sprite spriteMusOff;
	// Use this for initialization
	void Start () {
        imgButton = GetComponent<Image>();
        sceneSound = this.GetComponent<AudioSource>();
        clipList = new List<AudioClip> { track_1, track_2, track_3, track_4, track_5, track_6, track_7 };
        // Keeps the music audible while AudioListener.pause is set, so pausing the game does not
        // silence it.
        sceneSound.ignoreListenerPause = true;
        isPlay = true;
    }
	
	// Update is called once per frame
	void Update () {
		if (isPlay)
        {
            // Polling here is what advances the playlist: when a clip ends, the next frame picks
            // another.
            if (!sceneSound.isPlaying || sceneSound.clip == null)
            {
                sceneSound.clip = GetRandomClip();
                sceneSound.Play();
            }
        }
        else
        {
            sceneSound.Stop();
        }
	}

    AudioClip GetRandomClip()
    {
        // The int overload excludes the maximum, so with seven clips rnd is 0 to 6; the same track
        // may be picked twice in a row.
        int rnd = UnityEngine.Random.Range(0, clipList.Count);
        return clipList[rnd];
    }

    public void MusicButtonClick()
    {
        // The toggle follows whether audio is actually playing, not isPlay.
        if (sceneSound.isPlaying)
        {
            isPlay = false;
            imgButton.sprite = spriteMusOff;
        }
        else
        {
            isPlay = true;
            imgButton.sprite = spriteMusOn;
        }
    }
}
