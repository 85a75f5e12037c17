// Stand-in for Unity's AudioSource, ParticleSystem and Animation: they keep their state; no sound
// is played and nothing is drawn.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            SetPlaying(true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(false, withChildren);
        }

        private void SetPlaying(bool playing, bool withChildren)
        {
            foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            {
                system.isPlaying = playing;
            }
        }
    }

    public class Animation : Behaviour
    {
        private string playing;

        public bool Play(string animation)
        {
            // Any name is accepted and counts as playing until the next Play; Unity returns false
            // when the clip is missing and ends clips that do not loop.
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }
}
