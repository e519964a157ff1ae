// Stand-in for Unity engine components the game reads and writes as data: sprite renderer,
// 2D rigidbody and colliders, particle system, animation, audio source. A plain stand-in written
// from the game's callers: no renderer, no physics solver (a rigidbody only moves by its
// velocity and spins by its angular velocity), no audio output.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;   // degrees per second
        public float angularDrag = 0.05f;

        /// <summary>Impulse adds torque × 10 degrees/s at once; Force adds it over this frame.</summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) =>
            angularVelocity += torque * 10f * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);

        internal void Step(float dt)
        {
            if (dt <= 0) return;
            transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, 0);
            if (angularVelocity != 0)
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
                angularVelocity *= 1f / (1f + dt * angularDrag);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1, 1);
        public void Play() { }
    }

    public class Animation : Behaviour
    {
        const float ClipLength = 0.5f;
        double end = -1;
        public bool isPlaying => Engine.now < end;
        public bool Play() { end = Engine.now + ClipLength; return true; }
    }

    public class AudioSource : Behaviour
    {
        const float ClipLength = 0.5f;
        double end = -1;
        public float volume = 1f;
        public bool mute;
        public int playCount;   // stand-in only: how many times Play was called
        public bool isPlaying => Engine.realNow < end;
        public void Play() { playCount++; end = Engine.realNow + ClipLength; }
    }
}
