// Stand-in for the engine's rendering, animation, audio and 2D physics parts. No renderer runs and
// physics is state only: contacts come from the host's trigger and collide commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name yields a new Shader here, unlike Unity, where Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG's header; the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only a PNG signature passes this check, so JPG data gives false here, while Unity's
            // LoadImage also reads JPG.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>No renderer runs, so nothing is drawn.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A valid PNG of this size, all pixels blank.</summary>
        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new MemoryStream();
            WriteInt(ihdr, width); WriteInt(ihdr, height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(ms, "IHDR", ihdr.ToArray());
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row);
            }
            Chunk(ms, "IDAT", raw.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            var td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            data.CopyTo(td, 4);
            s.Write(td);
            uint c = 0xffffffff;
            foreach (var b in td) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; }
            WriteInt(s, (int)~c);
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Sprite's texture and textureRect are plain writable fields here, where Unity exposes
        /// them as read-only properties.
        /// </summary>
        public Texture2D texture;
        public Rect textureRect;
    }

    public class LineRenderer : Behaviour
    {
        List<Vector3> points = new List<Vector3>();
        public float startWidth = 1, endWidth = 1;
        public bool loop;
        public Material material;
        /// <summary>Points kept when the count grows; new ones start at zero.</summary>
        public int positionCount
        {
            get => points.Count;
            set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
        }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
        public int GetPositions(Vector3[] into) { int n = Math.Min(into.Length, points.Count); points.CopyTo(0, into, 0, n); return n; }
        public void SetPositions(Vector3[] ps) => points = new List<Vector3>(ps);
        internal override Component CloneFor(GameObject owner) { var c = (LineRenderer)base.CloneFor(owner); c.points = new List<Vector3>(points); return c; }
    }

    public class Animator : Behaviour
    {
        public string currentState = string.Empty;
        public void Play(string stateName) { currentState = stateName; }
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    /// <summary>The audio device: playing prints what is played.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip c) => Host.Out.WriteLine("play " + (c == null ? "(none)" : c.name));
    }

    public enum CapsuleDirection2D { Vertical, Horizontal }
    public enum CollisionDetectionMode2D { Discrete, Continuous }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float density = 1;
        public Vector2 offset;
    }
    public class BoxCollider2D : Collider2D { public Vector2 size; }
    public class CapsuleCollider2D : Collider2D { public Vector2 size; public CapsuleDirection2D direction; }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        internal override Component CloneFor(GameObject owner) { var c = (PolygonCollider2D)base.CloneFor(owner); c.points = (Vector2[])points.Clone(); return c; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public bool simulated = true;
        public CollisionDetectionMode2D collisionDetectionMode;
        /// <summary>A force changes velocity by force / mass over one fixed step.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }
}
