// Stand-in for Unity's animation, particles, vibration and audio: each records what it was told
// and says it on standard error.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public void SetBool(string name, bool value)
        {
            Debug.Log("Animator " + gameObject.name + ": " + name + " = " + value);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Debug.Log("ParticleSystem " + gameObject.name + ": Play");
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld: Vibrate");
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop, while Unity clears it when a non-looping clip ends.
            isPlaying = true;
            Debug.Log("AudioSource " + gameObject.name + ": Play " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("AudioSource " + gameObject.name + ": Stop");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource " + gameObject.name + ": PlayOneShot " + clip?.name);
        }
    }
}
