// Stands in for Unity's built-in components: camera, physics bodies, rendering, animation and
// sound. Nothing is drawn, simulated or heard; each keeps what it was given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float halfHeight = 0.57735f; // tan(60 degrees / 2)

        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float scale = Screen.height / 2f / (v.z * halfHeight);
            return new Vector3(Screen.width / 2f + v.x * scale, Screen.height / 2f + v.y * scale, v.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float scale = halfHeight / (Screen.height / 2f);
            Vector3 v = new Vector3((p.x - Screen.width / 2f) * scale, (p.y - Screen.height / 2f) * scale, 1);
            return new Ray(transform.position, transform.rotation * v);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Collision
    {
        public Transform transform { get; private set; }
        public Collision(Transform other) { transform = other; }
    }

    public class Rigidbody : Component
    {
        public Vector3 force, torque;

        public void AddForce(Vector3 f) { force = force + f; }
        public void AddRelativeForce(Vector3 f) { force = force + transform.rotation * f; }
        public void AddTorque(Vector3 t) { torque = torque + t; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 mainTextureOffset;

        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }

        public void SetColor(string property, Color value)
        {
            if (property == "_Color") color = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[1];
        bool ownCopy;

        // The object's own copy of its first material.
        public Material material
        {
            get
            {
                if (!ownCopy && sharedMaterials[0] != null) sharedMaterials[0] = new Material(sharedMaterials[0]);
                ownCopy = true;
                return sharedMaterials[0];
            }
            set { sharedMaterials[0] = value; ownCopy = true; }
        }

        internal override Component Clone()
        {
            Renderer r = (Renderer)base.Clone();
            r.sharedMaterials = (Material[])sharedMaterials.Clone();
            r.ownCopy = false;
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        List<int[]> submeshes = new List<int[]> { new int[0] };

        public int subMeshCount { get { return submeshes.Count; } }

        public int[] GetTriangles(int submesh) { return submeshes[submesh]; }
        public void SetTriangles(int[] triangles, int submesh) { submeshes[submesh] = triangles; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class AnimationState
    {
        public float time;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public void Play(string name) { playing = name; }

        internal override Component Clone()
        {
            Animation a = (Animation)base.Clone();
            a.states = new Dictionary<string, AnimationState>();
            return a;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }

        internal override Component Clone()
        {
            AudioSource a = (AudioSource)base.Clone();
            a.played = new List<AudioClip>();
            return a;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
