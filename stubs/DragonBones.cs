// Stand-in for DragonBones, not the real thing: an armature keeps the name of the animation it
// plays, for the host to read.
namespace DragonBones
{
    public class UnityArmatureComponent : UnityEngine.MonoBehaviour
    {
        public Animation animation = new Animation();
    }

    public class Animation
    {
        public string lastAnimationName { get; private set; }

        public void Play(string animationName)
        {
            lastAnimationName = animationName;
        }
    }
}
