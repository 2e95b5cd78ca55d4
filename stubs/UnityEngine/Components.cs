// Stand-in for Unity's built-in components and assets: Camera, 2D physics, sprites, animation
// and audio. There is no screen and no sound: art and clips are blank placeholders with a name.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first active camera
        public static Camera main => FindObjectOfType<Camera>();

        // The screen is the world, one to one
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The active box that holds the point, else a hit whose collider is null
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (BoxCollider2D box in Object.FindObjectsOfType(typeof(BoxCollider2D)))
            {
                var centre = box.transform.position;
                if (box.enabled && Math.Abs(origin.x - centre.x) <= box.size.x / 2 && Math.Abs(origin.y - centre.y) <= box.size.y / 2)
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    // Plays nothing, but remembers what it was last asked to play
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public string lastPlayed;

        public bool Play() => Play(clip?.name);
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            lastPlayed = animation;
            return animation != null;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Playing writes a line naming the clip
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;

        public void Play() => Console.WriteLine("Sound: " + clip.name);

        public void Stop()
        {
        }
    }
}
