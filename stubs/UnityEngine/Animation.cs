// Stand-in for the Unity engine (UnityEngine): the Animator keeps its parameters and a current state
// per layer (a bool set true enters the state of that name), and the Animation records its clip.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones { Hips, Head, LeftHand, RightHand }

    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash, shortNameHash;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state a layer starts in.</summary>
        public string entry = "Idle";
        /// <summary>The behaviours listed for each state, as the controller asset holds them.</summary>
        public Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        public RuntimeAnimatorController runtimeAnimatorController;
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        string state;

        public bool isInitialized => gameObject.activeInHierarchy;
        public string current => state ?? entry;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            if (value) Play(name);
            else if (current == name) Play(entry);
        }
        public void SetFloat(string name, float value) => parameters[name] = value;

        public void Play(string name)
        {
            if (name == current) return;
            state = name;
            if (behaviours.TryGetValue(name, out var list))
                foreach (var b in list.ToList()) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo
        {
            shortNameHash = StringToHash(current),
            fullPathHash = StringToHash("Base Layer." + current),
        };

        public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;
        public float GetLayerWeight(int layer) => weights.TryGetValue(layer, out float w) ? w : layer == 0 ? 1f : 0f;

        /// <summary>The child named after the bone.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone) =>
            GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == bone.ToString());
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public string played;
        public bool isPlaying => played != null;
        /// <summary>
        /// Any name is accepted here, and isPlaying stays true from then on. Unity's Animation.Play
        /// returns false for a clip it does not have, and isPlaying turns false when the clip ends.
        /// </summary>
        public bool Play(string name)
        {
            played = name;
            return true;
        }
    }
}
