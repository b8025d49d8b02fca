/*
 * Persistent singleton that plays sound effects on a pool of AudioSources. Each request takes the
 * first source that is not playing, can vary its pitch, and is dropped when every source is busy.
 * The volume setting applies one value to the music source and to every effect source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public static AudioManager instance;

    public AudioSource musicSource;
    public AudioSource[] soundSources;

    public float pitchVariation = 0.1f;

    private void Awake() {

        // A second instance destroys its own game object; the first one survives scene loads.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Scans in array order, so earlier sources are reused first; returns null when all are busy.
    /// </summary>
    private AudioSource getIdleAudioSource() {
        foreach (AudioSource audio in soundSources) {
            if (!audio.isPlaying)
                return audio;
        }
        return null;
    }

    public void PlaySingle(AudioClip clip, bool randomizePitch = true) {
        AudioSource audio = getIdleAudioSource();
        if (audio == null)
            return;

        if (randomizePitch) {
            // With 0.1 variation the pitch lies between 0.9 and 1.1; when not randomized, the
            // source keeps whatever pitch it last had.
            float pitch = Random.Range(1.0f - pitchVariation, 1.0f + pitchVariation);
            audio.pitch = pitch;
        }

        audio.clip = clip;
        audio.Play();
    }

    public void PlayMultiple(AudioClip[] clips, bool randomizePitch = true) {
        AudioSource audio = getIdleAudioSource();
        if (audio == null)
            return;

        if (randomizePitch) {
            float pitch = Random.Range(1.0f - pitchVariation, 1.0f + pitchVariation);
            audio.pitch = pitch;
        }

        // Needs at least one clip; the integer Random.Range excludes its max, so any index from 0
        // to Length - 1 can be chosen.
        audio.clip = clips[Random.Range(0, clips.Length)];
        audio.Play();
    }

    public void SetMasterVolume(float volume) {
        musicSource.volume = volume;
        foreach (AudioSource audio in soundSources) {
            audio.volume = volume;
        }
    }

    public void LoadAudioSources() {
        AudioSource[] audios = GetComponents<AudioSource>();
        // Takes the first AudioSource on this object as the music source; the effect pool is left
        // as it was.
        musicSource = audios[0];
    }


}
